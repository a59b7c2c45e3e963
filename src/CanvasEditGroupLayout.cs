/*
 * Sizes the two children of one canvas group: the tab list across the bottom and the workspace
 * above it. Layout sets both directly and cancels the placer's animation. During a tab drag,
 * SetTargetingLayout only computes the workspace's target bounds and leaves the move to the
 * placer's animation.
 */
using System.Drawing;

namespace SpriteEditor
{
    /// <summary>
    /// キャンパスグループのレイアウトを担当します。
    /// </summary>
    internal class CanvasEditGroupLayout
    {
        private CanvasGroupId id;
        private CanvasEditGroupWorkspacePanel workspace;
        private CanvasEditGroupTabList tabList;
        private CanvasEditGroupLayoutPlacer placer;

        /// <summary>
        /// objを初期化します。
        /// </summary>
        public CanvasEditGroupLayout(CanvasGroupId id, CanvasEditGroupWorkspacePanel workspace, CanvasEditGroupTabList tabList)
        {
            this.id = id;
            this.workspace = workspace;
            this.tabList = tabList;
            placer = new CanvasEditGroupLayoutPlacer(workspace);
        }

        /// <summary>
        /// グループのレイアウトします。
        /// </summary>
        /// <param name="width">コンテナの幅(dpi96基準)。</param>
        /// <param name="height">コンテナの高さ(dpi96基準)。</param>
        /// <param name="dpiScale">現在のDPIの96に対するスケール。</param>
        public void Layout(int width, int height, float dpiScale)
        {
            int separatorRadius = Nztk.RoundI(2f * dpiScale);

            // Example: width 400, height 300, a tab list 24 high and dpiScale 1 put the tab list
            // at y 276 and make the workspace 400 × 274, leaving a 2-pixel gap between them.
            tabList.Bounds = new Rectangle(0, height - tabList.Height, width, tabList.Height);
            workspace.Bounds = new Rectangle(0, 0, width, height - separatorRadius - tabList.Height);
            placer.ClearAnimation();
        }

        /// <summary>
        /// グループにアイテムを追加するために、指定位置にアイテムを持ってきた場合のグループのレイアウトを行います。
        /// </summary>
        /// <param name="item">今ドラッグ中の、アイテム。</param>
        /// <param name="target">グループにアイテムを追加する対象情報。</param>
        /// <param name="rect">グループのサイズ。</param>
        /// <param name="dpiScale">現在のDPIの96に対するスケール。</param>
        public void SetTargetingLayout(CanvasEditGroupTabListItem item, CanvasEditTabMoveTarget target, Rectangle rect, float dpiScale)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }

            Rectangle rect2;

            // When the drop would split this group along its bottom, the workspace gives up as
            // much as 72 pixels (at 96 dpi), but never more than half the height above the tab
            // list. Example: height 300 and a tab list of 24 give min(138, 72) = 72, leaving a
            // workspace 204 high.
            if (target.GroupId == id && target.Direction == CanvasEditTabMoveDirection.Bottom)
            {
                int distance = Nztk.Min((rect.Height - tabList.Height) / 2, Nztk.RoundI(72 * dpiScale));
                rect2 = new Rectangle(0, 0, rect.Width, rect.Height - distance - tabList.Height);
            }
            else
            {
                int separatorRadius = Nztk.RoundI(2f * dpiScale);
                rect2 = new Rectangle(0, 0, rect.Width, rect.Height - separatorRadius - tabList.Height);
            }

            placer.SetTargetingLayout(rect2);
        }
    }
}
