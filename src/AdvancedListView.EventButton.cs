/*
 * Reports a plain button press on one item: mouse down, up, cancel, enter and leave each raise an
 * event without arguments, and movement is ignored.
 */
using OpenTK;
using System;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class AdvancedListViewItemMouseEventButton : IAdvancedListViewItemMouseEvent
    {
        public System.Drawing.Rectangle Bounds { get; set; }
        public bool Enabled { get; set; } = true;
        public MouseButtons MouseButtons { get; set; } = MouseButtons.Left;
        public bool CanCallNoButtonEvent { get; } = true;

        public event Action EvMouseDown = () => { };
        public event Action EvMouseUp = () => { };
        public event Action EvMouseCancel = () => { };
        public event Action EvMouseEnter = () => { };
        public event Action EvMouseLeave = () => { };

        /// <summary>
        /// Returns true on every press; neither the location nor the click count in the arguments
        /// is read.
        /// </summary>
        public bool MouseDown(AdvancedListViewMouseEventArgs e)
        {
            EvMouseDown();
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
        }

        /// <summary>
        /// The cancelled button is not passed on; listeners only learn that a cancel happened.
        /// </summary>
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
    }
}
