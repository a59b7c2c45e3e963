/*
 * Builds one shared NormalDialog and gives the dialog view model four Windows dialog services.
 * Error and normal prompts both go through that dialog, whose owner window SetParentWindow
 * supplies.
 */
namespace SpriteEditor;

internal class DialogManager
{
    private DialogViewModel vm;
    private NormalDialog normalDialog;

    public DialogManager(ViewModelProvider vmp)
    {
        normalDialog = new NormalDialog(vmp.NormalDialog);
        vm = vmp.Dialog;
        vm.SetErrorDialogService(new WindowsGUIErrorDialogService(normalDialog));
        vm.SetNormalDialogService(new WindowsGUINormalDialogService(normalDialog));
        vm.SetSaveDialogService(new WindowsGUISaveDialogService());
        vm.SetOpenDialogService(new WindowsGUIOpenDialogService());
    }

    public void SetParentWindow(Form parent)
    {
        normalDialog.ParentWindow = parent;
    }
}
