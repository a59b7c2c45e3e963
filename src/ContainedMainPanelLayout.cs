/*
 * Splits the height of a rectangle among the stacked panels of a ContainedMainPanelCollection and
 * places panels and separators inside it. ResetLayout spreads the gap between the bounds and the
 * current content height over all panels. Dragging a separator resizes the panel above it and
 * makes the panels below give or take the same amount. Both paths change ReservedHeight through
 * adjustPanelHeights; alignControls then copies those heights into control bounds between the
 * start and finish events.
 */
using SpriteEditor.Windows;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class ContainedMainPanelLayout
    {
        /// <summary>
        /// Raised around each placement pass so the owner can suspend and resume its own layout.
        /// </summary>
        public event Action? EvLayoutStart;
        public event Action? EvLayoutFinish;

        private ContainedMainPanelCollection collection;

        /// <summary>
        /// Set by ResetLayout and reused by separator drags; until the first ResetLayout it is an
        /// empty rectangle.
        /// </summary>
        private Rectangle bounds;

        public ContainedMainPanelLayout(ContainedMainPanelCollection collection)
        {
            this.collection = collection;
            foreach (var sep in collection.Separators)
                sep.EvSizeAdjusted += onSeparatorSizeAdjusted;
        }

        public void Dispose()
        {
            // Unhooks every separator; this must run before the collection disposes them, which is
            // the order DockedPanelContainer uses.
            foreach (var sep in collection.Separators)
                sep.EvSizeAdjusted -= onSeparatorSizeAdjusted;
        }

        public void ResetLayout(Rectangle bounds)
        {
            this.bounds = bounds;

            // Positive when the area grew: bounds 500 high with content 420 high gives 80 more to
            // share.
            var delta = bounds.Height - collection.GetContentsTotalHeight();
            adjustPanelHeights(collection.PanelStates, delta);
            alignControls();
        }

        private void slideSeparator(PanelContainerHandle separator, int delta)
        {
            var index = collection.IndexOfSeparator(separator);

            // 左の子は無制限に拡張できる
            var left = collection.GetPanel(index).Height;
            adjustPanelHeights([collection.PanelStates[index]], delta);

            // 後ろの子は譲り合う
            var slide = collection.PanelStates[index].ReservedHeight;
            // This is the negative of how far the upper panel actually moved: 200 grown to 250
            // gives -50, so the panels below shrink by 50 in total, each no lower than its
            // minimum.
            var right = left - slide;
            adjustPanelHeights(collection.PanelStates.Skip(index + 1).ToArray(), right);

            alignControls();

            // 手動リサイズでは希望サイズが変わるため更新する
            foreach (var ps in collection.PanelStates.Skip(index).ToArray())
                ps.StandardHeight = ps.Panel.Height;
        }

        /// <summary>
        /// Growth fills stretch levels from 0 upward and caps each panel below the highest level at
        /// its StandardHeight; the highest level present takes the rest, so a positive delta is
        /// always placed in full. Shrinking takes from level 3 down to 0 and never goes below
        /// MinimumHeight; once every panel is at its floor, the remainder is dropped. Each panel
        /// takes delta divided by the panels still left in its level, so -7 over two panels gives
        /// -3 and then -4.
        /// </summary>
        private void adjustPanelHeights(ContainedMainPanel[] targets, int delta)
        {
            if (delta > 0)
            {
                var upper = targets.Max(x => (int)x.StretchLevel);
                for (int l = 0; l <= upper; l++)
                {
                    var panels = targets.Where(x => (int)x.StretchLevel == l).ToArray();

                    for (int i = 0; i < panels.Length; i++)
                    {
                        var ps = panels[i];
                        var add = delta / (panels.Length - i);

                        // Example: with delta 100, a lower-level panel at 50 with standard 80 is
                        // offered 100/2 = 50, which is cut to 30, leaving 70 for the next panel.
                        if (l != upper && ps.ReservedHeight + add > ps.StandardHeight)
                        {
                            add = ps.StandardHeight - ps.ReservedHeight;
                        }

                        ps.ReservedHeight += add;
                        delta -= add;
                    }
                }
            }
            else
            {
                for (int l = 3; l >= 0; l--)
                {
                    var panels = targets.Where(x => (int)x.StretchLevel == l).ToArray();

                    for (int i = 0; i < panels.Length; i++)
                    {
                        var ps = panels[i];
                        var add = delta / (panels.Length - i);

                        if (ps.ReservedHeight + add < ps.MinimumHeight)
                        {
                            add = ps.MinimumHeight - ps.ReservedHeight;
                        }

                        ps.ReservedHeight += add;
                        delta -= add;
                    }
                }
            }
        }

        private void alignControls()
        {
            EvLayoutStart?.Invoke();

            var x = bounds.X;
            var y = bounds.Y;
            var width = bounds.Width;
            for (int i = 0; i < collection.PanelStates.Length; i++)
            {
                var height = collection.PanelStates[i].ReservedHeight;
                // Each panel spans the full width, and separator i is placed directly below panel
                // i.
                collection.GetPanel(i).Bounds = new(x, y, width, height);

                y += height;

                if (i < collection.Separators.Length)
                {
                    collection.Separators[i].Bounds = new(x, y, width, collection.Separators[i].Height);
                    y += collection.Separators[i].Height;
                }
            }

            EvLayoutFinish?.Invoke();
        }

        private void onSeparatorSizeAdjusted(PanelContainerHandle separator, Point delta)
        {
            // Separators stack vertically, so only the Y part of the drag counts.
            slideSeparator(separator, delta.Y);
        }
    }
}
