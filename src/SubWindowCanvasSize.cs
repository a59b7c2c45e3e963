/*
 * Shows a canvas-resize dialog in which an anchor grid decides how a change in width or height is
 * split between opposite edges. Each edit of the width or height inputs (1 to 10000) adds the
 * change, weighted by the anchor rates, to four float edge offsets and sends them, rounded, to
 * vm.Update. When the view model's grid is visible, each dimension also shows its size in grid
 * units, and up/down buttons or the mouse wheel snap it to grid multiples. On close, vm.Finalize
 * receives whether OK was pressed, the window location and the selected anchor cell.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor;

/// <summary>
/// キャンパスサイズ
/// </summary>
internal class SubWindowCanvasSize : AdvancedForm
{
	/// <summary>
	/// ViewModel。
	/// </summary>
	private SubWindowCanvasSizeViewModel vm;

	/// <summary>
	/// 「アンカー」見出し。
	/// </summary>
	private ControlGroupHeadline groupHeadlineAnchor;

	/// <summary>
	/// アンカーを選ぶグリッド。
	/// </summary>
	private AnchorGrid anchorGrid;

	/// <summary>
	/// 2つのボタン。
	/// </summary>
	private ControlGroupFooter2Buttons groupFooter;

	/// <summary>
	/// 「サイズ」見出し。
	/// </summary>
	private ControlGroupHeadline groupHeadlineSize;

	/// <summary>
	/// 幅高さの寸法とグリッド単位欄。
	/// </summary>
	private ControlGroupNumericFieldArrayPlus groupSize;

	/// <summary>
	/// 部品グループ。
	/// </summary>
	private ControlGroupAlignVertical group;

	/// <summary>
	/// キャンバスの幅。
	/// </summary>
	private int width;

	/// <summary>
	/// キャンバスの高さ。
	/// </summary>
	private int height;

	/// <summary>
	/// 左端。
	/// </summary>
	private float left;

	/// <summary>
	/// 上端。
	/// </summary>
	private float top;

	/// <summary>
	/// 右端。
	/// </summary>
	private float right;

	/// <summary>
	/// 下端。
	/// </summary>
	private float bottom;

	/// <summary>
	/// グリッド単位。
	/// </summary>
	private string gridUnitsText;

	/// <summary>
	/// グリッド単位（横）。
	/// </summary>
	private float gridUnitsW;

	/// <summary>
	/// グリッド単位（縦）。
	/// </summary>
	private float gridUnitsH;

	/// <summary>
	/// OKで閉じたかどうか。
	/// </summary>
	private bool okClicked;

	/// <summary>
	/// インスタンスを生成する。
	/// </summary>
	/// <param name="vm">ViewModel。</param>
	public SubWindowCanvasSize(SubWindowCanvasSizeViewModel vm)
	{
		// The view model supplies the original size, the anchor, the grid size and visibility, and
		// receives every resize.
		this.vm = vm;

		MaximizeBox = false;
		MinimizeBox = false;
		FormBorderStyle = FormBorderStyle.FixedSingle;
		ShowInTaskbar = false;
		Icon = WindowsGUI.Resources.GetIcon();

		groupHeadlineAnchor = new ControlGroupHeadline();
		anchorGrid = new AnchorGrid();
		anchorGrid.Margin = DpiPadding(0, 0, 0, 8);
		groupFooter = new ControlGroupFooter2Buttons(true);
		groupFooter.Button0.EvClicked += onOkClicked;
		groupFooter.Button1.EvClicked += onCancelClicked;
		groupHeadlineSize = new ControlGroupHeadline();
		groupSize = new ControlGroupNumericFieldArrayPlus(2);
		groupSize.Margin = DpiPadding(16, 0, 16, 16);
		groupSize.Inputs[0].MinValue = 1;
		groupSize.Inputs[0].MaxValue = 10000;
		groupSize.Inputs[0].EvValueChanged += onValuesChanged;
		groupSize.Inputs[0].EvEnterKeyPressed += onOkClicked;
		// When a grid-unit text changes width, the whole layout is recomputed so the row stays
		// aligned.
		groupSize.Texts[0].SizeChanged += (x, y) =>
		{
			setLayout();
		};
		// Wheel events on both the unit text and its up/down control step the width by whole grid
		// units.
		groupSize.Texts[0].MouseWheel += onGridUnitsWMouseWheel;
		groupSize.UpDowns[0].EvDownClicked += onGridUnitsWDownClicked;
		groupSize.UpDowns[0].EvUpClicked += onGridUnitsWUpClicked;
		groupSize.UpDowns[0].MouseWheel += onGridUnitsWMouseWheel;
		groupSize.Inputs[1].MinValue = 1;
		groupSize.Inputs[1].MaxValue = 10000;
		groupSize.Inputs[1].EvValueChanged += onValuesChanged;
		groupSize.Inputs[1].EvEnterKeyPressed += onOkClicked;
		groupSize.Texts[1].SizeChanged += (x, y) =>
		{
			setLayout();
		};
		groupSize.Texts[1].MouseWheel += onGridUnitsHMouseWheel;
		groupSize.UpDowns[1].EvDownClicked += onGridUnitsHDownClicked;
		groupSize.UpDowns[1].EvUpClicked += onGridUnitsHUpClicked;
		groupSize.UpDowns[1].MouseWheel += onGridUnitsHMouseWheel;
		group = new ControlGroupAlignVertical(
			groupHeadlineAnchor,
			anchorGrid,
			groupHeadlineSize,
			groupSize,
			groupFooter
		);
		group.SetCenter(anchorGrid);
		group.Gap = DpiRound(8);
		group.Padding = DpiPadding(8);
		Controls.AddRange(group.Controls);
		Controls.Add(
			new DefocusAgent(true)
		);

		vm.Properties.Strings.Bind(
			this,
			x =>
			{
				Text = x.Title;
				groupHeadlineAnchor.Label.Text = x.Anchor;
				groupHeadlineSize.Label.Text = x.Size;
				groupSize.Labels[0].Text = x.Width + ":";
				groupSize.Labels[1].Text = x.Height + ":";
				gridUnitsText = x.GridUnits;
				groupFooter.Button0.Text = x.OkButton;
				groupFooter.Button1.Text = x.CancelButton;
			}
		);
		vm.Theme.SubWindow.Bind(
			this,
			x =>
			{
				BackColor = x.Body.Back.ToColor();
				groupHeadlineAnchor.Label.ForeColor = x.Body.Text.ToColor();
				groupHeadlineAnchor.Border.ForeColor = x.Body.Border.ToColor();
				groupHeadlineSize.Label.ForeColor = x.Body.Text.ToColor();
				groupHeadlineSize.Border.ForeColor = x.Body.Border.ToColor();
				groupSize.Labels[0].ForeColor = x.Body.Text.ToColor();
				groupSize.Labels[1].ForeColor = x.Body.Text.ToColor();
				groupSize.Texts[0].ForeColor = x.Body.Text.ToColor();
				groupSize.Texts[1].ForeColor = x.Body.Text.ToColor();
				groupFooter.Border.ForeColor = x.Body.Border.ToColor();
			}
		);
		vm.Theme.Components.Bind(
			this,
			x =>
			{
				anchorGrid.Style = x.AnchorGrid;
				groupSize.Inputs[0].Style = x.Inputbox;
				groupSize.Inputs[1].Style = x.Inputbox;
				groupSize.UpDowns[0].Style = x.UpDown;
				groupSize.UpDowns[1].Style = x.UpDown;
				groupFooter.Button0.Style = x.TextButton;
				groupFooter.Button1.Style = x.TextButton;
			}
		);

		ClientSize = DpiSize(320f, 275f);
		setLayout();
	}

	/// <summary>
	/// レイアウトを更新する。
	/// </summary>
	private void setLayout()
	{
		group.UpdateLayout(new Rectangle(Point.Empty, ClientSize));
	}

	/// <summary>
	/// グリッド単位の表示を更新する。
	/// </summary>
	private void setGridUnitsText()
	{
		// The pixel size is divided by the grid size; for example, a width of 40 with a grid of 16
		// gives 2.5 units, shown rounded to two decimals.
		gridUnitsW = width / (float)vm.GridSize.Width;
		gridUnitsH = height / (float)vm.GridSize.Height;
		groupSize.Texts[0].Text = EditorLanguage.Format(
			gridUnitsText,
			MathF.Round(gridUnitsW, 2)
		);
		groupSize.Texts[1].Text = EditorLanguage.Format(
			gridUnitsText,
			MathF.Round(gridUnitsH, 2)
		);
		// The text width may change, so the layout is refreshed.
		setLayout();
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		// Init runs before any Original* value is read.
		vm.Init();
		// Width and height are stored before the inputs are set, so deltas in onValuesChanged are
		// measured from the original size.
		width = vm.OriginalWidth;
		height = vm.OriginalHeight;
		anchorGrid.Select(vm.OriginalAnchor.X, vm.OriginalAnchor.Y);
		groupSize.Inputs[0].Value = vm.OriginalWidth;
		groupSize.Inputs[1].Value = vm.OriginalHeight;
		groupSize.Texts[0].Visible = vm.GridVisible;
		groupSize.Texts[1].Visible = vm.GridVisible;
		groupSize.UpDowns[0].Visible = vm.GridVisible;
		groupSize.UpDowns[1].Visible = vm.GridVisible;
	}

	protected override void OnClosing(CancelEventArgs e)
	{
		base.OnClosing(e);
		// Finalize runs on every close; okClicked tells an OK close from a cancel or title-bar
		// close.
		vm.Finalize(okClicked, Location, anchorGrid.SelectedCoord);
	}

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
		vm.Properties.Strings.Unbind(this);
		vm.Theme.SubWindow.Unbind(this);
		vm.Theme.Components.Unbind(this);
	}

	/// <summary>
	/// 幅または高さの値が変化したら
	/// </summary>
	private void onValuesChanged()
	{
		// Each delta is measured from the last size seen, not from the original size.
		int dw = (int)groupSize.Inputs[0].Value - width;
		int dh = (int)groupSize.Inputs[1].Value - height;
		// Each edge moves by the delta times its anchor rate; for example, a width change of 5
		// with a rate of 0.5 adds 2.5 to that edge.
		left += dw * anchorGrid.LeftRate;
		top += dh * anchorGrid.TopRate;
		right += dw * anchorGrid.RightRate;
		bottom += dh * anchorGrid.BottomRate;
		// Left and top are floored and right and bottom are ceiled, so with 2.5 the view model
		// gets 2 and 3 while the 0.5 stays in the fields.
		vm.Update(
			Nztk.Floor(left),
			Nztk.Floor(top),
			Nztk.Ceiling(right),
			Nztk.Ceiling(bottom)
		);
		// The current size is stored only after Update, so the next edit computes its delta from
		// this size.
		width = (int)groupSize.Inputs[0].Value;
		height = (int)groupSize.Inputs[1].Value;
		setGridUnitsText();
	}

	/// <summary>
	/// グリッド単位の幅でプラスがクリックされたら
	/// </summary>
	private void onGridUnitsWUpClicked()
	{
		// With a grid of 16, an exact 32 steps to 48, while 40 rounds up to the next multiple
		// (ceiling of 2.5 is 3), which gives 48.
		if(width % vm.GridSize.Width == 0)
		{
			groupSize.Inputs[0].Value += vm.GridSize.Width;
		}
		else
		{
			//グリッドに対して端数がある場合、次の単位へ
			decimal x = Nztk.Ceiling((float)width / vm.GridSize.Width) * vm.GridSize.Width;
			groupSize.Inputs[0].Value = x;
		}
	}

	/// <summary>
	/// グリッド単位の幅でマイナスがクリックされたら
	/// </summary>
	private void onGridUnitsWDownClicked()
	{
		// A width at or below one grid unit is set to exactly one unit, so 10 with a grid of 16
		// becomes 16; 48 steps down to 32, and 40 floors to 32.
		if(width <= vm.GridSize.Width)
		{
			//最小単位だったら最小単位から減らせないようにする
			groupSize.Inputs[0].Value = vm.GridSize.Width;
		}
		else if(width % vm.GridSize.Width == 0)
		{
			//ちょうどだったら1単位減らす
			groupSize.Inputs[0].Value -= vm.GridSize.Width;
		}
		else
		{
			//グリッドに対して端数がある場合、前の単位へ
			decimal x = Nztk.Floor((float)width / vm.GridSize.Width) * vm.GridSize.Width;
			groupSize.Inputs[0].Value = x;
		}
	}

	/// <summary>
	/// グリッド単位の高さでプラスがクリックされたら
	/// </summary>
	private void onGridUnitsHUpClicked()
	{
		// This is the same stepping as the width handler, applied to the height and the grid
		// height.
		if(height % vm.GridSize.Height == 0)
		{
			groupSize.Inputs[1].Value += vm.GridSize.Height;
		}
		else
		{
			//グリッドに対して端数がある場合、次の単位へ
			decimal x = Nztk.Ceiling((float)height / vm.GridSize.Height) * vm.GridSize.Height;
			groupSize.Inputs[1].Value = x;
		}
	}

	/// <summary>
	/// グリッド単位の高さでマイナスがクリックされたら
	/// </summary>
	private void onGridUnitsHDownClicked()
	{
		if(height <= vm.GridSize.Height)
		{
			//最小単位だったら最小単位から減らせないようにする
			groupSize.Inputs[1].Value = vm.GridSize.Height;
		}
		else if(height % vm.GridSize.Height == 0)
		{
			//ちょうどだったら1単位減らす
			groupSize.Inputs[1].Value -= vm.GridSize.Height;
		}
		else
		{
			//グリッドに対して端数がある場合、前の単位へ
			decimal x = Nztk.Floor((float)height / vm.GridSize.Height) * vm.GridSize.Height;
			groupSize.Inputs[1].Value = x;
		}
	}

	/// <summary>
	/// グリッド単位の幅でマウスホイールが回ったら
	/// </summary>
	private void onGridUnitsWMouseWheel(object sender, MouseEventArgs e)
	{
		// A positive wheel delta steps up; a zero or negative delta steps down.
		if(e.Delta > 0)
		{
			onGridUnitsWUpClicked();
		}
		else
		{
			onGridUnitsWDownClicked();
		}
	}

	/// <summary>
	/// グリッド単位の高さでマウスホイールが回ったら
	/// </summary>
	private void onGridUnitsHMouseWheel(object sender, MouseEventArgs e)
	{
		if(e.Delta > 0)
		{
			onGridUnitsHUpClicked();
		}
		else
		{
			onGridUnitsHDownClicked();
		}
	}

	/// <summary>
	/// OKボタンが押されたら
	/// </summary>
	private void onOkClicked()
	{
		// The flag is read in OnClosing, which Close triggers.
		okClicked = true;
		Close();
	}

	/// <summary>
	/// キャンセルボタンが押されたら
	/// </summary>
	private void onCancelClicked()
	{
		Close();
	}
}
