/*
 * Shows a Windows Forms open-file dialog filtered by the requested file types. It reports whether
 * the user confirmed, together with the dialog's file name.
 */
using System.Windows.Forms;

namespace SpriteEditor;

class WindowsGUIOpenDialogService : IOpenDialogService {
    public WindowsGUIDialogText FormatText { get; }
    public WindowsGUIOpenDialogService() {
        FormatText = new WindowsGUIDialogText();
    }
    public OpenDialogResult Show(FileType[] fileTypes) {
        using var openFileDialog = new OpenFileDialog();
        openFileDialog.Filter = FormatText.GetFilter(fileTypes);
        // The file name is returned even on cancel, paired with false, so callers must check the
        // flag first.
        if(openFileDialog.ShowDialog() == DialogResult.OK) {
            return new OpenDialogResult(true, openFileDialog.FileName);
        } else {
            return new OpenDialogResult(false, openFileDialog.FileName);
        }
    }

    /// <summary>
    /// Works like the other overload, but the dialog starts in the given folder with the given file
    /// name already filled in.
    /// </summary>
    public OpenDialogResult Show(FileType[] fileTypes, string initialDirectory, string initialFileName) {
        using var openFileDialog = new OpenFileDialog();
        openFileDialog.Filter = FormatText.GetFilter(fileTypes);
        openFileDialog.InitialDirectory = initialDirectory;
        openFileDialog.FileName = initialFileName;
        if(openFileDialog.ShowDialog() == DialogResult.OK) {
            return new OpenDialogResult(true, openFileDialog.FileName);
        } else {
            return new OpenDialogResult(false, openFileDialog.FileName);
        }
    }
}
