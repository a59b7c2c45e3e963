/*
 * Computes pixel rectangles for a row of tabs and an optional insertion cursor, and maps a drag
 * point to an insertion index. getControlBounds builds one map from tab id to rectangle, with the
 * cursor stored under CanvasId.Empty. Layout applies that map at once and drops any animation.
 * SetTargetingLayout passes it to the placer to animate, but only when the cursor index changes.
 * cursorIndex is shared by these paths and changes both the tab widths and whether a cursor entry
 * exists.
 */
using System.Drawing;

namespace SpriteEditor {
    internal class CanvasEditGroupTabListLayout {
        private const int GAP = 2;
        private const int CURSOR_GAP = 4;
        private const int CURSOR_WIDTH = 2;
        private const int TAB_WIDTH_MAX = 160;

        private CanvasGroupId id;
        private CanvasEditGroupTabListItemCollection collection;
        private CanvasEditGroupTabListLayoutPlacer placer;
        private AdvancedPanel cursor;
        /// <summary>
        /// -1 means no cursor. Any other value is the tab index the cursor sits before, and Count
        /// means after the last tab.
        /// </summary>
        private int cursorIndex = -1;

        public bool IsAnimating => placer.IsAnimating;

        public CanvasEditGroupTabListLayout(CanvasGroupId id, CanvasEditGroupTabListItemCollection collection, AdvancedPanel cursor) {
            this.id = id;
            this.collection = collection;
            this.cursor = cursor;
            placer = new CanvasEditGroupTabListLayoutPlacer(collection, cursor);
        }

        public void Layout(Size panelSize, float dpiScale) {
            CanvasEditGroupTabListItem[] items = collection.ToArray();
            var control_2_rect = getControlBounds(panelSize, dpiScale);
            for (int i = 0; i < items.Length; i++) {
                CanvasId id = collection.GetByIndex(i).Id;
                // A tab with no entry in the map keeps its current bounds.
                if (control_2_rect.ContainsKey(id)) items[i].Bounds = control_2_rect[id];
            }
            // The map has an Empty entry only when cursorIndex is not -1.
            if (control_2_rect.ContainsKey(CanvasId.Empty)) {
                cursor.Bounds = control_2_rect[CanvasId.Empty];
                cursor.Visible = true;
            }
            else {
                cursor.Visible = false;
            }
            // Pending frames are dropped here; otherwise later timer ticks would overwrite these
            // bounds with stale positions.
            placer.ClearAnimation();
        }

        public void SetTargetingLayout(CanvasEditGroupTabListItem item, CanvasEditTabMoveTarget target, Rectangle viewBounds, float dpiScale) {
            // The cursor appears only for an Into target aimed at this group with a real index;
            // any other target hides it.
            int nextCursorIndex = target.GroupId == id && target.Direction == CanvasEditTabMoveDirection.Into && target.TabListIndex != -1 ? target.TabListIndex : -1;
            // Recomputing only on a change keeps repeated mouse moves over the same slot from
            // restarting the animation.
            if (nextCursorIndex != cursorIndex) {
                cursorIndex = nextCursorIndex;
                var control_2_rect = getControlBounds(viewBounds.Size, dpiScale);
                placer.SetAnimation(control_2_rect, cursorIndex != -1);
            }
        }

        public CanvasEditTabMoveTarget GetTarget(CanvasEditGroupTabListItem item, Point pt, int width, int height, float dpiScale) {
            int[] ths = getTargetingThreshold(width, dpiScale);
            for (int i = 0; i < ths.Length; i++) {
                // Returns the first slot whose threshold lies right of the point. For example,
                // with width 300, scale 1 and 3 tabs, the thresholds are 50, 153 and 256, so X 120
                // gives index 1.
                if (pt.X < ths[i]) return new CanvasEditTabMoveTarget(CanvasEditTabMoveDirection.Into, id, i);
            }
            // A point right of every tab's midpoint inserts after the last tab.
            return new CanvasEditTabMoveTarget(CanvasEditTabMoveDirection.Into, id, collection.Count);
        }

        private int[] getTargetingThreshold(int width, float dpiScale) {
            int gap = Brabenia.RoundI(GAP * dpiScale);
            // Each tab's pitch is its share of the width plus one gap, capped at the scaled
            // maximum tab width.
            float tabWidth = Math.Min((float)(width + gap) / (float)collection.Count, TAB_WIDTH_MAX * dpiScale);
            List<int> l = new List<int>();
            // Thresholds sit at tab centres, so the left half of tab i inserts before it and the
            // right half inserts after it.
            float x = tabWidth / 2f;
            for (int i = 0; i < collection.Count; i++) {
                l.Add(Brabenia.RoundI(x));
                x += tabWidth + gap;
            }
            return l.ToArray();
        }

        private Dictionary<CanvasId, Rectangle> getControlBounds(Size panelSize, float dpiScale) {
            int gap = Brabenia.RoundI(2f * dpiScale);
            int cursorGap = Brabenia.RoundI(4f * dpiScale);
            int cursorWidth = Brabenia.RoundI(2f * dpiScale);
            // Takes out the gaps between tabs and, when a cursor is shown, the cursor width and a
            // cursor gap on each side.
            int width = panelSize.Width - gap * (collection.Count - 1) - (cursorIndex != -1 ? cursorWidth + cursorGap * 2 : 0);
            int maxWidth = Brabenia.RoundI(TAB_WIDTH_MAX * dpiScale) * collection.Count;
            float d = (float)Brabenia.Min(width, maxWidth) / (float)collection.Count;
            var dic = new Dictionary<CanvasId, Rectangle>();
            int x = 0;
            int w = 0;
            for (int i = 0; i < collection.Count; i++) {
                if (i == cursorIndex) {
                    // The cursor's own gaps replace the normal gap after the previous tab; tab 0
                    // has no such gap.
                    if (i > 0) x -= gap;
                    x += cursorGap;
                    dic.Add(CanvasId.Empty, new Rectangle(x, 0, cursorWidth, panelSize.Height));
                    x += cursorWidth + cursorGap;
                }
                var current = collection.GetByIndex(i);
                // Each width comes from the rounded running total, so rounding errors do not build
                // up. For example, with d = 33.33 the widths are 33, 34 and 33, which sum to
                // exactly 100.
                int itemWidth = Brabenia.RoundI(d * (i + 1) - w);
                dic.Add(current.Id, new Rectangle(x, 0, itemWidth, panelSize.Height));
                x += itemWidth + gap;
                w += itemWidth;
            }
            if (collection.Count == cursorIndex) {
                // A cursor after the last tab replaces the trailing gap that the loop added.
                x -= gap;
                x += cursorGap;
                dic.Add(CanvasId.Empty, new Rectangle(x, 0, cursorWidth, panelSize.Height));
            }
            return dic;
        }
    }
}
