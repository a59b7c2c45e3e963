/*
 * An OpenTK GL control that registers itself with GLPaint when constructed and scales values by
 * the current DPI.
 */
using OpenTK.GLControl;

namespace SpriteEditor
{
	internal class AdvancedGLControl : GLControl
	{
		private const float BASIC_DPI = 96f;

		public float DpiScale => WindowsGUI.GetDpiScale();

		public int DpiRound(float value) => Brabenia.RoundI(value * DpiScale);

		public AdvancedGLControl()
		{
			GLPaint.AddGLControl(this);
		}
	}
}
