/*
 * Builds the view models behind the main menu (file, edit, canvas, select, view, options and help)
 * and the toolbar. Each one receives the same arguments, so all of them share this header's bind
 * manager and application services.
 */
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class MainWindowHeaderViewModel
	{
		public readonly BindManager Bind;
		public readonly MainMenuFileViewModel FileViewModel;
		public readonly MainMenuEditViewModel EditViewModel;
		public readonly MainMenuCanvasViewModel CanvasViewModel;
		public readonly MainMenuSelectViewModel SelectViewModel;
		public readonly MainMenuViewViewModel ViewViewModel;
		public readonly MainMenuOptionsViewModel OptionsViewModel;
		public readonly MainMenuHelpViewModel HelpViewModel;

		public readonly MainToolbarViewModel ToolbarViewModel;

		public MainWindowHeaderViewModel(ViewModelArgs args)
		{
			Bind = args.BindManager;

			FileViewModel = new(args);
			EditViewModel = new(args);
			CanvasViewModel = new(args);
			SelectViewModel = new(args);
			ViewViewModel = new(args);
			OptionsViewModel = new(args);
			HelpViewModel = new(args);

			ToolbarViewModel = new(args);
		}
	}
}
