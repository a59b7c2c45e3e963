/*
 * Holds the editor's panel layout, derived from the layout preset stored in settings, as a
 * PanelDataSet and a StructureData built by LayoutDataGenerator. StructureData is regenerated, and
 * EvStructureUpdated raised, when the current canvas changes, empties or changes animation type,
 * and when the sprite-animation editor is enabled or disabled. It is also regenerated after a
 * layout edit that reports a change. Edits go through a new LayoutOperator built on each call from
 * the preset, the current structure and the main-panel service. PanelDataSet is regenerated only
 * in the constructor and in RestoreDefaultPreset.
 */
using System;
using System.Drawing;

namespace SpriteEditor;



class UiStateManagerLayout
{
    public event Action? EvStructureUpdated;
    public event Action? EvRefreshed;

    public EditorLayoutPanelDataSet PanelDataSet { get; set; }
    public EditorLayoutStructureData StructureData { get; private set; }

    
    private IMainPanelService? mainPanels;

    private UiState uiState;

    private EditorSettings settings;
    private EditorSession session;

    private LayoutDataGenerator layoutDataGenerator;

    public UiStateManagerLayout(UiState uiState, ModelProvider models)
    {
        this.uiState = uiState;

        settings = models.Settings;
        session = models.Session;


        uiState.CurrentCanvas.EvChanged += updateStructureData;
        uiState.CurrentCanvas.EvEmptied += updateStructureData;
        uiState.CurrentCanvas.EvAnimationTypeChanged += updateStructureData;

        session.SpriteAnimation.EvEditorEnabledChanged += updateStructureData;


        // others
        layoutDataGenerator = new LayoutDataGenerator(uiState, models);

        // This check has to run before anything is generated from the preset; an invalid preset is
        // replaced with the default one.
        if (!LayoutInitializer.ValidatePreset(settings.Layout.Preset))
        {
            settings.Layout.Preset = LayoutInitializer.CreateDefaultPreset();
        }

        this.updatePanelDataSet();
        // No listener can be attached to EvStructureUpdated while the constructor runs, so this
        // call only fills StructureData.
        this.updateStructureData(); 
    }

    private void updatePanelDataSet() =>
        PanelDataSet = layoutDataGenerator.GeneratePanelDataSet(settings.Layout.Preset);

    private void updateStructureData()
    {
        StructureData = layoutDataGenerator.GenerateStructureData(
            settings.Layout.Preset);
        
        EvStructureUpdated?.Invoke();
    }
    

    /// <summary>
    /// Built fresh on each call so it sees the current preset and structure; mainPanels stays null
    /// until SetMainPanelService is called.
    /// </summary>
    private LayoutOperator getOp()
        => new(settings.Layout.Preset, StructureData, mainPanels);

   
    
    public void SetMainPanelService(IMainPanelService mainPanels)
    {
        this.mainPanels = mainPanels;
    }


    public bool CanMove(EditorPanelType panel, Directions dir)
        => getOp().CanMove(panel, dir);

    public bool IsFloating(EditorPanelType panel)
        => getOp().IsFloating(panel);



    public void RestoreDefaultPreset()
    {
        // Both data sets are regenerated, EvStructureUpdated fires first, and EvRefreshed fires
        // last.
        settings.Layout.Preset = LayoutInitializer.CreateDefaultPreset();
        updatePanelDataSet();
        updateStructureData();
        EvRefreshed?.Invoke();
    }

    public void RecordPanelBounds(EditorPanelType panel, Rectangle bounds)
    {
        // Writes only into the preset, with no regeneration or event. ToolOption and any panel
        // type not listed here leave the preset unchanged.
        switch(panel)
        {
            case EditorPanelType.ToolMenu: 
                settings.Layout.Preset.ToolMenu.Bounds = bounds;
                break;
            case EditorPanelType.ToolOption:
                break; 
            case EditorPanelType.ColorPicker: 
                settings.Layout.Preset.ColorPicker.Bounds = bounds; 
                break;
            case EditorPanelType.Palette: 
                settings.Layout.Preset.Palette.Bounds = bounds; 
                break;
            case EditorPanelType.LayerList: 
                settings.Layout.Preset.LayerList.Bounds = bounds; 
                break;
            case EditorPanelType.FrameAnimation:
                settings.Layout.Preset.FrameAnimation.Bounds = bounds; 
                break;
            case EditorPanelType.SpriteAnimation:
                settings.Layout.Preset.SpriteAnimation.Bounds = bounds; 
                break;
            case EditorPanelType.SpritePlayer:
                settings.Layout.Preset.SpritePlayer.Bounds = bounds; 
                break;
            case EditorPanelType.Preview:
                settings.Layout.Preset.Preview.Bounds = bounds; 
                break;
        }
    }

    public void HighlightPanel(EditorPanelType panel)
    {
        // Does nothing until a main-panel service has been set.
        mainPanels?.HighlightPanel(panel);
    }


    public void TogglePreviewVisible()
    {
        // Regenerates only when the operator reports a change.
        if (getOp().TogglePreviewVisible())
        {
            updateStructureData();
        }   
    }

    public void SetPanelFloating(EditorPanelType panel, bool value)
    {
        // Any exception from the operator is logged and swallowed, and the structure is not
        // regenerated, so the caller sees no failure.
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

}
