/*
 * Defines the button sets a dialog can show, the title and button captions, and the answers an
 * error dialog returns.
 */
namespace SpriteEditor
{
    internal enum DialogButtonType
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel,
        SaveDontSaveCancel,
    }

    internal struct DialogNormalViewModelPropertyStrings
    {
        public string Title;
        public string OKButton;
        public string CancelButton;
        public string ApplyButton;
        public string YesButton;
        public string NoButton;
        public string SaveButton;
        public string DontSaveButton;
    }

    /// <summary>
    /// Cancel is the zero member, so default(ErrorDialogResult) is Cancel.
    /// </summary>
    internal enum ErrorDialogResult
    {
        Cancel,
        Yes,
        No,
    }
}
