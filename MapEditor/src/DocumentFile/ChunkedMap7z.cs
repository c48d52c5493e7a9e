/*
 * Reads and writes a map as an LZMA-compressed chunked map stream. Save serialises the map into
 * memory with ChunkedMap.Save, then writes three things in order: the five coder property bytes,
 * the uncompressed length as eight little-endian bytes, and the compressed data. Load reads the
 * same header in the same order, decompresses into memory and hands the rewound stream to
 * ChunkedMap.Load. Progress reports are discarded.
 */
using System;
using System.Text;
using System.IO;
using MapEditor.Document;
using SevenZip.Compression.LZMA;
using SevenZip;

namespace MapEditor.DocumentFile
{
    internal class ChunkedMap7z
    {
        public static Map Load(string filename, TilesetTable globalTilesets)
        {
            SevenZip.Compression.LZMA.Decoder decoder = new SevenZip.Compression.LZMA.Decoder();

            using (Stream input = File.OpenRead(filename))
            {
                byte[] properties = new byte[5];
                input.Read(properties, 0, 5);
                decoder.SetDecoderProperties(properties);

                using (MemoryStream output = new MemoryStream())
                {
                    long outSize = 0;
                    int v;
                    for (int i = 0; i < 8; i++)
                    {
                        v = input.ReadByte();
                        if (v < 0)
                            throw (new Exception("Can't Read 1"));
                        // Each byte lands eight bits above the previous one. For example, bytes
                        // 0x10 and 0x27 followed by six zeros give 0x2710, which is 10000 bytes.
                        outSize |= ((long)v) << (8 * i);
                    }

                    // Everything after the 13 header bytes (5 property bytes plus 8 length bytes)
                    // is compressed data.
                    long compressedSize = input.Length - input.Position;

                    decoder.Code(input, output, compressedSize, outSize, new Progress());                   

                    output.Position = 0;
                    return ChunkedMap.Load(output, globalTilesets);
                }
            }
        }

        public static void Save(Map map, string filename)
        {
            SevenZip.Compression.LZMA.Encoder encoder = new SevenZip.Compression.LZMA.Encoder();

            using (Stream output = File.Open(filename, FileMode.Create))
            {
                encoder.WriteCoderProperties(output);

                using (MemoryStream input = new MemoryStream())
                {
                    ChunkedMap.Save(map, input);

                    // Rewound so the encoder reads the serialised map from the start.
                    input.Position = 0;

                    long fileSize = input.Length;
                    for (int i = 0; i < 8; i++)
                        output.WriteByte((Byte)(fileSize >> (8 * i)));

                    // Passing -1 for both sizes leaves them unspecified, so the encoder reads
                    // until the input ends; the real length is already in the header.
                    encoder.Code(input, output, -1, -1, new Progress());
                }
            }
        }

        private class Progress : ICodeProgress
        {
            public void SetProgress(long inSize, long outSize) { }
        }
    }
}
