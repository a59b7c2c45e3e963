/*
 * Handles clicks and drags on one item in a single-selection list. A press selects the item if it
 * is not selected yet and also reports a double click. A drag starts only after the pointer passes
 * a DPI-scaled distance, and isDragging tracks that state. The value MouseDown returns is the
 * ClickFocus field.
 */
using OpenTK;
using System;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class AdvancedListViewItemMouseEventSingleSelect : IAdvancedListViewItemMouseEvent
    {
        #region 定数

        const float DRAG_START_DISTANCE = 8;

        #endregion

        #region フィールド

        AdvancedListViewItemStateBase stateBase;
        IAdvancedListViewItemStateSelect stateSelect;
        bool isDragging;

        #endregion

        #region プロパティ

        /// <summary>
        /// Returned from MouseDown; setting it to false makes every press on this item return
        /// false.
        /// </summary>
        public bool ClickFocus = true;

        #endregion

        #region イベント

        public event Action EvSelect = () => { };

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

        public AdvancedListViewItemMouseEventSingleSelect(AdvancedListViewItemStateBase stateBase, IAdvancedListViewItemStateSelect stateSelect)
        {
            this.stateBase = stateBase;
            this.stateSelect = stateSelect;
        }

        public bool MouseDown(AdvancedListViewMouseEventArgs e)
        {
            drag.Start(e.Location);
            EvMouseDown();

            // Select is raised before the double-click check, so a single press can raise both
            // events when the item is not yet selected.
            if (!stateSelect.Selected)
            {
                EvSelect();
            }

            if (e.Clicks > 1)
            {
                EvMouseDoubleClick();
            }

            return ClickFocus;
        }

        public void MouseMove(AdvancedListViewMouseEventArgs e)
        {
        }

        public void MouseDragMove(AdvancedListViewMouseEventArgs e)
        {
            drag.Update(e.Location);
            if (isDragging)
            {
                EvDragMove(drag);
            }

            // At DpiScale 2 the threshold is 16 pixels; the move that crosses it raises only the
            // start, and later moves raise EvDragMove.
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
                isDragging = false;
            }
        }

        /// <summary>
        /// Raises EvMouseUp like a release, then a cancel instead of an end if a drag had started.
        /// </summary>
        public void MouseCancel(MouseButtons button)
        {
            EvMouseUp();
            if (isDragging)
            {
                EvDragCancel();
                isDragging = false;
            }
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
