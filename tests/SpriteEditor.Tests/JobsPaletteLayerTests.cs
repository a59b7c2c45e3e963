/*
 * Exercises the palette and layer panels through their view models and real controls. It covers
 * palette cursor keys and the footer readout, the colour picker's wheel and alpha slider, and
 * export of a half-opaque entry. It also covers palette entry slides and clipboard commands, the
 * layer tree, and layer blend settings. open builds the editor and a one-row canvas through the
 * new-canvas view model, paint writes a palette index into a layer through the temporary image,
 * and view refreshes and reads the composite as colour strings. Some controls are built only
 * because building them lays out and feeds state back to the view models, such as the palette
 * column count and drag previews.
 */
using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Command;
using SpriteEditor.ViewModel;
using SpriteEditor.Windows;
using static SpriteEditor.Base.Brabenia;

namespace SpriteEditor.Tests;

/// <summary>Jobs 30-34: palette colours, the colour picker, palette entries, the layer tree and layer properties.</summary>
[Collection("GL")]
public class JobsPaletteLayerTests
{
	readonly GLFixture gl;

	public JobsPaletteLayerTests(GLFixture gl) => this.gl = gl;

	/// <summary>The editor as the program builds it, with a new canvas width by 1 made through the new-canvas dialog's view model.</summary>
	static (EditorViewModel evm, CommandExecutorAppService cmd, ICanvas canvas) open(int width)
	{
		var evm = TestApp.Create();
		evm.SubWindowViewModelFactory.CreateNewCanvas().OK(new Size(width, 1), false, new Size(8, 8));
		var app = TestApp.Field<AppFactory>(evm, "factory");
		// The executor and current canvas come through the fields named "factory" and "domains";
		// the current canvas is the one just created.
		return (evm, app.Command.Executor, TestApp.Field<EditorDomainFactory>(app, "domains").CanvasRegistry.CurrentCanvas!);
	}

	static void paint(ICanvas canvas, int layer, int x, byte index)
	{
		var rect = new Rectangle(x, 0, 1, 1);
		canvas.TemporaryImage.FillRectangle(rect);
		// The filled rect in the temporary image marks which pixels are written with the index;
		// clearing it afterwards leaves the temporary image empty for the next paint and for view.
		canvas.Cmd.Layers.CopyTextureFromTemporaryToMain(layer, rect, index);
		canvas.TemporaryImage.Clear(rect);
	}

	static string view(ICanvas canvas)
	{
		// Refresh comes first so ViewTexture reflects the latest edits.
		canvas.Refresh();
		return TestCanvas.Row(canvas.ViewTexture);
	}

	static BrabeniaColor red => BrabeniaColor.FromARGB(255, 255, 0, 0);

	[Fact]
	public void PaletteCursorKeysMoveTheMainColourAndTheFooterShowsTheEntry() => gl.Run(() =>
	{
		var (evm, cmd, canvas) = open(2);
		var list = evm.ViewModels.Palette.ListViewModel;
		var footer = evm.ViewModels.Footer;
		using var view = new PaletteListView(list, new UiStateService()) { Size = new Size(200, 400) };

		list.SetMainColorIndex(2);
		list.SetSubColorIndex(5);
		// The list view has laid its chips out in rows and told the palette cursor keys its column count.
		int columns = TestApp.Field<EditorDomainFactory>(TestApp.Field<AppFactory>(evm, "factory"), "domains").PaletteState.Column;
		Assert.True(columns > 1);
		Assert.Equal((2, 5), (canvas.Palette.MainColorIndex, canvas.Palette.SubColorIndex));
		var moves = new List<int>();
		foreach (var key in new[] { CmdName.PaletteSelectDown, CmdName.PaletteSelectRight, CmdName.PaletteSelectUp, CmdName.PaletteSelectUp, CmdName.PaletteSelectLeft })
		{
			cmd.Execute(key);
			moves.Add(canvas.Palette.MainColorIndex);
		}
		// Down adds one row of columns and Right adds 1; the first Up returns to 3 on the top row,
		// the second stays at 3 because Up does not wrap, and Left gives 2.
		Assert.Equal([2 + columns, 3 + columns, 3, 3, 2], moves);
		// The cursor keys move only the main colour.
		Assert.Equal(5, canvas.Palette.SubColorIndex);

		// The pointer over entry 2 (white) puts its index and colour in the footer; leaving clears it.
		list.SetStatusDisplay(2);
		Assert.Equal(new StatusDisplayItemText($"{SpriteEditor.Resources.Text.StatusBar_PaletteIndex} 2"), footer.EditInfo.Items[0]);
		Assert.Equal(BrabeniaColor.FromARGB(255, 255, 255, 255), ((StatusDisplayItemColorText)footer.EditInfo.Items[1]).Color);
		list.ClearStatusDisplay();
		Assert.Empty(footer.EditInfo.Items);
	});

