/*
 * Moves frame data through the Windows clipboard under a custom format name. Set encodes an
 * IntermediateData into byte fragments, joins them into one array and stores it, adding a bitmap
 * when one exists; Get decodes that array back.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class ClipboardServiceFrameCopy
    {
        private const string FORMAT_NAME = "BrabeniaFrame";

        public bool Contains()
        {
            return Clipboard.ContainsData(FORMAT_NAME);
        }

        /// <summary>
        /// Returns a new empty IntermediateData when the format is missing, its data isn't a byte
        /// array, or decoding yields none, so the result is never null.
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

            // Fragments are joined in order: lengths 4, 10 and 2 fill a 16-byte buffer at offsets
            // 0, 4 and 14.
            var buf = new byte[fragments.Sum(x => x.Length)];
            var pos = 0;
            for (var i = 0; i < fragments.Length; i++)
            {
                Array.Copy(fragments[i], 0, buf, pos, fragments[i].Length);
                pos += fragments[i].Length;
            }

            dataObject.SetData(FORMAT_NAME, buf);

            // The clipboard also carries a standard bitmap, but only when both image levels are
            // non-null.
            if (null != med.Image)
            {
                if (null != med.Image.Image)
                {
                    dataObject.SetImage(med.Image.Image.Bitmap);
                }
            }

            Clipboard.SetDataObject(dataObject, true);
        }
    }
}
