/*
 * Turns a string into Base64 text holding a 4-byte length of its UTF-8 bytes followed by their
 * gzip form, and turns such text back into the string. Decompress undoes Compress: it reads that
 * length prefix to size its output buffer, so it expects input in exactly that layout.
 */
using System;
using System.Text;
using System.IO;
using System.IO.Compression;

namespace MyHandSender
{
    class Compressor
    {

        public Compressor()
        {

        }

        public string Compress(string uncompressedString)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(uncompressedString);
            MemoryStream ms = new MemoryStream();
            // leaveOpen is true so the memory stream can still be read after the gzip stream is
            // disposed; disposing it writes the remaining compressed data and the gzip trailer.
            using (GZipStream gzip = new GZipStream(ms, CompressionMode.Compress, true))
            {
                gzip.Write(bytes, 0, bytes.Length);

            }
            ms.Position = 0;

            byte[] compressedBytes = new byte[ms.Length];
            ms.Read(compressedBytes, 0, compressedBytes.Length);

            byte[] gZipBuffer = new byte[compressedBytes.Length + 4];
            System.Buffer.BlockCopy(compressedBytes, 0, gZipBuffer, 4, compressedBytes.Length);
            // The first four bytes hold the uncompressed byte count in the machine's byte order;
            // for "abc" on a little-endian machine that is 03 00 00 00.
            System.Buffer.BlockCopy(BitConverter.GetBytes(bytes.Length), 0, gZipBuffer, 0, 4);
            return Convert.ToBase64String(gZipBuffer);
        }



        public string Decompress(string compressedString)
        {
            byte[] compressedBytes = Convert.FromBase64String(compressedString);

            using (MemoryStream memoryStream = new MemoryStream())
            {
                int dataLength = BitConverter.ToInt32(compressedBytes, 0);
                memoryStream.Write(compressedBytes, 4, compressedBytes.Length - 4);



                byte[] buffer = new byte[dataLength];

                memoryStream.Position = 0;
                using (GZipStream gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
                {
                    int offset = 0;
                    int read;
                    while (offset < buffer.Length && (read = gZipStream.Read(buffer, offset, buffer.Length - offset)) > 0)
                    {
                        offset += read;
                    }
                }


                return Encoding.UTF8.GetString(buffer);
            }
        }

    }
}
