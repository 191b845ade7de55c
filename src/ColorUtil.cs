/*
 * Turns a hex colour string into an opaque Unity colour, or white when the string is null or
 * empty.
 */
using UnityEngine;

/// <summary>
/// Util methods for handling color
/// </summary>
public class ColorUtil {

    public static Color ColorFromHex(string aHex)
    {
        if (!string.IsNullOrEmpty(aHex))
        {
            // Character 0 is skipped whatever it is, so "#ff8000" gives r=255, g=128, b=0 with
            // alpha fixed at 255.
            byte r = byte.Parse(aHex.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
            byte g = byte.Parse(aHex.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
            byte b = byte.Parse(aHex.Substring(5, 2), System.Globalization.NumberStyles.HexNumber);
            Color32 color = new Color32(r, g, b, 255);
            return color;
        }
        else
        {
            return Color.white;
        }
    }
}
