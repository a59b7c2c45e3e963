/*
 * Backs the frame rename dialog: a modal service created per instance supplies the current name,
 * and OK passes the new name back.
 */
using SpriteEditor.Application;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class ModalWindowRenameFrameViewModel
	{
		public BindManager Bind;

		private ModalRenameFrameAppService modal;

		public string InitialName => modal.InitialName;

		public ModalWindowRenameFrameViewModel(ViewModelArgs args)
		{
			Bind = args.BindManager;
			modal = args.App.ModalWindow.CreateRenameFrame();
		}

		public void OK(string name)
		{
			modal.Execute(name);
		}
	}
}
