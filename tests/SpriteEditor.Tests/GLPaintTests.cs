/*
 * Exercises GLPaint's drawing, blending, palette, remap and analysis calls on small 8-bit indexed
 * and 32-bit colour textures, all on the shared GL thread. SetTarget8 or SetTarget32 picks the
 * texture that the later draw calls write to, and results are read back as grids or single pixels.
 * Tex8 and Grid convert between the grid notation and texture bytes, and Near compares colours
 * within 2 per channel to absorb rounding in blending. Draw8 runs draw calls on a fresh texture
 * and returns its grid.
 */
using C = SpriteEditor.Base.Brabenia.BrabeniaColor;

namespace SpriteEditor.Tests;

/// <summary>
/// GLPaint as the program calls it: draws into 8-bit and 32-bit textures and reads them back.
/// Grids show one row per '|': '.' is index 0, digits are indices 1-9, '#' is 255.
/// </summary>
[Collection("GL")]
public class GLPaintTests
{
	private readonly GLFixture gl;

	public GLPaintTests(GLFixture gl) => this.gl = gl;

	internal static GLTexture8 Tex8(string grid)
	{
		var rows = grid.Split('|');
		// Rows are padded to a multiple of 4 bytes; a width of 7 gives (7 + 3) / 4 * 4 = 8.
		int width = rows[0].Length, stride = (width + 3) / 4 * 4;
		var pixels = new byte[stride * rows.Length];
		for (int y = 0; y < rows.Length; y++)
			for (int x = 0; x < width; x++)
				pixels[y * stride + x] = rows[y][x] == '.' ? (byte)0 : rows[y][x] == '#' ? (byte)255 : (byte)(rows[y][x] - '0');
		// The padded buffer goes in with the unpadded size; every row must be at least as long as
		// the first.
		return new GLTexture8(new Size(width, rows.Length), pixels);
	}

	internal static string Grid(GLTexture8 t)
	{
		// Read back unpadded, so pixel (x, y) is at y * width + x; values from 10 to 254 print as
		// '?'.
		var p = t.ToByteArray(true);
		return string.Join("|", Enumerable.Range(0, t.Height).Select(y => new string(Enumerable.Range(0, t.Width)
			.Select(x => p[y * t.Width + x] switch { 0 => '.', 255 => '#', < 10 and var v => (char)('0' + v), _ => '?' }).ToArray())));
	}

	internal static void Near(C expected, C actual)
	{
		// Every channel, alpha included, must be within 2; callers that ignore alpha pass colours
		// rebuilt with FromRGB.
		Assert.True(Math.Abs(expected.A - actual.A) <= 2 && Math.Abs(expected.R - actual.R) <= 2 && Math.Abs(expected.G - actual.G) <= 2 && Math.Abs(expected.B - actual.B) <= 2,
			$"expected {expected}, got {actual}");
	}

	private static string Draw8(int width, int height, Action draw)
	{
		// A new texture reads as all '.' in the results, so each drawing starts from index 0.
		using var t = new GLTexture8(new Size(width, height));
		GLPaint.SetTarget8(t);
		draw();
		return Grid(t);
	}

