/*
 * Stacks the main menu above the toolbar, with one-pixel lines it paints itself between and below
 * them. It raises EvDefocus when the toolbar asks for it or when the menu bar deactivates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SpriteEditor.Domain.Command;
using SpriteEditor.Resources;
using SpriteEditor.ViewModel;
using Text = SpriteEditor.Resources.Text;

namespace SpriteEditor {
	internal class MainWindowHeader : AdvancedPanel, IDefocusable {
		public event Action? EvDefocus;

		private MainWindowHeaderMenu menu;
		private MainWindowHeaderToolbar toolbar;
		private SqStylePlainBox? style = null;

		public MainWindowHeader(MainWindowHeaderViewModel vm) {
			this.menu = new MainWindowHeaderMenu(vm);
			this.toolbar = new MainWindowHeaderToolbar(vm);
			this.toolbar.EvDefocus += () => { this.EvDefocus?.Invoke(); };
			// The menu's closing is forwarded too. Under Mono, Escape on an open menu hands every key to
			// the bar until a second Escape; once the menu has closed, the bar lets go as that Escape would.
			this.menu.MenuStrip.MenuDeactivate += (s, e) => { this.EvDefocus?.Invoke(); };
			foreach (ToolStripMenuItem item in this.menu.MenuStrip.Items) {
				// BeginInvoke queues DoEscape to run after the drop-down's close handling has
				// finished, not during it.
				item.DropDownClosed += (s, e) => { this.BeginInvoke(new Action(this.menu.MenuStrip.DoEscape)); };
			}
			this.Controls.AddRange(new Control[] { this.menu, this.toolbar });

			#region Bind
			vm.Bind.Theme.Common(this, x => {
				this.BackColor = x.Components.Window.Back.ToColor();
				this.style = x.Components.Window;
			});
			#endregion

			// Each added 1 reserves a row for a line that OnPaint draws: one under the menu and
			// one at the bottom edge.
			this.Height = this.menu.Height + 1 + this.toolbar.Height + 1;
			this.setLayout();
		}

		private void setLayout() {
			this.menu.Location = new Point(0, 0);
			// The menu is forced to 24 scaled pixels high. The toolbar starts one pixel below it
			// so the line at menu.Bottom stays visible.
			this.menu.Size = new Size(this.Width, (24 * this.DpiScale).RoundI());

			this.toolbar.Location = new Point(0, this.menu.Bottom + 1);
			this.toolbar.Width = this.Width;
		}


		protected override void OnSizeChanged(EventArgs e) {
			base.OnSizeChanged(e);
			this.setLayout();
		}


		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			using var p = new Pen(this.style!.Border.ToColor());
			e.Graphics.DrawLine(p, 0, this.menu.Bottom, this.Width, this.menu.Bottom);
			e.Graphics.DrawLine(p, 0, this.Height - 1, this.Width, this.Height - 1);
		}
	}
}
