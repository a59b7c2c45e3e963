/*
 * A bordered strip that picks a number by click, drag or mouse wheel. Depending on which
 * constructor built it, it works either on integers from 0 to a maximum or on floats from 0 to 1.
 * Mouse positions are converted from pixels to a value, and every change goes through SetValue,
 * which clamps, stores, raises the matching change event and repaints. Painting draws a
 * checkerboard under a two-colour gradient with a circular marker at the current value. When
 * disabled it draws a flat grey fill under a translucent overlay instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
	class ColorSlider: AdvancedPanel
	{
		//============================================================
		//		プロパティ
		//============================================================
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
		public int IntValue => iValue;
		public float FloatValue => fValue;

		/// <summary>
		/// Only the event for the slider's own mode is raised: integer sliders raise
		/// EvIntValueChanged, and float sliders raise EvFloatValueChanged.
		/// </summary>
		public Action<int>		EvIntValueChanged		= a => { };
		public Action<float>	EvFloatValueChanged		= a => { };

		//============================================================
		//		変数
		//============================================================
		BrabeniaColor		startColor		= BrabeniaColor.FromARGB(255, 255, 255, 0);
		BrabeniaColor		endColor		= BrabeniaColor.FromARGB(255, 0, 255, 255);
		Orientation		orientation		;       // スライダーの基底方向
		ColorType		gradientColorType;      // グラデーションの色種類
		bool			isEnabled		= true; // スライダーが有効かどうか
		//--------------------------------------------------------------
		bool			isInteger		; // 値のタイプが整数か実数か
		// Float
		float		fValue			; // 値  （float）
		float		fWheelMoment	; // マウスホイールで減算する量  （float）
		// Int
		int			iValue			; // 値  （int     ）
		int			iWheelMoment	; // マウスホイールで減算する量  （int     ）
		int			iMaxValue		; // 値の最大値  （int     ）

		bool		isPressed		;       // 現状ボタンを押されているかどうか

		//============================================================
		//		コンストラクタ
		//============================================================
		public ColorSlider(
			Orientation orientation ,
			int wheelMoment ,
			int maxValue
			)
		{
			DoubleBuffered              = true;

			this.orientation            = orientation;

			iValue                      = 0;
			iWheelMoment                = wheelMoment;
			iMaxValue                   = maxValue;

			// In this mode fValue and fWheelMoment are left unset, just as the float constructor
			// leaves iMaxValue and iWheelMoment at zero.
			isInteger                   = true;				// 整数型~~~~
		}
		public ColorSlider(
			Orientation orientation ,
			float wheelMoment
			)
		{
			DoubleBuffered              = true;

			this.orientation            = orientation;

			fValue                      = 0;
			fWheelMoment                = wheelMoment;

			isInteger = false;                          // 実数型~~~~

		}
		//============================================================
		//		カラーのグラデーション
		//============================================================
		// 色の追加
		public void SetGradationColor(BrabeniaColor c0, BrabeniaColor c1, ColorType type)
		{
			startColor			= c0;
			endColor			= c1;
			gradientColorType	= type;
			Invalidate();
		}
		// 色を取得
		private Color getGradationColor(float rate)
		{
			// Only ColorType.Color0 is interpolated; any other type paints every gradient column
			// white.
			switch (gradientColorType)
			{
			// カラー : 
			case ColorType.Color0:
				Color start = startColor.ToColor();
				Color end = endColor.ToColor();
				// Each channel is a linear mix truncated to a byte. Rate 0 gives the start colour
				// and rate 1 the end colour; at rate 0.5, a red of 255 mixed with 0 gives 127.
				byte a = (byte)(start.A * (1f - rate) + end.A * rate);
				byte r = (byte)(start.R * (1f - rate) + end.R * rate);
				byte g = (byte)(start.G * (1f - rate) + end.G * rate);
				byte b = (byte)(start.B * (1f - rate) + end.B * rate);

				return Color.FromArgb(a, r, g, b);
				
			}
			return Color.White;
			
			
		}
		//============================================================
		//		値の設定
		//============================================================
		public void SetValue(float value)
		{
			// In integer mode the value is truncated before clamping, so 127.9 becomes 127 and -3
			// becomes 0. The event and repaint happen only when the stored value actually changes,
			// and float mode follows the same rule after clamping to 0..1.
			if(isInteger)
			{
				// iを変更すべき
				value = Brabenia.Clamp((int)value, 0,iMaxValue);		
				if(value != iValue)
				{
					iValue = (int)value;
					EvIntValueChanged?.Invoke(iValue);
					Invalidate();
				}
			}
			else
			{
				value = Brabenia.Clamp((float)value, 0, 1);
				if (value != fValue)
				{
					fValue = value;
					EvFloatValueChanged?.Invoke(fValue);
					Invalidate();
				}
			}
		}
		//============================================================
		//		px座標を値に変換
		//============================================================
		private float convertPxToValue(Point px)
		{
			// The one-pixel border is skipped: X 1 maps to 0 and X Width-1 maps to 1. With Width
			// 102, X 51 gives 50/100 = 0.5. An integer slider with maximum 255 turns that into
			// 127.5, which SetValue truncates to 127.
			if (orientation == Orientation.Horizontal)
				// Xのみ
				return Brabenia.Clamp((float)(px.X - 1) / (Width - 2), 0, 1);
			else 
				// Yのみ
				return Brabenia.Clamp((float)(px.Y - 1) / (Height - 2), 0, 1);
			
		}
		//============================================================
		//		マウスイベント
		//============================================================
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (IsEnabled)
			{
				// Drag tracking starts only on a press while enabled; OnMouseMove ignores movement
				// until this flag is set.
				isPressed = true;

				if (isInteger)
					SetValue((convertPxToValue(e.Location) * iMaxValue));
				else
					SetValue(convertPxToValue(e.Location));
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if(IsEnabled && isPressed)
			{
				if (isInteger)
					SetValue((convertPxToValue(e.Location) * iMaxValue));
				else
					SetValue(convertPxToValue(e.Location));
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// Cleared whether or not the slider is enabled, so no drag state outlives the button
			// release.
			isPressed= false;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if(isEnabled)
			{
				// Wheel up (positive Delta) lowers the value and wheel down raises it. Each event
				// moves one wheel step whatever the size of Delta, and SetValue clamps the result.
				if (e.Delta > 0)
				{
					// -
					if (isInteger)
						SetValue(iValue - iWheelMoment);
					else
						SetValue(fValue - fWheelMoment);
				}
				else if (e.Delta < 0)
				{
					// +
					if (isInteger)
						SetValue(iValue + iWheelMoment);
					else
						SetValue(fValue + fWheelMoment);					
				}
			}
		}
		//============================================================
		//		描画イベント
		//============================================================
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var g = e.Graphics;

			// 背景
			if(isEnabled)
			{	
				paintBackground(g);
				paintMarker(g);
			}
			else
			{
				using (var brush = new SolidBrush(Color.FromArgb(224, 224, 224)))
					g.FillRectangle(brush, e.ClipRectangle);
			}

			// 枠線
			var border = Color.FromArgb(128, 128, 128);			
			g.DrawRectangle(
					new Pen(border) ,
					new Rectangle(0 , 0 , Width - 1 , Height - 1)
					);

			// 非アクティブ時
			if (!isEnabled)
			{
				// The overlay is the control's back colour at alpha 178, drawn after the border,
				// so it washes out the border as well.
				var brush     = new SolidBrush(Color.FromArgb(178 , BackColor.R , BackColor.G , BackColor.B));
				try{ g.FillRectangle(brush , e.ClipRectangle); }
				finally { brush?.Dispose(); }
			}
			
		}
		//============================================================
		//		背景の描画
		//============================================================
		private void paintBackground(Graphics g)
		{
			// 背景
			g.FillRectangle(new SolidBrush(Color.FromArgb(192 , 192 , 192)) , 0 , 0 , Width, Height);
			// Cells are 8 pixels. Because x and y are multiples of 8, (x+y)%16==0 picks the cells
			// whose column and row indexes add up to an even number, giving a checkerboard that
			// shows through translucent gradient colours.
			for (int y = 0; y < Height; y += 8)
				for (int x = 0; x < Width; x += 8)
					if ((x + y) % 16 == 0)
						g.FillRectangle(new SolidBrush(Color.FromArgb(128, 128, 128)), x, y, 8, 8);

			// グラデーション描写
			if (orientation == Orientation.Horizontal)
			{
				// 横方向
				for(int i = 1 ; i < Width - 1 ; i++)
				{
					// One line is drawn per interior column, with rate (i-1)/(Width-2), so column
					// 1 gets the start colour; this matches the mapping in convertPxToValue.
					var col = getGradationColor((float)(i - 1) / (Width - 2));
					g.DrawLine(
							new Pen(col) , 
							i               , 1, 
							i               , Height - 1
						);
				}
			}
			else
			{
				// 縦方向
				for (int i = 1; i < Height - 1; i++)
				{
					var col = getGradationColor((float)(i - 1) / (Height - 2));
					g.DrawLine(
							new Pen(col),
							1             , i, 
							Width - 1     , i
						);
				}
			}
		}
		//============================================================
		//		マーカーを描画
		//============================================================
		private void paintMarker(Graphics g)
		{
			// マーカーの座標
			float X, Y;                
			if (orientation == Orientation.Horizontal)
			{
				// 横方向
				if (isInteger)
				{
					// The marker position is value divided by maximum, times the interior span,
					// truncated to a whole pixel. For example, value 127 of 255 at Width 102 gives
					// 49.8, so the marker is drawn at X 49.
					X = (int)(((float)iValue / (float)(iMaxValue)) * (Width - 2));
					Y = Height / 2.0f;
				}
				else
				{
					X = (int)(((float)fValue / (float)(1)) * (Width - 2));
					Y = Height / 2.0f;
				}
			}
			else
			{
				// 縦方向
				X = Width / 2.0f;
				if (isInteger)
				{
					Y = (int)(((float)iValue / (float)(iMaxValue)) * (Height - 2));
				}
				else
				{
					Y = (int)(((float)fValue / (float)(1)) * (Height - 2));
				}
			}

			// A grey circle of radius 5 with a white circle one pixel inside it keeps the marker
			// visible over both light and dark gradient colours.
			float r = 5;
			Color color = Color.FromArgb(128, 128, 128);
			g.DrawEllipse
				(Pens.White , 
					new RectangleF(X - r + 1 , Y - r + 1, r * 2 - 2, r * 2 - 2));
			g.DrawEllipse
				(new Pen(color), new RectangleF(X - r, Y - r, r * 2, r * 2));

		}
		//============================================================
		//		リサイズイベント
		//============================================================
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// The gradient and the marker position both depend on size, so any resize forces a
			// full repaint.
			Invalidate();
		}
	}
}
