// Stand-in for UnityEngine.Texture, Texture2D, RenderTexture, Sprite and their enums (Unity engine): pixel buffers with no GPU; PNG size read from headers, blank PNGs written.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        DXT1 = 10,
        DXT5 = 12,
        BGRA32 = 14
    }

    public class Texture : Object
    {
        protected int mWidth;
        protected int mHeight;

        public int width { get { return mWidth; } }
        public int height { get { return mHeight; } }
    }

    public class Texture2D : Texture
    {
        private static readonly Color mBlank = Color.white;

        // Pixels row by row from the bottom; null while the texture is blank. Copied before a write when shared by a clone.
        private Color[] mPixels;
        private Texture2D mPixelsOwner;

        public Texture2D() : this(2, 2)
        {
        }

        public Texture2D(int aWidth, int aHeight) : this(aWidth, aHeight, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int aWidth, int aHeight, TextureFormat aFormat, bool aMipChain)
        {
            mWidth = aWidth;
            mHeight = aHeight;
            format = aFormat;
        }

        public TextureFormat format { get; private set; }

        private bool HasAlpha
        {
            get { return format != TextureFormat.RGB24 && format != TextureFormat.RGB565 && format != TextureFormat.DXT1; }
        }

        private Color[] WritablePixels()
        {
            if (mPixels == null)
            {
                mPixels = new Color[mWidth * mHeight];
                Array.Fill(mPixels, mBlank);
            }
            else if (mPixelsOwner != this)
            {
                mPixels = (Color[])mPixels.Clone();
            }
            mPixelsOwner = this;
            return mPixels;
        }

        public Color GetPixel(int aX, int aY)
        {
            if (mPixels == null || mWidth == 0 || mHeight == 0)
            {
                return mBlank;
            }
            // Coordinates outside the texture are always clamped here; Unity clamps or repeats
            // them according to the texture's wrap mode, which is Repeat by default.
            return mPixels[Math.Clamp(aY, 0, mHeight - 1) * mWidth + Math.Clamp(aX, 0, mWidth - 1)];
        }

        public Color[] GetPixels()
        {
            if (mPixels == null)
            {
                Color[] lBlank = new Color[mWidth * mHeight];
                Array.Fill(lBlank, mBlank);
                return lBlank;
            }
            return (Color[])mPixels.Clone();
        }

        /// <summary>
        /// Empty: Unity uploads the changed pixels to the GPU here, while this stub reads pixels
        /// straight from its buffer.
        /// </summary>
        public void Apply()
        {
        }

        // Nothing is rendered, so the area read from the active render target is blank.
        public void ReadPixels(Rect aSource, int aDestX, int aDestY)
        {
            // As the engine, reading outside the active render texture logs an error.
            if (RenderTexture.active != null && (aSource.xMax > RenderTexture.active.width || aSource.yMax > RenderTexture.active.height))
            {
                Debug.LogError("Trying to read pixel out of bounds");
            }
            if (mPixels == null)
            {
                return;
            }
            Color[] lPixels = WritablePixels();
            for (int y = 0; y < (int)aSource.height; y++)
            {
                for (int x = 0; x < (int)aSource.width; x++)
                {
                    if (aDestX + x < mWidth && aDestY + y < mHeight)
                    {
                        lPixels[(aDestY + y) * mWidth + aDestX + x] = mBlank;
                    }
                }
            }
        }

        // Takes the image's size from a PNG or JPEG header; the pixels stay blank. False when the data is no such image.
        public bool LoadImage(byte[] aData)
        {
            if (!ImageSize.Read(aData, out int lWidth, out int lHeight))
            {
                return false;
            }
            mWidth = lWidth;
            mHeight = lHeight;
            mPixels = null;
            // Both PNG and JPEG give RGBA32 here, whereas Unity loads PNG as ARGB32 and JPEG as
            // RGB24.
            format = TextureFormat.RGBA32;
            return true;
        }

        public byte[] EncodeToPNG()
        {
            return Png.Encode(this);
        }

        internal byte[] PngRow(int aY, bool aAlpha)
        {
            int lChannels = aAlpha ? 4 : 3;
            byte[] lRow = new byte[1 + mWidth * lChannels];
            for (int x = 0; x < mWidth; x++)
            {
                Color32 lC = GetPixel(x, aY);
                int i = 1 + x * lChannels;
                lRow[i] = lC.r;
                lRow[i + 1] = lC.g;
                lRow[i + 2] = lC.b;
                if (aAlpha)
                {
                    lRow[i + 3] = lC.a;
                }
            }
            return lRow;
        }

        internal bool EncodesAlpha { get { return HasAlpha; } }
        internal bool IsBlank { get { return mPixels == null; } }
    }

    // Reads the pixel size from PNG (IHDR) and JPEG (SOFn) headers.
    internal static class ImageSize
    {
        internal static bool Read(byte[] aData, out int aWidth, out int aHeight)
        {
            aWidth = 0;
            aHeight = 0;
            if (aData == null)
            {
                return false;
            }
            if (aData.Length >= 24 && aData[0] == 0x89 && aData[1] == 'P' && aData[2] == 'N' && aData[3] == 'G')
            {
                aWidth = (aData[16] << 24) | (aData[17] << 16) | (aData[18] << 8) | aData[19];
                aHeight = (aData[20] << 24) | (aData[21] << 16) | (aData[22] << 8) | aData[23];
                return true;
            }
            if (aData.Length >= 4 && aData[0] == 0xFF && aData[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < aData.Length && aData[i] == 0xFF)
                {
                    byte lMarker = aData[i + 1];
                    int lLength = (aData[i + 2] << 8) | aData[i + 3];
                    if (lMarker >= 0xC0 && lMarker <= 0xCF && lMarker != 0xC4 && lMarker != 0xC8 && lMarker != 0xCC)
                    {
                        aHeight = (aData[i + 5] << 8) | aData[i + 6];
                        aWidth = (aData[i + 7] << 8) | aData[i + 8];
                        return true;
                    }
                    i += 2 + lLength;
                }
            }
            return false;
        }
    }

    // PNG writer: 8-bit RGB or RGBA, rows unfiltered, zlib-compressed, with real CRCs.
    internal static class Png
    {
        private static uint[] mCrcTable;

        internal static byte[] Encode(Texture2D aTexture)
        {
            bool lAlpha = aTexture.EncodesAlpha;
            MemoryStream lOut = new MemoryStream();
            lOut.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A });
            byte[] lHeader = new byte[13];
            WriteInt(lHeader, 0, aTexture.width);
            WriteInt(lHeader, 4, aTexture.height);
            lHeader[8] = 8;
            lHeader[9] = (byte)(lAlpha ? 6 : 2);
            WriteChunk(lOut, "IHDR", lHeader);
            MemoryStream lImage = new MemoryStream();
            using (ZLibStream lZip = new ZLibStream(lImage, CompressionLevel.Fastest, true))
            {
                byte[] lBlankRow = aTexture.IsBlank ? aTexture.PngRow(0, lAlpha) : null;
                // PNG rows run top to bottom; texture rows bottom to top.
                for (int y = aTexture.height - 1; y >= 0; y--)
                {
                    lZip.Write(lBlankRow ?? aTexture.PngRow(y, lAlpha));
                }
            }
            WriteChunk(lOut, "IDAT", lImage.ToArray());
            WriteChunk(lOut, "IEND", new byte[0]);
            return lOut.ToArray();
        }

        private static void WriteInt(byte[] aBuffer, int aAt, int aValue)
        {
            aBuffer[aAt] = (byte)(aValue >> 24);
            aBuffer[aAt + 1] = (byte)(aValue >> 16);
            aBuffer[aAt + 2] = (byte)(aValue >> 8);
            aBuffer[aAt + 3] = (byte)aValue;
        }

        private static void WriteChunk(Stream aOut, string aType, byte[] aData)
        {
            byte[] lNumber = new byte[4];
            WriteInt(lNumber, 0, aData.Length);
            aOut.Write(lNumber);
            byte[] lTyped = new byte[4 + aData.Length];
            for (int i = 0; i < 4; i++)
            {
                lTyped[i] = (byte)aType[i];
            }
            Array.Copy(aData, 0, lTyped, 4, aData.Length);
            aOut.Write(lTyped);
            WriteInt(lNumber, 0, (int)Crc(lTyped));
            aOut.Write(lNumber);
        }

        private static uint Crc(byte[] aData)
        {
            if (mCrcTable == null)
            {
                uint[] lTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    lTable[n] = c;
                }
                mCrcTable = lTable;
            }
            uint lCrc = 0xFFFFFFFFu;
            foreach (byte b in aData)
            {
                lCrc = mCrcTable[(lCrc ^ b) & 0xFF] ^ (lCrc >> 8);
            }
            return lCrc ^ 0xFFFFFFFFu;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int aWidth, int aHeight, int aDepth)
        {
            mWidth = aWidth;
            mHeight = aHeight;
            depth = aDepth;
        }

        public static RenderTexture active { get; set; }

        public int depth { get; set; }
        public int antiAliasing { get; set; } = 1;

        /// <summary>
        /// Empty, as there is no GPU memory to free; in Unity this releases the texture's hardware
        /// resources.
        /// </summary>
        public void Release()
        {
        }
    }

    public class Sprite : Object
    {
        public Sprite()
        {
            texture = new Texture2D();
            rect = new Rect(0, 0, texture.width, texture.height);
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// aPivot is ignored and the sprite keeps no pivot, where Unity stores it as the sprite's
        /// pivot.
        /// </summary>
        public static Sprite Create(Texture2D aTexture, Rect aRect, Vector2 aPivot)
        {
            Sprite lSprite = new Sprite();
            lSprite.texture = aTexture;
            lSprite.rect = aRect;
            return lSprite;
        }
    }
}
