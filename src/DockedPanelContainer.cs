/*
 * A docked side panel of the main window that stacks several shared editor panels with separators
 * between them. One outer handle on its inner edge resizes the whole container. The constructor
 * borrows panels from MainPanelManager, wraps them in a ContainedMainPanelCollection and a
 * ContainedMainPanelLayout, and sets its own size, which runs the first layout through
 * OnSizeChanged. After that, every size change places the handle according to Direction and hands
 * the remaining area to the layout. Handle drags change Width or Height and raise EvSizeAdjusted
 * for the owning collection.
 */
using SpriteEditor.DataTransferObject;
using SpriteEditor.Windows;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class DockedPanelContainer : AdvancedPanel, IDefocusablePanel
    {
        public event Action? EvSizeAdjusted;

        public SqThemeContentContainer Style
        {
            get => style;
            set
            {
                style = value;
                handle.Style = value.Separator;
                panelCollection.Style = value;
            }
        }

        public readonly EditorLayoutDockedContainerData LayoutData;
        public readonly Directions Direction;
        public readonly EditorDockedContainerType Type;
        public readonly int Index;
        public readonly bool Adjustable;

        /// <summary>
        /// The area left for the panels once the handle is subtracted along the docking axis.
        /// </summary>
        public Size PanelAreaSize => Direction == Directions.Left || Direction == Directions.Right
            ? new(Width - handle.Width, Height)
            : new(Width, Height - handle.Height);

        public bool IsHorizontal => Direction == Directions.Top || Direction == Directions.Bottom;
        public bool IsVertical => Direction == Directions.Left || Direction == Directions.Right;

        public DefocusAgent DefocusAgent { get; } = new(false);

        public Orientation Orientation => IsHorizontal ? Orientation.Horizontal : Orientation.Vertical;

        /// <summary>
        /// Has no upper bound until the owner sets one; onHandleAdjusted reads it.
        /// </summary>
        public Size MaxSize = new(int.MaxValue, int.MaxValue);

        private SqThemeContentContainer style = new();

        private PanelContainerHandle handle;
        private ContainedMainPanelCollection panelCollection;
        private ContainedMainPanelLayout panelLayout;

        public DockedPanelContainer(EditorLayoutDockedContainerData layoutData, MainPanelManager mainPanelGenerator)
        {
            LayoutData = layoutData;
            Direction = layoutData.Direction;
            Type = layoutData.Type;
            Index = layoutData.Index;

            // Panels come from the manager's dictionary, so the same objects can move between
            // containers when the layout is rebuilt.
            var containedPanels = layoutData.PanelTypes.Select(x => mainPanelGenerator.GetContainedPanel(x)).ToArray();
            panelCollection = new(containedPanels);
            panelLayout = new(panelCollection);
            panelLayout.EvLayoutStart += onPanelManagerLayoutStart;
            panelLayout.EvLayoutFinish += onPanelManagerLayoutFinish;

            Controls.AddRange(panelCollection.GetPanels());
            Controls.AddRange(panelCollection.Separators);

            // A container whose panels are all Fixed gets a handle built with the adjustable
            // argument off.
            Adjustable = panelCollection.IsFlexible;
            handle = new(Orientation, layoutData.IsEdge, Adjustable);
            handle.EvSizeAdjusted += onHandleAdjusted;
            Controls.Add(handle);
            Controls.Add(DefocusAgent);

            // Top and bottom containers add the handle's height to the stacked total, while left
            // and right ones add its width. Setting Size here triggers OnSizeChanged, which uses
            // handle and panelLayout, so both must exist first.
            if (IsHorizontal)
            {
                this.Size = new(panelCollection.MaxWidth, panelCollection.TotalHeight + handle.Height);
            }
            else
            {
                this.Size = new(panelCollection.MaxWidth + handle.Width, panelCollection.TotalHeight);
            }
        }


        protected override void Dispose(bool disposing)
        {
            // Detaching the children first keeps base.Dispose from disposing the shared panels,
            // because WinForms disposes the controls still in Controls.
            Controls.Clear();

            panelLayout.EvLayoutStart -= onPanelManagerLayoutStart;
            panelLayout.EvLayoutFinish -= onPanelManagerLayoutFinish;
            // The layout unhooks the separators before the collection disposes them.
            panelLayout.Dispose();

            panelCollection.Dispose();

            handle.EvSizeAdjusted -= onHandleAdjusted;
            handle.Dispose();
            DefocusAgent.Dispose();

            base.Dispose(disposing);
        }

        private void setLayout()
        {
            // The handle sits on the inner edge. For example, a Left container 300 wide with a 6
            // wide handle puts the handle at x 294 and gives the panels the strip from 0 to 294.
            if (Direction == Directions.Left)
            {
                handle.Bounds = new(Width - handle.Width, 0, handle.Width, this.Height);
                panelLayout.ResetLayout(new(0, 0, Width - handle.Width, Height));
            }
            else if (Direction == Directions.Right)
            {
                handle.Bounds = new(0, 0, handle.Width, Height);
                panelLayout.ResetLayout(new(handle.Width, 0, Width - handle.Width, Height));
            }
            else if (Direction == Directions.Top)
            {
                handle.Bounds = new(0, Height - handle.Height, Width, handle.Height);
                panelLayout.ResetLayout(new(0, 0, Width, Height - handle.Height));
            }
            else
            {
                handle.Bounds = new(0, 0, Width, handle.Height);
                panelLayout.ResetLayout(new(0, handle.Height, Width, Height - handle.Height));
            }
        }

        public bool Contains(EditorPanelType panelType) => panelCollection.PanelStates.Any(x => x.Type == panelType);

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            setLayout();
        }

        private void onHandleAdjusted(PanelContainerHandle handle, Point delta)
        {
            // The lower limit is the handle thickness plus 24 scaled pixels. The upper limit is
            // MaxSize but never below the lower one, so the two limits stay ordered even when
            // MaxSize is small.
            var minDynSize = handle.Width + DpiRound(24);
            var mxDynSize = Brabenia.Max(minDynSize, MaxSize.Width);
            var minDynHeight = handle.Height + DpiRound(24);
            var mxDynHeight = Brabenia.Max(minDynHeight, MaxSize.Height);

            if (Direction == Directions.Left)
            {
                this.Width = Brabenia.Clamp(Width + delta.X, minDynSize, mxDynSize);
            }
            else if (Direction == Directions.Right)
            {
                // For right and bottom containers, dragging toward the inside gives a negative
                // delta, so the sign is flipped: dragging 20 to the left widens a Right container
                // by 20.
                Width = Brabenia.Clamp(Width - delta.X, minDynSize, mxDynSize);
            }
            else if (Direction == Directions.Top)
            {
                Height = Brabenia.Clamp(Height + delta.Y, minDynHeight, mxDynHeight);
            }
            else if (Direction == Directions.Bottom)
            {
                Height = Brabenia.Clamp(Height - delta.Y, minDynHeight, mxDynHeight);
            }

            // Raised after every drag, including when the limits left the size unchanged.
            EvSizeAdjusted?.Invoke();
        }

        /// <summary>
        /// Suspend and resume bracket alignControls, so the many bounds changes are applied in one
        /// layout pass.
        /// </summary>
        private void onPanelManagerLayoutStart()
        {
            SuspendLayout();
        }

        private void onPanelManagerLayoutFinish()
        {
            ResumeLayout();
        }
    }
}
