/*
 * Declares a footer element with width and margin that paints itself into a given rectangle.
 */
namespace SpriteEditor.Windows
{
	internal interface IFooterDrawerElement
	{
		int Width  { get; }
		int Margin { get; }

		void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle rect);
	}
}
