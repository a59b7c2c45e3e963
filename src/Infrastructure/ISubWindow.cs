/*
 * Declares show commands for sub-windows; only layout settings takes an argument, a starting
 * panel.
 */
namespace SpriteEditor.Infrastructure
{
	internal interface ISubWindow
	{
		void ShowCanvasResize();
		void ShowGridResize();
		void ShowMarqueeShiftColor();
		void ShowMarqueeTransform();
		void ShowLayoutSettings(EditorPanelType startPanel);
	}
}
