/*
 * Shows a fixed-size modal settings dialog that pairs a six-item menu list on the left with one
 * settings page on the right. All six page controls are built and added to the form up front but
 * kept hidden. setMenuPage, the menu's selection handler, hides the current page, shows the chosen
 * one and rebuilds the horizontal layout group around it. The footer OK button and each page's own
 * EvOk both call vm.Ok and then close the window, while Cancel calls vm.Cancel and closes. OnShown
 * initializes every page and only then selects the requested start page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
	class ModalWindowEditorSettings : AdvancedForm
	{
		private ViewModel.ModalWindowEditorSettingsViewModel vm;

		private SimpleListView menu;
		private ModalWindowEditorSettingsGeneral bodyGeneral;
		private ModalWindowEditorSettingsCanvasControls bodyCanvasControls;
		private ModalWindowEditorSettingsCanvasView bodyCanvasView;
		private ModalWindowEditorSettingsPalette bodyPalette;
		private ModalWindowEditorSettingsFrameAnimation bodyFrameAnimation;
		private ModalWindowEditorSettingsSpriteAnimation bodySpriteAnimation;
		/// <summary>
		/// The page currently placed beside the menu in groupBody. It starts as the General page so
		/// the layout group has a second component before any menu selection.
		/// </summary>
		private IGroupableComponent body;

		private ControlGroupFooter2Buttons groupFooter;
		private ControlGroupAlignHorizontal groupBody;
		private ControlGroupAlignVertical group;

		private EditorSettingsPageType startPage;

		/// <summary>
		/// Menu items keyed by page type, so the language binding can set each caption by name
		/// while the menu keeps them in enum order.
		/// </summary>
		private Dictionary<EditorSettingsPageType, SimpleListViewItem> pages = new Dictionary<EditorSettingsPageType, SimpleListViewItem>();

		public ModalWindowEditorSettings(ViewModel.ModalWindowEditorSettingsViewModel vm, EditorSettingsPageType startPage)
		{
			this.vm = vm;
			this.startPage = startPage;



			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
			this.Icon = WindowsGUI.Resources.GetIcon();

			//================================================================
			// Controls.
			//================================================================

			// menu.
			menu = new SimpleListView();
			menu.TabStop = true;
			menu.EvSelectedIndexChanged += setMenuPage;
			// Item i is created for page type value i, so a menu index and an
			// EditorSettingsPageType value are interchangeable. setMenuPage and OnShown rely on
			// this when they cast between the two, and it holds only while the six pages are
			// numbered 0 to 5.
			for (int i = 0; i < 6; i++)
			{
				var pageType = (EditorSettingsPageType)i;
				pages[pageType] = new SimpleListViewItem("", DpiScale, this.Font);
				pages[pageType].StateBase.Height = DpiRound(22);
				menu.Items.Add(pages[pageType]);
			}

			// body.
			bodyGeneral = new ModalWindowEditorSettingsGeneral(vm.GeneralViewModel);
			// Pages start hidden and only setMenuPage makes one visible, so the right side stays
			// empty until a menu item is selected.
			bodyGeneral.Visible = false;
			// A page raising EvOk commits and closes the dialog exactly as the footer OK button
			// does.
			bodyGeneral.EvOk += onOkClicked;

			bodyCanvasControls = new ModalWindowEditorSettingsCanvasControls(vm.CanvasControlViewModel);
			bodyCanvasControls.Visible = false;
			bodyCanvasControls.EvOk += onOkClicked;

			bodyCanvasView = new ModalWindowEditorSettingsCanvasView(vm.CanvasViewViewModel);
			bodyCanvasView.Visible = false;
			bodyCanvasView.EvOk += onOkClicked;

			bodyPalette = new ModalWindowEditorSettingsPalette(vm.PaletteViewModel);
			bodyPalette.Visible = false;
			bodyPalette.EvOk += onOkClicked;

			bodyFrameAnimation = new ModalWindowEditorSettingsFrameAnimation(vm.FrameAnimationViewModel);
			bodyFrameAnimation.Visible = false;
			bodyFrameAnimation.EvOk += onOkClicked;

			bodySpriteAnimation = new ModalWindowEditorSettingsSpriteAnimation(vm.SpriteAnimationViewModel);
			bodySpriteAnimation.Visible = false;
			bodySpriteAnimation.EvOk += onOkClicked;

			this.body = bodyGeneral;

			// footer.
			groupFooter = new ControlGroupFooter2Buttons(true);
			groupFooter.Button0.EvClicked += onOkClicked;
			groupFooter.Button1.EvClicked += onCancelClicked;

			// body.
			groupBody = new ControlGroupAlignHorizontal(menu, body);
			groupBody.SetStretchComponent(body);
			groupBody.Padding = DpiPadding(0, 0, 0, 8);

			// group.
			group = new ControlGroupAlignVertical(groupBody, groupFooter);
			group.Padding = DpiPadding(8, 8, 8, 8);
			group.SetStretchComponent(groupBody);

			//================================================================
			// add control.
			//================================================================
			this.Controls.Add(menu);
			this.Controls.Add(bodyGeneral);
			this.Controls.Add(bodyCanvasControls);
			this.Controls.Add(bodyCanvasView);
			this.Controls.Add(bodyPalette);
			this.Controls.Add(bodyFrameAnimation);
			this.Controls.Add(bodySpriteAnimation);
			this.Controls.AddRange(groupFooter.Controls);
			this.Controls.Add(new DefocusAgent(true));

			//================================================================
			// binding.
			//================================================================
			vm.Bind.Language(this, x =>
			{
				Text = Resources.Text.ModalEditorSettings_Title;
				groupFooter.Button0.Text = Resources.Text.General_Ok;
				groupFooter.Button1.Text = Resources.Text.General_Cancel;
				pages[EditorSettingsPageType.General].StateText.Text = Resources.Text.ModalEditorSettings_General;
				pages[EditorSettingsPageType.CanvasControls].StateText.Text = Resources.Text.ModalEditorSettings_CanvasControls;
				pages[EditorSettingsPageType.CanvasView].StateText.Text = Resources.Text.ModalEditorSettings_CanvasView;
				pages[EditorSettingsPageType.Palette].StateText.Text = Resources.Text.Panel_Palette;
				pages[EditorSettingsPageType.FrameAnimation].StateText.Text = Resources.Text.Panel_FrameAnimation;
				pages[EditorSettingsPageType.SpriteAnimation].StateText.Text = Resources.Text.Panel_SpriteAnimation;
			});
			vm.Bind.Theme.Common(this, x =>
			{
				BackColor = x.Components.Window.Back.ToColor();
				groupFooter.Border.ForeColor = x.Components.Window.Border.ToColor();
				menu.Style = x.Components.ListView;
				groupFooter.Button0.Style = x.Components.TextButton;
				groupFooter.Button1.Style = x.Components.TextButton;
			});

			//================================================================
			// start.
			//================================================================
			this.ClientSize = DpiSize(512, 360);
		}

		/// <summary>
		/// Sizes the menu column and the page margin, then lays out the whole client area. It runs
		/// at the end of every page switch, so a width changed here affects every page.
		/// </summary>
		private void setLayout()
		{
			// 親が仮設定した大きさにより、位置調整などが行われるように。
			menu.Width = DpiRound(128);
			body.Margin = DpiPadding(16, 0, 0, 0);

			group.UpdateLayout(new Rectangle(Point.Empty, ClientSize));
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			// Each page is initialized only after the window is shown, and before the start page
			// is selected.
			bodyGeneral.Init();
			bodyCanvasControls.Init();
			bodyCanvasView.Init();
			bodyPalette.Init();
			bodyFrameAnimation.Init();
			bodySpriteAnimation.Init();

			// The start page's enum value is used directly as the menu index, which depends on the
			// item order built in the constructor.
			menu.Select((int)startPage, true);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// binding 解放。
			vm.Bind.Release(this);

			// child dispose.
			bodyGeneral.Dispose();
			bodyCanvasControls.Dispose();
			bodyCanvasView.Dispose();
			bodyPalette.Dispose();
			bodyFrameAnimation.Dispose();
			bodySpriteAnimation.Dispose();
		}

		private void setMenuPage()
		{
			// Layout is suspended so that hiding the old page, showing the new one and resizing
			// all land as one update.
			SuspendLayout();

			// 前画面チラチラ対策に、Visibleを混ぜて使う。

			// 前のコンポーネントを非表示。
			if (body != null)
				(body as System.Windows.Forms.Control).Visible = false;

			// index
			switch((EditorSettingsPageType)menu.SelectedIndex)
			{
				// An index that matches no case, such as -1 with nothing selected, leaves body as
				// the page just hidden, and the next block shows it again.
				case EditorSettingsPageType.General: body = bodyGeneral; break;
				case EditorSettingsPageType.CanvasControls: body = bodyCanvasControls; break;
				case EditorSettingsPageType.CanvasView: body = bodyCanvasView; break;
				case EditorSettingsPageType.Palette: body = bodyPalette; break;
				case EditorSettingsPageType.FrameAnimation: body = bodyFrameAnimation; break;
				case EditorSettingsPageType.SpriteAnimation: body = bodySpriteAnimation; break;
			}

			if (body != null)
			{
				// 現在のコンポーネントを表示。
				(body as System.Windows.Forms.Control).Visible = true;
				// The group is rebuilt with the new page as its stretch component, so that page
				// takes all the width left after the 128-unit menu and its 16-unit margin.
				groupBody.ResetComponents(menu, body);
				groupBody.SetStretchComponent(body);
			}
			else
			{
				// 現在のコンポーネントを除外。
				groupBody.ResetComponents(menu);
			}

			setLayout();

			ResumeLayout();
		}

		/// <summary>
		/// Shared by the footer OK button and every page's EvOk. The view model commits first, then
		/// the window closes.
		/// </summary>
		private void onOkClicked()
		{
			vm.Ok();
			Close();
		}
		private void onCancelClicked()
		{
			vm.Cancel();
			Close();
		}

	}

}
