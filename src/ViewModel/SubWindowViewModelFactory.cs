/*
 * Builds every dialog, modal and sub-window view model from one stored ViewModelArgs, so all of
 * them share the same AppFactory and BindManager.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain.Settings;

namespace SpriteEditor.ViewModel
{
	// ViewModel作るのに毎度couldExecute系のハンドラとか渡すの面倒なので、ファクトリ通して作ることに。
	internal class SubWindowViewModelFactory
	{
		public SubWindowViewModelFactory(ViewModelArgs args)
		{
			this.args = args;
		}

		/// <summary>
		/// Each Create call returns a new instance; nothing is cached or reused.
		/// </summary>
		public DialogViewModel CreateDialog() => new DialogViewModel(args);
		public ModalWindowNewCanvasViewModel CreateNewCanvas() => new ModalWindowNewCanvasViewModel(args);
		public ModalWindowExportImageViewModel CreateExportImage() => new(args);
		public ModalWindowExportImageSequenceViewModel CreateExportImageSequence() => new(args);
		public ModalWindowEditorSettingsViewModel CreateEditorSettings() => new(args);
		public ModalWindowAboutViewModel CreateAbout() => new(args);
		public ModalWindowRenameLayerViewModel CreateRenameLayer() => new(args);
		public ModalWindowRenameFrameViewModel CreateRenameFrame() => new(args);
		public ModalWindowAnimationSpeedViewModel CreateAnimationSpeed() => new(args);

		/// <summary>
		/// Constructing either of these two starts an application mode right away, so each call
		/// starts another mode; call them only when the sub-window is opened.
		/// </summary>
		public SubWindowCanvasResizeViewModel CreateCanvasResize() => new(args);
		public SubWindowGridResizeViewModel CreateGridResize() => new(args);
		public SubWindowMarqueeShiftColorViewModel CreateMarqueeShiftColor() => new(args);
		public SubWindowMarqueeTransformViewModel CreateMarqueeTransform() => new(args);
		public SubWindowLayoutSettingsViewModel CreateLayoutSettings() => new(args);



		private ViewModelArgs args;
	}
}