	/// <summary>A press on a child of the picker body at a point of the body, as the mouse gives it.</summary>
	static void press(Control body, Point p)
	{
		// The first child whose bounds hold p gets the press, with p turned into that child's
		// coordinates; First throws if no child holds p.
		var child = body.Controls.Cast<Control>().First(c => c.Bounds.Contains(p));
		var e = new MouseEventArgs(MouseButtons.Left, 1, p.X - child.Left, p.Y - child.Top, 0);
		var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		// A ColorWheel is pressed through its own non-public onMouseDown, and any other child
		// through Control.OnMouseDown, both called by reflection.
		if (child is ColorWheel)
			child.GetType().GetMethod("onMouseDown", flags)!.Invoke(child, [e]);
		else
			typeof(Control).GetMethod("OnMouseDown", flags)!.Invoke(child, [e]);
	}

	[Fact]
	public void ColourPickerWheelAndSliderEditTheMainPaletteEntry() => gl.Run(() =>
	{
		var (evm, cmd, canvas) = open(2);
		paint(canvas, canvas.LayerSelector.CurrentRoot!.CurrentLayer, 0, 3);
		var palette = evm.ViewModels.Palette.ListViewModel;
		palette.SetMainColorIndex(3);
		using var panel = new ColorPickerPanel(evm.ViewModels.ColorPicker, new UiStateService()) { Size = new Size(240, 160) };
		var body = TestApp.Field<ColorPickerBodyWheel>(panel, "body");

		foreach (var reverse in new[] { false, true })
		{
			// Both layouts are checked in turn, and the wheel, slider and their parts are read
			// again each time because the layout moves them.
			body.ReverseLayout = reverse;
			var wheel = TestApp.Field<ColorWheel>(body, "hsvWheel");
			var slider = TestApp.Field<ColorSlider>(body, "aSlider");
			Assert.Equal(reverse, slider.Left < wheel.Left);
			var ring = TestApp.Field<ColorWheelHueWheel>(wheel, "hueWheel");
			var square = TestApp.Field<ColorWheelSVRect>(wheel, "svRect");

			// A hue on the ring, then the square's top right corner: full saturation and value.
			press(body, new Point(wheel.Left + ring.X + ring.Width - 2, wheel.Top + ring.Y + ring.Height / 2 + (reverse ? 20 : -20)));
			press(body, new Point(wheel.Left + square.Bounds.Right - 1, wheel.Top + square.Y));
			var color = canvas.Palette.GetRealColor(3);
			Assert.Equal(body.Color, color);
			// Full saturation and value leave the highest channel at 255 and the lowest near 0;
			// the lowest may be up to 8.
			Assert.Equal((255, 255), (color.A, Math.Max(color.R, Math.Max(color.G, color.B))));
			Assert.InRange(Math.Min(color.R, Math.Min(color.G, color.B)), 0, 8);
			Assert.Equal(color, palette.GetItemsInfo()[3].Color);
			// Pixel 0 shows the new entry 3, and pixel 1 stays transparent.
			Assert.Equal(color + " #00000000", view(canvas));

			// The slider's middle gives about half opacity.
			press(body, new Point(slider.Left + slider.Width / 2, slider.Top + slider.Height / 2));
			// A press in the middle gives an alpha within 120..136, around 255 / 2.
			Assert.InRange((int)canvas.Palette.GetRealColor(3).A, 120, 136);
			// Undo restores the colour from the square press, and both the picker view model and
			// the body follow it.
			cmd.Execute(CmdName.Undo);
			Assert.Equal(color, evm.ViewModels.ColorPicker.CurrentColor.Value);
			Assert.Equal(color, body.Color);
		}
	});

