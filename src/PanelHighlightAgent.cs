/*
 * Draws a highlight frame around a parent control from four HighlightPanel strips, one per edge,
 * laid out again whenever the parent's client size changes. The panels start hidden and are not
 * added to the parent here; Controls exposes them, and Visible and Style are applied to all four.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class PanelHighlightAgent
    {
        private Control parent;
        private HighlightPanel[] panels;

        public SqStyleBox Style
        {
            // Reads the first panel, since the setter gives all four the same style.
            get => panels[0].Style;
            set
            {
                foreach(var c in panels)
                {
                    c.Style = value;
                }
            }
        }

        public HighlightPanel[] Controls => panels;

        private bool visible;
        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                foreach (var c in panels)
                {
                    c.Visible = value;
                }
            }
        }

        public PanelHighlightAgent(Control parent)
        {
            this.parent = parent;
            parent.ClientSizeChanged += onParentClientSizeChanged;
            parent.ControlAdded += onParentControlAdded;
            panels = new HighlightPanel[4];
            for (int i = 0; i < panels.Length; i++)
            {
                panels[i] = new HighlightPanel();
                panels[i].Visible = false;
            }
            panels[0].Direction = Directions.Top;
            panels[1].Direction = Directions.Bottom;
            panels[2].Direction = Directions.Left;
            panels[3].Direction = Directions.Right;
            setLayout();
        }

        private void setLayout()
        {
            // The strip thickness is 4 at scale 1.
            int size = panels[0].DpiRound(4f);
            panels[0].Bounds = new Rectangle(0, 0, parent.Width, size);
            panels[1].Bounds = new Rectangle(0, parent.Height - size, parent.Width, size);
            panels[2].Bounds = new Rectangle(0, size, size, parent.Height - size * 2);
            // Example: a 200×100 parent and size 4 give top (0,0,200,4), bottom (0,96,200,4), left
            // (0,4,4,92) and right (196,4,4,92); the sides fit between the top and bottom strips.
            panels[3].Bounds = new Rectangle(parent.Width - size, size, size, parent.Height - size * 2);
            panels[0].Invalidate();
            panels[1].Invalidate();
            panels[2].Invalidate();
            panels[3].Invalidate();
        }

        private void onParentClientSizeChanged(object sender, EventArgs e)
        {
            setLayout();
        }

        private void onParentControlAdded(object sender, ControlEventArgs e)
        {
            // Raises the strips to the top of the z-order after each addition, so other children
            // do not cover them.
            foreach(var c in panels)
            {
                c.BringToFront();
            }
        }
    }
}
