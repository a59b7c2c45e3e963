/*
 * Handles clicks and drags on one item in a list that allows several selected items. MouseDown
 * chooses among contiguous check, switch check and exclusive select, based on the modifiers and
 * the item's Selected and Checked state. A plain press on an item that is already selected or
 * checked defers the exclusive select to MouseUp. A press that turns into a drag therefore leaves
 * the current selection as it is. The isDragging flag decides whether MouseUp ends a drag or
 * applies the deferred select.
 */
using OpenTK;
using System;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class AdvancedListViewItemMouseEventMultiSelect : IAdvancedListViewItemMouseEvent
    {
        #region 定数

        /// <summary>
        /// The distance is in unscaled pixels and is multiplied by stateBase.DpiScale, so at a
        /// scale of 1.5 the pointer must move 12 pixels before a drag starts.
        /// </summary>
        const float DRAG_START_DISTANCE = 8;

        #endregion

        #region フィールド

        AdvancedListViewItemStateBase stateBase;
        IAdvancedListViewItemStateMultiSelect stateSelect;
        bool isDragging;
        /// <summary>
        /// Set by a plain press on a selected or checked item; MouseUp raises the exclusive select
        /// only if no drag started in between.
        /// </summary>
        bool isSuspendingExclusiveSelect;

        #endregion

        #region イベント

        public event Action EvContiguousCheck = () => { };
        public event Action EvSwitchCheck = () => { };
        public event Action EvExclusiveSelect = () => { };

        #endregion

        #region アイテムインターフェイス実装

        public System.Drawing.Rectangle Bounds { get; set; }
        public bool Enabled { get; set; } = true;

        public MouseButtons MouseButtons { get; set; } = MouseButtons.Left;

        public bool CanCallNoButtonEvent { get; } = true;

        public event Action EvMouseDown = () => { };

        public event Action EvMouseUp = () => { };
        public event Action EvMouseEnter = () => { };
        public event Action EvMouseLeave = () => { };
        public event Action EvMouseDoubleClick = () => { };

        public event Action<DragAndDrop> EvDragStart = (a) => { };
        public event Action<DragAndDrop> EvDragMove = (a) => { };
        public event Action<DragAndDrop> EvDragEnd = (a) => { };
        public event Action EvDragCancel = () => { };

        DragAndDrop drag = new DragAndDrop();

        public AdvancedListViewItemMouseEventMultiSelect(AdvancedListViewItemStateBase stateBase, IAdvancedListViewItemStateMultiSelect stateSelect)
        {
            this.stateBase = stateBase;
            this.stateSelect = stateSelect;
        }

        public bool MouseDown(AdvancedListViewMouseEventArgs e)
        {
            drag.Start(e.Location);
            EvMouseDown();

            if (e.Clicks > 1)
            {
                EvMouseDoubleClick();
            }
            else if (e.ModifierKeys.HasFlag(Keys.Shift))
            {
                EvContiguousCheck();
            }
            else if (e.ModifierKeys.HasFlag(Keys.Control))
            {
                // Ctrl on an already selected item raises nothing, so that press leaves the
                // selection as it is.
                if (!stateSelect.Selected)
                {
                    EvSwitchCheck();
                }
            }
            else if (!stateSelect.Selected && !stateSelect.Checked)
            {
                EvExclusiveSelect();
            }           
            else
            {
                isSuspendingExclusiveSelect = true;
            }
            return true;
        }

        public void MouseMove(AdvancedListViewMouseEventArgs e)
        {
        }

        /// <summary>
        /// Move is raised before the threshold test, so the move that crosses the threshold raises
        /// only the start. At DpiScale 1, moves at distances 5, 9 and 11 give nothing, then a
        /// start, then a move.
        /// </summary>
        public void MouseDragMove(AdvancedListViewMouseEventArgs e)
        {
            drag.Update(e.Location);
            if (isDragging)
            {
                EvDragMove(drag);
            }

            if (!isDragging && drag.GetMagnitude() >= DRAG_START_DISTANCE * stateBase.DpiScale)
            {
                isDragging = true;
                EvDragStart(drag);
            }
        }

        public void MouseUp(AdvancedListViewMouseEventArgs e)
        {
            EvMouseUp();
            if (isDragging)
            {
                EvDragEnd(drag);
            }
            else if (isSuspendingExclusiveSelect)
            {
                EvExclusiveSelect();
            }
            // Both flags are cleared on every release, so the next press starts fresh.
            isDragging = false;
            isSuspendingExclusiveSelect = false;
        }

        /// <summary>
        /// Clears the same state as a release but never applies the deferred exclusive select.
        /// </summary>
        public void MouseCancel(MouseButtons button)
        {
            if (isDragging)
            {
                EvDragCancel();
            }
            isDragging = false;
            isSuspendingExclusiveSelect = false;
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
