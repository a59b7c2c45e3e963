/*
 * Gives the view one property per top-level view model, all built from the same stored arguments.
 */
using SpriteEditor.Application;
using SpriteEditor.ViewModel;
using Application = SpriteEditor.Application;

namespace SpriteEditor.ViewModel
{
    internal class ViewModelFactory
    {
        ViewModelArgs args;

        /// <summary>
        /// Every property is expression-bodied, so each read constructs a new instance. For classes
        /// like ColorPickerViewModel, that also means new event subscriptions, so callers should
        /// read each property once and keep the result.
        /// </summary>
        public MainWindowViewModel MainWindow => new(args);
        public MainWindowHeaderViewModel Header => new(args);
        public MainWindowBodyViewModel Body => new(args);
        public MainWindowFooterViewModel Footer => new(args);
        public CanvasEditViewModel CanvasEdit => new(args);
        public ToolMenuViewModel ToolMenu => new(args);
        public ToolOptionViewModel ToolOption => new(args);
        public ColorPickerViewModel ColorPicker => new(args);
        public PaletteViewModel Palette => new(args);
        public LayerListViewModel LayerList => new(args);
        public FrameAnimationViewModel FrameAnimation => new(args);
        public SpriteAnimationViewModel SpriteAnimation => new(args);
        public SpritePlayerViewModel SpritePlayer => new(args);
        public PreviewViewModel Preview => new(args);
        public LaunchWindowViewModel LaunchWindow => new(args);

        public ViewModelFactory(ViewModelArgs args)
        {
            this.args = args;
        }
    }
}
