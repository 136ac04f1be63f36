/*
 * Converts between a base64 string and gzip bytes. Compress decodes the base64 and gzips the raw
 * bytes, and Decompress reverses both steps. Bad base64 throws FormatException.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace ConvenientLib.Compressions.Utils
{
    /// <summary>base64 이미지 ↔ gzip 바이트</summary>
    public static class GZipUtils
    {
        public static byte[] Compress(string base64)
        {
            var bytes = Convert.FromBase64String(base64);
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    gzip.Write(bytes, 0, bytes.Length);
                }
                // Read after the GZipStream is disposed so its final block is flushed. ToArray
                // still works even though disposing gzip also closed output.
                return output.ToArray();
            }
        }

        public static string Decompress(byte[] data)
        {
            using (var input = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                input.CopyTo(output);
                return Convert.ToBase64String(output.ToArray());
            }
        }
    }
}
