/*
 * Gives a Form helpers that convert layout sizes given at a base scale into pixel values for the
 * current display scale. Each helper multiplies by DpiScale and rounds through Brabenia.RoundI.
 */
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class AdvancedForm : Form
	{
		private const float BASIC_DPI = 96f;

		//============================================================
		//		プロパティ
		//============================================================
		public float DpiScale => WindowsGUI.GetDpiScale();

		//============================================================
		//		DPI変化に対応する関数
		//============================================================
		public int DpiRound(float value) { return Brabenia.RoundI(value * DpiScale); }
		/// <summary>
		/// DpiScale calls WindowsGUI.GetDpiScale on every access instead of caching it, so a scale
		/// change applies from the next helper call. Each coordinate is scaled and rounded
		/// separately.
		/// </summary>
		public Point DpiPoint(float x, float y) { return new Point(DpiRound(x), DpiRound(y)); }
		public Size DpiSize(float w, float h) { return new Size(Brabenia.RoundI(w * DpiScale), Brabenia.RoundI(h * DpiScale)); }
		public Size DpiSize(SizeF size) { return new Size(DpiRound(size.Width), DpiRound(size.Height)); }
		/// <summary>
		/// Every side defaults to zero, so callers can give only the sides they need, as in
		/// DpiPadding(top: 4).
		/// </summary>
		public Padding DpiPadding(float left = 0, float top = 0, float right = 0, float bottom = 0)
		{ return new Padding(DpiRound(left), DpiRound(top), DpiRound(right), DpiRound(bottom)); }
		public Padding DpiPadding(float all) { return new Padding(DpiRound(all)); }
		public Rectangle DpiRect(float x, float y, float w, float h)
		{ return new Rectangle(DpiRound(x), DpiRound(y), DpiRound(w), DpiRound(h)); }

	}
}
