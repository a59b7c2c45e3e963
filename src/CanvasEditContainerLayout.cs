/*
 * Turns the fractional group and separator geometry held by the layout info manager into pixel
 * bounds for the container's group panels and separator controls. Layout places everything at
 * rest, wrapping the work in suspend and resume requests. While a tab is dragged, GetTarget maps
 * the pointer to a drop target, handing the decision to the group under it, and SetTargetingLayout
 * shrinks the affected groups to open room for the drop and passes the new rectangles to the
 * placer to animate. AddGroup, RemoveGroup, SetGroup and SetSeparatorLocation only change the
 * geometry in the info manager; Layout is what applies it to the controls.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SpriteEditor
{
    /// <summary>
    /// キャンパスグループのコンテナのレイアウトを管理します。
    /// </summary>
    internal class CanvasEditContainerLayout
    {
        /// <summary>
        /// Half the thickness of a separator in pixels at 96 dpi. It is scaled by dpiScale and used
        /// both to size separator controls and to inset group rectangles away from them.
        /// </summary>
        private const int SEPARATOR_RADIUS = 3;
        public event System.Action EvRequestToSuspendLayout = () => { };
        public event System.Action EvRequestToResumeLayout = () => { };

        private CanvasEditContainerGroupCollection collection;
        private CanvasEditContainerLayoutInfoManager infoManager;
        private CanvasEditContainerLayoutPlacer placer;
        /// <summary>
        /// Last target applied by SetTargetingLayout. It starts as None with an empty group id, so
        /// a first call with that same target changes nothing.
        /// </summary>
        private CanvasEditTabMoveTarget target = new CanvasEditTabMoveTarget(CanvasEditTabMoveDirection.None, CanvasGroupId.Empty, -1);

        public CanvasEditContainerLayout(CanvasEditContainerGroupCollection collection)
        {
            this.collection = collection;
            infoManager = new CanvasEditContainerLayoutInfoManager();
            placer = new CanvasEditContainerLayoutPlacer(collection);
            // The placer's suspend and resume requests are re-raised as this class's own, so a
            // single listener handles requests from both.
            placer.EvRequestToSuspendLayout += () =>
            {
                EvRequestToSuspendLayout();
            };
            placer.EvRequestToResumeLayout += () =>
            {
                EvRequestToResumeLayout();
            };
        }

        /// <summary>
        /// キャンパスグループのコンテナ内のコントロールのレイアウトを実行します。
        /// </summary>
        /// <param name="width">コンテナの幅(dpi96基準)。</param>
        /// <param name="height">コンテナの高さ(dpi96基準)。</param>
        /// <param name="dpiScale">現在のDPIの96に対するスケール。</param>
        public void Layout(int width, int height, float dpiScale)
        {
            // Example: at dpiScale 2 the radius is 6 pixels, so each separator band is 13 pixels
            // thick (2 × 6 + 1).
            int separatorRadius = Nztk.RoundI(SEPARATOR_RADIUS * dpiScale);

            EvRequestToSuspendLayout();

            // Every group registered in the info manager must also be held in the collection, or
            // GetGroupById throws.
            foreach (var groupId in infoManager.Groups.Keys)
            {
                collection.GetGroupById(groupId).Bounds = getCanvasViewRectangle(groupId, width, height, dpiScale);
            }

            foreach (var wall in infoManager.Separators)
            {
                if (wall.Control != null)
                {
                    // A horizontal separator sits at Position × height and spans its end points
                    // across the width. Example: height 400, Position 0.5 and radius 3 give topY
                    // 197 and bottomY 203, a band 7 pixels tall.
                    if (wall.Orientation == System.Windows.Forms.Orientation.Horizontal)
                    {
                        var leftX = Nztk.RoundI(wall.GetEndPointPosition(Directions.Left) * width);
                        var rightX = Nztk.RoundI(wall.GetEndPointPosition(Directions.Right) * width);

                        var topY = Nztk.RoundI(wall.Position * height) - separatorRadius;
                        var bottomY = Nztk.RoundI(wall.Position * height) + separatorRadius;

                        // A movable crossing separator at this end occupies ±radius around its own
                        // position, so this end is pulled in by radius + 1 to start just outside
                        // that band instead of overlapping it.
                        if (wall.OutgoingConnectedWalls[Directions.Left].IsMovable)
                        {
                            leftX += separatorRadius + 1;
                        }
                        if (wall.OutgoingConnectedWalls[Directions.Right].IsMovable)
                        {
                            rightX -= separatorRadius + 1;
                        }

                        wall.Control.Bounds = new Rectangle(leftX, topY, rightX - leftX + 1, bottomY - topY + 1);
                    }
                    else
                    {
                        // A vertical separator uses the same computation with the axes swapped: it
                        // sits at Position × width and spans its top and bottom end points across
                        // the height.
                        var leftX = Nztk.RoundI(wall.Position * width) - separatorRadius;
                        var rightX = Nztk.RoundI(wall.Position * width) + separatorRadius;

                        var topY = Nztk.RoundI(wall.GetEndPointPosition(Directions.Top) * height);
                        var bottomY = Nztk.RoundI(wall.GetEndPointPosition(Directions.Bottom) * height);

                        if (wall.OutgoingConnectedWalls[Directions.Top].IsMovable)
                        {
                            topY += separatorRadius + 1;
                        }
                        if (wall.OutgoingConnectedWalls[Directions.Bottom].IsMovable)
                        {
                            bottomY -= separatorRadius + 0;
                        }

                        wall.Control.Bounds = new Rectangle(leftX, topY, rightX - leftX + 1, bottomY - topY + 1);
                    }
                }
            }

            EvRequestToResumeLayout();
            placer.ClearAnimation();
        }

        /// <summary>
        /// グループにアイテムを追加するために、指定位置にアイテムを持ってきた場合のレイアウトを行います。
        /// </summary>
        /// <param name="item">今ドラッグ中の、アイテム。</param>
        /// <param name="target">グループにアイテムを追加する対象情報。</param>
        /// <param name="width">コンテナの幅(dpi96基準)。</param>
        /// <param name="height">コンテナの高さ(dpi96基準)。</param>
        /// <param name="dpiScale">現在のDPIの96に対するスケール。</param>
        public void SetTargetingLayout(CanvasEditGroupTabListItem item, CanvasEditTabMoveTarget target, int width, int height, float dpiScale)
        {
            // A zero or negative size would divide by a zero width or height in the rate
            // computations below, so nothing is done.
            if (width <= 0 || height <= 0)
            {
                return;
            }

            // Depth of the gap opened for the drop: 72 pixels at 96 dpi.
            int distance = Nztk.RoundI(72 * dpiScale);

            // Only a changed target triggers a recompute; repeated calls with an equal target
            // leave the groups and the running animation alone.
            if (this.target != target)
            {
                this.target = target;

                var rectDic = new Dictionary<CanvasGroupId, Rectangle>();

                foreach (var groupId in infoManager.Groups.Keys)
                {
                    var groupRect = getCanvasViewRectangle(groupId, width, height, dpiScale);

                    // An unregistered group id means a drop on the container's outer edge. Every
                    // group is scaled by the rate, so the whole arrangement leaves d (or s) pixels
                    // free on that side.
                    if (!target.GroupId.IsRegistered)
                    {
                        int d = Nztk.Min(distance, width / 2);
                        int s = Nztk.Min(distance, height / 2);
                        float rateX = 1f - (float)d / width;
                        float rateY = 1f - (float)s / height;

                        // Example: width 800 and dpiScale 1 give d 72 and rateX 0.91. A group at X
                        // 400 with width 400 becomes X 436 with width 364, so its right edge stays
                        // at 800, while a left edge at 0 moves to 72.
                        if (target.Direction == CanvasEditTabMoveDirection.Left)
                        {
                            groupRect.X = Nztk.RoundI(groupRect.X * rateX) + d;
                            groupRect.Width = Nztk.RoundI(groupRect.Width * rateX);
                        }
                        else if (target.Direction == CanvasEditTabMoveDirection.Right)
                        {
                            // For Right nothing is added to X, so a left edge at 0 stays put and a
                            // right edge at 800 shrinks to 728.
                            groupRect.X = Nztk.RoundI(groupRect.X * rateX);
                            groupRect.Width = Nztk.RoundI(groupRect.Width * rateX);
                        }
                        else if (target.Direction == CanvasEditTabMoveDirection.Top)
                        {
                            groupRect.Y = Nztk.RoundI(groupRect.Y * rateY) + s;
                            groupRect.Height = Nztk.RoundI(groupRect.Height * rateY);
                        }
                        else if (target.Direction == CanvasEditTabMoveDirection.Bottom)
                        {
                            groupRect.Y = Nztk.RoundI(groupRect.Y * rateY);
                            groupRect.Height = Nztk.RoundI(groupRect.Height * rateY);
                        }
                    }
                    else if (groupId == target.GroupId)
                    {
                        // When the target is a registered group, only that group changes. It gives
                        // up dx or dy pixels on the target side, capped at half its own size so it
                        // keeps at least half. Example: a group 100 wide gives up 50, not 72.
                        int dx = Nztk.Min(distance, groupRect.Width / 2);
                        int dy = Nztk.Min(distance, groupRect.Height / 2);

                        if (target.Direction == CanvasEditTabMoveDirection.Left)
                        {
                            groupRect.X += dx;
                            groupRect.Width -= dx;
                        }
                        else if (target.Direction == CanvasEditTabMoveDirection.Right)
                        {
                            groupRect.Width -= dx;
                        }
                        else if (target.Direction == CanvasEditTabMoveDirection.Top)
                        {
                            groupRect.Y += dy;
                            groupRect.Height -= dy;
                        }
                        else if (target.Direction == CanvasEditTabMoveDirection.Bottom)
                        {
                            groupRect.Height -= dy;
                        }
                    }

                    // Every group, changed or not, gets an entry in the map and its own targeting
                    // call, so unaffected groups are still told the current target.
                    rectDic.Add(groupId, groupRect);

                    collection.GetGroupById(groupId).SetTargetingLayout(item, target, groupRect);
                }

                // The placer receives the full id-to-rectangle map and animates toward it.
                placer.SetAnimation(rectDic);
            }
        }

        /// <summary>
        /// キャンパスグループのコンテナ内の位置を指定して、グループにアイテムを持ってきた場合のターゲット情報を取得します。
        /// </summary>
        public CanvasEditTabMoveTarget GetTarget(CanvasEditGroupTabListItem item, Point pt, int width, int height, float dpiScale)
        {
            if (collection.Count == 0 || (collection.Count == 1 && collection.GetTotalItemCount() == 1))
            {
                // グループの数が0個の場合は、グループをつくる。グループが1個あって、それタブアイテムが1個しかないようだったら、何もしない。
                return new CanvasEditTabMoveTarget(CanvasEditTabMoveDirection.None, CanvasGroupId.Empty, -1);
            }

            bool isSingleGroup = collection.Count == 1; // 単一グループなら、下部を含んだターゲットを取得する。

            // With a single group, points up to 24 pixels (at 96 dpi) below the container are
            // clamped onto its bottom edge so they still land inside. Example: with height 400, a
            // pt.Y of 410 becomes 400.
            if (isSingleGroup && pt.Y < height + Nztk.RoundI(24f * dpiScale))
            {
                pt.Y = Nztk.Min(pt.Y, height);
            }

            // Width and height are widened by one so points on the right and bottom edges count as
            // inside, matching the +1 in the group rectangles below.
            var rect = new Rectangle(0, 0, width + 1, height + 1);
            if (rect.Contains(pt))
            {
                foreach (var kv in infoManager.Groups)
                {
                    var groupId = kv.Key;
                    var info = kv.Value;

                    // Unlike getCanvasViewRectangle, this hit rectangle is not inset by the
                    // separator radius, so a point over a separator still belongs to a group; on a
                    // shared edge, the first group in iteration order wins.
                    int leftX = Nztk.RoundI(info.GetPosition(Directions.Left) * width);
                    int topY = Nztk.RoundI(info.GetPosition(Directions.Top) * height);
                    int rightX = Nztk.RoundI(info.GetPosition(Directions.Right) * width);
                    int bottomY = Nztk.RoundI(info.GetPosition(Directions.Bottom) * height);
                    var groupRect = new Rectangle(leftX, topY, rightX - leftX + 1, bottomY - topY + 1);

                    if (groupRect.Contains(pt))
                    {
                        var groupPanel = collection.GetGroupById(groupId);
                        // The point is converted to group-local coordinates before the panel
                        // classifies it.
                        var groupPos = new Point(pt.X - groupRect.X, pt.Y - groupRect.Y);
                        return groupPanel.GetTarget(item, groupPos, groupRect, isSingleGroup);
                    }
                }

                // どうもこのパターンはないけど、念のため。
                return new CanvasEditTabMoveTarget(CanvasEditTabMoveDirection.Into, CanvasGroupId.Empty, -1);
            }
            else
            {
                // Outside the container, dx and dy are how far the point lies beyond the nearest
                // vertical and horizontal edges, and each is zero when the point is within that
                // axis's range.
                int dx = Nztk.Max(0, pt.X < 0 ? -pt.X : pt.X - width);
                int dy = Nztk.Max(0, pt.Y < 0 ? -pt.Y : pt.Y - height);

                // The axis with the larger overshoot decides, and ties go vertical. Example: width
                // 800, height 400 and point (-30, 420) give dx 30 and dy 20, so the result is
                // OutLeft.
                if (System.Math.Abs(dx) > System.Math.Abs(dy))
                {
                    return new CanvasEditTabMoveTarget(pt.X < 0 ? CanvasEditTabMoveDirection.OutLeft : CanvasEditTabMoveDirection.OutRight, CanvasGroupId.Empty, -1);
                }
                else
                {
                    return new CanvasEditTabMoveTarget(pt.Y < 0 ? CanvasEditTabMoveDirection.OutTop : CanvasEditTabMoveDirection.OutBottom, CanvasGroupId.Empty, -1);
                }
            }
        }

        /// <summary>
        /// グループIDを登録します。
        /// </summary>
        public void SetGroup(CanvasGroupId id)
        {
            infoManager.SetGroup(id);
        }

        /// <summary>
        /// グループを追加します。
        /// </summary>
        public CanvasEditContainerSeparator AddGroup(CanvasGroupId id, CanvasEditTabMoveTarget target)
        {
            var dir = Directions.Left;

            // Only the four edge directions can create a group; None, Into and the Out directions
            // throw.
            switch (target.Direction)
            {
                case CanvasEditTabMoveDirection.Left: dir = Directions.Left; break;
                case CanvasEditTabMoveDirection.Right: dir = Directions.Right; break;
                case CanvasEditTabMoveDirection.Top: dir = Directions.Top; break;
                case CanvasEditTabMoveDirection.Bottom: dir = Directions.Bottom; break;
                default: throw new SqException(92455);
            }

            // A registered group id splits that group on the given side; otherwise the new group
            // is added along the container's own edge. Either way, the info manager returns a
            // separator.
            if (target.GroupId.IsRegistered)
            {
                return infoManager.AddGroupToInside(id, dir, target.GroupId);
            }
            else
            {
                return infoManager.AddGroupToOutside(id, dir);
            }
        }

        /// <summary>
        /// グループを削除します。
        /// </summary>
        public CanvasEditContainerSeparator RemoveGroup(CanvasGroupId id)
        {
            return infoManager.RemoveGroup(id);
        }

        /// <summary>
        /// 分割線の位置を変更します。
        /// </summary>
        public void SetSeparatorLocation(CanvasEditContainerSeparator separator, Point location, int width, int height)
        {
            // The pixel location becomes fractions of the container size, which is the unit the
            // info manager stores. Example: location (200, 100) in an 800 × 400 container gives
            // (0.25, 0.25).
            infoManager.SetSeparatorPosition(separator, new PointF((float)location.X / width, (float)location.Y / height));
        }

        /// <summary>
        /// Builds a group's rectangle from its fractional edges, then pulls in each side that
        /// borders a movable separator by the radius so the panel stays clear of the separator
        /// band. Example: width 800, a movable left edge at 0.5, a fixed right edge at 1.0 and
        /// radius 3 give left 403, right 800 and width 397.
        /// </summary>
        private Rectangle getCanvasViewRectangle(CanvasGroupId id, int width, int height, float dpiScale)
        {
            int separatorRadius = Nztk.RoundI(SEPARATOR_RADIUS * dpiScale);

            var info = infoManager.Groups[id];

            var left = Nztk.RoundI(info.GetPosition(Directions.Left) * width);
            var top = Nztk.RoundI(info.GetPosition(Directions.Top) * height);
            var right = Nztk.RoundI(info.GetPosition(Directions.Right) * width);
            var bottom = Nztk.RoundI(info.GetPosition(Directions.Bottom) * height);

            if (info.IsMovable(Directions.Left))
            {
                left += separatorRadius;
            }
            if (info.IsMovable(Directions.Top))
            {
                top += separatorRadius;
            }
            if (info.IsMovable(Directions.Right))
            {
                right -= separatorRadius;
            }
            if (info.IsMovable(Directions.Bottom))
            {
                bottom -= separatorRadius;
            }

            // Unlike the hit rectangles in GetTarget, no +1 is added here, so the width is exactly
            // right minus left.
            return new Rectangle(left, top, right - left, bottom - top);
        }
    }
}
