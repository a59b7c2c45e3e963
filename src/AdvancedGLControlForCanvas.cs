/*
 * Draws canvas widget graphics on the GL surface. PaintWidgetGraphics switches on the graphics
 * type and calls one private painter per kind. Each painter draws only when PaintData is its own
 * data type, and the textured kinds return early on a null texture. Toast text is drawn through a
 * ToastTextureManager that the constructor creates once, using the DPI scale at that moment and a
 * 12-point font of the control's font family; ToastStyle reads and writes its style.
 */
using SpriteEditor.Windows;
using System.Drawing;

namespace SpriteEditor
{
	internal class AdvancedGLControlForCanvas : AdvancedGLControl
	{
		private ToastTextureManager toasts;

		protected SqStyleBox ToastStyle
		{
			get => toasts.Style;
			set => toasts.Style = value;
		}

		public AdvancedGLControlForCanvas()
		{
			toasts = new ToastTextureManager(DpiScale, new Font(Font.Name, 12f));
		}

		protected void PaintWidgetGraphics(ICanvasWidgetGraphics graphics)
		{
			// Types with no case here fall through and draw nothing.
			switch (graphics.Type)
			{
				case CanvasWidgetGraphicsType.TransparencyGrid: paintTransparencyGrid(graphics); break;
				case CanvasWidgetGraphicsType.OnionSkin: paintOnionSkin(graphics); break;
				case CanvasWidgetGraphicsType.Canvas: paintCanvas(graphics); break;
				case CanvasWidgetGraphicsType.TemporaryImage: paintTemporaryImage(graphics); break;
				case CanvasWidgetGraphicsType.Grid: paintGrid(graphics); break;

				case CanvasWidgetGraphicsType.MarqueeBorder: paintMarqueeBorder(graphics); break;

				case CanvasWidgetGraphicsType.CanvasResizePreview: paintCanvasResizePreview(graphics); break;
				case CanvasWidgetGraphicsType.CanvasResizeHandle: paintCanvasResizeHandle(graphics); break;

				case CanvasWidgetGraphicsType.InfoToast: paintInfoToast(graphics); break;
			}
		}

		#region 描画
		#region クリスタルグリッド
		private void paintTransparencyGrid(ICanvasWidgetGraphics painter)
		{
			if (painter.PaintData is CanvasWidgetTransparencyGridGraphicsPaintData data)
			{
				if (data.Texture == null) return;
				GLPaint.CopyTextureTiling32To32(data.Texture, data.Viewport, data.DstRect);
			}
		}
		#endregion

		#region 玉ねぎ
		protected void paintOnionSkin(ICanvasWidgetGraphics painter)
		{
			if (painter.PaintData is CanvasHostPainterDataOnionSkin data)
			{
				if (data.Texture == null) return;
				// The onion skin option carries an alpha and the flips, and its Red, Green and
				// Blue values go to the colour-adjusting draw.
				var opt = new GLDrawTextureOption(data.Alpha, data.FlipH, data.FlipV);
				GLPaint.DrawTextureAdjustColor32To32(data.Texture, data.DstRect, data.SrcRect, data.Red, data.Green, data.Blue, opt);
			}
		}
		#endregion

		#region キャンバス
		private void paintCanvas(ICanvasWidgetGraphics painter)
		{
			if (painter.PaintData is CanvasHostPainterDataCanvas data)
			{
				if (data.Texture == null) return;
				// The canvas and temporary image use an option with flips only, so no alpha is
				// passed.
				var opt = new GLDrawTextureOption(data.FlipH, data.FlipV);
				GLPaint.DrawTexture32To32(data.Texture, data.DstRect, data.SrcRect, opt);
			}
		}
		#endregion

		#region 一時イメージ
		private void paintTemporaryImage(ICanvasWidgetGraphics painter)
		{
			if (painter.PaintData is CanvasHostPainterDataTemporaryImage data)
			{
				if (data.Texture == null) return;
				var opt = new GLDrawTextureOption(data.FlipH, data.FlipV);
				GLPaint.DrawTexture32To32(data.Texture, data.DstRect, data.SrcRect, opt);
			}
		}
		#endregion

