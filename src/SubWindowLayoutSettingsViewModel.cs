/*
 * Backs the layout-settings sub-window as a thin pass-through to one layout-settings mode service
 * created in the constructor. Init starts the mode on a given panel, and End closes it and hands
 * back the window location. Queries and edits of panel position and floating state in between all
 * go to that same service instance.
 */
using SpriteEditor.ViewModel;
using System.Drawing;

namespace SpriteEditor
{
    internal class SubWindowLayoutSettingsViewModel
    {
        public readonly BindManager Bind;
        Application.ModeLayoutSettingsAppService mode;

        public Point WindowLocation => mode.WindowLocation;

        public SubWindowLayoutSettingsViewModel(ViewModelArgs args)
        {
            Bind = args.BindManager;
            // Each view model instance creates its own mode service, so Init, the panel operations
            // and End must all be called on the same instance.
            mode = args.App.Modes.CreateModeLayoutSettingsAppService();
        }

        public void Init(EditorPanelType startPanel)
        {
            mode.Start(startPanel);
        }

        public void End(Point windowLocation)
        {
            mode.End(windowLocation);
        }

        public EditorPanelType[] GetShownPanelTypes()
        {
            return mode.GetShownPanelTypes();
        }

        public bool CanMove(EditorPanelType panel, Directions direction)
        {
            return mode.CanMove(panel, direction);
        }

        public bool IsFloating(EditorPanelType panel)
        {
            return mode.IsFloating(panel);
        }

        public void HighlightPanel(EditorPanelType panel)
        {
            mode.HighlightPanel(panel);
        }

        public void MovePanel(EditorPanelType panelType, Directions direction)
        {
            mode.MovePanel(panelType, direction);
        }

        public void SetPanelFloating(EditorPanelType panelType, bool value)
        {
            mode.SetPanelFloating(panelType, value);
        }

        public void RestoreDefaultSettings()
        {
            mode.RestoreDefaultSettings();
        }
    }
}
