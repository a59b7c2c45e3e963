/*
 * Tests individual controls and layout classes without a GL context. They cover the HSV colour
 * wheel and its hit areas, the wheel colour picker and palette chip layout with hit testing. They
 * also cover the simple list's rows and selection and the file-extension checks of the canvas and
 * image storages. The field helper reads private instance fields by reflection so the wheel test
 * can reach its hue ring and SV square.
 */
using System.Reflection;
using static SpriteEditor.Base.Brabenia;
using SpriteEditor.DataTransferObject;
using SpriteEditor.Windows;

namespace SpriteEditor.Tests;

public class FoundationTests
{
	/// <summary>
	/// Looks up a non-public instance field by its exact name and casts its value to T.
	/// </summary>
	static T field<T>(object owner, string name) =>
		(T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

	[Fact]
	public void ColorWheelTakesHueAndSaturationValueFromPoints()
	{
		var wheel = new ColorWheel { Size = new Size(200, 200) };
		int changes = 0;
		wheel.EvHSVChanged += () => changes++;
		wheel.SetHSV(0.25f, 0.5f, 0.75f);
		Assert.Equal((0.25f, 0.5f, 0.75f), (wheel.Hue, wheel.Saturation, wheel.Value));

		var ring = field<ColorWheelHueWheel>(wheel, "hueWheel");
		var square = field<ColorWheelSVRect>(wheel, "svRect");
		var centre = new Point(ring.X + ring.Width / 2, ring.Y + ring.Height / 2);
		var top = new Point(centre.X, ring.Y + 5);
		// The ring holds a point 5 pixels inside its top edge but neither its centre nor the
		// corners of the SV square inside it.
		Assert.True(ring.Contains(top));
		Assert.False(ring.Contains(centre));
		Assert.False(ring.Contains(new Point(square.X, square.Y)));
		Assert.False(ring.Contains(new Point(square.Bounds.Right - 1, square.Bounds.Bottom - 1)));

		// The hue starts at 210 degrees, so the top of the ring is yellow and the bottom blue.
		changes = 0;
		ring.Select(top);
		// 1/6 of a turn is 60 degrees and 2/3 is 240 degrees, checked to within 0.01.
		Assert.Equal(1f / 6, wheel.Hue, 0.01f);
		ring.Select(new Point(centre.X, ring.Bounds.Bottom - 5));
		Assert.Equal(2f / 3, wheel.Hue, 0.01f);
		// Each Select raised one change event.
		Assert.Equal(2, changes);

		square.Select(new Point(square.X + square.Width / 2, square.Y + square.Height / 4));
		// Halfway across gives saturation 0.5, and a quarter of the way down gives value 0.75, so
		// value falls from top to bottom.
		Assert.Equal(0.5f, wheel.Saturation, 0.01f);
		Assert.Equal(0.75f, wheel.Value, 0.01f);
		square.Select(new Point(-50, 500));
		// Points far outside clamp: far left gives saturation 0 and far below gives value 0.
		Assert.Equal((0f, 0f), (wheel.Saturation, wheel.Value));
	}

	[Fact]
	public void ColorPickerWheelKeepsTheColourItIsGiven()
	{
		var picker = new ColorPickerBodyWheel { Size = new Size(240, 200) };
		var seen = new List<BrabeniaColor>();
		picker.EvColorChanged += seen.Add;

		foreach (var color in new[] { BrabeniaColor.FromARGB(255, 200, 40, 90), BrabeniaColor.FromARGB(128, 10, 250, 60), BrabeniaColor.FromARGB(255, 0, 0, 0) })
		{
			picker.SetColor(color);
			Assert.Equal(color, picker.Color);
			Assert.Equal(color, seen[seen.Count - 1]);
		}

		seen.Clear();
		// Setting the colour the picker already has raises no event.
		picker.SetColor(picker.Color);
		Assert.Empty(seen);
	}

	[Fact]
	public void PaletteChipsFillRowsAndPointsFindTheirChip()
	{
		var collection = new PaletteListViewItemCollection();
		collection.Reset(Enumerable.Range(0, 256).Select(i => new PaletteListViewItem(new PaletteListItemInformation(BrabeniaColor.FromARGB(255, i, i, i), i == 1, i == 2, false), 1f)).ToArray());
		var layout = new PaletteListViewLayout(collection);
		int columnChanges = 0;
		layout.EvColumnCountChanged += () => columnChanges++;

		// Chips are 16 + 2 padding with a -1 margin: 17 pixels apart; 100 - 2 padding holds 5.
		layout.Layout(new Size(100, 400));
		Assert.Equal(5, layout.ColumnCount);
		// Chip 7 is in row 1, column 2 of five columns (7 = 1 * 5 + 2), so its location is padding
		// 1 plus 2 and 1 steps of 17.
		Assert.Equal(new Point(1 + 2 * 17, 1 + 17), collection[7].StateBase.Location);
		// StatePalette holds the column and row.
		Assert.Equal((2, 1), (collection[7].StatePalette.X, collection[7].StatePalette.Y));
		// 256 chips at 5 per row need 52 rows (51 full rows and one more).
		Assert.Equal(new Size(2 + 5 * 17, 3 + 52 * 17), layout.ContentSize);
		// A point 8 pixels into chip 7 maps back to index 7.
		Assert.Equal(7, layout.GetItemIndex(new Point(1 + 2 * 17 + 8, 1 + 17 + 8)));
		// A point beyond every chip gives the last index, 255.
		Assert.Equal(255, layout.GetItemIndex(new Point(5000, 5000)));

		layout.Layout(new Size(100, 900));
		// Only the height changed and the count stayed 5, so the one event is the first Layout's.
		Assert.Equal(1, columnChanges);
		// A width of 2 + 16 * 17 = 274 fits 16 columns, so the 256 chips make 16 rows.
		layout.Layout(new Size(2 + 16 * 17, 400));
		Assert.Equal((16, 2), (layout.ColumnCount, columnChanges));
		Assert.Equal(new Size(2 + 16 * 17, 3 + 16 * 17), layout.ContentSize);
	}

	[Fact]
	public void SimpleListStacksRowsAndSelectsOne()
	{
		var list = new SimpleListView { Size = new Size(300, 200) };
		int changes = 0;
		list.EvSelectedIndexChanged += () => changes++;
		foreach (var name in new[] { "General", "Canvas", "Palette" })
		{
			list.Items.Add(new SimpleListViewItem(name, 1f, list.Font));
		}

		// Rows are 24 high and overlap by the -1 bottom margin, below a top padding of 1.
		Assert.Equal(new[] { 1, 24, 47 }, list.Items.ToArray().Select(x => x.StateBase.Bounds.Y));
		Assert.All(list.Items.ToArray(), x => Assert.Equal(24, x.StateBase.Height));
		Assert.Equal(-1, list.SelectedIndex);

		// Selecting the selected index again raises nothing, and index 3 is out of range for three
		// items and is ignored.
		list.Select(1, false);
		list.Select(1, false);
		list.Select(3, false);
		Assert.Equal(1, list.SelectedIndex);
		Assert.Equal(1, changes);
		list.Select(2, false);
		Assert.Equal((2, 2), (list.SelectedIndex, changes));
		// Selecting row 2 deselects row 1.
		Assert.False(list.Items[1].StateSelect.Selected);
	}

	[Fact]
	public void StoragesAcceptTheirExtensionsInAnyCase()
	{
		var canvases = new WindowsCanvasStorage();
		// The check ignores case and looks at the extension, not at a directory named spcv.
		Assert.True(canvases.IsSupported(new FilePath("/tmp/art/Hero.SpCv")));
		Assert.False(canvases.IsSupported(new FilePath("/tmp/art/hero.png")));
		Assert.False(canvases.IsSupported(new FilePath("/tmp/spcv/hero")));

		var images = new WindowsImageStorage();
		// Images accept png, jpeg and bmp in any case, but not gif or canvas files.
		Assert.True(images.IsSupported(new FilePath("/tmp/a.PNG")));
		Assert.True(images.IsSupported(new FilePath("/tmp/b.Jpeg")));
		Assert.True(images.IsSupported(new FilePath("/tmp/c.bmp")));
		Assert.False(images.IsSupported(new FilePath("/tmp/d.gif")));
		Assert.False(images.IsSupported(new FilePath("/tmp/e.spcv")));
	}
}
