/*
 * Shows a dialog that collects an output folder, a base file name, a separator, a zero-padding
 * width and a whole-number scale for exporting frames as numbered image files. The constructor
 * builds the controls into horizontal rows, stacks the rows in one vertical group, and binds theme
 * colours and localized strings to the view model. OnShown calls vm.Init, copies the view model's
 * Initial* values into the controls, and only then lays out the rows and fills in the scaled-size
 * label. OK turns the two combo-box indexes into a padding width and a scale and hands everything
 * to vm.Ok. The dialog closes only if vm.Ok returns true, and Dispose removes the three bindings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor;

/// <summary>
/// 「連番画像エクスポート」
/// </summary>
internal class ModalWindowExportFrames : AdvancedForm
{
	/// <summary>
	/// ViewModel。
	/// </summary>
	private ModalWindowExportFramesViewModel vm;

	/// <summary>
	/// 「出力ディレクトリ」グループの見出し。
	/// </summary>
	private ControlGroupHeadline headlineOutputFolder;

	/// <summary>
	/// 「出力ディレクトリ」の入力欄。
	/// </summary>
	private AdvancedTextBox ctrlOutputFolderBox;

	/// <summary>
	/// 「出力ディレクトリ」の参照ボタン。
	/// </summary>
	private AdvancedButton ctrlOutputFolderButton;

	/// <summary>
	/// 「出力ディレクトリ」グループ。
	/// </summary>
	private ControlGroupAlignHorizontal groupOutputFolder;

	/// <summary>
	/// 「ファイル名」グループの見出し。
	/// </summary>
	private ControlGroupHeadline headlineFileName;

	/// <summary>
	/// ファイル名の入力欄。
	/// </summary>
	private AdvancedTextBox ctrlFileNameBox;

	/// <summary>
	/// 区切りの入力欄。
	/// </summary>
	private AdvancedTextBox ctrlSeparator;

	/// <summary>
	/// ゼロパディング長。
	/// </summary>
	private AdvancedComboBox ctrlZeroPadding;

	/// <summary>
	/// 「+」ラベル。
	/// </summary>
	private AdvancedLabel ctrlPlus0;

	/// <summary>
	/// 「+」ラベル。
	/// </summary>
	private AdvancedLabel ctrlPlus1;

	/// <summary>
	/// 「ファイル名」グループ。
	/// </summary>
	private ControlGroupAlignHorizontal groupFileName;

	/// <summary>
	/// 「拡大率」グループの見出し。
	/// </summary>
	private ControlGroupHeadline headlineScale;

	/// <summary>
	/// 拡大率ボックス。
	/// </summary>
	private AdvancedComboBox ctrlScale;

	/// <summary>
	/// 拡大の結果。
	/// </summary>
	private AdvancedLabel ctrlScaleResult;

	/// <summary>
	/// 「拡大率」グループ。
	/// </summary>
	private ControlGroupAlignHorizontal groupScale;

	/// <summary>
	/// フッター。
	/// </summary>
	private ControlGroupFooter2Buttons groupFooter;

	/// <summary>
	/// 部品グループ。
	/// </summary>
	private ControlGroupAlignVertical group;

	/// <summary>
	/// インスタンスを生成する。
	/// </summary>
	/// <param name="vm">ViewModel。</param>
	public ModalWindowExportFrames(ModalWindowExportFramesViewModel vm)
	{
		// The view model is kept for OnShown, the OK handler and the unbinding in Dispose.
		this.vm = vm;

		MaximizeBox = false;
		MinimizeBox = false;
		FormBorderStyle = FormBorderStyle.FixedSingle;
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		Icon = WindowsGUI.Resources.GetIcon();

		//「出力ディレクトリ」
		headlineOutputFolder = new ControlGroupHeadline();
		// The folder text box and its "..." browse button share one row, and the text box
		// stretches to fill the width.
		ctrlOutputFolderBox = new AdvancedTextBox();
		ctrlOutputFolderButton = new AdvancedButton(true);
		ctrlOutputFolderButton.Text = "...";
		ctrlOutputFolderButton.EvClicked += onOutputFolderButtonClicked;
		groupOutputFolder = new ControlGroupAlignHorizontal(
			ctrlOutputFolderBox,
			ctrlOutputFolderButton
		);
		groupOutputFolder.Gap = DpiRound(8);
		groupOutputFolder.Margin = DpiPadding(16, 0, 16, 16);
		groupOutputFolder.SetStretchComponent(ctrlOutputFolderBox);

		//「ファイル名」
		headlineFileName = new ControlGroupHeadline();
		ctrlFileNameBox = new AdvancedTextBox();
		// Pressing Enter in the file-name box runs the same path as the OK button, including the
		// vm.Ok check.
		ctrlFileNameBox.EvEnterKeyPressed += onOkClicked;
		ctrlSeparator = new AdvancedTextBox();
		ctrlZeroPadding = new AdvancedComboBox(true);
		// The item order defines the padding mapping in OnShown and onOkClicked: index 0 means no
		// padding (0), and indexes 1 to 3 mean widths 2 to 4. Reordering or adding items breaks
		// both places.
		ctrlZeroPadding.Items.Add("1.png");
		ctrlZeroPadding.Items.Add("01.png");
		ctrlZeroPadding.Items.Add("001.png");
		ctrlZeroPadding.Items.Add("0001.png");
		ctrlPlus0 = new AdvancedLabel();
		ctrlPlus0.Text = "+";
		ctrlPlus0.AutoSize = true;
		ctrlPlus0.TextAlign = ContentAlignment.MiddleCenter;
		ctrlPlus1 = new AdvancedLabel();
		ctrlPlus1.Text = "+";
		ctrlPlus1.AutoSize = true;
		ctrlPlus1.TextAlign = ContentAlignment.MiddleCenter;
		groupFileName = new ControlGroupAlignHorizontal(
			ctrlFileNameBox,
			ctrlPlus0,
			ctrlSeparator,
			ctrlPlus1,
			ctrlZeroPadding
		);
		groupFileName.Gap = DpiRound(4);
		groupFileName.Margin = DpiPadding(16, 0, 16, 24);
		groupFileName.SetStretchComponent(ctrlFileNameBox);
		// SetMiddle is applied to both "+" labels, so they are placed differently from the text
		// boxes beside them.
		groupFileName.SetMiddle(ctrlPlus0);
		groupFileName.SetMiddle(ctrlPlus1);

		//「拡大率」
		headlineScale = new ControlGroupHeadline();
		ctrlScale = new AdvancedComboBox(true);
		ctrlScale.EvSelectedIndexChanged += onScaleSelectedIndexChanged;
		// Item i stands for a scale of i + 1, so getScale and onOkClicked read the factor straight
		// from SelectedIndex; for example, "1000%" is index 9, which gives scale 10.
		ctrlScale.Items.Add("100%");
		ctrlScale.Items.Add("200%");
		ctrlScale.Items.Add("300%");
		ctrlScale.Items.Add("400%");
		ctrlScale.Items.Add("500%");
		ctrlScale.Items.Add("600%");
		ctrlScale.Items.Add("700%");
		ctrlScale.Items.Add("800%");
		ctrlScale.Items.Add("900%");
		ctrlScale.Items.Add("1000%");
		ctrlScale.Size = DpiSize(72f, 24f);
		ctrlScaleResult = new AdvancedLabel();
		ctrlScaleResult.TextAlign = ContentAlignment.MiddleLeft;
		groupScale = new ControlGroupAlignHorizontal(
			ctrlScale,
			ctrlScaleResult
		);
		groupScale.Gap = DpiRound(8);
		groupScale.Margin = DpiPadding(16, 0, 16, 16);
		// The result label takes the width left over after the fixed 72-unit scale box.
		groupScale.SetStretchComponent(ctrlScaleResult);

		groupFooter = new ControlGroupFooter2Buttons(true);
		groupFooter.Button0.EvClicked += onOkClicked;
		groupFooter.Button1.EvClicked += onCancelClicked;

		group = new ControlGroupAlignVertical(
			headlineOutputFolder,
			groupOutputFolder,
			headlineFileName,
			groupFileName,
			headlineScale,
			groupScale,
			groupFooter
		);
		group.Gap = DpiRound(8);
		group.Padding = DpiPadding(8);
		// Only the groups' child controls are added to the form; the group objects just compute
		// their positions.
		Controls.AddRange(group.Controls);
		Controls.Add(
			new DefocusAgent(true)
		);

		// Each binding uses this form as its key, and Dispose passes the same key to Unbind.
		vm.Theme.SubWindow.Bind(
			this,
			x =>
			{
				headlineOutputFolder.Label.ForeColor = x.Body.Text.ToColor();
				headlineOutputFolder.Border.ForeColor = x.Body.Border.ToColor();
				headlineFileName.Label.ForeColor = x.Body.Text.ToColor();
				headlineFileName.Border.ForeColor = x.Body.Border.ToColor();
				ctrlPlus0.Style = x.Body;
				ctrlPlus1.Style = x.Body;
				headlineScale.Label.ForeColor = x.Body.Text.ToColor();
				headlineScale.Border.ForeColor = x.Body.Border.ToColor();
				ctrlScaleResult.Style = x.Body;
				groupFooter.Border.ForeColor = x.Body.Border.ToColor();
				BackColor = x.Body.Back.ToColor();
			}
		);
		vm.Theme.Components.Bind(
			this,
			x =>
			{
				ctrlOutputFolderBox.Style = x.TextBox;
				ctrlOutputFolderButton.Style = x.TextButton;
				ctrlFileNameBox.Style = x.TextBox;
				ctrlSeparator.Style = x.TextBox;
				ctrlZeroPadding.Style = x.Combobox;
				ctrlScale.Style = x.Combobox;
				groupFooter.Button0.Style = x.TextButton;
				groupFooter.Button1.Style = x.TextButton;
			}
		);
		vm.Properties.Strings.Bind(
			this,
			x =>
			{
				Text = x.Title;
				headlineOutputFolder.Label.Text = x.FolderPath + ":";
				headlineFileName.Label.Text = x.FileName + ":";
				headlineScale.Label.Text = x.Scale + ":";
				groupFooter.Button0.Text = x.OkButton;
				groupFooter.Button1.Text = x.CancelButton;
			}
		);

		// The client size is fixed here, but the child sizes and positions are set later in
		// setLayout from OnShown.
		ClientSize = DpiSize(448f, 291f);
	}

	/// <summary>
	/// レイアウトを更新する。
	/// </summary>
	private void setLayout()
	{
		// Fixed heights and widths are assigned first so that group.UpdateLayout can place every
		// row within the whole client area.
		groupOutputFolder.Height = DpiRound(24);
		ctrlOutputFolderButton.Size = DpiSize(24, 24);
		ctrlSeparator.Width = DpiRound(64);
		ctrlZeroPadding.Width = DpiRound(88);
		groupFileName.Height = DpiRound(24);
		ctrlScaleResult.Height = DpiRound(24);
		groupScale.Height = DpiRound(24);
		group.UpdateLayout(new Rectangle(Point.Empty, ClientSize));
	}

	/// <summary>
	/// 拡大の結果を更新する。
	/// </summary>
	private void setScaleResultText()
	{
		// Canvas width and height are multiplied by the factor and rounded; for example, a 32 x 24
		// canvas at index 2 (300%) shows "... 96 x 72".
		int w = Nztk.RoundI(vm.CanvasSize.Width * getScale());
		int h = Nztk.RoundI(vm.CanvasSize.Height * getScale());
		ctrlScaleResult.Text = "... " + w + " x " + h;
	}

	/// <summary>
	/// ボックスの値から拡大率を取得する。
	/// </summary>
	private float getScale()
	{
		// Returns SelectedIndex + 1, so with no selection (-1) the scale is 0.
		return ctrlScale.SelectedIndex + 1;
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		// Init runs before any Initial* value is read.
		vm.Init();
		ctrlOutputFolderBox.Text = vm.InitialDirectoryPath;
		ctrlFileNameBox.Text = vm.InitialFileName;
		ctrlSeparator.Text = vm.InitialSeparator;
		// Only 2 to 4 select a padding item (3 gives index 2, "001.png"); 0, 1 and any other value
		// fall back to index 0, which means no padding.
		if(vm.InitialZeroPadding >= 2 && vm.InitialZeroPadding <= 4)
		{
			ctrlZeroPadding.SelectedIndex = vm.InitialZeroPadding - 1;
		}
		else
		{
			ctrlZeroPadding.SelectedIndex = 0;
		}
		// The initial scale is rounded and clamped onto the ten items: 2.4 gives index 1 (200%),
		// 15 gives index 9, and 0 clamps -1 up to index 0.
		ctrlScale.SelectedIndex = Nztk.Clamp(
			Nztk.RoundI(vm.InitialScale) - 1,
			0,
			ctrlScale.Items.Count - 1
		);
		// Layout and the result text come after the values are set, so the label reflects the
		// chosen scale.
		setLayout();
		setScaleResultText();
		groupFooter.Button0.Focus();
	}

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
		vm.Theme.Components.Unbind(this);
		vm.Theme.SubWindow.Unbind(this);
		vm.Properties.Strings.Unbind(this);
	}

	/// <summary>
	/// 「出力ディレクトリ」の参照ボタンが押された。
	/// </summary>
	private void onOutputFolderButtonClicked()
	{
		var dlg = new FolderBrowserDialog();
		dlg.SelectedPath = ctrlOutputFolderBox.Text;
		if(dlg.ShowDialog() == DialogResult.OK)
		{
			ctrlOutputFolderBox.Text = dlg.SelectedPath;
		}
	}

	/// <summary>
	/// 拡大率のドロップダウンメニューが選択された。
	/// </summary>
	private void onScaleSelectedIndexChanged()
	{
		setScaleResultText();
	}

	/// <summary>
	/// OKボタンが押された。
	/// </summary>
	private void onOkClicked()
	{
		int padding;
		// Index 0 gives padding 0 and index k gives k + 1; for example, "0001.png" at index 3
		// gives 4, matching the mapping read in OnShown.
		if(ctrlZeroPadding.SelectedIndex == 0)
		{
			padding = 0;
		}
		else
		{
			padding = ctrlZeroPadding.SelectedIndex + 1;
		}
		// This is the same index + 1 mapping that getScale uses.
		float scale = ctrlScale.SelectedIndex + 1;
		bool res = vm.Ok(
			ctrlOutputFolderBox.Text,
			ctrlFileNameBox.Text,
			ctrlSeparator.Text,
			padding,
			scale
		);
		// If vm.Ok returns false, the dialog stays open so the values can be corrected.
		if(res)
		{
			Close();
		}
	}

	/// <summary>
	/// キャンセルボタンが押された。
	/// </summary>
	private void onCancelClicked()
	{
		Close();
	}
}
