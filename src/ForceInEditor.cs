using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ForceInEditor : MonoBehaviour
{
    public string colorCode;
    private List<Color32> colors=new List<Color32>();
    public List<GameObject> objs;
    private void stuff()
    {
        if (colors.Count > 0)
            return;
        colors.Add(new Color32(0,0,0,0));
        colors.Add(new Color32( 51,  51,  51,  0));
        colors.Add(new Color32( 80,  80,  80,  0));
        colors.Add(new Color32(102, 102, 102,  0));
        colors.Add(new Color32(128, 128, 128,  0));
        colors.Add(new Color32(153, 153, 153,  0));
        colors.Add(new Color32(174, 174, 174,  0));
        colors.Add(new Color32(192, 192, 192,  0));
        colors.Add(new Color32(211, 211, 211,  0));
        colors.Add(new Color32(234, 234, 234,  0));
        colors.Add(new Color32(255, 255, 255,  0));
        colors.Add(new Color32(41,  49,  52,   0));
        colors.Add(new Color32(69,  51,  33,   0));
        colors.Add(new Color32(85,   0,   0,   0));
        colors.Add(new Color32(140,  55,  0,   0));
        colors.Add(new Color32(100,  80,  0,   0));
        colors.Add(new Color32(65,  100,  0,   0));
        colors.Add(new Color32(0,    70,  0,   0));
        colors.Add(new Color32(0,    66,  66,  0));
        colors.Add(new Color32(  0,   0, 128,  0));
        colors.Add(new Color32( 29,  53,  73,  0));
        colors.Add(new Color32( 75,  33, 107,  0));
        colors.Add(new Color32( 77,  88, 99,   0));
        colors.Add(new Color32(105,  78,  50,  0));
        colors.Add(new Color32(170,  0,   0,   0));
        colors.Add(new Color32(206,  78,  0,   0));
        colors.Add(new Color32(180, 160,  0,   0));
        colors.Add(new Color32(109, 168,  0,   0));
        colors.Add(new Color32(0,   128,  0,   0));
        colors.Add(new Color32( 0,  113, 113,  0));
        colors.Add(new Color32(  0,  0, 255,   0));
        colors.Add(new Color32( 47,  87, 120,  0));
        colors.Add(new Color32(112,  48, 158,  0));
        colors.Add(new Color32(112, 128, 144,  0));
        colors.Add(new Color32(153, 113,  72,  0));
        colors.Add(new Color32(255,  0,   0,   0));
        colors.Add(new Color32(255, 165,  0,   0));
        colors.Add(new Color32(255, 255,  0,   0));
        colors.Add(new Color32(149, 230,  0,   0));
        colors.Add(new Color32( 0,  215,  0,   0));
        colors.Add(new Color32( 0,  170, 170,  0));
        colors.Add(new Color32(40,  130, 255,  0));
        colors.Add(new Color32(70,  130, 180,  0));
        colors.Add(new Color32(158, 94,  206,  0));
        colors.Add(new Color32(147, 168, 189,  0));
        colors.Add(new Color32(196, 162, 128,  0));
        colors.Add(new Color32(255, 102, 102,  0));
        colors.Add(new Color32(255, 195, 85,   0));
        colors.Add(new Color32(255, 255, 102,  0));
        colors.Add(new Color32( 196, 255,  85,  0));
        colors.Add(new Color32( 133, 255, 106,   0));
        colors.Add(new Color32( 72, 225, 225,   0));
        colors.Add(new Color32( 115, 193, 251,  0));
        colors.Add(new Color32( 133, 174, 207,  0));
        colors.Add(new Color32( 201, 166, 227,  0));
        colors.Add(new Color32( 193, 213, 230,  0));
        colors.Add(new Color32( 223, 205, 187,  0));
        colors.Add(new Color32(  255, 191, 191,  0));
        colors.Add(new Color32(  255, 225, 170,  0));
        colors.Add(new Color32(  255, 255, 170,  0));
        colors.Add(new Color32(  227, 255, 176,  0));
        colors.Add(new Color32(  203, 255, 191,  0));
        colors.Add(new Color32(  179, 255, 255,  0));
        colors.Add(new Color32(  198, 233, 253,  0));
        colors.Add(new Color32(  173, 216, 230,  0));
    }
    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
        stuff();
        print(objs.Count);
        print("color"+colors.Count);
        for(int x = 0; x < objs.Count; x++)
        {
            objs[x].GetComponent<Image>().color = colors[x];
        }
    }
}
