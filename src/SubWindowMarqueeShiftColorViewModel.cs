/*
 * Backs the marquee shift-color sub-window by forwarding Start, a shift amount and End to one mode
 * service created in the constructor. End's flag says whether the shift is applied.
 */
using SpriteEditor.ViewModel;
using System.Drawing;

namespace SpriteEditor
{
    internal class SubWindowMarqueeShiftColorViewModel
    {
        public readonly BindManager Bind;
        Application.ModeMarqueeShiftColorAppService mode;

        public Point WindowLocation => mode.WindowLocation;

        /// <summary>
        /// Fixed at zero; unlike WindowLocation, it does not read the mode service.
        /// </summary>
        public int OriginalShiftAmount => 0;

        public SubWindowMarqueeShiftColorViewModel(ViewModelArgs args)
        {
            Bind = args.BindManager;
            mode = args.App.Modes.CreateModeMarqueeShiftColorAppService();
        }

        public void Init()
        {
            mode.Start();
        }

        public void End(bool execute, Point location)
        {
            mode.End(execute, location);
        }

        public void SetValue(int shiftAmount)
        {
            mode.SetValues(shiftAmount);
        }
    }
}
