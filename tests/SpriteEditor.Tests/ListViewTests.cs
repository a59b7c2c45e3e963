/*
 * Each test builds a list view over a list view model from a fresh editor and adds content through
 * menu view models. It then drives each item's action objects directly (select, check, drag)
 * instead of sending mouse events. Item states are read back from the view's private "collection"
 * field. A drag passes one DragAndDrop through Start, the item's DragStart, Update, DragMove, End
 * and DragEnd, in that order, with points relative to the dragged item's origin.
 */
using SpriteEditor.Windows;

namespace SpriteEditor.Tests;

[Collection("GL")]
public class ListViewTests
{
	readonly GLFixture gl;

	public ListViewTests(GLFixture gl)
	{
		this.gl = gl;
	}

	[Fact]
	public void LayerListSelectsChecksAndReorders() => gl.Run(() =>
	{
		var evm = TestApp.Create();
		var layers = evm.ViewModels.LayerList;
		using var view = new LayerListListView(layers.ListViewModel, new UiStateService()) { Size = new Size(240, 400) };
		evm.SubWindowViewModelFactory.CreateNewCanvas().OK(new Size(8, 8), false, new Size(8, 8));
		layers.MenuViewModel.CreateNewLayer();
		layers.MenuViewModel.CreateNewLayer();
		LayerListListViewItem[] items() => TestApp.Field<LayerListListViewItemCollection>(view, "collection").ToArray();
		int[] order() => items().Select(x => x.Hash).ToArray();
		// S marks the selected row, C a checked row that is not selected, and - a row that is
		// neither; Selected wins over Checked.
		string marks() => string.Join("", items().Select(x => x.StateSelect.Selected ? "S" : x.StateSelect.Checked ? "C" : "-"));

		var (a, b, c) = (order()[0], order()[1], order()[2]);
		// After two new layers, the first row is the selected one.
		Assert.Equal("S--", marks());
		items()[1].ActionSelect.ExclusiveSelect();
		Assert.Equal("-S-", marks());
		items()[2].ActionSelect.SwitchCheck();
		Assert.Equal("-SC", marks());
		// The second SwitchCheck clears row 2 again, so only row 0, checked by ContiguousCheck,
		// joins the selection.
		items()[2].ActionSelect.SwitchCheck();
		items()[0].ActionSelect.ContiguousCheck();
		Assert.Equal("CS-", marks());

		// The selected two are dragged below the lowest row's middle.
		var top = items()[0];
		var drag = new DragAndDrop();
		drag.Start(new Point(20, 5));
		top.ActionDrag.DragStart(drag);
		var last = items()[2].StateBase.Bounds;
		// The offset is measured from the dragged item's top, so the last row's bottom minus 2
		// minus the top row's Y lands two pixels above that bottom. This is past the row's middle,
		// so the drop goes after it; with rows 30 high from 0, last.Bottom is 90 and the offset is
		// 88.
		drag.Update(new Point(20, last.Bottom - 2 - top.StateBase.Y));
		top.ActionDrag.DragMove(drag);
		drag.End(drag.Location);
		top.ActionDrag.DragEnd(drag);
		// The checked and selected rows move together in their old order, and the unselected one
		// rises to the top.
		Assert.Equal([c, a, b], order());
		Assert.Equal("-CS", marks());
	});

	[Fact]
	public void PaletteListPicksColoursAndMarqueeSelects() => gl.Run(() =>
	{
		var evm = TestApp.Create();
		var palette = evm.ViewModels.Palette;
		using var view = new PaletteListView(palette.ListViewModel, new UiStateService()) { Size = new Size(200, 400) };
		evm.SubWindowViewModelFactory.CreateNewCanvas().OK(new Size(8, 8), false, new Size(8, 8));
		PaletteListViewItem[] items() => TestApp.Field<PaletteListViewItemCollection>(view, "collection").ToArray();
		string marks(Func<PaletteListViewItem, bool> on) => string.Join("", items().Take(10).Select(x => on(x) ? "1" : "0"));

		// The palette list shows 256 entries.
		Assert.Equal(256, items().Length);
		items()[5].ActionPalette.MainColorSelect();
		items()[7].ActionPalette.SubColorSelect();
		Assert.Equal("0000010000", marks(x => x.StateMainColor.Selected));
		Assert.Equal("0000000100", marks(x => x.StateSubColor.Selected));

		// With the marquee tool, a drag across chips selects a range instead of picking colours.
		palette.HeaderViewModel.SetCurrentTool(SpriteEditor.Domain.Palette.PaletteToolType.Marquee);
		var from = items()[3];
		var to = items()[6].StateBase.Bounds;
		var drag = new DragAndDrop();
		drag.Start(new Point(2, 2));
		from.ActionMarqueeSelectDrag.SelectDragStart(drag, false, false);
		// Aims at the centre of chip 6, relative to chip 3's origin, so chips 3 to 6 inclusive are
		// selected.
		drag.Update(new Point(to.X + to.Width / 2 - from.StateBase.X, to.Y + to.Height / 2 - from.StateBase.Y));
		from.ActionMarqueeSelectDrag.SelectDragMove(drag);
		drag.End(drag.Location);
		from.ActionMarqueeSelectDrag.SelectDragEnd(drag);
		Assert.Equal("0001111000", marks(x => x.StateMarquee.Selected));
	});

	[Fact]
	public void FrameListSelectsChecksAndReorders() => gl.Run(() =>
	{
		var evm = TestApp.Create();
		var frames = evm.ViewModels.FrameAnimation;
		using var view = new FrameAnimationListView(frames.ListViewModel, new UiStateService()) { Size = new Size(240, 400) };
		evm.SubWindowViewModelFactory.CreateNewCanvas().OK(new Size(8, 8), false, new Size(8, 8));
		frames.MenuViewModel.NewFrame();
		frames.MenuViewModel.NewFrame();
		FrameAnimationListViewItem[] items() => TestApp.Field<FrameAnimationListViewItemCollection>(view, "collection").ToArray();
		int[] order() => items().Select(x => x.Hash).ToArray();
		string marks() => string.Join("", items().Select(x => x.StateSelect.Selected ? "S" : x.StateSelect.Checked ? "C" : "-"));

		var (a, b, c) = (order()[0], order()[1], order()[2]);
		// The newest of the three frames is selected and shown in the last row.
		Assert.Equal("--S", marks());
		items()[0].ActionSelect.ExclusiveSelect();
		items()[1].ActionSelect.SwitchCheck();
		Assert.Equal("SC-", marks());

		// The two selected frames are dropped below the last one.
		var first = items()[0];
		var drag = new DragAndDrop();
		drag.Start(new Point(20, 5));
		first.ActionDrag.DragStart(drag);
		var last = items()[2].StateBase.Bounds;
		// Like the layer drag above, this drops the frames just below the middle of the last row.
		drag.Update(new Point(20, last.Bottom - 2 - first.StateBase.Y));
		first.ActionDrag.DragMove(drag);
		drag.End(drag.Location);
		first.ActionDrag.DragEnd(drag);
		// The two marked frames keep their order after the one left in place.
		Assert.Equal([c, a, b], order());
		Assert.Equal("-SC", marks());
	});
}
