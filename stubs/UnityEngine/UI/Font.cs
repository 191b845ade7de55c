// Stand-in for UnityEngine.Font, CharacterInfo and TextAnchor (Unity engine): a font with no glyphs; each character advances half the font size.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public struct CharacterInfo
    {
        public int advance;
    }

    public class Font : Object
    {
        public static Font CreateDynamicFontFromOSFont(string aFontName, int aSize)
        {
            Font font = new Font();
            font.name = aFontName;
            return font;
        }

        public void RequestCharactersInTexture(string aCharacters)
        {
        }

        public bool GetCharacterInfo(char aCharacter, out CharacterInfo aInfo, int aSize)
        {
            aInfo = new CharacterInfo();
            aInfo.advance = aSize / 2;
            return true;
        }
    }
}
