// Stand-in for Selrifen.Zip, the product's own namespace for the zip library SharpZipLib: Deflater and
// DeflaterOutputStream hand on to the SharpZipLib package (zlib data; closing the stream closes the one under it).
using System.IO;

namespace Selrifen.Zip.Zip.Compression
{
    public class Deflater : ICSharpCode.SharpZipLib.Zip.Compression.Deflater
    {
        public Deflater(int level) : base(level)
        {
        }
    }
}

namespace Selrifen.Zip.Zip.Compression.Streams
{
    public class DeflaterOutputStream : ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream
    {
        public DeflaterOutputStream(Stream baseOutputStream, Deflater deflater, int bufferSize) : base(baseOutputStream, deflater, bufferSize)
        {
        }
    }
}
