/*
 * Reports whether any pixel's alpha differs from 1; if reading the pixels fails, the error is
 * logged and the texture counts as opaque.
 */
using System;
using UnityEngine;

public static class MaterialUtil {
    public static Boolean TextureHasAlpha(this Texture2D aTexture) {
        try {
            Color[] wPixels = aTexture.GetPixels();
            for(Int32 i=0; i<wPixels.Length;i++) {
                if(wPixels[i].a != 1) {
                    return true;
                }
            }
        } catch(Exception e) {
            Debug.Log(e.Message);
        }
        return false;
    }
}
