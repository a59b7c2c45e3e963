/*
 * Builds Windows Forms file-dialog filter strings from a list of file types. The labels are
 * public, non-readonly fields, so callers can replace them before building a filter.
 */
namespace SpriteEditor {
    internal class WindowsGUIDialogText {
        public string AllSupportedFormats = "All Formats";
        public string CanvasFile = "Canvas Files";
        public string PngFile = "PNG Files";
        public string JpgFile = "JPG Files";
        public string BmpFile = "BMP Files";
        public string AllFiles = "All Files";

        /// <summary>
        /// Appends one label|pattern pair per type, separated by |. For [Png, AllFiles] the result
        /// is "PNG Files|*.png|All Files|*.*". An empty array returns an empty string, and a type
        /// with no case adds nothing except its leading separator.
        /// </summary>
        public string GetFilter(FileType[] types) {
            string filter = "";
            for(int i = 0; i < types.Length; i++) {
                if(i > 0) {
                    filter += "|";
                }
                // Canvas file extension, used by both the Canvas entry and the all-supported
                // entry.
                string ext = "spcv";
                switch(types[i]) {
                    case FileType.AllSupportedFormats: {
                        filter += AllSupportedFormats + "|*." + ext + ";*.png;*.jpg;*.jpeg;*.bmp";
                        break;
                    }
                    case FileType.Canvas: {
                        filter += CanvasFile + "|*." + ext;
                        break;
                    }
                    case FileType.Png: {
                        filter += PngFile + "|*.png";
                        break;
                    }
                    case FileType.Jpg: {
                        filter += JpgFile + "|*.jpg;*jpeg";
                        break;
                    }
                    case FileType.Bmp: {
                        filter += BmpFile + "|*.bmp";
                        break;
                    }
                    case FileType.AllFiles: {
                        filter += AllFiles + "|*.*";
                        break;
                    }
                }
            }
            return filter;
        }
    }
}
