/*
 * Colors a list of UI Image objects from a fixed palette, and because of ExecuteInEditMode it runs
 * in the editor as well as in play mode. Each Update first builds the palette once into a private
 * list, then gives the object at index x in objs palette entry x, so the order of objs decides
 * each color. In edit mode Unity calls Update only when something in the scene changes, so the
 * colors are reapplied at those moments.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ForceInEditor : MonoBehaviour
{
    public string colorCode;
    /// <summary>
    /// Filled lazily by FillColors. Unity does not serialize it because it is private, so each
    /// component instance rebuilds it rather than saving it.
    /// </summary>
    private List<Color32> colors=new List<Color32>();
    public List<GameObject> objs;
    /// <summary>
    /// Appends 65 opaque entries in a fixed order. Their positions matter because Update maps them
    /// onto objs by index.
    /// </summary>
    private void FillColors()
    {
        // This guard makes the fill happen once. Without it, every Update would append another 65
        // entries and the list would grow each frame.
        if (colors.Count > 0)
            return;
        colors.Add(new Color32(0,0,0,255));
        colors.Add(new Color32( 51,  51,  51,  255));
        colors.Add(new Color32( 80,  80,  80,  255));
        colors.Add(new Color32(102, 102, 102,  255));
        colors.Add(new Color32(128, 128, 128,  255));
        colors.Add(new Color32(153, 153, 153,  255));
        colors.Add(new Color32(174, 174, 174,  255));
        colors.Add(new Color32(192, 192, 192,  255));
        colors.Add(new Color32(211, 211, 211,  255));
        colors.Add(new Color32(234, 234, 234,  255));
        colors.Add(new Color32(255, 255, 255,  255));
        colors.Add(new Color32(41,  49,  52,   255));
        colors.Add(new Color32(69,  51,  33,   255));
        colors.Add(new Color32(85,   0,   0,   255));
        colors.Add(new Color32(140,  55,  0,   255));
        colors.Add(new Color32(100,  80,  0,   255));
        colors.Add(new Color32(65,  100,  0,   255));
        colors.Add(new Color32(0,    70,  0,   255));
        colors.Add(new Color32(0,    66,  66,  255));
        colors.Add(new Color32(  0,   0, 128,  255));
        colors.Add(new Color32( 29,  53,  73,  255));
        colors.Add(new Color32( 75,  33, 107,  255));
        colors.Add(new Color32( 77,  88, 99,   255));
        colors.Add(new Color32(105,  78,  50,  255));
        colors.Add(new Color32(170,  0,   0,   255));
        colors.Add(new Color32(206,  78,  0,   255));
        colors.Add(new Color32(180, 160,  0,   255));
        colors.Add(new Color32(109, 168,  0,   255));
        colors.Add(new Color32(0,   128,  0,   255));
        colors.Add(new Color32( 0,  113, 113,  255));
        colors.Add(new Color32(  0,  0, 255,   255));
        colors.Add(new Color32( 47,  87, 120,  255));
        colors.Add(new Color32(112,  48, 158,  255));
        colors.Add(new Color32(112, 128, 144,  255));
        colors.Add(new Color32(153, 113,  72,  255));
        colors.Add(new Color32(255,  0,   0,   255));
        colors.Add(new Color32(255, 165,  0,   255));
        colors.Add(new Color32(255, 255,  0,   255));
        colors.Add(new Color32(149, 230,  0,   255));
        colors.Add(new Color32( 0,  215,  0,   255));
        colors.Add(new Color32( 0,  170, 170,  255));
        colors.Add(new Color32(40,  130, 255,  255));
        colors.Add(new Color32(70,  130, 180,  255));
        colors.Add(new Color32(158, 94,  206,  255));
        colors.Add(new Color32(147, 168, 189,  255));
        colors.Add(new Color32(196, 162, 128,  255));
        colors.Add(new Color32(255, 102, 102,  255));
        colors.Add(new Color32(255, 195, 85,   255));
        colors.Add(new Color32(255, 255, 102,  255));
        colors.Add(new Color32( 196, 255,  85,  255));
        colors.Add(new Color32( 133, 255, 106,   255));
        colors.Add(new Color32( 72, 225, 225,   255));
        colors.Add(new Color32( 115, 193, 251,  255));
        colors.Add(new Color32( 133, 174, 207,  255));
        colors.Add(new Color32( 201, 166, 227,  255));
        colors.Add(new Color32( 193, 213, 230,  255));
        colors.Add(new Color32( 223, 205, 187,  255));
        colors.Add(new Color32(  255, 191, 191,  255));
        colors.Add(new Color32(  255, 225, 170,  255));
        colors.Add(new Color32(  255, 255, 170,  255));
        colors.Add(new Color32(  227, 255, 176,  255));
        colors.Add(new Color32(  203, 255, 191,  255));
        colors.Add(new Color32(  179, 255, 255,  255));
        colors.Add(new Color32(  198, 233, 253,  255));
        colors.Add(new Color32(  173, 216, 230,  255));
    }
    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
        FillColors();
        print(objs.Count);
        print("color"+colors.Count);
        // Pairs objects and palette entries by position, so objs[0] gets entry 0 and objs[5] gets
        // entry 5. Every object needs an Image component, and an objs list longer than 65 makes
        // colors[x] throw ArgumentOutOfRangeException.
        for(int x = 0; x < objs.Count; x++)
        {
            objs[x].GetComponent<Image>().color = colors[x];
        }
    }
}
