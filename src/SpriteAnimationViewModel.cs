/*
 * Groups the sprite animation menu and list view models, builds both from the same arguments and
 * exposes the shared bind manager.
 */
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class SpriteAnimationViewModel
	{
		public readonly SpriteAnimationMenuViewModel MenuViewModel;
		public readonly SpriteAnimationListViewModel ListViewModel;
		public readonly BindManager Bind;

		public SpriteAnimationViewModel(ViewModelArgs args)
		{
			MenuViewModel = new(args);
			ListViewModel = new(args);
			Bind = args.BindManager;
		}
	}
}