	[Fact]
	public void RectanglesLinesAndEllipsesThinAndThick() => gl.Run(() =>
	{
		// FillRect8 takes x, y, width, height and the index: here a 3x2 block at (1,1).
		Assert.Equal("......|.555..|.555..|......", Draw8(6, 4, () => GLPaint.FillRect8(1, 1, 3, 2, 5)));
		// DrawRect8 adds a line width before the index, and width 1 outlines the 4x3 rectangle.
		Assert.Equal("......|.5555.|.5..5.|.5555.|......", Draw8(6, 5, () => GLPaint.DrawRect8(1, 1, 4, 3, 1, 5)));
		// Width 2 on 6x5 leaves only a 2x1 hole in the middle.
		Assert.Equal("555555|555555|55..55|555555|555555", Draw8(6, 5, () => GLPaint.DrawRect8(0, 0, 6, 5, 2, 5)));

		// Width 1 includes both ends; 3 stamps a plus; 5 and up is a thick line with round caps.
		Assert.Equal("........|.333333.|........", Draw8(8, 3, () => GLPaint.DrawLine8(new Point(1, 1), new Point(6, 1), 1, 3)));
		// Width 3 from (2,2) to (5,2) fills columns 1 to 6 on row 2 and columns 2 to 5 above and
		// below.
		Assert.Equal("........|..3333..|.333333.|..3333..|........", Draw8(8, 5, () => GLPaint.DrawLine8(new Point(2, 2), new Point(5, 2), 3, 3)));
		// Width 5 gives a 5-row band whose caps have their corner pixels cut off.
		Assert.Equal("..........|..333333..|.33333333.|.33333333.|.33333333.|..333333..|..........",
			Draw8(10, 7, () => GLPaint.DrawLine8(new Point(3, 3), new Point(6, 3), 5, 3)));

		Assert.Equal("...........|...44444...|..4.....4..|.4.......4.|.4.......4.|.4.......4.|..4.....4..|...44444...|...........",
			Draw8(11, 9, () => GLPaint.DrawEllipse8(new Rectangle(1, 1, 9, 7), 1, 4)));
		Assert.Equal("...........|...44444...|..4444444..|.444...444.|.44.....44.|.444...444.|..4444444..|...44444...|...........",
			Draw8(11, 9, () => GLPaint.DrawEllipse8(new Rectangle(1, 1, 9, 7), 2, 4)));
		Assert.Equal("...........|...44444...|..4444444..|.444444444.|.444444444.|.444444444.|..4444444..|...44444...|...........",
			Draw8(11, 9, () => GLPaint.FillEllipse8(new Rectangle(1, 1, 9, 7), 4)));
		// Widths from 3 draw a ring band: a hole in the middle, the corners untouched.
		var thick = Draw8(13, 13, () => GLPaint.DrawEllipse8(new Rectangle(1, 1, 11, 11), 3, 4)).Split('|');
		// The centre (6,6) stays empty while the band covers columns 1 to 3 of row 6.
		Assert.Equal('.', thick[6][6]);
		Assert.Equal("444", thick[6].Substring(1, 3));
		Assert.Equal('.', thick[1][1]);

		// 32-bit: a half-transparent fill blends over what is there, or replaces it with blending off.
		using var t32 = new GLTexture32(new Size(4, 4));
		GLPaint.SetTarget32(t32);
		// An opaque blue base, with blending off.
		GLPaint.FillRect32(0, 0, 4, 4, C.Blue, false);
		// Half red blended over blue gives about (128, 0, 127); alpha is left out of the check
		// through FromRGB.
		GLPaint.FillRect32(0, 0, 2, 4, C.FromARGB(128, 255, 0, 0), true);
		// With blending off, the right half takes the half red as is, alpha 128 included.
		GLPaint.FillRect32(2, 0, 2, 4, C.FromARGB(128, 255, 0, 0), false);
		var blended = t32.GetPixel(0, 0);
		Near(C.FromRGB(128, 0, 127), C.FromRGB(blended.R, blended.G, blended.B));
		Near(C.FromARGB(128, 255, 0, 0), t32.GetPixel(3, 3));
		// The white outline replaces the edge pixels, and the inner (2,2) keeps the half red.
		GLPaint.DrawRect32(0, 0, 4, 4, 1, C.White, false);
		Near(C.White, t32.GetPixel(0, 2));
		Near(C.FromARGB(128, 255, 0, 0), t32.GetPixel(2, 2));
	});

	private static GLTexture32 Tex32(int width, params C[] colors)
	{
		// The height is colors.Length / width, so callers pass whole rows.
		var t = new GLTexture32(new Size(width, colors.Length / width));
		t.SetPixels(0, 0, t.Width, t.Height, colors);
		return t;
	}

