/*
 * Reads a whole file into one byte array, or writes a sequence of byte arrays one after another
 * into a single file.
 */
namespace SpriteEditor.Common
{
    using System.IO;

    internal class BinaryIO
    {
        public static byte[] Load(string filePath)
        {
            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // The buffer is sized to the file length and filled by one read call.
                var demand = new byte[fs.Length];
                fs.Read(demand, 0, demand.Length);
                fs.Close();
                return demand;
            }
        }

        public static void Save(byte[][] bytes, string filePath)
        {
            // FileMode.Create replaces any existing file, and the arrays are written in their
            // order within the outer array.
            using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                foreach (var b in bytes)
                {
                    fs.Write(b);
                }
                fs.Close();
            }
        }
    }
}
