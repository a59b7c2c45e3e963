/*
 * A 3 by 3 grid of square buttons for choosing an anchor, each axis running from -1 to 1. Pressing
 * a button sets SelectedCoords from its grid index; the setter clamps the value and calls refresh.
 * refresh marks only that button selected, brings it to the front, puts arrow icons on its four
 * side neighbours and clears every other image. The Style setter copies the icons and the button
 * style before refreshing.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace SpriteEditor
{
    internal class AnchorGrid : AdvancedPanel
    {
        private IGuiImage32 imgLeft;
        private IGuiImage32 imgUp;
        private IGuiImage32 imgRight;
        private IGuiImage32 imgDown;

        public SqThemeComponentAnchorGrid Style
        {
            get => style;
            set
            {
                style = value;

                imgLeft = style.IconArrowLeft;
                imgUp = style.IconArrowUp;
                imgRight = style.IconArrowRight;
                imgDown = style.IconArrowDown;

                foreach (AdvancedButton b in buttons)
                {
                    b.Style = style.Button;
                }

                refresh();
            }
        }

        /// <summary>
        /// YUpをTrueにした時の値
        /// </summary>
        public Point SelectedCoords
        {
            get => selectedCoords;
            set
            {
                // Clamps each axis, so (3, -5) becomes (1, -1). Y of -1 is the top row, since the
                // row index yi = y + 1 grows downward.
                selectedCoords = new Point(Nztk.Clamp(value.X, -1, 1), Nztk.Clamp(value.Y, -1, 1));
                refresh();
            }
        }

        private SqThemeComponentAnchorGrid style = new SqThemeComponentAnchorGrid();
        private AdvancedButton[,] buttons = new AdvancedButton[3, 3];
        private Point selectedCoords = Point.Empty;

        public AnchorGrid() : base()
        {
            int unit = Nztk.RoundI(24 * DpiScale);
            // Neighbouring buttons overlap by one pixel so they share border lines: with unit 24
            // they start at 0, 23 and 46, and the last ends at 70 = 24 × 3 - 2.
            Size = new Size(unit * 3 - 2, unit * 3 - 2);
            for (int xi = 0; xi < 3; xi++)
            {
                for (int yi = 0; yi < 3; yi++)
                {
                    buttons[xi, yi] = new AdvancedButton(false);
                    buttons[xi, yi].Location = new Point(unit * xi - xi, unit * yi - yi);
                    buttons[xi, yi].Size = new Size(unit, unit);
                    buttons[xi, yi].CornerRadius = new CornerRadius(0);
                    buttons[xi, yi].MouseDown += onButtonMouseDown;
                    Controls.Add(buttons[xi, yi]);
                }
            }
            refresh();
        }

        private void refresh()
        {
            for (int x = -1; x <= 1; x++)
            {
                int xi = x + 1;
                for (int y = -1; y <= 1; y++)
                {
                    int yi = y + 1;
                    if (x == SelectedCoords.X && y == SelectedCoords.Y)
                    {
                        buttons[xi, yi].Selected = true;
                        // Brought to the front so its selected border is not hidden by the
                        // neighbours it overlaps.
                        buttons[xi, yi].BringToFront();
                    }
                    else
                    {
                        buttons[xi, yi].Selected = false;
                    }

                    // A missing icon falls through to the later checks and finally clears the
                    // image. A found icon skips that reset through continue.
                    if (x == SelectedCoords.X - 1 && y == SelectedCoords.Y)
                    {
                        if (imgLeft != null) { buttons[xi, yi].Image = imgLeft; continue; }
                    }
                    if (x == SelectedCoords.X && y == SelectedCoords.Y - 1)
                    {
                        if (imgUp != null) { buttons[xi, yi].Image = imgUp; continue; }
                    }
                    if (x == SelectedCoords.X + 1 && y == SelectedCoords.Y)
                    {
                        if (imgRight != null) { buttons[xi, yi].Image = imgRight; continue; }
                    }
                    if (x == SelectedCoords.X && y == SelectedCoords.Y + 1)
                    {
                        if (imgDown != null) { buttons[xi, yi].Image = imgDown; continue; }
                    }
                    buttons[xi, yi].Image = null;
                }
            }
        }

        /// <summary>
        /// Finds the sender by scanning the grid; index minus 1 gives the coordinate, so the button
        /// at xi = 2, yi = 0 sets (1, -1).
        /// </summary>
        private void onButtonMouseDown(object sender, MouseEventArgs e)
        {
            for (int xi = 0; xi < 3; xi++)
            {
                for (int yi = 0; yi < 3; yi++)
                {
                    if (sender == buttons[xi, yi])
                    {
                        SelectedCoords = new Point(xi - 1, yi - 1);
                        return;
                    }
                }
            }
        }
    }
}
