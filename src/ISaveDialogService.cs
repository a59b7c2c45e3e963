/*
 * Shows a save-file dialog for the given file types with a defaultType argument, optionally
 * starting in a given directory with a given file name.
 */
namespace SpriteEditor
{
    internal interface ISaveDialogService
    {
        WindowsGUIDialogText FormatText { get; }

        SaveDialogResult Show(FileType[] fileTypes, FileType defaultType);
        SaveDialogResult Show(FileType[] fileTypes, FileType defaultType, string initDirectory, string initFileName);
    }
}
