// Replacement for the 7-Zip LZMA SDK types that ChunkedMap7z uses (the SDK is not served here):
// the coding itself is handed on to SharpCompress's LZMA encoder and decoder.
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip
{
    public interface ICodeProgress
    {
        void SetProgress(long inSize, long outSize);
    }
}

namespace SevenZip.Compression.LZMA
{
    public class Encoder
    {
        private LzmaEncoderProperties _properties = new LzmaEncoderProperties();

        /// <summary>Writes the 5 property bytes that a Decoder needs.</summary>
        public void WriteCoderProperties(Stream outStream)
        {
            byte[] properties = new LzmaStream(_properties, false, new MemoryStream()).Properties;
            outStream.Write(properties, 0, properties.Length);
        }

        /// <summary>Compresses the rest of inStream into outStream; the sizes and progress are not used.</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            using (LzmaStream lzma = new LzmaStream(_properties, false, outStream))
            {
                inStream.CopyTo(lzma);
            }
        }
    }

    public class Decoder
    {
        private SharpCompress.Compressors.LZMA.Decoder _decoder = new SharpCompress.Compressors.LZMA.Decoder();

        public void SetDecoderProperties(byte[] properties)
        {
            _decoder.SetDecoderProperties(properties);
        }

        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            _decoder.Code(inStream, outStream, inSize, outSize, null);
        }
    }
}
