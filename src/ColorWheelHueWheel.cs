/*
 * A plain helper, not a control, that holds the hue and the geometry of a hue ring drawn by its
 * owner. A 256x256 bitmap, coloured only by angle around its centre, is built once in the
 * constructor. Paint stretches that bitmap into Bounds and clips it to the ring between the outer
 * circle and a circle one WheelWidth inside it. Contains tests a point against that ring, and
 * Select turns a point's angle into a hue from 0 to 1, measured from HueDirection.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SpriteEditor
{
	internal class ColorWheelHueWheel
	{
		public event Action EvHueChanged = () => { };

		public BrabeniaColor BorderColor;
		public Point Location;
		public Size Size;
		public float WheelWidth;
		/// <summary>
		/// Angle in radians at which hue 0 sits, in screen coordinates where y grows downward. The
		/// bitmap uses the value present when the constructor runs, so a later change moves the
		/// marker and changes Select, but not the drawn colours.
		/// </summary>
		public float HueDirection;
		public bool IsEnabled;


		public float Hue => hue;

		private Bitmap bmp;
		private float hue;

		public Rectangle Bounds => new Rectangle(Location, Size);
		public int X => Location.X;
		public int Y => Location.Y;
		public int Width => Size.Width;
		public int Height => Size.Height;

		//============================================================
		//		コンストラクタ
		//============================================================
		public ColorWheelHueWheel()
		{
			HueDirection = 3.6651914f;	// 210度
			bmp = new Bitmap(256, 256);
			updateBmp();
		}

		//============================================================
		//		色相環の描画
		//============================================================
		private Bitmap updateBmp()
		{
			PointF center = new PointF(bmp.Width / 2.0f - 0.5f, bmp.Height / 2.0f - 0.5f);
			for (int y = 0; y < bmp.Height; y++)
			{
				float dY = 0 + y - center.Y;
				for (int x = 0; x < bmp.Width; x++)
				{
					float dX = 0 + x - center.X;
					float r = MathF.Atan2(dY, dX);
					// Only the angle matters, so every pixel on a ray from the centre gets the
					// same fully saturated, full-value colour; the while loops fold the result
					// into 0..1.
					float h = (r - HueDirection) / Brabenia.Pi2f;
					while (h < 0) h += 1;
					while (h > 1) h -= 1;

					var col = BrabeniaColor.FromAHSV(1, h, 1, 1);
					bmp.SetPixel(x, y, col.ToColor());
				}
			}

			return bmp;
		}

		//============================================================
		//		ピクセルが円環内にあるか
		//============================================================
		public bool Contains(Point pt)
		{
			// The radius comes from Width alone, so the ring is treated as a circle with diameter
			// Width. Points exactly on either edge count as inside.
			float r = Width / 2f;
			float r2 = r - WheelWidth;

			PointF center = new PointF(X + Width / 2f, Y + Height / 2f);

			float p2 = MathF.Sqrt(
				(pt.X - center.X) * (pt.X - center.X) +
				(pt.Y - center.Y) * (pt.Y - center.Y));

			return (r2 <= p2 && p2 <= r);
		}

		//============================================================
		//		値を選択
		//============================================================
		public void Select(Point pt)
		{
			float dX = pt.X - (X + Width / 2f);
			float h = MathF.Atan2(pt.Y - (Y + Height / 2f), dX);

			// 色相を算出本体
			h = ((h - HueDirection) % Brabenia.Pi2f + Brabenia.Pi2f) % Brabenia.Pi2f;
			// 0 ~ 2pi を 0 ~ 1 に正規化
			hue = Brabenia.Clamp(h / Brabenia.Pi2f, 0, 1);

			// Raised on every call, even when the hue is unchanged, while SetHue raises it only on
			// a real change and does not clamp.
			EvHueChanged();
		}

		//============================================================
		//		値をセットする
		//============================================================
		public void SetHue(float hue)
		{
			if (hue != this.hue)
			{
				this.hue = hue;
				EvHueChanged();
			}
		}

		//============================================================
		//		描画
		//============================================================
		public void Paint(Graphics g, float dpiScale)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;

			var rect = Bounds;
			var ellipse = new Rectangle(X, Y, Width - 1, Height - 1);

			// 描画領域クリップ
			{
				var inner = new RectangleF(
					X + WheelWidth, Y + WheelWidth, Width - WheelWidth * 2, Height - WheelWidth * 2);
				var innerEllipse = new RectangleF(inner.X, inner.Y, inner.Width - 1f, inner.Height - 1f);

				var clip = new GraphicsPath();
				var clip2 = new GraphicsPath();
				clip.AddEllipse(ellipse);
				clip2.AddEllipse(innerEllipse);
				// Both ellipses go into one path; under the path's default alternate fill the
				// inner disc is excluded, so the clip is only the ring.
				clip.AddPath(clip2, false);

				g.SetClip(new Region(clip), CombineMode.Replace);
			}

			// 色相環
			if (IsEnabled)
			{
				g.DrawImage(bmp, rect, 1, 1, bmp.Width - 2, bmp.Height - 2, GraphicsUnit.Pixel);
			}
			else
			{
				using (var brush = new SolidBrush(Color.FromArgb(224, 224, 224)))
					g.FillRectangle(brush, rect);
			}

			// クリップを戻す
			g.ResetClip();

			// 枠
			using (Pen borderPen = new Pen(BorderColor.ToColor(), 1f * dpiScale))
			{
				g.DrawEllipse(borderPen, ellipse);

				var inner = new RectangleF(
					X + WheelWidth,
					Y + WheelWidth, Width - WheelWidth * 2, Height - WheelWidth * 2);
				var innerRect = new RectangleF(inner.X, inner.Y, inner.Width - 1f, inner.Height - 1f);

				g.DrawEllipse(borderPen, innerRect);
			}

			// 選択した色を反映
			if (IsEnabled)
			{
				// 選択中の色
				BrabeniaColor hueCol = BrabeniaColor.FromAHSV(1f, hue, 1, 1);

				// 白っぽいなら黒い枠、黒っぽいなら白い枠
				bool isWhite = (hueCol.NormalizedR * 0.299f +
								hueCol.NormalizedG * 0.587f +
								hueCol.NormalizedB * 0.114f) < 0.5f
							;

				// 色相から点の座標を算出
				float len = (Width - WheelWidth) / 2 - 1f;
				// The marker sits at radius (Width - WheelWidth)/2 - 1, which is roughly the
				// middle of the band, at the hue's angle plus HueDirection; this is the inverse of
				// Select.
				PointF pos = new PointF(
					X + Width / 2f + MathF.Cos((hue * Brabenia.Pi2f + HueDirection)) * len ,
					Y + Width / 2f + MathF.Sin((hue * Brabenia.Pi2f + HueDirection)) * len
					);

				// 表示
				using (Pen pen = new Pen(isWhite ? Color.White : Color.Black, 2))
				{
					// The pen is white when the hue's weighted luminance (0.299 R + 0.587 G +
					// 0.114 B) is below 0.5 and black otherwise, so the marker contrasts with the
					// ring behind it.
					g.DrawEllipse(pen,
						pos.X - 4, pos.Y - 4,
						7, 7);
				}
			}
		}
	}
}
