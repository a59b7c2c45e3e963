/*
 * Opens each editor dialog modally over the parent form. Every Show method asks the view model
 * factory for the matching view model and builds the dialog with it. It then blocks in ShowDialog
 * until the user closes the dialog, and disposes the dialog afterwards. SetFactory must be called
 * before any Show method, because the factory is dereferenced with the null-forgiving operator and
 * a missing one throws NullReferenceException. A parent that was never set is passed to ShowDialog
 * as null.
 */
using SpriteEditor.Infrastructure;
using SpriteEditor.ViewModel;
using System.Windows.Forms;

namespace SpriteEditor.Windows
{
    class WindowsModalWindow : IModalWindow
    {
        // SubWindowのViewModelを作るクラス
        private SubWindowViewModelFactory? vmFactory;

        // このSubWindowの親
        private Form? parent;

        // SubWindowのViewModelを作るクラスをセット
        public void SetFactory(SubWindowViewModelFactory vmFactory)
        {
            this.vmFactory = vmFactory;
        }

        // 親のウインドウを設定します
        public void SetParent(Form parent)
        {
            this.parent = parent;
        }

        public void ShowNewCanvas()
        {
            var ModalWindow = new ModalWindowNewCanvas(vmFactory!.CreateNewCanvas());
            // ShowDialog returns only after the dialog closes. A form shown modally is not
            // disposed when it closes, so the explicit Dispose call is needed.
            ModalWindow.ShowDialog(parent);
            ModalWindow.Dispose();
        }

        public void ShowExportImage()
        {
            var ModalWindow = new ModalWindowExportImage(vmFactory!.CreateExportImage());
            ModalWindow.ShowDialog(parent);
            ModalWindow.Dispose();
        }

        public void ShowExportImageSequence()
        {
            var ModalWindow = new ModalWindowExportImageSequence(vmFactory!.CreateExportImageSequence());
            ModalWindow.ShowDialog(parent);
            ModalWindow.Dispose();
        }

        public void ShowEditorSettings(EditorSettingsPageType page)
        {
            // Besides the view model, the page argument is passed through unchanged to the
            // settings dialog.
            var ModalWindow = new ModalWindowEditorSettings(vmFactory!.CreateEditorSettings(), page);
            ModalWindow.ShowDialog(parent);
            ModalWindow.Dispose();
        }

        public void ShowRenameLayer()
        {
            var ModalWindow = new ModalWindowRenameLayer(vmFactory!.CreateRenameLayer());
            ModalWindow.ShowDialog(parent);
            ModalWindow.Dispose();
        }

        public void ShowRenameFrame()
        {
            var ModalWindow = new ModalWindowRenameFrame(vmFactory!.CreateRenameFrame());
            ModalWindow.ShowDialog(parent);
            ModalWindow.Dispose();
        }

        public void ShowAnimationSpeed()
        {
            var ModalWindow = new ModalWindowAnimationSpeed(vmFactory!.CreateAnimationSpeed());
            ModalWindow.ShowDialog(parent);
            ModalWindow.Dispose();
        }


        public void ShowAbout()
        {
            var ModalWindow = new ModalWindowAbout(vmFactory!.CreateAbout());
            ModalWindow.ShowDialog(parent);
            ModalWindow.Dispose();
        }

    }
}
