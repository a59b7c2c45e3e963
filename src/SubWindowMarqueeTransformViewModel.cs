/*
 * Backs the marquee transform sub-window by forwarding Start, the scale, rotation and flip values,
 * and End to one mode service created in the constructor.
 */
using SpriteEditor.ViewModel;
using System.Drawing;

namespace SpriteEditor
{
    internal class SubWindowMarqueeTransformViewModel
    {
        public readonly BindManager Bind;
        Application.ModeMarqueeTransformAppService mode;

        public Point WindowLocation => mode.WindowLocation;

        /// <summary>
        /// Width and height are read through the mode service's original marquee rectangle on each
        /// access, not stored here.
        /// </summary>
        public int OriginalWidth => mode.OriginalMarqueeRect.Width;
        public int OriginalHeight => mode.OriginalMarqueeRect.Height;

        public SubWindowMarqueeTransformViewModel(ViewModelArgs args)
        {
            Bind = args.BindManager;
            mode = args.App.Modes.CreateModeMarqueeTransformAppService();
        }

        public void Init()
        {
            mode.Start();
        }

        public void End(bool execute, Point location)
        {
            mode.End(execute, location);
        }

        /// <summary>
        /// All five values are passed together on every change.
        /// </summary>
        public void SetValue(float scaleX, float scaleY, float angle, bool flipH, bool flipV)
        {
            mode.SetValues(scaleX, scaleY, angle, flipH, flipV);
        }
    }
}