	[Fact]
	public void FillMaskAndReverseFillMask() => gl.Run(() =>
	{
		using var mask = Tex8("##..|.#.#");
		using var t = new GLTexture8(new Size(8, 4));
		GLPaint.SetTarget8(t);
		GLPaint.FillRect8(0, 0, 8, 4, 1);
		// Mask pixels set to 255 within mask rect (0,0,4,2) become index 7 at (2,1): "##.." sets
		// columns 2 and 3 of row 1, and ".#.#" sets columns 3 and 5 of row 2.
		GLPaint.FillMask8(mask, new Rectangle(2, 1, 4, 2), new Rectangle(0, 0, 4, 2), 7);
		// Only mask rect (2,1,2,1), ".#", is used; placed at (0,3), it puts index 5 at (1,3).
		GLPaint.FillMask8(mask, new Rectangle(0, 3, 2, 1), new Rectangle(2, 1, 2, 1), 5);
		Assert.Equal("11111111|11771111|11171711|15111111", Grid(t));
		// The whole 8x4 rect becomes 9 except where the mask placed at (2,1) is set, so the 7s
		// stay and the 5 is overwritten.
		GLPaint.ReverseFillMask8(mask, new Rectangle(0, 0, 8, 4), new Rectangle(2, 1, 4, 2), 9);
		Assert.Equal("99999999|99779999|99979799|99999999", Grid(t));

		using var t32 = new GLTexture32(new Size(8, 4));
		GLPaint.SetTarget32(t32);
		// The 32-bit form fills red only where the mask is set: (3,2) is set and (4,2) is not.
		GLPaint.FillMask32(mask, new Rectangle(2, 1, 4, 2), new Rectangle(0, 0, 4, 2), C.Red);
		Near(C.Red, t32.GetPixel(3, 2));
		Near(C.Transparent, t32.GetPixel(4, 2));
		// The reverse fill paints blue around the mask and leaves the red untouched.
		GLPaint.ReverseFillMask32(mask, new Rectangle(0, 0, 8, 4), new Rectangle(2, 1, 4, 2), C.Blue);
		Near(C.Blue, t32.GetPixel(4, 2));
		Near(C.Blue, t32.GetPixel(0, 0));
		Near(C.Red, t32.GetPixel(3, 2));
	});

	[Fact]
	public void CopyAndBlendWithAlphaMultiplyAndClipping() => gl.Run(() =>
	{
		using var src8 = Tex8("1.34|5678");
		using var mask = Tex8("##..|..##");
		using var t = new GLTexture8(new Size(4, 3));
		GLPaint.SetTarget8(t);
		// The 2x2 source region at (1,0), ".3" over "67", goes to (1,1).
		GLPaint.CopyTexture8To8(src8, 1, 1, new Rectangle(1, 0, 2, 2));
		Assert.Equal("....|..3.|.67.", Grid(t));
		GLPaint.FillRect8(0, 0, 4, 3, 9);
		// Inside the mask index 0 is copied too; outside it the target stays.
		GLPaint.CopyTextureWithMask8To8(src8, mask, 0, 0);
		// Mask row 0 "##.." takes "1." from the source, index 0 included, and row 1 "..##" takes
		// "78"; row 2 lies outside the 4x2 mask and keeps 9.
		Assert.Equal("1.99|9978|9999", Grid(t));

		var halfRed = C.FromARGB(128, 255, 0, 0);
		// The source row is half red, grey and opaque red.
		using var src = Tex32(3, halfRed, C.Gray, C.Red);
		using var t32 = new GLTexture32(new Size(3, 1));
		GLPaint.SetTarget32(t32);
		void reset() { GLPaint.FillRect32(0, 0, 3, 1, C.Blue, false); }

		reset();
		GLPaint.CopyTexture32To32(src, 0, 0);
		// Copy writes the half red as is, alpha included.
		Near(halfRed, t32.GetPixel(0, 0));

		reset();
		GLPaint.BlendTexture32To32(src, 0, 0, BlendMode.Normal);
		// Half red over blue mixes them, and opaque grey simply covers.
		Near(C.FromRGB(128, 0, 127), t32.GetPixel(0, 0));
		Near(C.Gray, t32.GetPixel(1, 0));
		reset();
		// Option 0.5 halves the opaque red's alpha, so pixel 2 gives the same mix as the half red.
		GLPaint.BlendTexture32To32(src, 0, 0, BlendMode.Normal, new GLDrawTextureOption(0.5f));
		Near(C.FromRGB(128, 0, 127), t32.GetPixel(2, 0));

		reset();
		GLPaint.BlendTexture32To32(src, 0, 0, BlendMode.Multiply);
		// Multiply with blue keeps only the source's blue channel: opaque red gives black, grey
		// gives (0,0,128), and half red mixes black and blue half and half, also (0,0,128).
		Near(C.FromRGB(0, 0, 128), t32.GetPixel(0, 0));
		Near(C.FromRGB(0, 0, 128), t32.GetPixel(1, 0));
		Near(C.Black, t32.GetPixel(2, 0));

		// Clipping draws only where the target is drawn and keeps its alpha.
		GLPaint.FillRect32(0, 0, 3, 1, C.White, false);
		GLPaint.FillRect32(0, 0, 1, 1, C.Transparent, false);
		GLPaint.ClippingBlendTexture32To32(src, new Rectangle(0, 0, 3, 1), new Rectangle(0, 0, 3, 1), BlendMode.Normal, new());
		// Pixel 0 was made transparent, so clipping leaves its alpha at 0.
		Assert.Equal(0, t32.GetPixel(0, 0).A);
		Near(C.Gray, t32.GetPixel(1, 0));
		Near(C.Red, t32.GetPixel(2, 0));
		GLPaint.FillRect32(0, 0, 3, 1, C.White, false);
		GLPaint.ClippingBlendTexture32To32(src, new Rectangle(0, 0, 3, 1), new Rectangle(0, 0, 3, 1), BlendMode.Multiply, new());
		// Half red multiplied over white gives (255,127,127), and grey over white stays grey.
		Near(C.FromRGB(255, 127, 127), t32.GetPixel(0, 0));
		Near(C.Gray, t32.GetPixel(1, 0));
	});

