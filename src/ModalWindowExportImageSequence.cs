/*
 * Shows a fixed-size modal dialog for exporting a numbered image sequence. It has an output folder
 * box with a folder browser, a file name row built from a base name, a separator and a numbering
 * pattern, and a scale list with the resulting pixel size. The numbering list packs two settings
 * into one index, and the suffix helpers encode and decode them. OnShown loads every field from
 * the view model's initial values, then lays out and shows the size. OK, or Enter in the base name
 * box, hands six values to vm.OK and closes only when it returns true; Cancel just closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	class ModalWindowExportImageSequence : AdvancedForm
	{
		private ModalWindowExportImageSequenceViewModel vm;

		private ControlGroupHeadline headlineOutputFolder;
		private AdvancedTextBox ctrlOutputFolderBox;
		private AdvancedButton ctrlOutputFolderButton;
		private ControlGroupAlignHorizontal groupOutputFolder;

		private ControlGroupHeadline headlineFileName;
		private AdvancedTextBox ctrlFileNameBox;
		/// <summary>
		/// Text placed between the base name and the number, passed to vm.OK exactly as typed.
		/// </summary>
		private AdvancedTextBox ctrlSeparator;
		private AdvancedComboBox ctrlNumber;
        private AdvancedLabel ctrlPlus0;
        private AdvancedLabel ctrlPlus1;
		private ControlGroupAlignHorizontal groupFileName;

		private ControlGroupHeadline headlineScale;
		private AdvancedComboBox ctrlScale;
		private AdvancedLabel ctrlScaleResult;
		private ControlGroupAlignHorizontal groupScale;

		private ControlGroupFooter2Buttons groupFooter;

		private ControlGroupAlignVertical group;

		public ModalWindowExportImageSequence(ModalWindowExportImageSequenceViewModel vm)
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
            headlineOutputFolder = new ControlGroupHeadline();
            ctrlOutputFolderBox = new AdvancedTextBox();
            ctrlOutputFolderButton = new AdvancedButton(true);
            ctrlOutputFolderButton.Text = "...";
            ctrlOutputFolderButton.EvClicked += onOutputFolderButtonClicked;
            groupOutputFolder = new ControlGroupAlignHorizontal(ctrlOutputFolderBox, ctrlOutputFolderButton);
            groupOutputFolder.Gap = DpiRound(8);
            groupOutputFolder.Margin = DpiPadding(16, 0, 16, 16);
            groupOutputFolder.SetStretchComponent(ctrlOutputFolderBox);

            headlineFileName = new ControlGroupHeadline();
            ctrlFileNameBox = new AdvancedTextBox();
            ctrlFileNameBox.EvEnterKeyPressed += onOkClicked;
            ctrlSeparator = new AdvancedTextBox();
            ctrlNumber = new AdvancedComboBox(true);
                // Eight items in two blocks of four. Indices 0 to 3 start counting at 0 and
                // indices 4 to 7 start at 1, and within a block the position sets the digit count
                // from 1 to 4. setSuffix and both getSuffix helpers depend on exactly this order.
                ctrlNumber.Items.Add("0.png");
                ctrlNumber.Items.Add("00.png");
                ctrlNumber.Items.Add("000.png");
                ctrlNumber.Items.Add("0000.png");
                ctrlNumber.Items.Add("1.png");
                ctrlNumber.Items.Add("01.png");
                ctrlNumber.Items.Add("001.png");
                ctrlNumber.Items.Add("0001.png");
            ctrlPlus0 = new AdvancedLabel { Text = "+",AutoSize = true,TextAlign = ContentAlignment.MiddleCenter };
            ctrlPlus1 = new AdvancedLabel { Text = "+",AutoSize = true,TextAlign = ContentAlignment.MiddleCenter };

            // Reads left to right as base name + separator + number. The base name box stretches,
            // while setLayout fixes the widths of the separator and number controls.
            groupFileName = new ControlGroupAlignHorizontal(ctrlFileNameBox, ctrlPlus0, ctrlSeparator, ctrlPlus1, ctrlNumber);
            groupFileName.Gap = DpiRound(4);
            groupFileName.Margin = DpiPadding(16,0,16,24);
            groupFileName.SetStretchComponent(ctrlFileNameBox);
            groupFileName.SetMiddle(ctrlPlus0);
            groupFileName.SetMiddle(ctrlPlus1);

            headlineScale = new ControlGroupHeadline();
            ctrlScale = new AdvancedComboBox(true);
            ctrlScale.EvSelectedIndexChanged += onScaleSelectedIndexChanged;
            // Index i means a factor of i + 1, as read by getScale.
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
            groupScale.SetStretchComponent(ctrlScaleResult);

            // フッター。
            groupFooter = new ControlGroupFooter2Buttons(true);
            groupFooter.Button0.EvClicked += onOkClicked;
            groupFooter.Button1.EvClicked += onCancelClicked;

            // 全体。
			group = new ControlGroupAlignVertical(
				headlineOutputFolder, groupOutputFolder,
				headlineFileName, groupFileName,
				headlineScale, groupScale,
				groupFooter
				);
            group.Gap = DpiRound(8);
            group.Padding = DpiPadding(8);

            //================================================================
            // add control.
            //================================================================
            this.Controls.AddRange(group.Controls);
            this.Controls.Add(new DefocusAgent(true));

            //================================================================
			// binding.
			//================================================================
			vm.Bind.Theme.Common(this, x =>
			{
				headlineOutputFolder.Label.Style = x.Components.Window.Text;
				headlineOutputFolder.Border.Style = x.Components.Window.Border;
				headlineFileName.Label.Style = x.Components.Window.Text;
				headlineFileName.Border.Style = x.Components.Window.Border;
				ctrlPlus0.Style = x.Components.Window.Text;
				ctrlPlus1.Style = x.Components.Window.Text;
				headlineScale.Label.Style = x.Components.Window.Text;
				headlineScale.Border.Style = x.Components.Window.Border;
				ctrlScaleResult.Style = x.Components.Window.Text;
				groupFooter.Border.Style = x.Components.Window.Border;

				BackColor = x.Components.Window.Back.ToColor();
				ctrlOutputFolderBox.Style = x.Components.TextBox;
				ctrlOutputFolderButton.Style = x.Components.TextButton;
				ctrlFileNameBox.Style = x.Components.TextBox;
				ctrlSeparator.Style = x.Components.TextBox;
				ctrlNumber.Style = x.Components.ComboBox;
				ctrlScale.Style = x.Components.ComboBox;
				groupFooter.Button0.Style = x.Components.TextButton;
				groupFooter.Button1.Style = x.Components.TextButton;
            });
            vm.Bind.Language(this, x =>
            {
				Text = Resources.Text.ModalExiportImageSequence_Title;
                headlineOutputFolder.Label.Text = Resources.Text.ModalExiportImageSequence_FolderPath + ":";
                headlineFileName.Label.Text = Resources.Text.ModalExiportImageSequence_FileName + ":";
                headlineScale.Label.Text = Resources.Text.ModalExiportImageSequence_Scale + ":";
                groupFooter.Button0.Text = Resources.Text.General_Ok;
                groupFooter.Button1.Text = Resources.Text.General_Cancel;
            });

			//================================================================
			// start.
			//================================================================
			this.ClientSize = DpiSize(448, 291);
			
		}
        /// <summary>
        /// Sets fixed heights and widths, then lays out the whole client area. OnShown is its only
        /// caller, so this layout is applied once.
        /// </summary>
        private void setLayout()
        {
			groupOutputFolder.Height = DpiRound(24);
            ctrlOutputFolderButton.Size = DpiSize(24, 24);
            ctrlSeparator.Width = DpiRound(64);
            ctrlNumber.Width = DpiRound(88);
            groupFileName.Height = DpiRound(24);
			ctrlScaleResult.Height = DpiRound(24);
			groupScale.Height = DpiRound(24);

            group.UpdateLayout(new System.Drawing.Rectangle(System.Drawing.Point.Empty, ClientSize));
        }

		private void setScaleResultText()
		{
			// Canvas size times the factor, rounded. For example, a 20 x 10 canvas at 500% (index
			// 4) shows "... 100 x 50".
			int w = Nztk.RoundI( vm.CanvasSize.Width * getScale() );
			int h = Nztk.RoundI( vm.CanvasSize.Height * getScale() );
			ctrlScaleResult.Text = "... " + w +" x "+ h;
		}

		/// <summary>
		/// Encodes padding and start into a list index. Padding 3 with start 1 gives 3 - 1 + 1 * 4
		/// = 6, the "001.png" item. Only padding 1 to 4 combined with start 0 or 1 lands on an
		/// item.
		/// </summary>
		private void setSuffix(int zeroPadding, int startIndex)
		{
			ctrlNumber.SelectedIndex = zeroPadding - 1 + startIndex * 4;
		}
		/// <summary>
		/// Decodes the digit count from the position within a block of four: index 6 gives 6 % 4 +
		/// 1 = 3. With no selection, -1 % 4 + 1 gives 0.
		/// </summary>
		private int getSuffixZeroPadding()
		{
			return ctrlNumber.SelectedIndex % 4 + 1;
		}
		/// <summary>
		/// Integer division picks the block: index 6 gives 1 and indices 0 to 3 give 0. With no
		/// selection, -1 also gives 0, because C# integer division truncates toward zero.
		/// </summary>
		private int getSuffixStartIndex()
		{
			return ctrlNumber.SelectedIndex / 4 ;
		}

		// 倍率を得る。
		private float getScale()
		{
			// Indices 0 to 9 give factors 1 to 10; with no selection the factor is 0.
			return ctrlScale.SelectedIndex + 1;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			ctrlOutputFolderBox.Text = vm.InitialDirectoryPath;
			ctrlFileNameBox.Text = vm.InitialFileBaseName;
			ctrlSeparator.Text = vm.InitialSeparator;
            // The initial scale is rounded, shifted to an index and clamped. For example, 2 gives
            // index 1 (200%), anything rounding below 1 gives 100%, and anything rounding above 10
            // gives 1000%.
            ctrlScale.SelectedIndex = Nztk.Clamp(Nztk.RoundI(vm.InitialScale) - 1, 0, ctrlScale.Items.Count - 1);
			setSuffix(vm.InitialZeroPadding, vm.InitialStartIndex);
			setLayout();
			// Refreshes the size label for the scale chosen above, after layout has sized the
			// label.
			setScaleResultText();


            groupFooter.Button0.Focus();
        }

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// binding 解放。
			vm.Bind.Release(this);
		}
        /// <summary>
        /// Starts the browser at the folder currently in the box. A cancelled dialog leaves the box
        /// unchanged, and the box can also be edited by hand before OK.
        /// </summary>
        private void onOutputFolderButtonClicked()
        {
            var dialog = new FolderBrowserDialog();
            dialog.SelectedPath = ctrlOutputFolderBox.Text;
            if(dialog.ShowDialog() == DialogResult.OK)
            {
                ctrlOutputFolderBox.Text = dialog.SelectedPath;
            }
        }

        private void onScaleSelectedIndexChanged()
        {
            setScaleResultText();
        }
        private void onOkClicked()
        {
			// Passes the raw texts together with the decoded suffix settings and the scale factor.
			// The window closes only on a true result, so otherwise the values stay in place for
			// correction.
			if(vm.OK(
				ctrlOutputFolderBox.Text,
				ctrlFileNameBox.Text,
				ctrlSeparator.Text,
				getSuffixZeroPadding(),
				getSuffixStartIndex(),
				getScale()
				))
			{
				Close();
			}
        }
        private void onCancelClicked()
		{
			Close();
		}

    }
}
