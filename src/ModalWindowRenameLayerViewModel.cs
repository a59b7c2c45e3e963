/*
 * Backs the rename-layer modal. It gets a rename service from the application's modal-window
 * factory, exposes that service's initial name, and forwards the confirmed name to it.
 */
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
    internal class ModalWindowRenameLayerViewModel
    {
        public BindManager Bind;
        Application.ModalRenameLayerAppService modal;

        public string InitialName => modal.InitialName;

        public ModalWindowRenameLayerViewModel(ViewModelArgs args)
        {
            Bind = args.BindManager;
            modal = args.App.ModalWindow.CreateRenameLayer();
        }

        public void OK(string name)
        {
            modal.Execute(name);
        }
    }
}