	[Fact]
	public void IndexedToColourThroughAPaletteAndBack() => gl.Run(() =>
	{
		var halfGreen = C.FromARGB(128, 0, 255, 0);
		using var palette = new GLTexturePalette();
		// Index 1 is opaque red and index 2 is half green; index 0 is not set here and copies as
		// transparent.
		palette.SetColor(1, C.Red);
		palette.SetColor(2, halfGreen);
		using var src = Tex8("12..");
		using var mask = Tex8("#.#.");
		using var t32 = new GLTexture32(new Size(4, 1));
		GLPaint.SetTarget32(t32);

		// Copy writes the palette colours as they are, index 0 as transparent.
		GLPaint.FillRect32(0, 0, 4, 1, C.Blue, false);
		GLPaint.CopyTexture8To32(src, 0, 0, palette);
		Near(C.Red, t32.GetPixel(0, 0));
		Near(halfGreen, t32.GetPixel(1, 0));
		Near(C.Transparent, t32.GetPixel(2, 0));
		using (var back = GLPaint.GetTexture8From32(t32, palette))
			Assert.Equal("12..", Grid(back));

		// Draw blends them over the target, with an overall alpha.
		GLPaint.FillRect32(0, 0, 4, 1, C.Blue, false);
		GLPaint.DrawTexture8To32(src, 0, 0, palette);
		Near(C.Red, t32.GetPixel(0, 0));
		var blended = t32.GetPixel(1, 0);
		// Half green over blue gives (0,128,127), and index 0 leaves the blue in place.
		Near(C.FromRGB(0, 128, 127), C.FromRGB(blended.R, blended.G, blended.B));
		Near(C.Blue, t32.GetPixel(2, 0));
		GLPaint.FillRect32(0, 0, 4, 1, C.Blue, false);
		GLPaint.DrawTexture8To32(src, 0, 0, palette, 0.5f);
		blended = t32.GetPixel(0, 0);
		// An overall alpha of 0.5 turns opaque red into a half mix with blue.
		Near(C.FromRGB(128, 0, 127), C.FromRGB(blended.R, blended.G, blended.B));

		GLPaint.FillRect32(0, 0, 4, 1, C.Blue, false);
		GLPaint.CopyTextureWithMask8To32(src, mask, 0, 0, palette);
		// Only the masked pixels 0 and 2 are written, red and transparent; pixel 1 keeps its blue.
		Near(C.Red, t32.GetPixel(0, 0));
		Near(C.Blue, t32.GetPixel(1, 0));
		Near(C.Transparent, t32.GetPixel(2, 0));
	});

