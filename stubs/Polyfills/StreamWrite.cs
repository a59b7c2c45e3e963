// Stands in for Stream.Write(ReadOnlySpan<byte>) (.NET Core 2.1+), which net48 lacks, for the whole
// byte arrays the editor passes to it.
namespace System.IO
{
    public static class StreamWrite
    {
        public static void Write(this Stream stream, byte[] buffer)
        {
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
