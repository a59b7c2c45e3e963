/*
 * Acts as a thin facade that forwards each dialog request and each service registration to
 * op.Dialog, holding nothing but the operator reference. The Show overloads return the operator's
 * result types unchanged, and the overloads taking initialDirectory and initialFileName pass those
 * values along.
 */
namespace SpriteEditor;

class UiStateManagerDialog
{
    private UiStateOperator op;

    public UiStateManagerDialog(UiStateOperator op)
    {
        this.op = op;
    }

    public ErrorDialogResult ShowErrorDialog(DialogButtonType type, string text)
        => op.Dialog.ShowErrorDialog(type, text);
    
    public NormalDialogResult ShowNormaDialog(DialogButtonType type, string text)
        => op.Dialog.ShowNormaDialog(type, text);

    public SaveDialogResult ShowSaveDialog(FileType[] fileTypes, FileType defaultType)
        => op.Dialog.ShowSaveDialog(fileTypes, defaultType);
    
    public SaveDialogResult ShowSaveDialog(FileType[] fileTypes, FileType defaultType, string initialDirectory, string initialFileName)
        => op.Dialog.ShowSaveDialog(fileTypes, defaultType, initialDirectory, initialFileName);
    
    public OpenDialogResult ShowOpenDialog(FileType[] fileTypes)
        => op.Dialog.ShowOpenDialog(fileTypes);

    public OpenDialogResult ShowOpenDialog(FileType[] fileTypes, string initialDirectory, string initialFileName)
        => op.Dialog.ShowOpenDialog(fileTypes, initialDirectory, initialFileName);

    /// <summary>
    /// The Set methods hand implementations of the dialog interfaces to the operator without
    /// keeping them here.
    /// </summary>
    public void SetErrorDialogService(IErrorDialogService errorDialog)
        => op.Dialog.SetErrorDialogService(errorDialog);

    public void SetNormalDialogService(INormalDialogService normalDialog)
        => op.Dialog.SetNormalDialogService(normalDialog);

    public void SetSaveDialogService(ISaveDialogService saveDialog)
        => op.Dialog.SetSaveDialogService(saveDialog);

    public void SetOpenDialogService(IOpenDialogService openDialog)
        => op.Dialog.SetOpenDialogService(openDialog);
}
