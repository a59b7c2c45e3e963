/*
 * Offers SetCtrl, which places a child control by aligning one of its edges, or its centre, with
 * an edge or centre of another control. When the target is null, it aligns with this form's client
 * area instead. Margins are given in unscaled units and multiplied by DeviceDpi / 96. The form
 * also keeps a size-only coordinate in step with its client size through
 * CoordinateConnectorForForm, exposed as BasicClient.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class oldAdvancedForm : Form
    {
        /// <summary>
        /// The anchor code divided by 3 picks the control's own point (0 left, 1 centre, 2 right),
        /// and the remainder picks the target's point in the same order. The vertical codes follow
        /// the same scheme with top, middle and bottom.
        /// </summary>
        protected const int LEFT_ON_LEFT = 0; // コントロール左と対象左を合わせる。
        protected const int LEFT_ON_CENTER = 1; // コントロール左と対象の中央を合わせる。
        protected const int LEFT_ON_RIGHT = 2; // コントロール左と対象右を合わせる。
        protected const int CENTER_ON_LEFT = 3;  // コントロール中央と対象左を合わせる。
        protected const int CENTER_ON_CENTER = 4;  // コントロール中央と対象中央を合わせる。
        protected const int CENTER_ON_RIGHT = 5;  // コントロール中央と対象右を合わせる。
        protected const int RIGHT_ON_LEFT = 6; // コントロール右と対象左を合わせる。
        protected const int RIGHT_ON_CENTER = 7; // コントロール右と対象中央を合わせる。
        protected const int RIGHT_ON_RIGHT = 8; // コントロール右と対象右を合わせる。

        protected const int TOP_ON_TOP = 0; // コントロール上と対象上を合わせる。
        protected const int TOP_ON_MIDDLE = 1; // コントロール上と対象中間を合わせる。
        protected const int TOP_ON_BOTTOM = 2; // コントロール上と対象下を合わせる。
        protected const int MIDDLE_ON_TOP = 3;  // コントロール中間と対象上を合わせる。
        protected const int MIDDLE_ON_MIDDLE = 4;  // コントロール中間と対象中間を合わせる。
        protected const int MIDDLE_ON_BOTTOM = 5;  // コントロール中間と対象下を合わせる。
        protected const int BOTTOM_ON_TOP = 6; // コントロール下と対象上を合わせる。
        protected const int BOTTOM_ON_MIDDLE = 7; // コントロール下と対象中間を合わせる。
        protected const int BOTTOM_ON_BOTTOM = 8; // コントロール下と対象下を合わせる。
        #region size coordination
        private const float BASIC_DPI = 96f;
        private CoordinateConnectorForForm coordConnector;
        /// <summary>
        /// Example: DeviceDpi 144 gives 1.5, so a margin of 10 becomes 15 pixels.
        /// </summary>
        public float DpiScale => DeviceDpi / BASIC_DPI;
        /// <summary>
        /// Client size in unscaled units, kept in sync by coordConnector; setting it resizes the
        /// client area.
        /// </summary>
        public IRectangleCoordinateSizeOnly BasicClient => coordConnector.Coord;
        #endregion
        public oldAdvancedForm()
        {
            coordConnector = new CoordinateConnectorForForm(this);
        }


        #region 座標関連
        /// <summary>
        /// コントロールの位置を決める。
        /// </summary>
        /// <param name="ctrl">移動させるコントロール。</param>
        /// <param name="xAnchor">xCoordを何（自コントロールのどの地点）と合わせるか。</param>
        /// <param name="xTarget">水平方向の移動対象。</param>
        /// <param name="xMargin">xCoordの距離。</param>
        /// <param name="yAnchor">yCoordを何（自コントロールのどの地点）と合わせるか。</param>
        /// <param name="yTarget">垂直方向の移動対象。</param>
        /// <param name="yMargin">yCoordの距離。</param>
        public void SetCtrl (Control ctrl, int xAnchor, Control xTarget, float xMargin, int yAnchor, Control yTarget, float yMargin)
        {
            // The form itself is rejected as a target; pass null to align with its client area
            // instead.
            if (xTarget == this || yTarget == this) { throw new SqException(0xF01A); }

            int xCoord = 0;
            // The first step sets the offset from the control's own anchor point. For a left edge
            // it is the margin, for the centre it is minus half the width, and for the right edge
            // it is minus the full width, with the margin subtracted. Codes outside 0..8 match
            // neither step and leave the coordinate at 0.
            if (xAnchor == LEFT_ON_LEFT || xAnchor == LEFT_ON_CENTER || xAnchor == LEFT_ON_RIGHT) { xCoord = Nztk.RoundI(xMargin * DpiScale); }
            // -ctrl.Width / 2 uses integer division, so a width of 101 gives -50.
            if (xAnchor == CENTER_ON_LEFT || xAnchor == CENTER_ON_CENTER || xAnchor == CENTER_ON_RIGHT) { xCoord = (-ctrl.Width / 2) + Nztk.RoundI(xMargin * DpiScale); }
            if (xAnchor == RIGHT_ON_LEFT || xAnchor == RIGHT_ON_CENTER || xAnchor == RIGHT_ON_RIGHT) { xCoord = -ctrl.Width - Nztk.RoundI(xMargin * DpiScale); }

            if (xTarget is null) {
                if (xAnchor == LEFT_ON_LEFT || xAnchor == CENTER_ON_LEFT || xAnchor == RIGHT_ON_LEFT) {
                    xCoord = xCoord + 0;
                } else if (xAnchor == LEFT_ON_CENTER || xAnchor == CENTER_ON_CENTER || xAnchor == RIGHT_ON_CENTER) {
                    xCoord += ClientSize.Width / 2;
                } else if (xAnchor == LEFT_ON_RIGHT || xAnchor == CENTER_ON_RIGHT || xAnchor == RIGHT_ON_RIGHT) {
                    // Example: RIGHT_ON_RIGHT, null target, client width 800, control width 100,
                    // margin 10 at scale 1.5 gives -100 - 15 + 800 = 685. The control's right edge
                    // ends 15 px inside the client area's right side.
                    xCoord += ClientSize.Width;
                }
            } else {
                if (xAnchor == LEFT_ON_LEFT || xAnchor == CENTER_ON_LEFT || xAnchor == RIGHT_ON_LEFT) {
                    // The second step adds the target point's x, taken from the target's Left,
                    // middle or Right.
                    xCoord += xTarget.Left;
                } else if (xAnchor == LEFT_ON_CENTER || xAnchor == CENTER_ON_CENTER || xAnchor == RIGHT_ON_CENTER) {
                    xCoord += xTarget.Left + (xTarget.Width / 2);
                } else if (xAnchor == LEFT_ON_RIGHT || xAnchor == CENTER_ON_RIGHT || xAnchor == RIGHT_ON_RIGHT) {
                    xCoord += xTarget.Right;
                }
            }


            int yCoord = 0;
            // Vertical placement repeats the horizontal rules with top, middle and bottom.
            if (yAnchor == TOP_ON_TOP || yAnchor == TOP_ON_MIDDLE || yAnchor == TOP_ON_BOTTOM) { yCoord = Nztk.RoundI(yMargin * DpiScale); }
            if (yAnchor == MIDDLE_ON_TOP || yAnchor == MIDDLE_ON_MIDDLE || yAnchor == MIDDLE_ON_BOTTOM) { yCoord = (-ctrl.Height / 2) + Nztk.RoundI(yMargin * DpiScale); }
            if (yAnchor == BOTTOM_ON_TOP || yAnchor == BOTTOM_ON_MIDDLE || yAnchor == BOTTOM_ON_BOTTOM) { yCoord = -ctrl.Height - Nztk.RoundI(yMargin * DpiScale); }

            if (yTarget is null) {
                if (yAnchor == TOP_ON_TOP || yAnchor == MIDDLE_ON_TOP || yAnchor == BOTTOM_ON_TOP) {
                    yCoord = yCoord + 0;
                } else if (yAnchor == TOP_ON_MIDDLE || yAnchor == MIDDLE_ON_MIDDLE || yAnchor == BOTTOM_ON_MIDDLE) {
                    yCoord += ClientSize.Height / 2;
                } else if (yAnchor == TOP_ON_BOTTOM || yAnchor == MIDDLE_ON_BOTTOM || yAnchor == BOTTOM_ON_BOTTOM) {
                    yCoord += ClientSize.Height;
                }
            } else {
                if (yAnchor == TOP_ON_TOP || yAnchor == MIDDLE_ON_TOP || yAnchor == BOTTOM_ON_TOP) {
                    yCoord += yTarget.Top;
                } else if (yAnchor == TOP_ON_MIDDLE || yAnchor == MIDDLE_ON_MIDDLE || yAnchor == BOTTOM_ON_MIDDLE) {
                    yCoord += yTarget.Top + (yTarget.Height / 2);
                } else if (yAnchor == TOP_ON_BOTTOM || yAnchor == MIDDLE_ON_BOTTOM || yAnchor == BOTTOM_ON_BOTTOM) {
                    yCoord += yTarget.Bottom;
                }
            }

            ctrl.Location = new Point(xCoord, yCoord);
        }
        #endregion
    }
}