	[Fact]
	public void AHalfOpaqueEntryExportsAsTheEntrySays() => gl.Run(() =>
	{
		var (evm, cmd, canvas) = open(1);
		canvas.Cmd.Palette.SetColor(4, BrabeniaColor.FromARGB(131, 1, 0, 255));
		paint(canvas, canvas.LayerSelector.CurrentRoot!.CurrentLayer, 0, 4);
		var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
		Assert.True(evm.SubWindowViewModelFactory.CreateExportImage().OK(new FilePath(file), 1f));
		// The Bitmap is disposed before File.Delete, since a Bitmap loaded from a file keeps that
		// file open.
		using (var saved = new Bitmap(file))
			Assert.Equal(Color.FromArgb(131, 1, 0, 255).ToArgb(), saved.GetPixel(0, 0).ToArgb());
		File.Delete(file);
	});

	/// <summary>
	/// One character per entry: "_" for alpha 0, "W" for white, "R" for the red above, and "B" for
	/// any other colour, not only black.
	/// </summary>
	static string colors(ICanvas canvas, int count) =>
		string.Concat(canvas.Palette.GetSurfaceColors().Take(count).Select(c => c.A == 0 ? "_" : c == BrabeniaColor.White ? "W" : c == red ? "R" : "B"));

	[Fact]
	public void PaletteEntriesSlideAndCutCopyPasteDeleteDuplicate() => gl.Run(() =>
	{
		var (evm, cmd, canvas) = open(2);
		canvas.Cmd.Palette.SetColor(3, red);
		paint(canvas, canvas.LayerSelector.CurrentRoot!.CurrentLayer, 0, 3);
		var list = evm.ViewModels.Palette.ListViewModel;
		var menu = list.ContextMenuViewModel;
		// The list view shows each drag's preview, from which the drag's end takes its result.
		using var listView = new PaletteListView(list, new UiStateService()) { Size = new Size(200, 400) };
		void select(byte from, byte to)
		{
			list.MarqueeSelectDragStart(from, false, false);
			list.MarqueeSelectDragMove(to);
			list.MarqueeSelectDragEnd();
		}
		void drag(Action<byte> start, Action<byte> move, Action end, byte from, byte to)
		{
			start(from);
			move(to);
			end();
		}

		// The cursor tool slides red from 3 to 5; the pixel follows it and still shows red.
		drag(list.CursorDragStart, list.CursorDragMove, list.CursorDragEnd, 3, 5);
		// Entries 4 and 5 move down to 3 and 4 as red moves from 3 to 5.
		Assert.Equal("_BWBBRBBBBBB", colors(canvas, 12));
		using (var pixels = canvas.Layers.GetBaseTextureClone(canvas.LayerSelector.CurrentRoot.CurrentLayer))
			Assert.Equal(5, pixels.ToByteArray(true)[0]);
		Assert.Equal("#FFFF0000 #00000000", view(canvas));

		// The marquee tool selects 1..5; the selection slides to start at 6.
		list.MarqueeSelectDragStart(1, false, false);
		list.MarqueeSelectDragMove(5);
		list.MarqueeSelectDragEnd();
		// The translate drag moves the selection by 6 − 1 = 5, so entries 1..5 go to 6..10 and
		// 1..5 are left "B".
		drag(list.MarqueeTranslateDragStart, list.MarqueeTranslateDragMove, list.MarqueeTranslateDragEnd, 1, 6);
		// Only entries 0..10 are compared, because the twelfth character is replaced by "_".
		Assert.Equal("_BBBBBBWBBR_", colors(canvas, 12).Substring(0, 11) + "_");

		// Copy 6..10, pick another entry (which lets Paste on), paste: the copy floats where it was copied from.
		select(6, 10);
		menu.CopyColors();
		select(20, 20);
		menu.PasteColors();
		Assert.True(canvas.Palette.Marquee.IsFloating);
		// Dragging from 7 to 13 moves the floating copy by 6, from 6..10 to 12..16, while 6..10
		// keep their colours.
		drag(list.MarqueeTranslateDragStart, list.MarqueeTranslateDragMove, list.MarqueeTranslateDragEnd, 7, 13);
		Assert.Equal("_BBBBBBWBBRBBWBBR", colors(canvas, 17));

		// Duplicate lands the floating colours and floats a copy, which is moved on and then deleted.
		menu.DuplicateColors();
		// The landed colours stay at 12..16, and the new floating copy moves by 6 to 18..22.
		drag(list.MarqueeTranslateDragStart, list.MarqueeTranslateDragMove, list.MarqueeTranslateDragEnd, 13, 19);
		Assert.Equal("_BBBBBBWBBRBBWBBRBBWBBR", colors(canvas, 23));
		menu.DeleteColors();
		Assert.False(canvas.Palette.Marquee.Enabled);
		// Deleting the floating copy leaves 18..22 as they were underneath.
		Assert.Equal("_BBBBBBWBBRBBWBBRBBBBBB", colors(canvas, 23));

		// Cut blacks out the selected entries and keeps them for Paste.
		select(12, 16);
		menu.CutColors();
		Assert.Equal("_BBBBBBWBBRBBBBBBB", colors(canvas, 18));
		select(20, 20);
		menu.PasteColors();
		// The cut entries come back at 12..16, where they were cut from.
		Assert.Equal("_BBBBBBWBBRBBWBBRB", colors(canvas, 18));
	});

