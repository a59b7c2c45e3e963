/*
 * A panel that combines a hue ring and a saturation/value square into one HSV picker. A press
 * reported by MouseEventAgent selects whichever part lies under the cursor, and later drag moves
 * keep feeding that same part even after the cursor leaves it. A hue change first rebuilds the
 * square's colour map through SetHue and then raises EvHSVChanged. Both parts draw themselves into
 * this panel's Graphics during OnPaint.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SpriteEditor
{
	internal class ColorWheel : AdvancedPanel
	{
		//============================================================
		//		プロパティ
		//============================================================
		public event Action EvMouseEnter = () => { };
		public event Action EvMouseLeave = () => { };
		public event Action EvHSVCanceled = () => { }; // HSVの変更がキャンセルされた場合
		public event Action EvHSVChanged = () => { };

		public float Hue => hueWheel.Hue;
		public float Saturation => svRect.Saturation;
		public float Value => svRect.Value;

		public BrabeniaColor BorderColor
		{
			get => hueWheel.BorderColor;

			set
			{
				hueWheel.BorderColor = value;
				svRect.BorderColor = value;
			}
		}
		public bool IsEnabled
		{
			get => isEnabled;

			set
			{
				isEnabled = value;
				hueWheel.IsEnabled = value;
				svRect.IsEnabled = value;
				Invalidate();
			}
		}


		//============================================================
		//		変数
		//============================================================
		private ColorWheelHueWheel hueWheel;
		private ColorWheelSVRect svRect;
		private MouseEventAgent mouseEvent;
		/// <summary>
		/// Starts false, so until IsEnabled is set the wheel ignores presses and drags and paints
		/// the disabled overlay.
		/// </summary>
		private bool isEnabled;

		private bool isDraggingHue;
		private bool isDraggingSV;

		//============================================================
		//		コンストラクタ
		//============================================================
		public ColorWheel()
		{
			DoubleBuffered = true;

			mouseEvent = new MouseEventAgent(this);
			mouseEvent.EvMouseDown		+= onMouseDown;
			mouseEvent.EvDragMove		+= onDragMove;
			mouseEvent.EvDragEnd		+= onDragEnd;
			mouseEvent.EvDragCancel		+= onDragCancel;

			hueWheel = new ColorWheelHueWheel();
			hueWheel.EvHueChanged += onHueChanged;

			svRect = new ColorWheelSVRect();
			svRect.EvSVChanged += onSVChanged;

			MouseEnter		+= (x , y) => EvMouseEnter ();
			MouseLeave		+= (x , y) => EvMouseLeave ();

			// The first layout uses the panel's default size; OnSizeChanged recomputes the layout
			// on every resize.
			setLayout();
		}
		//============================================================
		//		レイアウトを調整する
		//============================================================
		private void setLayout()
		{
			// Example at scale 1 and size 200x200: a pad of 4 leaves 192x192, so the ring is 192
			// pixels across at (4, 4) with a band of 21.12 pixels.
			var pad		= Brabenia.RoundI(4f * DpiScale);
			var bounds	= new Rectangle(pad, pad, Width - pad * 2, Height - pad * 2);
			var size	= Brabenia.Min(bounds.Width, bounds.Height);

			hueWheel.Location		= new Point((Width - size) / 2, (Height - size) / 2);
			hueWheel.Size			= new Size(size, size);
			hueWheel.WheelWidth		= size * 0.11f;

			// The square is about 51% of the ring's size and centred. For a 192-pixel ring, (192 -
			// 97.92) / 2 = 47.04 is rounded by Brabenia.RoundI and taken off each side, leaving
			// roughly 98 pixels.
			var offset	= Brabenia.RoundI((size - (size * 0.51f)) / 2);
			var size2	= size - offset * 2;

			svRect.Location	= new Point((Width - size2) / 2, (Height - size2) / 2);
			svRect.Size		= new Size(size2, size2);
		}
		//============================================================
		//		値の設定
		//============================================================
		public void SetHSV(float h, float s, float v)
		{
			// Hue is set first because its change event passes the new hue to the square, so the
			// square's colour map is already current when SetSV runs. Each part raises its event
			// only if its value changed, so one call can raise EvHSVChanged twice.
			hueWheel.SetHue(h);
			svRect.SetSV(s, v);
		}
		//============================================================
		//		イベント
		//============================================================
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			setLayout();
			Invalidate();
		}

		private void onMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			if (isEnabled == false)
			{
				return;
			}

			// The ring is tested first; a press outside both parts starts no drag.
			if (hueWheel.Contains(e.Location))
			{
				hueWheel.Select(e.Location);
				isDraggingHue = true;
				Invalidate();
			}
			else if (svRect.Contains(e.Location))
			{
				svRect.Select(e.Location);
				isDraggingSV = true;
				Invalidate();
			}
		}
		private void onDragMove(System.Windows.Forms.MouseEventArgs e)
		{
			if (isEnabled == false)
			{
				return;
			}

			if (isDraggingHue)
			{
				hueWheel.Select(e.Location);
				Invalidate();
			}
			else if (isDraggingSV)
			{
				svRect.Select(e.Location);
				Invalidate();
			}
		}
		private void onDragEnd(System.Windows.Forms.MouseEventArgs e)
		{
			isDraggingHue = false;
			isDraggingSV = false;
		}
		private void onDragCancel(MouseButtons button)
		{
			isDraggingHue = false;
			isDraggingSV = false;

			// The wheel does not restore earlier values here; it only clears the drag flags and
			// raises EvHSVCanceled.
			EvHSVCanceled();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// The ring is drawn before the square, and the translucent overlay after both, so when
			// disabled it covers them.
			hueWheel.Paint(e.Graphics, DpiScale);
			svRect.Paint(e.Graphics, DpiScale);

			// 無効状態を上から描画
			if (IsEnabled == false)
			{
				var brush = new SolidBrush(Color.FromArgb(178, BackColor.R, BackColor.G, BackColor.B));
				try { e.Graphics.FillRectangle(brush, e.ClipRectangle); }
				finally { brush?.Dispose(); }
			}
		}
		private void onHueChanged()
		{
			svRect.SetHue(hueWheel.Hue);
			Invalidate();

			EvHSVChanged();
		}
		private void onSVChanged()
		{
			Invalidate();

			EvHSVChanged();
		}
	}
}
