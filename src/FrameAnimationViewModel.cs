/*
 * Groups the frame animation menu and list view models, builds both from the same arguments and
 * exposes the shared bind manager.
 */
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class FrameAnimationViewModel
	{
		public readonly FrameAnimationMenuViewModel MenuViewModel;
		public readonly FrameAnimationListViewModel ListViewModel;
		public readonly BindManager Bind;

		public FrameAnimationViewModel(ViewModelArgs args)
		{
			MenuViewModel = new(args);
			ListViewModel = new(args);
			Bind = args.BindManager;
		}
	}
}
