// Stand-in for the Unity engine (UnityEngine): Texture2D, an image of RGBA pixels; LoadImage reads PNG/JPEG sizes, EncodeToPNG writes a real PNG. Not Unity's code; written from the game's calls.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>
    /// Holds a width, a height and a lazily allocated RGBA byte buffer. LoadImage reads only the
    /// size from a PNG header or a JPEG start-of-frame marker and clears the buffer, unlike Unity,
    /// which decodes the pixels. EncodeToPNG writes that buffer as a real PNG, storing rows
    /// top-first.
    /// </summary>
    public class Texture2D : Texture
    {
        TextureFormat m_format;
        byte[] m_pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            w = width;
            h = height;
            m_format = textureFormat;
        }

        // RGBA bytes, bottom row first.
        byte[] Pixels
        {
            get { return m_pixels ?? (m_pixels = new byte[w * h * 4]); }
        }

        public bool LoadImage(byte[] data)
        {
            int width = 0, height = 0;
            if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = Big32(data, 16);
                height = Big32(data, 20);
                m_format = TextureFormat.RGBA32;
            }
            else if (data != null && data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 8 < data.Length;)
                {
                    if (data[i] != 0xFF)
                    {
                        break;
                    }
                    byte m = data[i + 1];
                    if (m == 0xFF || m == 0x01 || (m >= 0xD0 && m <= 0xD9))
                    {
                        i += m == 0xFF ? 1 : 2;
                        continue;
                    }
                    if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                    {
                        height = (data[i + 5] << 8) | data[i + 6];
                        width = (data[i + 7] << 8) | data[i + 8];
                        break;
                    }
                    i += 2 + ((data[i + 2] << 8) | data[i + 3]);
                }
                m_format = TextureFormat.RGB24;
            }
            if (width <= 0 || height <= 0)
            {
                return false;
            }
            w = width;
            h = height;
            m_pixels = null;
            return true;
        }

        static int Big32(byte[] d, int i) => (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3];

        // The screen shows nothing: the pixels read are opaque black.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            byte[] p = Pixels;
            for (int y = destY; y < Math.Min(h, destY + (int)source.height); y++)
            {
                for (int x = destX; x < Math.Min(w, destX + (int)source.width); x++)
                {
                    int i = (y * w + x) * 4;
                    p[i] = p[i + 1] = p[i + 2] = 0;
                    p[i + 3] = 255;
                }
            }
        }

        /// <summary>
        /// Does nothing here, unlike Unity, which uploads pixel changes to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// Does nothing here, unlike Unity, which converts the texture to a compressed format.
        /// </summary>
        public void Compress(bool highQuality)
        {
        }

        public byte[] EncodeToPNG()
        {
            bool rgb = m_format == TextureFormat.RGB24;
            int bpp = rgb ? 3 : 4;
            byte[] p = Pixels;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + w * bpp];
                for (int y = h - 1; y >= 0; y--)
                {
                    for (int x = 0; x < w; x++)
                    {
                        Buffer.BlockCopy(p, (y * w + x) * 4, row, 1 + x * bpp, bpp);
                    }
                    z.Write(row, 0, row.Length);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            Put32(ihdr, 0, w);
            Put32(ihdr, 4, h);
            ihdr[8] = 8;
            ihdr[9] = (byte)(rgb ? 2 : 6);
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Put32(byte[] d, int i, int v)
        {
            d[i] = (byte)(v >> 24);
            d[i + 1] = (byte)(v >> 16);
            d[i + 2] = (byte)(v >> 8);
            d[i + 3] = (byte)v;
        }

        static uint[] crcTable;

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            Put32(head, 0, data.Length);
            for (int i = 0; i < 4; i++)
            {
                head[4 + i] = (byte)type[i];
            }
            if (crcTable == null)
            {
                crcTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    crcTable[n] = c;
                }
            }
            uint crc = 0xFFFFFFFFu;
            for (int i = 4; i < 8; i++)
            {
                crc = crcTable[(crc ^ head[i]) & 0xFF] ^ (crc >> 8);
            }
            foreach (byte b in data)
            {
                crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            var tail = new byte[4];
            Put32(tail, 0, (int)(crc ^ 0xFFFFFFFFu));
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            s.Write(tail, 0, 4);
        }
    }
}
