/*
 * Shows a ContextMenuStrip under the button on mouse down and closes it on a press while it is
 * open. The menu's Closed handler clears Selected and sets isJustClosing, so a press that arrives
 * right after the menu closed, such as the press on the button that made the menu close, is
 * swallowed instead of reopening it. Moving the mouse over the button or entering it clears that
 * flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class AdvancedDropDownButton : AdvancedButton
    {
        private ContextMenuStrip menu;

        /// <summary>
        /// メニュー右端をこのボタンの右端に合わせる。
        /// </summary>
        public bool IsRightAligned = false;

        public ContextMenuStrip MenuStrip
        {
            get => menu;
            set
            {
                // Detaches the handler from the old menu so only the current menu's closing resets
                // this button.
                if (menu != null)
                {
                    menu.Closed -= onMenuClosed;
                }
                menu = value;
                if (menu != null)
                {
                    menu.Closed += onMenuClosed;
                }
            }
        }

        private bool isJustClosing = false;

        public AdvancedDropDownButton(bool focusable = true) : base(focusable)
        {
        }

        private void showMenu()
        {
            if (menu == null) { return; }
            if (IsRightAligned)
            {
                // Puts the menu's right edge on the button's right edge: a button 80 wide with a
                // menu 120 wide gives x = -40. Height - 1 overlaps the button's bottom pixel.
                menu.Show(PointToScreen(new Point(Width - menu.Width, Height - 1)));
            }
            else
            {
                menu.Show(PointToScreen(new Point(0, Height - 1)));
            }
            Selected = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (menu == null) { return; }

            if (!menu.Visible)
            {
                if (isJustClosing)
                {
                    isJustClosing = false;
                    return;
                }

                showMenu();
            }
            else
            {
                menu.Close();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            isJustClosing = false;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            isJustClosing = false;
        }

        private void onMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            Selected = false;
            isJustClosing = true;
        }
    }
}