	[Fact]
	public void LayerTreeGrowsHidesFoldsDeletesAndMerges() => gl.Run(() =>
	{
		var (evm, cmd, canvas) = open(2);
		var menu = evm.ViewModels.LayerList.MenuViewModel;
		var list = evm.ViewModels.LayerList.ListViewModel;
		var root = canvas.LayerSelector.CurrentRoot!;
		// One token per listed layer: a dot for each depth level, the name, and "-" when hidden; a
		// folded folder's contents are left out.
		string tree() => string.Join(" ", canvas.Layers.GetLayerHashesShownOnList(root.Hash).Select(h =>
			new string('.', canvas.Layers.GetLayerInfoDepth(h)) + canvas.Layers.GetLayerInfoName(h) + (canvas.Layers.GetLayerInfoVisible(h) ? "" : "-")));
		// Finds a layer's hash by name; First throws when no layer has that name.
		int id(string name) => canvas.Layers.GetLayerHashes(root.Hash).First(h => canvas.Layers.GetLayerInfoName(h) == name);
		const string black = "#FF000000", white = "#FFFFFFFF", clear = "#00000000";

		paint(canvas, root.CurrentLayer, 0, 1);
		menu.CreateNewLayer();
		paint(canvas, root.CurrentLayer, 1, 2);
		menu.CreateNewFolder();
		// The new layer goes inside the new folder, one level deep.
		menu.CreateNewLayer();
		paint(canvas, root.CurrentLayer, 0, 2);
		Assert.Equal("Folder 1 .Layer 3 Layer 2 Layer 1", tree());
		// Layer 3's entry 2 covers Layer 1's index 1 at pixel 0, and pixel 1 is Layer 2's entry 2.
		Assert.Equal($"{white} {white}", view(canvas));

		list.SwitchLayerVisible(id("Folder 1"));
		Assert.Equal("Folder 1- .Layer 3 Layer 2 Layer 1", tree());
		// Hiding the folder hides Layer 3 with it, so pixel 0 shows Layer 1's index 1.
		Assert.Equal($"{black} {white}", view(canvas));
		list.SwitchLayerFolderIsOpen(id("Folder 1"));
		Assert.Equal("Folder 1- Layer 2 Layer 1", tree());

		// Layer 2 selected and the folder checked: both go, with what the folder holds.
		list.ExclusiveSelect(id("Layer 2"));
		list.SwitchCheck(id("Folder 1"));
		menu.DeleteLayers();
		Assert.Equal("Layer 1", tree());
		// The selected layer and the checked folder go, Layer 3 with it, leaving only Layer 1's
		// pixel 0.
		Assert.Equal($"{black} {clear}", view(canvas));
		cmd.Execute(CmdName.Undo);
		// One undo brings back all three, with the folder still hidden and folded.
		Assert.Equal("Folder 1- Layer 2 Layer 1", tree());

		list.ExclusiveSelect(id("Layer 2"));
		menu.MergeDown();
		Assert.Equal("Folder 1- Layer 1", tree());
		// Merging Layer 2 down puts its pixel 1 into Layer 1, so the view matches what it was
		// before the merge.
		Assert.Equal($"{black} {white}", view(canvas));
	});

