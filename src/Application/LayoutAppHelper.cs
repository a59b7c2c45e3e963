using SpriteEditor.Domain.Settings;

namespace SpriteEditor.Application
{
    /// <summary>
    /// Holds the layout preset of the settings and the structure derived from it, and rebuilds the
    /// structure whenever the main canvas, its animation type or the sprite player's visibility
    /// changes, since those decide which panels are shown.
    /// </summary>
    internal class LayoutAppHelper
    {
        public event Action? EvStructureUpdated;
        public event Action? EvRefreshed;

        public EditorLayoutPanelDataSet PanelDataSet { get; private set; }
        public EditorLayoutStructureData StructureData { get; private set; }

        private IMainPanelService? mainPanels;

        private EditorSettings settings;
        private ReadOnlyCanvasSlot slot;
        private LayoutDataGenerator generator;

        public LayoutAppHelper(EditorSettings settings, CanvasRegistry registry)
        {
            this.settings = settings;
            generator = new LayoutDataGenerator(settings);

            slot = registry.GetMainCanvasSlot();
            slot.EvChanged += updateStructureData;
            slot.EvEmptied += updateStructureData;
            slot.EvAnimationTypeChanged += updateStructureData;
            settings.SpriteAnimation.EvPlayerVisibleChanged += updateStructureData;

            // An invalid stored preset is replaced with the default before anything is generated
            // from it.
            if (!LayoutInitializer.ValidatePreset(settings.Layout.Preset))
            {
                settings.Layout.Preset = LayoutInitializer.CreateDefaultPreset();
            }

            updatePanelDataSet();
            updateStructureData();
        }

        public void SetMainPanelService(IMainPanelService mainPanels)
        {
            this.mainPanels = mainPanels;
        }

        public bool CanMove(EditorPanelType panel, Directions dir) => getOp().CanMove(panel, dir);

        public bool IsFloating(EditorPanelType panel) => getOp().IsFloating(panel);

        public bool GetPreviewVisible() => settings.Layout.Preset.IsPreviewVisible;

        public void HighlightPanel(EditorPanelType panel)
        {
            mainPanels?.HighlightPanel(panel);
        }

        /// <summary>
        /// Also raises EvRefreshed, so the window rebuilds its panels beyond a structure update.
        /// </summary>
        public void RestoreDefaultPreset()
        {
            settings.Layout.Preset = LayoutInitializer.CreateDefaultPreset();
            updatePanelDataSet();
            updateStructureData();
            EvRefreshed?.Invoke();
        }

        /// <summary>
        /// The tool option bar's bounds are not kept.
        /// </summary>
        public void RecordPanelBounds(EditorPanelType panel, Rectangle bounds)
        {
            var panels = settings.Layout.Preset.GetPanels();
            if (panels.TryGetValue(panel, out var data))
            {
                data.Bounds = bounds;
            }
        }

        /// <summary>
        /// The structure is rebuilt only when the operator reports a change.
        /// </summary>
        public void TogglePreviewVisible()
        {
            if (getOp().TogglePreviewVisible())
            {
                updateStructureData();
            }
        }

        /// <summary>
        /// A change the layout cannot take is dropped and leaves the structure as it was.
        /// </summary>
        public void SetPanelFloating(EditorPanelType panel, bool value)
        {
            try
            {
                if (getOp().SetPanelFloating(panel, value))
                {
                    updateStructureData();
                }
            }
            catch
            {
                DebugTools.Log("LAYOUT SET_PANEL_FLOATING ERROR!");
            }
        }

        public void MovePanel(EditorPanelType panel, Directions dir)
        {
            try
            {
                if (getOp().MovePanel(panel, dir))
                {
                    updateStructureData();
                }
            }
            catch
            {
                DebugTools.Log("LAYOUT MOVE_PANEL ERROR!");
            }
        }

        /// <summary>
        /// A fresh operator on every call, so it always sees the current preset, structure and
        /// panel service.
        /// </summary>
        private LayoutOperator getOp() => new(settings.Layout.Preset, StructureData, mainPanels);

        private void updatePanelDataSet()
        {
            PanelDataSet = generator.GeneratePanelDataSet(settings.Layout.Preset);
        }

        private void updateStructureData()
        {
            var animationType = slot.Canvas != null ? slot.Canvas.AnimationType : CanvasAnimationType.None;
            StructureData = generator.GenerateStructureData(settings.Layout.Preset, animationType);
            EvStructureUpdated?.Invoke();
        }
    }
}
