/*
 * Turns marquee selection edits into canvas commands for the shared executor. Changing the mask,
 * changing colors, clearing and pasting first land a floating selection. Flipping and transforming
 * instead start floating, so the selected pixels are lifted before they are reshaped. Moving and
 * deleting check whether the selected layers contain paper: if they do, the pixels move or are
 * cleared with the outline; if not, only the outline moves. Several operations do nothing when no
 * mask exists or no root is current.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;

namespace SpriteEditor {
	internal class CanvasFacadeCommandMarquee {
		private CanvasModels models;
		private CanvasBaseState status;
		private CanvasPalette palette;
		private ILayerCollection lc;
		private LayerSelector ls;
		private FrameCollection fc;
		private FrameSelector fs;
		private CanvasMarquee marquee;
		private ICanvasCommandExecutor cmdExe;
		private CanvasGeneralCommandProvider cmdProvider;
		private CanvasGeneralMethodProvider methods;

		public CanvasFacadeCommandMarquee(CanvasModels models, CanvasServices services) {
			this.models = models;
			this.status = models.State;
			this.palette = models.Palette;
			this.lc = models.LayerCollection;
			this.ls = models.LayerSelector;
			this.fc = models.FrameCollection;
			this.fs = models.FrameSelector;
			this.marquee = models.Marquee;
			this.cmdExe = models.CommandExecutor;
			this.cmdProvider = services.CommandProvider;
			this.methods = services.MethodProvider;
		}


		public void SetMask(IReadOnlyGLTexture8 mask, Point location) {
			var cmd1 = cmdProvider.FinishMarqueeFloating_Land();
			// Replaces the current mask. AddMask and SubtractMask below combine the given mask
			// with the existing one instead.
			var cmd2 = new CanvasCommandSetMarqueeMask(models, mask, location);

			cmdExe.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2 }).ToArray());
		}
		public void AddMask(IReadOnlyGLTexture8 mask, Point location) {
			var cmd1 = cmdProvider.FinishMarqueeFloating_Land();
			var cmd2 = new CanvasCommandAddMarqueeMask(models, mask, location);

				cmdExe.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2 }).ToArray());
		}
		public void SubtractMask(IReadOnlyGLTexture8 mask, Point location) {
			// Subtraction needs an existing mask. Without one, no commands are issued, not even
			// the landing steps.
			if (marquee.Mask != null) {
				var cmd1 = cmdProvider.FinishMarqueeFloating_Land();
				var cmd2 = new CanvasCommandSubtractMarqueeMask(models, mask, location);

				cmdExe.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2 }).ToArray());
			}
		}
		public void Disable() {
			// Landing and disabling arrive as one provider batch, which is run as it is.
			var cmd1 = cmdProvider.FinishMarqueeFloating_LandAndDisable();

			cmdExe.DoRange(cmd1);
		}

		public void SetLocation(Point location, string id) {
			if (marquee.Mask == null) {
				return;
			}
			if (ls.CurrentRoot == null) {
				return;
			}
			foreach (int i in ls.CurrentRoot.GetCheckedLayerHashesIncludingInCheckedFolders(true)) {
				if (lc.ContainsPaperLayer(i)) {
					break;
				}
			}

			// With paper among the selected layers, moving the marquee drags pixels. An already
			// attached layer is simply moved. Otherwise the pixels are first attached from the
			// paper and then moved, in one batch.
			if (methods.ContainsPaperInSelectedLayers()) {
				if (ls.CurrentRoot.HasMarqueeAttachedLayer()) {
					var cmd = new CanvasCommandSetAttachedMarqueeLocation(models, location, id);
					cmdExe.Do(cmd);
				} else {
					var cmd1 = new CanvasCommandAttachMarqueeFromPaper(models);
					var cmd2 = new CanvasCommandSetAttachedMarqueeLocation(models, location, id);

					cmdExe.DoRange(new ICanvasCommand[] { cmd1, cmd2 });
				}
			} else {
				// Without paper in the selection, only the outline moves.
				var cmd = new CanvasCommandSetUnattachedMarqueeLocation(models, location, id);
				cmdExe.Do(cmd);
			}
		}
		public void FinishFloating() {
			var cmd1 = cmdProvider.FinishMarqueeFloating_Land();

			cmdExe.DoRange(cmd1);
		}


		public void Delete() {
			if (marquee.Mask == null) {
				return;
			}
			if (!methods.ContainsPaperInSelectedLayers()) {
				return;
			}

			// Floating pixels are detached and the marquee disabled. Otherwise the masked area of
			// the current layer is filled with color value 0 over the whole mask rectangle at the
			// marquee location, and then the marquee is disabled.
			if (ls.CurrentRoot.HasMarqueeAttachedLayer()) {
				var cmd1 = new CanvasCommandDetachMarquee(models);
				var cmd2 = new CanvasCommandDisableMarquee(models);

				cmdExe.DoRange(new ICanvasCommand[] { cmd1, cmd2 });
			} else {
				var cmd1 = new CanvasCommandFillMaskToBase(models, ls.CurrentRoot.CurrentLayer, marquee.Mask, marquee.Location, new Rectangle(Point.Empty, marquee.Mask.Size), 0);
				var cmd2 = new CanvasCommandDisableMarquee(models);

				cmdExe.DoRange(new ICanvasCommand[] { cmd1, cmd2 });
			}
		}


		public void Flip(bool horizontal, bool virtical) {
			// Nothing is issued when neither axis is requested or no mask exists.
			if (!horizontal && !virtical) {
				return;
			}
			if (marquee.Mask == null) {
				return;
			}

			var cmd1 = cmdProvider.StartMarqueeFloating();
			var cmd2 = new CanvasCommandFlipMarquee(lc, ls, marquee, horizontal, virtical);

			cmdExe.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2 }).ToArray());
		}


		public void Transform(Rectangle originalMarqueeRect, float scaleX, float scaleY, float angle, bool flipH, bool flipV, Point movement, string id) {
			// Takes the rectangle's center and half size, then rotates and scales each corner
			// offset around that center. The angle is in degrees and converted to radians.
			PointF originalMarqueeCenter = new PointF(originalMarqueeRect.X + originalMarqueeRect.Width / 2f, originalMarqueeRect.Y + originalMarqueeRect.Height / 2f);
			SizeF originalSize = new SizeF(originalMarqueeRect.Width / 2f, originalMarqueeRect.Height / 2f);
			float r = angle * MathF.PI / 180; //角度をラジアンに変換
			PointF[] ps = new PointF[4];
			ps[0] = new PointF(-originalSize.Width, -originalSize.Height);
			ps[1] = new PointF(originalSize.Width, -originalSize.Height);
			ps[2] = new PointF(-originalSize.Width, originalSize.Height);
			ps[3] = new PointF(originalSize.Width, originalSize.Height);
			Point[] psT = new Point[4];

			for (int i = 0; i < 4; i++) {
				float x = originalMarqueeCenter.X + scaleX * ps[i].X * MathF.Cos(r) - scaleY * ps[i].Y * MathF.Sin(r);
				float y = originalMarqueeCenter.Y - (scaleX * ps[i].X * -MathF.Sin(r)) + scaleY * ps[i].Y * MathF.Cos(r);
				// The rounded corner is shifted by movement. For the rectangle (0,0,4,2) with
				// scale 1, angle 0 and no movement, the center is (2,1) and the half size is
				// (2,1), so corner 0 is (0,0) and corner 3 is (4,2).
				psT[i] = new Point(Nztk.RoundI(x) + movement.X, Nztk.RoundI(y) + movement.Y); // 最初に浮動小数点から整数に変換
			}

			// Flips swap corners between columns or rows, so the point passed on as top-left comes
			// from the opposite side.
			if (flipH) {
				(psT[1], psT[0]) = (psT[0], psT[1]);
				(psT[3], psT[2]) = (psT[2], psT[3]);
			}
			if (flipV) {
				(psT[0], psT[2]) = (psT[2], psT[0]);
				(psT[1], psT[3]) = (psT[3], psT[1]);
			}

			Transform(psT[0], psT[1], psT[2], psT[3], id);
		}
		public void Transform(Point topLeft, Point topRight, Point bottomLeft, Point bottomRight, string id) {
			if (marquee.Mask == null) {
				return;
			}
			if (ls.CurrentRoot == null) {
				return;
			}

			var cmd1 = cmdProvider.StartMarqueeFloating();
			var cmd2 = new CanvasCommandTransformMarquee(models, topLeft, topRight, bottomLeft, bottomRight, id);

			// When the provider returns no steps to start floating, the transform runs as a single
			// command.
			if (cmd1.Length == 0) {
				cmdExe.Do(cmd2);
			} else {
				cmdExe.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2 }).ToArray());
			}
		}

		public void ShiftColorIndex(int shiftAmount, string id) {
			if (marquee.Mask == null || ls.CurrentRoot == null) {
				return;
			}

			var cmd1 = cmdProvider.FinishMarqueeFloating_Land();
			var cmd2 = new CanvasCommandShiftColorIndex(models, shiftAmount, id);

			if (cmd1.Length == 0) {
				cmdExe.Do(cmd2);
			} else {
				cmdExe.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2 }).ToArray());
			}
		}

		public void Paste(IReadOnlyGLTexture8 mask, Point location, IReadOnlyDictionary<int, IReadOnlyGLTexture8> textures) {
			if (ls.CurrentRoot == null) {
				return;
			}
			int[] hashes = ls.CurrentRoot.GetCheckedLayerHashesIncludingInCheckedFolders(true);
			// Every texture key must be a checked layer hash, counting layers inside checked
			// folders. One unknown key aborts the whole paste.
			foreach (int i in textures.Keys) {
				if (!hashes.Contains(i)) {
					return;
				}
			}

			var cmd1 = cmdProvider.FinishMarqueeFloating_Land();
			var cmd2 = new CanvasCommandSetMarqueeMask(models, mask, location);
			var cmd3 = new CanvasCommandAttachMarquee(models, textures);

			// The mask is set before the textures are attached, in the same batch as the landing
			// steps.
			cmdExe.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2, cmd3 })
				.ToArray()
			);
		}
	}
}
