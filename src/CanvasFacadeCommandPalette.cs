/*
 * Turns palette edits and the palette range marquee into commands for the shared executor, using
 * the palette's own floating commands. Setting the selection or pasting lands a floating selection
 * first. Moving starts floating, and clearing the selection runs the disable steps. Clearing a
 * selection that is not floating writes black into the selected entries.
 */
using System.Linq;

namespace SpriteEditor {
	internal class CanvasFacadeCommandPalette {
		private CanvasPalette palette;
		private PaletteSelector ps;
		private LayerCollection lc;
		private ICanvasCommandExecutor cmdExe;
		private CanvasGeneralCommandProvider cmdProvider;

		public CanvasFacadeCommandPalette(CanvasModels models, CanvasServices services) {
			this.palette = models.Palette;
			this.ps = models.PaletteSelector;
			this.lc = models.LayerCollection;
			this.cmdExe = models.CommandExecutor;
			this.cmdProvider = services.CommandProvider;
		}


		public void SetColor(byte index, NztkColor color) {
			// An unchanged color sends no command.
			if (color != palette.GetRealColor(index)) {
				cmdExe.Do(new CanvasCommandSetColor(palette, lc, index, color));
			}
		}
		public void SetColors(NztkColor[] colors, int offset) {
			cmdExe.Do(new CanvasCommandSetColors(palette, lc, colors, offset));
		}
		public void Rearrange(byte[] map) {
			cmdExe.Do(new CanvasCommandRearrangePalette(palette, ps, lc, map));
		}



		public void SetMarquee(bool[] mask, int location, string id) {
			if (mask.Length == 0) {
				return;
			}
			// An empty mask is ignored, and so is a mask whose first entry is set at location 0.
			if (mask[0] && location == 0) {
				return;
			}

			var cmd1 = cmdProvider.FinishPaletteMarqueeFloating_Land();
			var cmd2 = new CanvasCommandSetPaletteMarquee(palette, mask, location, id);

			// With no landing steps returned, the marquee command runs alone.
			if (cmd1.Length == 0) {
				cmdExe.Do(cmd2);
			} else {
				cmdExe.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2 }).ToArray());
			}
		}
		public void DisableMarquee() {
			if (palette.Marquee.Enabled) {
				var cmd1 = cmdProvider.FinishPaletteMarqueeFloating_Land();
				var cmd2 = new CanvasCommandDisablePaletteMarquee(palette);

				cmdExe.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2 }).ToArray());
			}
		}
		public void SetFloatingMarqueeLocation(int location, string id) {
			// Starts floating first, so moving carries the selected colors along.
			var cmd1 = cmdProvider.StartPaletteMarqueeFloating();
			var cmd2 = new CanvasCommandSetPaletteMarqueeLocation(palette, lc, location, id);

			if (cmd1.Length == 0) {
				cmdExe.Do(cmd2);
			} else {
				cmdExe.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2 }).ToArray());
			}
		}
		public void DeleteMarquee() {
			if (palette.Marquee.Enabled) {
				var cmd1 = cmdProvider.FinishPaletteMarqueeFloating_Disable();
				// A floating selection is only disabled. A fixed one has its selected entries
				// blackened.
				if (palette.Marquee.IsFloating) {
					cmdExe.DoRange(cmd1);
				} else {
					if (palette.Marquee.Mask != null) {
						int location = palette.Marquee.Location;
						int length = palette.Marquee.Mask.Length;

						// Runs only when location plus length does not exceed 256, the palette size,
						// so the Skip/Take slice is full length.
						if (location + length <= 256) {
							NztkColor[] colors = new NztkColor[length];
							NztkColor[] originalColors = palette.GetRealColors().Skip(location).Take(length).ToArray();
							// Entries are taken relative to location. With location 10, length 3
							// and only index 11 selected, the result is [color 10, black, color
							// 12].
							for (int i = 0; i < length; i++) {
								if (palette.IsIndexSelected(i + location)) {
									colors[i] = NztkColor.Black;
								} else {
									colors[i] = originalColors[i];
								}
							}

							var cmd2 = new CanvasCommandSetColors(palette, lc, colors, location);
							cmdExe.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2 }).ToArray());
						}
					}
				}
			}
		}
		public void PasteColors(bool[] mask, int location, NztkColor[] colors) {
			// Mask and colors must have the same length, or nothing is done.
			if (mask.Length != colors.Length) {
				return;
			}

			var cmd1 = cmdProvider.FinishPaletteMarqueeFloating_Land();
			// The marquee is set with an empty id, and then the colors are written into it.
			var cmd2 = new CanvasCommandSetPaletteMarquee(palette, mask, location, "");
			var cmd3 = new CanvasCommandSetPaletteMarqueeColors(palette, lc, colors);

			cmdExe.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2, cmd3 })
				.ToArray()
			);

		}
	}
}
