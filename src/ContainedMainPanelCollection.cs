/*
 * Holds the panels of one docked container in top-to-bottom order, together with the horizontal
 * separators between neighbours, one fewer than the panels. The layout class reads heights and
 * separators from here. The container adds both to its controls and sizes itself from MaxWidth and
 * TotalHeight.
 */
using SpriteEditor.DataTransferObject;
using SpriteEditor.Windows;
using System;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class ContainedMainPanelCollection
    {
        public readonly ContainedMainPanel[] PanelStates;
        public readonly PanelContainerHandle[] Separators;

        public SqThemeContentContainer Style
        {
            get => style;
            set
            {
                style = value;
                // Every separator draws with the Separator part of the theme.
                foreach (var c in Separators)
                    c.Style = value.Separator;
            }
        }

        public bool IsFlexible => PanelStates.Any(x => x.StretchLevel != EditorPanelStretchLevel.Fixed);
        /// <summary>
        /// Enumerable.Max throws on an empty sequence, so this needs at least one panel.
        /// </summary>
        public int MaxWidth => PanelStates.Max(x => x.Panel.Width);
        public int TotalHeight => PanelStates.Sum(x => x.Panel.Height) + Separators.Sum(x => x.Height);

        private SqThemeContentContainer style = new();

        public ContainedMainPanelCollection(ContainedMainPanel[] panels)
        {
            PanelStates = panels;
            if (PanelStates.Length > 0)
            {
                // Separator i sits between panel i and panel i+1, so three panels give two
                // separators.
                Separators = new PanelContainerHandle[PanelStates.Length - 1];
                for (int i = 0; i < Separators.Length; i++)
                    Separators[i] = new(Orientation.Horizontal, false, true);
            }
            else
            {
                Separators = [];
            }
        }

        /// <summary>
        /// Only the separators are disposed here; the panels come from MainPanelManager and are
        /// shared between layouts.
        /// </summary>
        public void Dispose()
        {
            foreach (var sep in Separators)
                sep.Dispose();
        }

        public AdvancedPanel GetPanel(int index) => PanelStates[index].Panel;
        public AdvancedPanel[] GetPanels() => PanelStates.Select(x => x.Panel).ToArray();

        /// <summary>
        /// Returns -1 for a separator that is not in this collection.
        /// </summary>
        public int IndexOfSeparator(PanelContainerHandle separator) => Array.IndexOf(Separators, separator);

        /// <summary>
        /// Uses the actual control heights rather than ReservedHeight, so ResetLayout measures what
        /// is currently on screen.
        /// </summary>
        public int GetContentsTotalHeight() => PanelStates.Sum(x => x.Panel.Height) + Separators.Sum(x => x.Height);
    }
}
