/*
 * Shows a fixed-size modal dialog for exporting one image. It has a file name box with a browse
 * button, a label holding the full path, and a scale list from 100% to 1000% with a label giving
 * the resulting pixel size. The full path label also supplies the target folder: OK and Enter in
 * the name box rebuild a path from it plus the typed name, then pass it with the scale to vm.OK.
 * OnShown fills the fields from the view model's initial values, then lays out and shows the size.
 * OK closes the window only when vm.OK returns true, while Cancel closes without calling the view
 * model.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	partial class ModalWindowExportImage : AdvancedForm
	{
		private ModalWindowExportImageViewModel vm;

		private ControlGroupHeadline headlineFileName;
		private AdvancedTextBox ctrlFileName;
		private AdvancedButton ctrlFileNameButton;
		private ControlGroupAlignHorizontal groupFileName;

		/// <summary>
		/// Shows the full target path and is read back on OK and browse as the folder part of the
		/// path. Long paths are cut with an ellipsis and get a tool tip instead.
		/// </summary>
		private AdvancedLabel ctrlFullPath;

		private ControlGroupHeadline headlineScale;
		private AdvancedComboBox ctrlScale;
		private AdvancedLabel ctrlScaleResult;
		private ControlGroupAlignHorizontal groupScale;

		private ControlGroupFooter2Buttons groupFooter;
		private ControlGroupAlignVertical group;

		private AdvancedToolTip toolTip;

		public ModalWindowExportImage(ModalWindowExportImageViewModel vm)
		{
			this.vm = vm;

			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
			this.Icon = WindowsGUI.Resources.GetIcon();

            //================================================================
            // Controls.
            //================================================================

            // ファイル名。
            headlineFileName = new ControlGroupHeadline();
            ctrlFileName = new AdvancedTextBox();
            ctrlFileName.Size = DpiSize(192,24);
            // Enter in the name box runs the same OK path as the footer button.
            ctrlFileName.EvEnterKeyPressed += onOkClicked;
            ctrlFileNameButton = new AdvancedButton(true);
            ctrlFileNameButton.Text = "...";
            ctrlFileNameButton.EvClicked += onFileNameButtonClicked;
            groupFileName = new ControlGroupAlignHorizontal(ctrlFileName, ctrlFileNameButton);
			groupFileName.Height = DpiRound(24);
            groupFileName.Margin = DpiPadding(16, 0, 16, 0);
            groupFileName.Gap = DpiRound(8);

            // ディレクトリ名。
            ctrlFullPath = new AdvancedLabel();
            ctrlFullPath.Height = DpiRound(28);
            ctrlFullPath.FontSize = 9;
            ctrlFullPath.AutoEllipsis = true;
            ctrlFullPath.Margin = DpiPadding(16,0,16,0);

            // 拡大縮小。
            headlineScale = new ControlGroupHeadline();
            ctrlScale = new AdvancedComboBox(true);
            ctrlScale.EvSelectedIndexChanged += onScaleSelectedIndexChanged;
            // Item order encodes the scale: index i means a factor of i + 1, which getScale relies
            // on.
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
            ctrlScale.Size = DpiSize(72,24);
            ctrlScaleResult = new AdvancedLabel { TextAlign = ContentAlignment.MiddleLeft };
			groupScale = new ControlGroupAlignHorizontal(ctrlScale, ctrlScaleResult);
            groupScale.Gap = DpiRound(8);
            groupScale.Margin = DpiPadding(16,0,16,16);
            // The result label takes whatever width is left after the 72-unit combo box and the
            // gap.
            groupScale.SetStretchComponent(ctrlScaleResult);

            // フッター。
            groupFooter = new ControlGroupFooter2Buttons(true);
            groupFooter.Button0.EvClicked += onOkClicked;
            groupFooter.Button1.EvClicked += onCancelClicked;

            // 全体。
			group = new ControlGroupAlignVertical(headlineFileName,groupFileName,ctrlFullPath,headlineScale,groupScale, groupFooter);
            group.Gap = DpiRound(8);
            group.Padding = DpiPadding(8);


            //================================================================
            // add control.
            //================================================================
            this.Controls.AddRange(group.Controls);
            this.Controls.Add(new DefocusAgent(true));

            //================================================================
            // ToolTip.
            //================================================================
            toolTip = new AdvancedToolTip(Font);



			//================================================================
			// binding.
			//================================================================
			vm.Bind.Theme.Common(this, x =>
			{
				headlineFileName.Label.Style = x.Components.Window.Text;
				headlineFileName.Border.ForeColor = x.Components.Window.Border.ToColor();
				ctrlFullPath.Style = x.Components.MutedLabel;
				headlineScale.Label.ForeColor = x.Components.Window.Text.ToColor();
				headlineScale.Border.ForeColor = x.Components.Window.Border.ToColor();
				ctrlScaleResult.Style = x.Components.Window.Text;
				groupFooter.Border.ForeColor = x.Components.Window.Border.ToColor();

				BackColor = x.Components.Window.Back.ToColor();
				ctrlFileName.Style = x.Components.TextBox;
				ctrlFileNameButton.Style = x.Components.TextButton;
				ctrlScale.Style = x.Components.ComboBox;
				groupFooter.Button0.Style = x.Components.TextButton;
				groupFooter.Button1.Style = x.Components.TextButton;

				toolTip.Style = x.Components.ToolTip;
			});
            vm.Bind.Language(this, x =>
            {
				Text = Resources.Text.ModalExportImage_Title;
                headlineFileName.Label.Text = Resources.Text.ModalExportImage_FileName + ":";
                headlineScale.Label.Text = Resources.Text.ModalExportImage_Scale + ":";
                groupFooter.Button0.Text = Resources.Text.General_Ok;
                groupFooter.Button1.Text = Resources.Text.General_Cancel;
            });

			//================================================================
			// start.
			//================================================================

			this.ClientSize = DpiSize(448, 225);
		}

		/// <summary>
		/// Fixes control heights and lays out the client area, then rechecks the path tool tip,
		/// because the label's width is final only after layout.
		/// </summary>
		private void setLayout()
		{
			ctrlFileNameButton.Size = DpiSize(24, 24);
			groupFileName.Height = DpiRound(24);
			ctrlScaleResult.Height = DpiRound(24);
			groupScale.Height = DpiRound(24);

			group.UpdateLayout(new Rectangle(Point.Empty, ClientSize));

			setToolTip();
		}

		/// <summary>
		/// Scales the canvas size by the selected factor and rounds it. For example, a 32 x 48
		/// canvas at 300% (index 2) shows "... 96 x 144".
		/// </summary>
		private void setScaleResultText()
		{
			int w = Nztk.RoundI(vm.CanvasSize.Width * getScale());
			int h = Nztk.RoundI(vm.CanvasSize.Height * getScale());
			ctrlScaleResult.Text = "... " + w + " x " + h;
		}

		// 倍率を得る。
		private float getScale()
		{
			// Indices 0 to 9 give factors 1 to 10; with no selection (-1) the factor is 0.
			return ctrlScale.SelectedIndex + 1;
		}

		/// <summary>
		/// Splits one path between the name box and the full path label, then refreshes the tool
		/// tip for the new text.
		/// </summary>
		private void setFilePath(FilePath path)
		{
			ctrlFileName.Text = path.FileName;
			ctrlFullPath.Text = path.FullPath;
			setToolTip();
		}
		private void setToolTip()
		{
			// Measures the path in the label's font. The tool tip carries the full text only when
			// it is wider than the label and so drawn with an ellipsis; otherwise an empty string
			// clears any earlier tip.
			using (var g = CreateGraphics())
			{
				if (g.MeasureString(ctrlFullPath.Text, ctrlFullPath.Font).Width > ctrlFullPath.Width)
				{
					toolTip.SetToolTip(ctrlFullPath, ctrlFullPath.Text);
				}
				else
				{
					toolTip.SetToolTip(ctrlFullPath, "");
				}
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

            // 画像名。
            setFilePath(vm.InitialFilePath);

            // 拡大率。
            ctrlScale.SelectedIndex = Nztk.Clamp(Nztk.RoundI(vm.InitialScale) - 1, 0, ctrlScale.Items.Count - 1);

            // リロード必要。
            setLayout();
			setScaleResultText();

            // OKボタンが決定
            groupFooter.Button0.Focus();
        }

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// binding 解放。
			vm.Bind.Release(this);
		}

        /// <summary>
        /// Opens the save dialog on the current path; a chosen path replaces both the folder and
        /// the file name.
        /// </summary>
        private void onFileNameButtonClicked()
        {
            var path = new FilePath(ctrlFullPath.Text);
            // The typed name replaces the file name part of the label's path, so the save dialog
            // opens on what the user has typed. A null result leaves both fields as they were.
            path.SetFileName(ctrlFileName.Text);
            var result = vm.ShowSaveDialog(path);
            if(result != null)
            {
                setFilePath(result.Value);
            }
        }

        private void onScaleSelectedIndexChanged()
        {
            setScaleResultText();
        }
        private void onOkClicked()
        {
            // The export path is built the same way as for browsing. If vm.OK returns false, the
            // window stays open so the values can be corrected.
            var path = new FilePath(ctrlFullPath.Text);
            path.SetFileName(ctrlFileName.Text);
            if(vm.OK(path, getScale()))
            {
                Close();
            }

		}
        private void onCancelClicked()
		{
			// Cancel closes without calling the view model.
			Close();
		}
	}
}