	[Fact]
	public void ShiftColorIndexAndRemap() => gl.Run(() =>
	{
		using var src = new GLTexture8(new Size(4, 1), new byte[] { 0, 1, 250, 255 });
		using var t = new GLTexture8(new Size(4, 1));
		GLPaint.SetTarget8(t);
		// Index 0 stays; the others wrap within 1-255.
		GLPaint.ShiftColorIndex8(src, new Rectangle(0, 0, 4, 1), new Rectangle(0, 0, 4, 1), 16);
		// Adding 16 turns 1 into 17, 250 into 266 - 255 = 11 and 255 into 271 - 255 = 16.
		Assert.Equal(new byte[] { 0, 17, 11, 16 }, t.ToByteArray(true));
		GLPaint.ShiftColorIndex8(src, new Rectangle(0, 0, 4, 1), new Rectangle(0, 0, 4, 1), -2);
		// Adding -2 turns 1 into -1 + 255 = 254, 250 into 248 and 255 into 253.
		Assert.Equal(new byte[] { 0, 254, 248, 253 }, t.ToByteArray(true));

		// An identity map with 1 and 250 swapped.
		var map = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
		map[1] = 250;
		map[250] = 1;
		using var remap = new RearrangementObject(map);
		GLPaint.RemapTexture8To8(src, new Rectangle(0, 0, 4, 1), new Rectangle(0, 0, 4, 1), remap);
		Assert.Equal(new byte[] { 0, 250, 1, 255 }, t.ToByteArray(true));

		using var t32 = new GLTexture32(new Size(4, 1));
		GLPaint.SetTarget32(t32);
		// A remap needs an 8-bit target, so with a 32-bit target set it throws SqException.
		Assert.Throws<SqException>(() => GLPaint.RemapTexture8To8(src, new Rectangle(0, 0, 4, 1), new Rectangle(0, 0, 4, 1), remap));
	});

	[Fact]
	public void AnalyzeDrawnRect() => gl.Run(() =>
	{
		using var t = new GLTexture8(new Size(13, 9));
		// An all-zero texture gives Rectangle.Empty.
		Assert.Equal(Rectangle.Empty, GLPaint.AnalyzeDrawnRect8(t));
		t.SetPixel(12, 8, 1);
		Assert.Equal(new Rectangle(12, 8, 1, 1), GLPaint.AnalyzeDrawnRect8(t));
		t.SetPixel(3, 2, 200);
		t.SetPixel(9, 0, 5);
		// The bounds of (3,2), (9,0) and (12,8) run over x 3 to 12 (width 10) and y 0 to 8 (height
		// 9).
		Assert.Equal(new Rectangle(3, 0, 10, 9), GLPaint.AnalyzeDrawnRect8(t));
	});

	[Fact]
	public void BucketFillWithOutlineFill() => gl.Run(() =>
	{
		// Seven wide, so the mask rows need padding.
		using var walls = new GLTexture8(new Size(7, 7));
		GLPaint.SetTarget8(walls);
		// A 1-pixel wall of index 3 around the 7x7 edge.
		GLPaint.DrawRect8(0, 0, 7, 7, 1, 3);
		using var result = GLPaint.GenerateBucketMask8(walls, new Point(2, 3));
		// Seeding at (2,3) inside the wall gives the 5x5 interior.
		Assert.Equal(new Rectangle(1, 1, 5, 5), result.Rect);

		using var t = new GLTexture8(new Size(7, 7));
		GLPaint.SetTarget8(t);
		// The mask and its rect serve as both the target and the mask rect, so the region is
		// filled in place.
		GLPaint.FillMask8(result.Mask, result.Rect, result.Rect, 7);
		Assert.Equal(".......|.77777.|.77777.|.77777.|.77777.|.77777.|.......", Grid(t));
		GLPaint.FillRect8(0, 0, 7, 7, 0);
		// The outline variant fills only the region's border pixels.
		GLPaint.FillMaskOutline8(result.Mask, result.Rect, result.Rect, 7);
		Assert.Equal(".......|.77777.|.7...7.|.7...7.|.7...7.|.77777.|.......", Grid(t));

		// From a colour image: the wall is any other colour; a point outside gives no fill.
		using var t32 = new GLTexture32(new Size(4, 4));
		GLPaint.SetTarget32(t32);
		// A white column at x = 2 splits the transparent texture.
		GLPaint.FillRect32(2, 0, 1, 4, C.White, false);
		using var left = GLPaint.GenerateBucketMask8(t32, new Point(0, 3));
		// Seeding at (0,3) gives columns 0 and 1 over the full height.
		Assert.Equal(new Rectangle(0, 0, 2, 4), left.Rect);
		// (4,0) lies outside the 4x4 texture, so the result is not enabled.
		Assert.False(GLPaint.GenerateBucketMask8(t32, new Point(4, 0)).Enabled);
	});
}
