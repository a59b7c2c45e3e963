/*
 * A thin panel that acts as a draggable divider between canvas groups. It shows a resize cursor
 * matching its orientation, raises EvDefocus on mouse down, and during a drag reports where it
 * would now sit without moving itself. The location sent with EvDragMove is its Location at drag
 * start plus the screen-cursor offset since then, so the listener decides whether and how to apply
 * it.
 */
using SpriteEditor.Windows;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    /// <summary>
    /// キャンパスグループを分割する線として使われるコントロールです。
    /// </summary>
    internal class CanvasEditContainerSeparator : AdvancedPanel, IDefocusable
    {
        public readonly Orientation Orientation;

        public event Action EvDefocus = () => { };
        public event Action<CanvasEditContainerSeparator, Point> EvDragMove = (a, b) => { };

        private MouseEventAgent mouseEvent;
        private DragAndDrop drag = new DragAndDrop();
        private Point originLocation;

        /// <summary>
        /// objを初期化します。
        /// </summary>
        public CanvasEditContainerSeparator(Orientation orientation)
        {
            Orientation = orientation;

            if (orientation == Orientation.Horizontal)
            {
                // A horizontal divider moves up and down, hence the north-south cursor; a vertical
                // one gets the west-east cursor.
                this.Cursor = Cursors.SizeNS;
            }
            else
            {
                this.Cursor = Cursors.SizeWE;
            }

            mouseEvent = new MouseEventAgent(this);
            mouseEvent.EvMouseDown += onMouseDown;
            mouseEvent.EvDragStart += onDragStart;
            mouseEvent.EvDragMove += onDragMove;
            mouseEvent.EvDragEnd += onDragEnd;
            mouseEvent.EvDragCancel += onDragCancel;
        }

        private void onMouseDown(MouseEventArgs e)
        {
            EvDefocus();
        }

        private void onDragStart(MouseEventArgs e)
        {
            // Screen coordinates are used both at the start and on each update, so only their
            // difference matters, and moving the control does not disturb the offset.
            drag.Start(Cursor.Position);

            originLocation = this.Location;
        }

        private void onDragMove(MouseEventArgs e)
        {
            drag.Update(Cursor.Position);

            var location = new Point(originLocation.X + drag.Location.X - drag.BeginLocation.X, originLocation.Y + drag.Location.Y - drag.BeginLocation.Y);

            EvDragMove(this, location);
        }

        private void onDragEnd(MouseEventArgs e)
        {
            drag.End(Cursor.Position);
        }

        private void onDragCancel(MouseButtons button)
        {
            drag.End(Cursor.Position);
        }
    }
}
