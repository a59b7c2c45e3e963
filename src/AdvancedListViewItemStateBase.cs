/*
 * Holds per-item layout state: bounds stored in a CoordRegion and the DPI scale in an
 * EmittingObject starting at 1, with their change events re-raised as EvSizeChanged and
 * EvDpiScaleChanged.
 */
using System.Windows.Forms;

namespace SpriteEditor
{
	internal class AdvancedListViewItemStateBase
	{
		public event Action EvDpiScaleChanged = () => { };
		public event Action EvSizeChanged = () => { };

		private EmittingObject<float> dpiScale;
		private CoordRegion region;

		public float DpiScale
		{
			get => dpiScale.Value;
			set => dpiScale.Value = value;
		}

		public Padding Margin { get; set; }
		public int ZIndex { get; set; }

		public Rectangle Bounds { get => region.Rect; set => region.Rect = value; }
		public Point Location { get => region.Location; set => region.Location = value; }
		public Size Size { get => region.Size; set => region.Size = value; }
		public int X => region.X;
		public int Y => region.Y;
		public int Width { get => region.Width; set => region.Width = value; }
		public int Height { get => region.Height; set => region.Height = value; }

		/// <summary>
		/// Center and Middle are midpoints using integer halves; X 10 with Width 31 gives 25.
		/// </summary>
		public int Center => region.X + region.Width / 2;

		public int Middle => region.Y + region.Height / 2;

		public AdvancedListViewItemStateBase()
		{
			dpiScale = new EmittingObject<float>(1f);
			dpiScale.EvChanged += () => { EvDpiScaleChanged(); };

			region = new CoordRegion();
			region.EvSizeChanged += () => { EvSizeChanged(); };

		}

		public int DpiRound(float value) =>
			Brabenia.RoundI(value * DpiScale);

		/// <summary>
		/// Each dimension is scaled and rounded on its own.
		/// </summary>
		public Size DpiSize(float w, float h) =>
			new Size(Brabenia.RoundI(w * DpiScale), Brabenia.RoundI(h * DpiScale));
	}
}
