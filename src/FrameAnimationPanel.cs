/*
 * Stacks the animation toolbar above the frame list in a vertical group. A highlight agent's
 * controls are added to the panel, and their style follows the theme. Every resize reruns the
 * layout.
 */
using SpriteEditor.ViewModel;
using SpriteEditor.Windows;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SpriteEditor 
{
	/// <summary>
	/// アニメーションのフレームモデルの変更とその情報を表示するためのビューです。
	/// </summary>
	class FrameAnimationPanel : AdvancedPanel, IMainPanel, IDefocusablePanel
	{
		public DefocusAgent DefocusAgent
		{
			get;
		} = new DefocusAgent(false);

		private ControlGroupAlignVertical group;

		public PanelHighlightAgent Highlight
		{get;}

		private FrameAnimationMenu menu;
		private FrameAnimationListView list;
		
		public FrameAnimationPanel(FrameAnimationViewModel vm, UiStateService uiState) 
		{
			//Controls
			this.menu        = new FrameAnimationMenu      (vm.MenuViewModel);
			this.list        = new FrameAnimationListView  (vm.ListViewModel,uiState);
			this.group       = new ControlGroupAlignVertical   (new IGroupableComponent[] {
				this.menu,
				this.list
			});
			this.group.Gap = DpiRound(2);
			// The list is the stretch component, so the height left over goes to it while the menu
			// keeps the fixed height set in setLayout.
			this.group.SetStretchComponent(this.list);

			this.Highlight = new PanelHighlightAgent(this);

			this.Controls.Add(this.menu);
			this.Controls.Add(this.list);
			this.Controls.Add(this.DefocusAgent);
			this.Controls.AddRange(this.Highlight.Controls);

			//Appearance
			vm.Bind.Theme.FrameAnimation(this, x =>
			{
				this.Highlight.Style = x.Components.PanelHighLight;
			});

			this.setLayout();
		}

		/// <summary>
		/// コントロールを配置します。
		/// </summary>
		private void setLayout() {
			// The menu height is set before each layout so the group always sees the DPI-scaled
			// 24-pixel toolbar.
			this.menu.Height  = DpiRound(24);
			this.group.UpdateLayout(new Rectangle(0, 0, this.Width, this.Height));
		}

		/// <summary>
		/// Resize the layout.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e) {
			base.OnSizeChanged(e);

			this.setLayout();
		}
	}
}
