/*
 * Moves palette data through the Windows clipboard under a custom format name. Set encodes an
 * IntermediateData, concatenates the fragments into one byte array and stores only that; Get
 * decodes it back.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class ClipboardServicePaletteCopy
    {
        private const string FORMAT_NAME = "BrabeniaPalette";

        public bool Contains()
        {
            return Clipboard.ContainsData(FORMAT_NAME);
        }

        /// <summary>
        /// Any missing or undecodable clipboard content yields a new empty IntermediateData, so the
        /// result is never null.
        /// </summary>
        public IntermediateData Get()
        {
            var clipboard = Clipboard.GetDataObject();
            if (null != clipboard)
            {
                if (clipboard.GetData(FORMAT_NAME) is byte[] bytes)
                {
                    var result = CanvasBinaryDecoder.Decode(bytes);
                    if (null != result.IntermediateData)
                    {
                        return result.IntermediateData;
                    }
                }
            }

            return new IntermediateData();
        }

        public void Set(IntermediateData med)
        {
            var dataObject = new DataObject();
            var fragments = CanvasBinaryEncoder.Encode(med);

            if (fragments is null)
            {
                return;
            }

            // Fragments are copied in order: lengths 3 and 5 give an 8-byte buffer, with the
            // second fragment starting at offset 3.
            var buf = new byte[fragments.Sum(x => x.Length)];
            var pos = 0;
            for (var i = 0; i < fragments.Length; i++)
            {
                Array.Copy(fragments[i], 0, buf, pos, fragments[i].Length);
                pos += fragments[i].Length;
            }

            dataObject.SetData(FORMAT_NAME, buf);

            // Passing true keeps the data on the clipboard after the application exits.
            Clipboard.SetDataObject(dataObject, true);
        }
    }
}