	[Fact]
	public void LayerPropertiesChangeTheViewAndRenameTakesTheTypedName() => gl.Run(() =>
	{
		var (evm, cmd, canvas) = open(3);
		canvas.Cmd.Palette.SetColor(3, red);
		canvas.Cmd.Palette.SetColor(4, BrabeniaColor.FromARGB(255, 128, 128, 128));
		var root = canvas.LayerSelector.CurrentRoot!;
		paint(canvas, root.CurrentLayer, 0, 4);
		paint(canvas, root.CurrentLayer, 1, 4);
		evm.ViewModels.LayerList.MenuViewModel.CreateNewLayer();
		var top = root.CurrentLayer;
		paint(canvas, top, 1, 3);
		paint(canvas, top, 2, 3);
		var header = evm.ViewModels.LayerList.HeaderViewModel;
		// The bottom layer is grey at pixels 0 and 1, and the top layer is red at 1 and 2.
		Assert.Equal("#FF808080 #FFFF0000 #FFFF0000", view(canvas));

		header.SetBlendMode(BlendMode.Multiply);
		// Multiply at pixel 1: red × grey gives R = 255 × 128 / 255 = 128 with G and B 0, so
		// #FF800000; pixel 2 has nothing below and stays red.
		Assert.Equal("#FF808080 #FF800000 #FFFF0000", view(canvas));
		header.SetAlpha(0.5f);
		Assert.Equal(0.5f, canvas.Layers.GetLayerInfoAlpha(top));
		// Half alpha mixes the multiply result with the grey below: R = (128 + 128) / 2 = 128 and
		// G, B = (0 + 128) / 2 = 64, giving #FF804040; pixel 2 alone becomes alpha 0x80.
		Assert.Equal("#FF808080 #FF804040 #80FF0000", view(canvas));
		header.SwitchLayerClipping();
		// Clipping keeps the top layer only where the layer below has pixels, so pixel 2 turns
		// transparent.
		Assert.Equal("#FF808080 #FF804040 #00000000", view(canvas));
		header.SwitchLayerPaperIsTransparentLocked();
		Assert.True(canvas.Layers.GetLayerInfoPaperIsTransparentLocked(top));
		Assert.True(header.IsTransparentLocked.Value);

		// Rename through the dialog: the typed name goes to the layer as typed, an empty one too.
		var typed = new Queue<string>(["Ink", ""]);
		// Runs while each modal rename dialog pumps messages, typing the next queued name and
		// Enter into its text box; while no dialog is open it does nothing.
		EventHandler answer = (s, e) =>
		{
			var form = System.Windows.Forms.Application.OpenForms.OfType<ModalWindowRenameLayer>().FirstOrDefault();
			if (form != null) TestApp.Type(TestApp.Field<ControlGroupTextBox>(form, "groupTextBox").TextBox.Body, typed.Dequeue(), '\r');
		};
		System.Windows.Forms.Application.Idle += answer;
		try
		{
			evm.ViewModels.LayerList.ListViewModel.ShowDialogRenameLayer();
			Assert.Equal("Ink", canvas.Layers.GetLayerInfoName(top));
			evm.ViewModels.LayerList.ListViewModel.ContextMenuViewModel.ShowDialogRenameLayer();
			Assert.Equal("", canvas.Layers.GetLayerInfoName(top));
		}
		finally
		{
			// Removed in finally so the handler does not outlive this test, even when an assert
			// fails.
			System.Windows.Forms.Application.Idle -= answer;
		}
		cmd.Execute(CmdName.Undo);
		// One undo reverts only the empty rename, back to "Ink".
		Assert.Equal("Ink", canvas.Layers.GetLayerInfoName(top));
	});
}
