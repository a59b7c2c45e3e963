/*
 * Runs the layout settings mode. Panel queries, moves and floating changes are passed on to
 * LayoutAppHelper, and the panel being edited is highlighted. Start activates the mode and
 * highlights the first panel. End deactivates it, clears the highlight and stores the dialog
 * location. GetShownPanelTypes decides which panels the dialog lists.
 */
using SpriteEditor.Domain;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Resources;
using System.Drawing;
namespace SpriteEditor.Application
{
    internal class ModeLayoutSettingsAppService
    {
        public Point WindowLocation { get { return new Point(settings.Session.LayoutSettingsX, settings.Session.LayoutSettingsY); } }

        private EditorSettings settings;

        private EditorContext context;

        private Domain.Dialog.DialogService dialog;

        private LayoutAppHelper helper;
        public ModeLayoutSettingsAppService(EditorSettings settings, EditorContext context, Domain.Dialog.DialogService dialog, LayoutAppHelper helper)
        {
            this.settings = settings;
            this.context = context;
            this.dialog = dialog;
            this.helper = helper;
        }

        /// <summary>
        /// Highlights the starting panel immediately, so one panel is marked as soon as the mode
        /// opens.
        /// </summary>
        public void Start(EditorPanelType startPanel)
        {
            context.ActivateMode(EditorModeType.LayoutSettings);
            helper.HighlightPanel(startPanel);
        }

        /// <summary>
        /// The highlight is cleared with EditorPanelType.None after the mode is deactivated.
        /// </summary>
        public void End(Point windowLocation)
        {
            context.DeactivateMode();
            helper.HighlightPanel(EditorPanelType.None);

            settings.Session.LayoutSettingsX = windowLocation.X;
            settings.Session.LayoutSettingsY = windowLocation.Y;
        }

        /// <summary>
        /// Five panels are always listed. The four optional ones are added, in this fixed order,
        /// only when the current layout structure contains them, giving 5 to 9 entries.
        /// </summary>
        public EditorPanelType[] GetShownPanelTypes()
        {
            List<EditorPanelType> result = new List<EditorPanelType>()
            {
                EditorPanelType.CanvasEdit,
                EditorPanelType.ToolMenu,
                EditorPanelType.ColorPicker,
                EditorPanelType.Palette,
                EditorPanelType.LayerList,
            };

            if (helper.StructureData.Contains(EditorPanelType.FrameAnimation))
            {
                result.Add(EditorPanelType.FrameAnimation);
            }

            if (helper.StructureData.Contains(EditorPanelType.SpriteAnimation))
            {
                result.Add(EditorPanelType.SpriteAnimation);
            }

            if (helper.StructureData.Contains(EditorPanelType.SpritePlayer))
            {
                result.Add(EditorPanelType.SpritePlayer);
            }

            if (helper.StructureData.Contains(EditorPanelType.Preview))
            {
                result.Add(EditorPanelType.Preview);
            }

            return result.ToArray();
        }

        public bool CanMove(EditorPanelType panel, Directions direction)
        {
            return helper.CanMove(panel, direction);
        }

        public bool IsFloating(EditorPanelType panel)
        {
            return helper.IsFloating(panel);
        }

        public void HighlightPanel(EditorPanelType panel)
        {
            helper.HighlightPanel(panel);
        }

        public void MovePanel(EditorPanelType panelType, Directions direction)
        {
            helper.MovePanel(panelType, direction);
        }

        public void SetPanelFloating(EditorPanelType panelType, bool value)
        {
            helper.SetPanelFloating(panelType, value);
        }

        /// <summary>
        /// Only a Yes answer restores the default preset; any other result leaves the layout
        /// unchanged.
        /// </summary>
        public void RestoreDefaultSettings()
        {
            if (dialog.Show(Domain.Dialog.SqDialogButtonType.YesNo, Text.Alert_RestoreDefaultLayout) == SpriteEditor.Domain.Dialog.SqDialogResult.Yes)
            {
                helper.RestoreDefaultPreset();
            }
        }

    }
}
