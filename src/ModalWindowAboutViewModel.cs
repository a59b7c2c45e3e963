/*
 * Holds only the bind manager for the About window and reads no application service.
 */
using SpriteEditor.Application;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class ModalWindowAboutViewModel
	{
		public BindManager Bind;

		public ModalWindowAboutViewModel(ViewModelArgs args)
		{
			Bind = args.BindManager;
		}
	}
}
