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
		int width = rows[0].Length, stride = (width + 3) / 4 * 4;
		var pixels = new byte[stride * rows.Length];
		for (int y = 0; y < rows.Length; y++)
			for (int x = 0; x < width; x++)
				pixels[y * stride + x] = rows[y][x] == '.' ? (byte)0 : rows[y][x] == '#' ? (byte)255 : (byte)(rows[y][x] - '0');
		return new GLTexture8(new Size(width, rows.Length), pixels);
	}

	internal static string Grid(GLTexture8 t)
	{
		var p = t.ToByteArray(true);
		return string.Join("|", Enumerable.Range(0, t.Height).Select(y => new string(Enumerable.Range(0, t.Width)
			.Select(x => p[y * t.Width + x] switch { 0 => '.', 255 => '#', < 10 and var v => (char)('0' + v), _ => '?' }).ToArray())));
	}

	internal static void Near(C expected, C actual)
	{
		Assert.True(Math.Abs(expected.A - actual.A) <= 2 && Math.Abs(expected.R - actual.R) <= 2 && Math.Abs(expected.G - actual.G) <= 2 && Math.Abs(expected.B - actual.B) <= 2,
			$"expected {expected}, got {actual}");
	}

	private static string Draw8(int width, int height, Action draw)
	{
		using var t = new GLTexture8(new Size(width, height));
		GLPaint.SetTarget8(t);
		draw();
		return Grid(t);
	}

	[Fact]
	public void RectanglesLinesAndEllipsesThinAndThick() => gl.Run(() =>
	{
		Assert.Equal("......|.555..|.555..|......", Draw8(6, 4, () => GLPaint.FillRect8(1, 1, 3, 2, 5)));
		Assert.Equal("......|.5555.|.5..5.|.5555.|......", Draw8(6, 5, () => GLPaint.DrawRect8(1, 1, 4, 3, 1, 5)));
		Assert.Equal("555555|555555|55..55|555555|555555", Draw8(6, 5, () => GLPaint.DrawRect8(0, 0, 6, 5, 2, 5)));

		// Width 1 includes both ends; 3 stamps a plus; 5 and up is a thick line with round caps.
		Assert.Equal("........|.333333.|........", Draw8(8, 3, () => GLPaint.DrawLine8(new Point(1, 1), new Point(6, 1), 1, 3)));
		Assert.Equal("........|..3333..|.333333.|..3333..|........", Draw8(8, 5, () => GLPaint.DrawLine8(new Point(2, 2), new Point(5, 2), 3, 3)));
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
		Assert.Equal('.', thick[6][6]);
		Assert.Equal("444", thick[6].Substring(1, 3));
		Assert.Equal('.', thick[1][1]);

		// 32-bit: a half-transparent fill blends over what is there, or replaces it with blending off.
		using var t32 = new GLTexture32(new Size(4, 4));
		GLPaint.SetTarget32(t32);
		GLPaint.FillRect32(0, 0, 4, 4, C.Blue, false);
		GLPaint.FillRect32(0, 0, 2, 4, C.FromARGB(128, 255, 0, 0), true);
		GLPaint.FillRect32(2, 0, 2, 4, C.FromARGB(128, 255, 0, 0), false);
		var blended = t32.GetPixel(0, 0);
		Near(C.FromRGB(128, 0, 127), C.FromRGB(blended.R, blended.G, blended.B));
		Near(C.FromARGB(128, 255, 0, 0), t32.GetPixel(3, 3));
		GLPaint.DrawRect32(0, 0, 4, 4, 1, C.White, false);
		Near(C.White, t32.GetPixel(0, 2));
		Near(C.FromARGB(128, 255, 0, 0), t32.GetPixel(2, 2));
	});
}