		#region グリッド
		private void paintGrid(ICanvasWidgetGraphics painter)
		{
			if (painter.PaintData is CanvasHostPainterDataGrid data)
			{
				// Each pair of consecutive points is one segment: horizontal lines go first, then
				// vertical ones. Example: HorizontalCount 3, HorizontalStartY 10 and HorizontalGap
				// 16 give y = 10, 26 and 42, each spanning from HorizontalLeft to HorizontalRight.
				var vPoints = new List<PointF>();

				for (int i = 0; i < data.HorizontalCount; i++)
				{
					var y = data.HorizontalStartY + i * data.HorizontalGap;
					vPoints.Add(new PointF(data.HorizontalLeft, y));
					vPoints.Add(new PointF(data.HorizontalRight, y));
				}

				for (int i = 0; i < data.VerticalCount; i++)
				{
					var x = data.VerticalStartX + i * data.VerticalGap;
					vPoints.Add(new PointF(x, data.VerticalTop));
					vPoints.Add(new PointF(x, data.VerticalBottom));
				}

				// An empty offset is passed, so the points are used as computed, dashed in
				// alternating ColorA and ColorB.
				GLPaint.DrawDashedLines32(vPoints.ToArray(), PointF.Empty, data.ColorA, data.ColorB, data.DashLength, 1);
			}
		}
		#endregion
		#endregion

		#region マーキー
		private void paintMarqueeBorder(ICanvasWidgetGraphics painter)
		{
			if (painter.PaintData is CanvasWidgetMarqueeGraphicsPaintData data)
			{
				// Each entry of Points is drawn as its own strip, offset by data.Location, with
				// black and white dashes whose pattern is shifted by BorderShift.
				for (int i = 0; i < data.Points.Length; i++)
				{
					GLPaint.DrawDashedLineStrip32(data.Points[i], data.Location, BrabeniaColor.Black, BrabeniaColor.White, data.BorderLength, data.BorderShift);
				}
			}
		}
		#endregion

		#region キャンバスリサイズの描画
		private void paintCanvasResizePreview(ICanvasWidgetGraphics painter)
		{
			if (painter.PaintData is SpriteEditor.Application.CanvasWidgetCanvasResizePreviewGraphicsPaintData data)
			{
				// Black at alpha 0x60 dims everything outside the preview rectangle.
				var dim = BrabeniaColor.FromARGB(0x60, 0x0, 0x0, 0x0);
				var dstRect = data.ClippedDstRect;

				// Four bands cover the area outside dstRect without overlapping, so the dimming
				// stays even: a full-width top band, left and right bands limited to the
				// rectangle's rows, and a full-width bottom band. A band is skipped when its width
				// or height is not positive. Example: a 400x300 control and rect (50,40,200,100)
				// give top (0,0,400,40), left (0,40,50,100), right (250,40,150,100) and bottom
				// (0,140,400,160).
				if (Width > 0 && dstRect.Y > 0)
					GLPaint.FillRect32(0, 0, Width, dstRect.Y, dim, true);

				if (dstRect.X > 0 && dstRect.Height > 0)
					GLPaint.FillRect32(0, dstRect.Y, dstRect.X, dstRect.Height, dim, true);

				if (Width - dstRect.Right > 0 && dstRect.Height > 0)
					GLPaint.FillRect32(dstRect.Right, dstRect.Y, Width - dstRect.Right, dstRect.Height, dim, true);

				if (Width > 0 && Height - dstRect.Bottom > 0)
					GLPaint.FillRect32(0, dstRect.Bottom, Width, Height - dstRect.Bottom, dim, true);
			}
		}

		private void paintCanvasResizeHandle(ICanvasWidgetGraphics painter)
		{
			if (painter.PaintData is SpriteEditor.Application.CanvasWidgetCanvasResizeHandleGraphicsPaintData data)
			{
				var x = data.Bounds.X;
				var y = data.Bounds.Y;
				var w = data.Bounds.Width;
				var h = data.Bounds.Height;
				// The white fill is inset by one pixel on each side, and the 1-pixel black outline
				// is then drawn over the full bounds.
				GLPaint.FillRect32(x + 1, y + 1, w - 2, h - 2, BrabeniaColor.White, false);
				GLPaint.DrawRect32(x, y, w, h, 1, BrabeniaColor.Black, false);
			}
		}
		#endregion

		#region トースト
		private void paintInfoToast(ICanvasWidgetGraphics painter)
		{
			if (painter.PaintData is SpriteEditor.Application.CanvasWidgetInfoToastGraphicsPaintData data)
			{
				var texture = toasts.GetTexture(data.Text);
				// The toast is centred horizontally. Its y slides from -texture.Height when Value
				// is 0 (fully above the top) down to DpiRound(8) when Value is 1. Example: height
				// 30 at scale 1 gives -30, -11 at Value 0.5, and 8 at Value 1.
				var x = Width / 2 - texture.Width / 2;
				var y = -texture.Height + Brabenia.RoundI(data.Value * (texture.Height + DpiRound(8)));
				GLPaint.DrawTexture32To32(texture, x, y);
			}
		}
		#endregion
	}
}
