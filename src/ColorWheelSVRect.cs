/*
 * A plain helper, not a control, that holds saturation, value and the current hue for the square
 * part of the colour wheel. A 16x16 bitmap of the square's colours for the current hue is rebuilt
 * by SetHue and stretched over Bounds when painted. Saturation grows from left to right and value
 * grows from bottom to top. Select turns a point into saturation and value, SetSV sets them
 * directly, and both raise EvSVChanged.
 */
using System.Drawing.Drawing2D;

namespace SpriteEditor
{
    internal class ColorWheelSVRect
    {

        public event Action EvSVChanged = () => { };

        public BrabeniaColor BorderColor;
        public Point Location;
        public Size Size;
        public bool IsEnabled;


        public float Saturation => saturation;
        public float Value => value;

        private Bitmap bmp;
        private float saturation;
        private float value;
        /// <summary>
        /// Set only by updateBmp, and also read in Paint to choose the marker's contrast colour.
        /// </summary>
        private float hue;

        public Rectangle Bounds => new Rectangle(Location, Size);
        public int X => Location.X;
        public int Y => Location.Y;
        public int Width => Size.Width;
        public int Height => Size.Height;

        //============================================================
        //		コンストラクタ
        //============================================================
        public ColorWheelSVRect()
        {
            bmp = new Bitmap(16, 16);
            updateBmp(0);
        }

        //============================================================
        //		カラーマップを更新する
        //============================================================
        private void updateBmp(float hue)
        {
            this.hue = hue;

            for (int y = 0; y < bmp.Height; y++)
            {
                // Interior rows 1 to 14 run from value 1 down to 0 in 13 steps, and rows 0 and 15
                // repeat the clamped end values. Columns do the same for saturation, running from
                // 0 to 1.
                float vf = 1 - Brabenia.Clamp((y - 1f) / (bmp.Height - 3f), 0, 1);

                for (int x = 0; x < bmp.Width; x++)
                {
                    float sf = Brabenia.Clamp((x - 1f) / (bmp.Width - 3f), 0, 1);

                    var col = BrabeniaColor.FromAHSV(
                        1f, hue, sf, vf);
                    // Each hue change makes 256 SetPixel calls, one for each pixel of the 16x16
                    // map.
                    bmp.SetPixel(x, y, col.ToColor());
                }
            }
        }

        //============================================================
        //		ピクセルに入っているか
        //============================================================
        public bool Contains(Point pt)
        {
            return Bounds.Contains(pt);
        }



        //============================================================
        //		値を選択
        //============================================================
        public void Select(Point pt)
        {
            // Example: with Width 98, a point 49 pixels in from the left gives saturation 0.5. The
            // top edge gives value 1 and the bottom edge value 0.
            saturation = Brabenia.Clamp((float)(pt.X - X) / Width, 0, 1);
            value = Brabenia.Clamp(1 - (float)(pt.Y - Y) / Height, 0, 1);
            // Raised on every call, even when nothing changed.
            EvSVChanged();
        }

        //============================================================
        //		値をセットする
        //============================================================
        public void SetSV(float saturation, float value)
        {
            // Raises the event only when either value differs; both values are stored without
            // clamping.
            if (saturation != this.saturation ||
                value != this.value)
            {
                this.saturation = saturation;
                this.value = value;
                EvSVChanged();
            }
        }

        //============================================================
        //		背景の色相
        //============================================================
        public void SetHue(float hue)
        {
            // Rebuilds the colour map but raises no event, because saturation and value stay the
            // same.
            updateBmp(hue);
        }

        //============================================================
        //		描画
        //============================================================
        public void Paint(Graphics g, float dpiScale)
        {
            var rect = Bounds;
            var frame = new Rectangle(X, Y, Width - 1, Height - 1);

            // Default smoothing is used for the stretched bitmap, then anti-aliasing for the
            // border and marker.
            g.SmoothingMode = SmoothingMode.Default;

            // カラーマップ
            if (IsEnabled)
            {
                // The source rectangle covers pixels 1 to 14, where saturation and value span 0 to
                // 1; the outer ring of repeated pixels is not drawn.
                g.DrawImage(bmp, rect, 1, 1, bmp.Width - 2, bmp.Height - 2, GraphicsUnit.Pixel);
            }
            else
            {
                using (var brush = new SolidBrush(Color.FromArgb(224, 224, 224)))
                    g.FillRectangle(brush, rect);
            }

            g.SmoothingMode = SmoothingMode.AntiAlias;

            // 枠
            using (Pen borderPen = new Pen(BorderColor.ToColor(), 1f * dpiScale))
            {
                g.DrawRectangle(borderPen, frame);
            }

            // 選択した色を反映
            if (IsEnabled)
            {
                // RGBを算出
                var rgb = BrabeniaColor.FromAHSV(1, hue, saturation, value);

                // 白っぽいなら黒い枠、黒っぽいなら白い枠
                bool isWhite = (rgb.NormalizedR * 0.299f +
                                rgb.NormalizedG * 0.587f +
                                rgb.NormalizedB * 0.114f) < 0.5f
                            ;

                // 彩度・明度から点の座標を算出
                var pos = new PointF(
                    rect.X + 1 + saturation * (rect.Width - 2),
                    rect.Y + 1 + (1 - value) * (rect.Height - 2)
                    );

                // 表示
                using (Pen pen = new Pen(Color.Black, 2))
                {
                    // The marker centre is inset one pixel from each side: saturation 0 sits at
                    // rect.X + 1 and saturation 1 at the right edge minus 1, with value 1 at the
                    // top.
                    g.DrawEllipse(pen,
                        pos.X - 4, pos.Y - 4,
                        7, 7);
                }

                // 表示
                if (isWhite)
                {
                    // For dark colours a white ring is drawn over the black one, clipped to the
                    // inside of the frame, so any part of the marker beyond the square's edge
                    // stays black.
                    g.SetClip(new RectangleF(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2));

                    using (Pen pen = new Pen(Color.White, 2))
                    {
                        g.DrawEllipse(pen,
                            pos.X - 4, pos.Y - 4,
                            7, 7);
                    }

                    g.ResetClip();
                }
            }
        }
    }
}
