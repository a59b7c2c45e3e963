/*
 * Moves layer data through the Windows clipboard under its own custom format name. Set turns an
 * IntermediateData into encoded fragments, stores them as one byte array and may add a plain
 * bitmap; Get decodes the array back.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class ClipboardServiceLayerCopy
    {
        private const string FORMAT_NAME = "BrabeniaLayer";

        public bool Contains()
        {
            return Clipboard.ContainsData(FORMAT_NAME);
        }

        /// <summary>
        /// Any miss gives a new empty IntermediateData rather than null: no clipboard object, no
        /// byte array under the format, or a decode without data.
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

            // A null encoding returns early, leaving whatever was already on the clipboard.
            if (fragments is null)
            {
                return;
            }

            // The buffer length is the sum of all fragment lengths, and pos advances by each
            // copied length, so fragments sit back to back.
            var buf = new byte[fragments.Sum(x => x.Length)];
            var pos = 0;
            for (var i = 0; i < fragments.Length; i++)
            {
                Array.Copy(fragments[i], 0, buf, pos, fragments[i].Length);
                pos += fragments[i].Length;
            }

            dataObject.SetData(FORMAT_NAME, buf);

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
