/*
 * Backs the animation speed dialog. A new modal service is created per instance, the dialog reads
 * its starting fps from that service, and OK sends the chosen fps back.
 */
using SpriteEditor.Application;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class ModalWindowAnimationSpeedViewModel
	{
		public BindManager Bind;

		private ModalAnimationSpeedAppService modal;

		public float InitialFps => modal.InitialFps;

		public ModalWindowAnimationSpeedViewModel(ViewModelArgs args)
		{
			Bind = args.BindManager;
			modal = args.App.ModalWindow.CreateAnimationSpeed();
		}

		public void OK(float fps)
		{
			modal.Execute(fps);
		}
	}
}
