using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
	/// <summary>
	/// Shows the colour being picked over a two-colour check pattern, optionally with its RGB
	/// values.
	/// </summary>
	class ColorPreviewBox : AdvancedPanel
	{
		public BrabeniaColor ViewColor
		{
			get => viewColor;
			set
			{
				viewColor = value;
				Invalidate();
			}
		}
		public SqStyleDuoColor BgPattern
		{
			get => bgPattern;
			set
			{
				bgPattern = value;
				Invalidate();
			}
		}
		public bool RgbVisible
		{
			get => rgbVisible;
			set
			{
				if (value != rgbVisible)
				{
					rgbVisible = value;
					Invalidate();
				}
			}
		}
		public bool IsEnabled
		{
			get => isEnabled;
			set
			{
				if (value != isEnabled)
				{
					isEnabled = value;
					Invalidate();
				}
			}
		}

		public event Action EvMouseEnter = () => { };
		public event Action EvMouseLeave = () => { };

		BrabeniaColor viewColor = BrabeniaColor.White;
		SqStyleDuoColor bgPattern;
		bool rgbVisible = true;
		bool isEnabled = true;

		public ColorPreviewBox()
		{
			DoubleBuffered = true;
			MouseEnter += (x, y) => EvMouseEnter();
			MouseLeave += (x, y) => EvMouseLeave();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var g = e.Graphics;
			var rect = new Rectangle(0, 0, Width - 1, Height - 1);

			// Drawn like the colour swatches of the footer: the sample, then a grey outline.
			GeneralPainter.ColorSample(g, rect, bgPattern, viewColor, rgbVisible);
			using (var pen = new Pen(Color.FromArgb(128, 128, 128)))
			{
				g.DrawRectangle(pen, rect);
			}

			if (!isEnabled)
			{
				// Disabled looks like the other picker parts: the back colour laid over at the
				// shared disabled opacity.
				using (var frost = new SolidBrush(Color.FromArgb(255 - WindowsGUI.DISABLED_OPACITY_I, BackColor.R, BackColor.G, BackColor.B)))
				{
					g.FillRectangle(frost, e.ClipRectangle);
				}
			}
		}
	}
}
