using SpriteEditor.Resources;

namespace SpriteEditor.Domain.Dialog;

/// <summary>
/// Shows messages and file pickers through the platform dialogs. A button set is turned into the
/// button texts the dialogs take: the first button answers Yes, the second No and the third Cancel.
/// </summary>
internal class DialogService {
    private readonly IDialog dialog;
    private readonly IErrorDialog errorDialog;
    private readonly IOpenDialog openDialog;
    private readonly ISaveDialog saveDialog;

    public DialogService( IDialog dialog, IErrorDialog errorDialog, IOpenDialog openDialog, ISaveDialog saveDialog ) {
        this.dialog = dialog;
        this.errorDialog = errorDialog;
        this.openDialog = openDialog;
        this.saveDialog = saveDialog;
    }

    public SqDialogResult Show( SqDialogButtonType type, string text ) {
        (var yes, var no, var cancel) = getButtonTexts( type );
        return dialog.Show( text, Text.AppName, yes, no, cancel );
    }

    public SqDialogResult ShowError( SqDialogButtonType type, string text ) {
        (var yes, var no, var cancel) = getButtonTexts( type );
        return errorDialog.Show( text, Text.Error_Title, yes, no, cancel );
    }

    public SqOpenDialogResult ShowOpen( SqFileType type ) => openDialog.Show( type );

    public SqSaveDialogResult ShowSave( SqFileType type, FilePath initialPath ) => saveDialog.Show( type, initialPath );

    /// <summary>
    /// A null text hides that button. With OKCancel the dialog shows Cancel in the second slot and
    /// still answers Cancel for it.
    /// </summary>
    private static (string yes, string? no, string? cancel) getButtonTexts( SqDialogButtonType type ) => type switch {
        SqDialogButtonType.OKCancel => (Text.General_Ok, null, Text.General_Cancel),
        SqDialogButtonType.YesNo => (Text.Dialog_Yes, Text.Dialog_No, null),
        SqDialogButtonType.YesNoCancel => (Text.Dialog_Yes, Text.Dialog_No, Text.General_Cancel),
        SqDialogButtonType.SaveDontSaveCancel => (Text.Dialog_Save, Text.Dialog_DontSave, Text.General_Cancel),
        _ => (Text.General_Ok, null, null),
    };
}
