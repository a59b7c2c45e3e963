/*
 * Shows an open-file dialog for the given file types, optionally starting in a given directory
 * with a given file name.
 */
namespace SpriteEditor
{
    internal interface IOpenDialogService
    {
        WindowsGUIDialogText FormatText { get; }

        OpenDialogResult Show(FileType[] fileTypes);
        OpenDialogResult Show(FileType[] fileTypes, string initDirectory, string initFileName);
    }
}
