/*
 * Holds the shared BindManager for a dialog, taken from the view-model arguments.
 */
namespace SpriteEditor.ViewModel
{
	// Dialogのみ継承先作ってない。
	// ボタンマッピング以外に独自の処理がないため、継承先作る必要がない。
	internal class DialogViewModel
	{
		public DialogViewModel(ViewModelArgs args)
		{
			Bind = args.BindManager;
		}

		public readonly BindManager Bind;
	}
}
