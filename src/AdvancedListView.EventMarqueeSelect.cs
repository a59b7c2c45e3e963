/*
 * Turns mouse input on one item into either a marquee selection or a move of the selection.
 * MouseDown restarts the shared DragAndDrop. It then picks a mode from the click count, the
 * modifier keys and whether the item is already selected. The isTranslating flag routes the later
 * MouseDragMove, MouseUp and MouseCancel calls to either the translate events or the select
 * events. The same DragAndDrop instance is passed to every event, so listeners see its state as it
 * is updated between calls.
 */
using System;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class AdvancedListViewItemMouseEventMarqueeSelect : IAdvancedListViewItemMouseEvent
    {
        #region フィールド

        AdvancedListViewItemStateBase stateBase;
        IAdvancedListViewItemStateSelect stateSelect;
        /// <summary>
        /// True only from a plain press on a selected item until its release or cancel; it decides
        /// which family of events the later calls raise.
        /// </summary>
        bool isTranslating;

        #endregion

        #region イベント

        public event Action<DragAndDrop, bool, bool>? EvSelectingDragStart;
        public event Action<DragAndDrop>? EvSelectingDragMove;
        public event Action<DragAndDrop>? EvSelectingDragEnd;
        public event Action? EvSelectingDragCancel;
        public event Action<DragAndDrop>? EvTranslatingDragStart;
        public event Action<DragAndDrop>? EvTranslatingDragMove;
        public event Action<DragAndDrop>? EvTranslatingDragEnd;
        public event Action? EvTranslatingDragCancel;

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

        /// <summary>
        /// One drag object, reused across presses and restarted by each MouseDown.
        /// </summary>
        DragAndDrop drag = new DragAndDrop();

        public AdvancedListViewItemMouseEventMarqueeSelect(AdvancedListViewItemStateBase stateBase, IAdvancedListViewItemStateSelect stateSelect)
        {
            this.stateBase = stateBase;
            this.stateSelect = stateSelect;
        }

        public bool MouseDown(AdvancedListViewMouseEventArgs e)
        {
            // The drag starts on every press, double clicks too, so IsDragging holds until release,
            // cancel or a double click.
            drag.Start(e.Location);
            EvMouseDown();

            // A double click raises only the double-click event, with no drag start, and ends the
            // drag so later move and release report nothing.
            if (e.Clicks > 1)
            {
                drag.End(e.Location);
                EvMouseDoubleClick();
            }
            else if (e.ModifierKeys.HasFlag(Keys.Control) && e.ModifierKeys.HasFlag(Keys.Shift))
            {
                isTranslating = false;
                EvSelectingDragStart?.Invoke(drag, true, true);
            }
            else if (e.ModifierKeys.HasFlag(Keys.Shift))
            {
                isTranslating = false;
                EvSelectingDragStart?.Invoke(drag, false, true);
            }
            else if (e.ModifierKeys.HasFlag(Keys.Control))
            {
                isTranslating = false;
                EvSelectingDragStart?.Invoke(drag, true, false);
            }
            else if (stateSelect.Selected)
            {
                isTranslating = true;
                EvTranslatingDragStart?.Invoke(drag);
            }
            else
            {
                isTranslating = false;
                EvSelectingDragStart?.Invoke(drag, false, false);
            }
            // Always claims the press, whichever branch ran.
            return true;
        }

        public void MouseMove(AdvancedListViewMouseEventArgs e)
        {
        }

        /// <summary>
        /// Moves only count while the drag is live, so moves after a double click are dropped.
        /// </summary>
        public void MouseDragMove(AdvancedListViewMouseEventArgs e)
        {
            if (drag.IsDragging)
            {
                drag.Update(e.Location);
                if (isTranslating)
                {
                    EvTranslatingDragMove?.Invoke(drag);
                }
                else
                {
                    EvSelectingDragMove?.Invoke(drag);
                }
            }
        }

        public void MouseUp(AdvancedListViewMouseEventArgs e)
        {
            EvMouseUp();
            if (drag.IsDragging)
            {
                drag.End(e.Location);
                // The flag is cleared on release, so the next press starts from the select mode.
                if (isTranslating)
                {
                    isTranslating = false;
                    EvTranslatingDragEnd?.Invoke(drag);
                }
                else
                {
                    EvSelectingDragEnd?.Invoke(drag);
                }
            }
        }

        /// <summary>
        /// Raises EvMouseUp as a release would, then the cancel event of the active mode instead of
        /// an end event.
        /// </summary>
        public void MouseCancel(MouseButtons button)
        {
            EvMouseUp();
            if (drag.IsDragging)
            {
                if (isTranslating)
                {
                    isTranslating = false;
                    EvTranslatingDragCancel?.Invoke();
                }
                else
                {
                    EvSelectingDragCancel?.Invoke();
                }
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
