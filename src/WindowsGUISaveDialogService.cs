/*
 * Shows a Windows Forms save-file dialog whose filter lists the given file types and preselects
 * the default one. It returns the confirm flag and the file name.
 */
using System;
using System.Windows.Forms;

namespace SpriteEditor {
    internal class WindowsGUISaveDialogService : ISaveDialogService {
        public WindowsGUIDialogText FormatText { get; }
        public WindowsGUISaveDialogService() {
            FormatText = new WindowsGUIDialogText();
        }

        public SaveDialogResult Show(FileType[] fileTypes, FileType defaultType) {
            using SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = FormatText.GetFilter(fileTypes);
            // For types [Canvas, Png] with default Png, IndexOf gives 1, so FilterIndex is 2. A
            // default that is absent from the array gives -1 + 1 = 0.
            saveFileDialog.FilterIndex = Array.IndexOf(fileTypes, defaultType) + 1;// FilterIndexは1始まり

            // FileName is returned on cancel as well, paired with false.
            if(saveFileDialog.ShowDialog() == DialogResult.OK) {
                return new SaveDialogResult(true, saveFileDialog.FileName);
            } else {
                return new SaveDialogResult(false, saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// This overload also sets the starting folder and the suggested file name.
        /// </summary>
        public SaveDialogResult Show(FileType[] fileTypes, FileType defaultType, string initialDirectory, string initialFileName) {
            using SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = FormatText.GetFilter(fileTypes);
            saveFileDialog.FilterIndex = Array.IndexOf(fileTypes, defaultType) + 1;// FilterIndexは1始まり
            saveFileDialog.InitialDirectory = initialDirectory;
            saveFileDialog.FileName = initialFileName;

            if(saveFileDialog.ShowDialog() == DialogResult.OK) {
                return new SaveDialogResult(true, saveFileDialog.FileName);
            } else {
                return new SaveDialogResult(false, saveFileDialog.FileName);
            }
        }
    }
}
