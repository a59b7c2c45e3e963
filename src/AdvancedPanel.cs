/*
 * A Panel with the same DPI scaling helpers as AdvancedForm and a margin that starts at zero. It
 * exposes its position, size and margin through IGroupableComponent by forwarding each member to
 * the matching Control property.
 */
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class AdvancedPanel : Panel, IGroupableComponent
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
		public Point DpiPoint(float x, float y) { return new Point(DpiRound(x), DpiRound(y)); }
		public Size DpiSize(float w, float h) { return new Size(DpiRound(w), DpiRound(h)); }
		public Size DpiSize(SizeF size) { return new Size(DpiRound(size.Width), DpiRound(size.Height)); }
		/// <summary>
		/// All four sides are required here, because this version has no zero defaults and no
		/// single-value overload.
		/// </summary>
		public Padding DpiPadding(float left, float top, float right, float bottom)
		{ return new Padding(DpiRound(left), DpiRound(top), DpiRound(right), DpiRound(bottom)); }
		public Rectangle DpiRect(float x, float y, float w, float h)
		{ return new Rectangle(DpiRound(x), DpiRound(y), DpiRound(w), DpiRound(h)); }

		//============================================================
		//		コンストラクタ
		//============================================================
		public AdvancedPanel() : base()
		{
			// Replaces the control's default outer margin with zero, so panels placed next to each
			// other add no spacing unless a margin is set later.
			Margin = new Padding(0);
		}


		//============================================================
		//		グループ機能だけ
		//============================================================
		Point IGroupableComponent.Location
		{
			// Each interface member reads and writes the panel's own Control property, so code
			// that moves or resizes through the interface moves the real control.
			get => Location;
			set => Location = value;
		}
		Size IGroupableComponent.Size
		{
			get => Size;
			set => Size = value;
		}

		int IGroupableComponent.Width
		{
			get => Width;
			set => Width = value;
		}
		int IGroupableComponent.Height
		{
			get => Height;
			set => Height = value;
		}

		/// <summary>
		/// The edge values are read-only through the interface; position and size can change only
		/// through Location, Size, Width and Height.
		/// </summary>
		int IGroupableComponent.Left	=> Left;
		int IGroupableComponent.Right	=> Right;
		int IGroupableComponent.Top		=> Top;
		int IGroupableComponent.Bottom	=> Bottom;

		Padding IGroupableComponent.Margin
		{
			get => Margin;
			set => Margin = value;
		}
	}
}
