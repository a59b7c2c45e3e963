/*
 * Turns a control's raw mouse events into press, drag, wheel and hover events for one button at a
 * time. A press is tracked only when it is the sole button down, and pressing a different button
 * while tracking cancels. Dragging begins at the press when DragStartDistance is zero or less;
 * otherwise it begins once the DragAndDrop magnitude from the press point reaches that distance. A
 * Windows Forms timer polls the real button state and cancels the press if the button was released
 * without a MouseUp reaching the control.
 */
using System;
using System.Windows.Forms;

#nullable disable

namespace SpriteEditor
{
    internal class MouseEventAgent : Control
    {
        /// <summary>
        /// Compared against DragAndDrop.GetMagnitude(); zero or less starts a drag on the press.
        /// </summary>
        public float DragStartDistance = 0f;

        public MouseButtons PressedButton { get; private set; }
        public IReadOnlyDragAndDrop Drag => drag;
        public bool IsPressed => PressedButton != 0;
        public bool IsHovered { get; private set; }

        public event EventMouse EvMouseDown = a => { };
        public event EventMouse EvMouseMove = a => { };
        public event EventMouse EvMouseUp = a => { };
        public event EventMouseButton EvMouseCancel = a => { };

        public event EventMouse EvDragStart = a => { };
        public event EventMouse EvDragMove = a => { };
        public event EventMouse EvDragEnd = a => { };
        public event EventMouseButton EvDragCancel = a => { };

        public event EventMouse EvWheel = a => { };
        public event Action EvMouseEnter = () => { };
        public event Action EvMouseLeave = () => { };

        DragAndDrop drag = new();
        System.Windows.Forms.Timer pressedObservingTimer = new System.Windows.Forms.Timer();
        private bool isDragging;

        public MouseEventAgent(Control ctrl)
        {
            ctrl.MouseDown += onCtrlMouseDown;
            ctrl.MouseMove += onCtrlMouseMove;
            ctrl.MouseUp += onCtrlMouseUp;
            ctrl.MouseEnter += onCtrlMouseEnter;
            ctrl.MouseLeave += onCtrlMouseLeave;
            ctrl.MouseWheel += onCtrlMouseWheel;
            pressedObservingTimer = new System.Windows.Forms.Timer();
            // The default Windows Forms Timer interval is 100 ms, so adding 100 gives 200 ms
            // between checks.
            pressedObservingTimer.Interval += 100;
            pressedObservingTimer.Tick += onPressedObservingTimerTick;
        }

        private void onCtrlMouseDown(object sender, MouseEventArgs e)
        {
            if (PressedButton == 0)
            {
                // Control.MouseButtons holds every button currently down, so equality means no
                // other button is held; for example, Left pressed while Right is held is not
                // tracked.
                if (Control.MouseButtons == e.Button)
                {
                    PressedButton = e.Button;
                    EvMouseDown(e);
                    drag.Start(e.Location);
                    if (DragStartDistance <= 0)
                    {
                        isDragging = true;
                        EvDragStart(e);
                    }
                    else
                    {
                        isDragging = false;
                    }
                    pressedObservingTimer.Start();
                }
            }
            else
            {
                if (PressedButton != e.Button)
                {
                    MouseButtons pressedButton = PressedButton;
                    // When a second button is pressed while one is tracked, the press is released,
                    // and the cancel events report the originally tracked button, not the new one.
                    PressedButton = MouseButtons.None;
                    EvMouseCancel(pressedButton);
                    if (isDragging)
                    {
                        isDragging = false;
                        EvDragCancel(pressedButton);
                    }
                }
            }
        }
        private void onCtrlMouseMove(object sender, MouseEventArgs e)
        {
            if (PressedButton == 0)
            {
                // EvMouseMove fires only while nothing is pressed; moves while pressed go only to
                // the drag events.
                EvMouseMove(e);
                return;
            }
            drag.Update(e.Location);
            // Example: with DragStartDistance 5, a magnitude of 3 stays a plain press. At 5 or
            // more, EvDragStart fires, followed by EvDragMove in the same call.
            if (!isDragging && drag.GetMagnitude() >= DragStartDistance)
            {
                isDragging = true;
                EvDragStart(e);
            }
            if (isDragging)
            {
                EvDragMove(e);
            }
        }
        private void onCtrlMouseUp(object sender, MouseEventArgs e)
        {
            // A release of any button other than the tracked one is ignored.
            if (PressedButton == e.Button)
            {
                PressedButton = MouseButtons.None;
                drag.End(e.Location);
                EvMouseUp(e);
                if(isDragging)
                {
                    isDragging = false;
                    EvDragEnd(e);
                }
            }
        }

        private void onCtrlMouseEnter(object sender, EventArgs e)
        {
            IsHovered = true;
            EvMouseEnter();
        }
        private void onCtrlMouseLeave(object sender, EventArgs e)
        {
            IsHovered = false;
            EvMouseLeave();
        }

        private void onCtrlMouseWheel(object sender, MouseEventArgs e)
        {
            EvWheel(e);
        }

        private void onPressedObservingTimerTick(object sender, EventArgs e)
        {
            // The bitmask test cancels only when the tracked button is no longer reported as down.
            if (PressedButton != MouseButtons.None && (Control.MouseButtons & PressedButton) != PressedButton)
            {
                pressedObservingTimer.Stop();
                MouseButtons pressedButton = PressedButton;
                PressedButton = MouseButtons.None;
                EvMouseCancel(pressedButton);
                if (drag.IsDragging)
                {
                    drag.End(Drag.LastLocation);
                    EvDragCancel(pressedButton);
                }
            }
        }
    }
}
