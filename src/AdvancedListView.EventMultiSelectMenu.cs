/*
 * Handles the right-button context menu on one item of a multi-select list. Pressing an item that
 * is neither selected nor checked first selects it, so the menu acts on that item. Every release
 * asks for the context menu, and movement is ignored.
 */
using OpenTK;
using System;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class AdvancedListViewItemMouseEventMultiSelectMenu : IAdvancedListViewItemMouseEvent
    {
        #region フィールド

        IAdvancedListViewItemStateMultiSelect stateSelect;

        #endregion

        #region イベント

        public event Action EvSelect = () => { };
        public event Action EvShowContextMenu = () => { };

        #endregion

        #region アイテムインターフェイス実装

        public System.Drawing.Rectangle Bounds { get; set; }
        public bool Enabled { get; set; } = true;

        public MouseButtons MouseButtons { get; set; } = MouseButtons.Right;
        /// <summary>
        /// It has no initializer, so it stays false, unlike the other item mouse handlers here.
        /// </summary>
        public bool CanCallNoButtonEvent { get; }

        public event Action EvMouseDown = () => { };
        public event Action EvMouseUp = () => { };
        public event Action EvMouseCancel = () => { };
        public event Action EvMouseEnter = () => { };
        public event Action EvMouseLeave = () => { };

        public AdvancedListViewItemMouseEventMultiSelectMenu(IAdvancedListViewItemStateMultiSelect stateSelect)
        {
            this.stateSelect = stateSelect;
        }

        public bool MouseDown(AdvancedListViewMouseEventArgs e)
        {
            EvMouseDown();
            // An item that is already selected or checked is left alone, so a right click inside a
            // multi-selection keeps the whole selection for the menu.
            if (!stateSelect.Selected && !stateSelect.Checked)
            {
                EvSelect();
            }
            return true;
        }

        public void MouseMove(AdvancedListViewMouseEventArgs e)
        {
        }

        public void MouseDragMove(AdvancedListViewMouseEventArgs e)
        {
        }

        public void MouseUp(AdvancedListViewMouseEventArgs e)
        {
            EvMouseUp();
            EvShowContextMenu();
        }

        public void MouseCancel(MouseButtons button)
        {
            EvMouseCancel();
        }

        public void MouseEnter()
        {
            EvMouseEnter();
        }

        public void MouseLeave()
        {
            EvMouseLeave();
        }

        #endregion
    }
}
