/*
 * Builds a palette from a 32-bit image by repeatedly splitting boxes of colors. Every pixel color
 * starts in one box, and the box holding the most colors is split at the midpoint of its widest
 * channel. Splitting stops at 255 boxes, or when the chosen box has a single value on every
 * channel. Each box's average becomes a candidate color. Averages with zero alpha are dropped, and
 * the rest are sorted by hue, then alpha, then saturation before being stored in a new
 * GLTexturePalette.
 */
namespace SpriteEditor;

using System;
using System.Collections.Generic;
using System.Linq;

internal class GLPaletteReduction {
	public static GLTexturePalette Generate(IGuiImage32 src) {
		var pal = new HashSet <Cube> ();
		var c0 = new Cube ();
		var data = src.LockByte (GuiImageLockMode.ReadOnly);
		// Bytes are read in groups of four, starting from the fourth byte of each group. They are
		// passed to FromARGB from the last byte of the group back to the first.
		for (int i = 3; i < data.Pixels.Length; i += 4) {
			c0.Colors.Add (NztkColor.FromARGB (data.Pixels [i], data.Pixels [i - 1], data.Pixels [i - 2],
				data.Pixels [i - 3]));
		}

		src.Unlock ();
		pal.Add (c0);
		while (pal.Count < 255) {
			// The box with the most entries is the one split, so dense color regions receive more
			// palette slots.
			var lc = pal.MaxBy (x => x.Colors.Count);
			var adiff = lc.Colors.Max (c => (int)c.A) - lc.Colors.Min (c => (int)c.A);
			var rdiff = lc.Colors.Max (c => (int)c.R) - lc.Colors.Min (c => (int)c.R);
			var gdiff = lc.Colors.Max (c => (int)c.G) - lc.Colors.Min (c => (int)c.G);
			var bdiff = lc.Colors.Max (c => (int)c.B) - lc.Colors.Min (c => (int)c.B);
			// When every channel's range is zero, the box cannot be divided, and the loop ends
			// even if fewer than 255 boxes exist.
			if (adiff == 0 && rdiff == 0 && gdiff == 0 && bdiff == 0) {
				break;
			}

			pal.Remove (lc);
			var cc0 = new Cube ();
			var cc1 = new Cube ();
			// The widest channel is split, with ties resolved in the order A, R, G, B. Values at
			// or below min plus range/2 go to cc0. For example, red 10..31 gives range 21 and
			// pivot 20, so 20 goes to cc0 and 21 to cc1. Because the range is at least 1, both
			// halves receive colors.
			if (adiff >= rdiff && adiff >= gdiff && adiff >= bdiff) {
				var ap = lc.Colors.Min (c => (int)c.A) + adiff / 2;
				foreach (var color in lc.Colors) {
					if (color.A <= ap) {
						cc0.Colors.Add (color);
					} else {
						cc1.Colors.Add (color);
					}
				}
			} else if (rdiff >= adiff && rdiff >= gdiff && rdiff >= bdiff) {
				var rp = lc.Colors.Min (c => (int)c.R) + rdiff / 2;
				foreach (var color in lc.Colors) {
					if (color.R <= rp) {
						cc0.Colors.Add (color);
					} else {
						cc1.Colors.Add (color);
					}
				}
			} else if (gdiff >= adiff && gdiff >= rdiff && gdiff >= bdiff) {
				var gp = lc.Colors.Min (c => (int)c.G) + gdiff / 2;
				foreach (var color in lc.Colors) {
					if (color.G <= gp) {
						cc0.Colors.Add (color);
					} else {
						cc1.Colors.Add (color);
					}
				}
			} else {
				var bp = lc.Colors.Min (c => (int)c.B) + bdiff / 2;
				foreach (var color in lc.Colors) {
					if (color.B <= bp) {
						cc0.Colors.Add (color);
					} else {
						cc1.Colors.Add (color);
					}
				}
			}

			// Cube does not override equality, so both new boxes are added by reference and the
			// count grows by exactly one each pass.
			pal.Add (cc0);
			pal.Add (cc1);
		}

		var bmp = new GLTexturePalette ();
		// The sort key weights hue by 65536 and alpha by 256, so hue dominates, then alpha, then
		// saturation. The fourth HSV component is ignored.
		var colors = pal.Select (x => x.GetAverageColor ())
			.Where (x => x.A > 0)
			.OrderBy (x => {
				var (a, h, s, _) = x.ToHSV ();
				return h * 65536 + a * 256 + s;
			})
			.ToArray ();
		bmp.SetColors (colors, 1);
		return bmp;
	}

	private class Cube {
		/// <summary>
		/// Sums each channel in a long so a large box cannot overflow, then divides and truncates.
		/// For example, alphas 255 and 0 average to 127.
		/// </summary>
		public NztkColor GetAverageColor () {
			var af = 0L;
			var bf = 0L;
			var cf = 0L;
			var df = 0L;
			foreach (var n in this.Colors) {
				af += n.A;
				bf += n.R;
				cf += n.G;
				df += n.B;
			}

			return NztkColor.FromARGB ((byte)(af / this.Colors.Count), (byte)(bf / this.Colors.Count),
				(byte)(cf / this.Colors.Count), (byte)(df / this.Colors.Count));
		}

		public HashSet <NztkColor> Colors = new ();
	}
}
