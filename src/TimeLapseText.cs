/*
 * Types displayText into the TextMeshPro one character every rate seconds, then clears the text
 * and starts over, looping while isPlaying is true.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TimeLapseText : MonoBehaviour
{
    public string displayText;
    public bool isPlaying;
    TextMeshPro tmp;
    public float rate = 0.1f;
    int textlength;

    private void Awake()
    {
        tmp = this.gameObject.GetComponent<TextMeshPro>();
        isPlaying = true;
        StartCoroutine(DisplayTextOverTime());
    }

    IEnumerator DisplayTextOverTime()
    {
        // Setting isPlaying to false ends the loop after the current wait, and nothing here
        // restarts it.
        while (isPlaying)
        {
            yield return new WaitForSeconds(rate);
            // For example, with "Hi" the text shows H, then Hi, then empty, then H again.
            if(textlength < displayText.Length)
            {
                tmp.text = tmp.text + displayText[textlength];
                textlength++;
            }
            else
            {
                tmp.text = "";
                textlength = 0;
            }
            
        }
        yield return null;
    }

}
