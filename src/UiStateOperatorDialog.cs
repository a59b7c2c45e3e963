/*
 * Holds optional dialog services and sends each show request to the service registered for that
 * kind of dialog. Until a service is set through its Set method, Show returns a negative result
 * instead: Cancel for error and normal dialogs, and a false result with an empty string for save
 * and open dialogs. Callers can therefore treat a missing service like a dismissed dialog.
 */
namespace SpriteEditor;

internal class UiStateOperatorDialog
{
    IErrorDialogService? errorDialog;
    INormalDialogService? normalDialog;
    ISaveDialogService? saveDialog;
    IOpenDialogService? openDialog;

    public UiStateOperatorDialog()
    {

    }

    public ErrorDialogResult ShowErrorDialog(DialogButtonType type, string text)
    {
        if (errorDialog != null)
        {
            return errorDialog.Show(type, text);
        }

        return ErrorDialogResult.Cancel;
    }

    public NormalDialogResult ShowNormaDialog(DialogButtonType type, string text)
    {
        if (normalDialog != null)
        {
            return normalDialog.Show(type, text);
        }

        return NormalDialogResult.Cancel;
    }

    public SaveDialogResult ShowSaveDialog(FileType[] fileTypes, FileType defaultType)
    {
        if (saveDialog != null)
        {
            return saveDialog.Show(fileTypes, defaultType);
        }

        return new SaveDialogResult(false, "");
    }

    public SaveDialogResult ShowSaveDialog(FileType[] fileTypes, FileType defaultType, string initialDirectory, string initialFileName)
    {
        if (saveDialog != null)
        {
            return saveDialog.Show(fileTypes, defaultType, initialDirectory, initialFileName);
        }

        return new SaveDialogResult(false, "");
    }

    public OpenDialogResult ShowOpenDialog(FileType[] fileTypes)
    {
        if (openDialog != null)
        {
            return openDialog.Show(fileTypes);
        }

        return new OpenDialogResult(false, "");
    }

    public OpenDialogResult ShowOpenDialog(FileType[] fileTypes, string initialDirectory, string initialFileName)
    {
        if (openDialog != null)
        {
            return openDialog.Show(fileTypes, initialDirectory, initialFileName);
        }

        return new OpenDialogResult(false, "");
    }

    /// <summary>
    /// Each setter replaces any earlier service of its kind.
    /// </summary>
    public void SetErrorDialogService(IErrorDialogService errorDialog)
    {
        this.errorDialog = errorDialog;
    }

    public void SetNormalDialogService(INormalDialogService normalDialog)
    {
        this.normalDialog = normalDialog;
    }

    public void SetSaveDialogService(ISaveDialogService saveDialog)
    {
        this.saveDialog = saveDialog;
    }

    public void SetOpenDialogService(IOpenDialogService openDialog)
    {
        this.openDialog = openDialog;
    }
}
