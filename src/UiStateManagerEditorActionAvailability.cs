/*
 * Maintains one boolean flag per editor action, stored in the shared UI state, plus one overall
 * executing flag. The constructor registers every action name with false. It then subscribes to
 * the in-progress flags of seven panels and to mode, focus, palette, clipboard, recent-file and
 * current-canvas events, and computes both results once. Each availability event triggers a full
 * recomputation from the state at that moment rather than an incremental update, so the result
 * depends only on the current state. Consumers read an action's flag object through Get.
 */
namespace SpriteEditor;

using System.Drawing;

internal class UiStateManagerEditorActionAvailability
{
    private UiState uiState;
    private ReadOnlyCanvasSlot currentCanvas;
    private ClipboardService clipboard;
    private EditorSessionFile recentFiles;


    public bool EditorActionExecuting
    {
        get
        {
            return this.uiState.ActionAvailability.EditorActionExecuting;
        }
    }

    public UiStateManagerEditorActionAvailability(UiState uiState, ModelProvider models, ClipboardService clipboard)
    {
        this.uiState = uiState;
        this.clipboard = clipboard;
        this.currentCanvas = uiState.CurrentCanvas;
        this.recentFiles = models.Session.File;

        // Every action key starts out false and has to exist before setAvailability runs, because
        // that method writes through the indexer and expects each key to be present.
        foreach (var key in ActionNames.GetAllActions())
        {
            uiState.ActionAvailability.Actions.Add(key, new EmittingObject<bool>(false));
        }

        // A change to any one of these seven in-progress flags recomputes the single executing
        // flag from all of them.
        uiState.CanvasEdit.IsAnyGroupOperationInProgress.EvChanged += this.setExecuting;
        uiState.ToolMenu.IsOperationInProgress.EvChanged += this.setExecuting;
        uiState.ToolOption.IsOperationInProgress.EvChanged += this.setExecuting;
        uiState.Palette.IsOperationInProgress.EvChanged += this.setExecuting;
        uiState.LayerList.IsOperationInProgress.EvChanged += this.setExecuting;
        uiState.FrameAnimation.IsOperationInProgress.EvChanged += this.setExecuting;
        uiState.SpriteAnimation.IsOperationInProgress.EvChanged += this.setExecuting;
        // Every event from here on feeds the same full recomputation. The current-canvas events
        // cover switching or emptying the slot, modification, undo and redo list changes, and
        // grid, animation, layer, frame, sprite and marquee changes.
        uiState.EvEditorModeChanged += this.setAvailability;
        uiState.MainWindow.FocusedPanel.EvChanged += this.setAvailability;
        uiState.Palette.Enabled.EvChanged += this.setAvailability;
        currentCanvas.EvChanged += setAvailability;
        currentCanvas.EvEmptied += setAvailability;
        currentCanvas.EvIsModifiedChanged += setAvailability;
        currentCanvas.EvUndoListActivated += setAvailability;
        currentCanvas.EvUndoListEmptied += setAvailability;
        currentCanvas.EvRedoListActivated += setAvailability;
        currentCanvas.EvRedoListEmptied += setAvailability;
        currentCanvas.EvGridVisibleChanged += setAvailability;
        currentCanvas.EvAnimationTypeChanged += setAvailability;
        currentCanvas.EvPaletteMarqueeUpdated += setAvailability;
        // EvLayerMoved passes two arguments, which are discarded because the recomputation reads
        // everything it needs from state.
        currentCanvas.EvLayerMoved += (_, _) => setAvailability();
        currentCanvas.EvCurrentLayerInCurrentRootChanged += setAvailability;
        currentCanvas.EvCheckedLayersInCurrentRootChanged += setAvailability;
        currentCanvas.EvCurrentFrameChanged += setAvailability;
        currentCanvas.EvMarqueeEnabledChanged += setAvailability;
        currentCanvas.EvCurrentSpriteFrameChanged += setAvailability;
        // Clipboard updates matter because the paste flags and the new-from-clipboard flag depend
        // on the clipboard's content type.
        recentFiles.EvRecentFilesChanged += setAvailability;
        clipboard.EvClipboardUpdated += setAvailability;

        // Computing once here gives the flags values before the first event arrives. For example,
        // with no canvas and Normal mode, only new, open, quit, manual and sprite player are
        // enabled, plus new-from-clipboard when the clipboard holds layers, frames or an image.
        setExecuting();
        setAvailability();
    }

    /// <summary>
    /// Returns the flag object registered for the key in the constructor.
    /// </summary>
    public EmittingObject<bool> Get(Actions key)
    {
        return uiState.ActionAvailability.Actions[key];
    }

    /// <summary>
    /// The result is true only when none of the seven in-progress flags is set; a single true flag
    /// makes it false.
    /// </summary>
    private void setExecuting()
    {
        this.uiState.ActionAvailability.EditorActionExecuting = (
            !this.uiState.CanvasEdit.IsAnyGroupOperationInProgress.Value &&
            !this.uiState.ToolMenu.IsOperationInProgress.Value &&
            !this.uiState.ToolOption.IsOperationInProgress.Value &&
            !this.uiState.LayerList.IsOperationInProgress.Value &&
            !this.uiState.Palette.IsOperationInProgress.Value &&
            !this.uiState.FrameAnimation.IsOperationInProgress.Value &&
            !this.uiState.SpriteAnimation.IsOperationInProgress.Value
        );
    }

    /// <summary>
    /// Computes every value into locals first and writes them all afterwards, which lets the
    /// combined cut, copy, paste and delete values reuse the per-panel values computed above.
    /// </summary>
    private void setAvailability()
    {
        var a = uiState.ActionAvailability.Actions;

        // c is null when the slot is empty. Every later dereference of c sits behind cHasCanvas
        // through short-circuit evaluation.
        var c = currentCanvas.Canvas;
        var cHasCanvas = c != null;
        var cIsNormal = uiState.EditorMode == UiStateEditorModeType.Normal;
        var cIsFrameAnimationPlay = uiState.EditorMode == UiStateEditorModeType.FrameAnimationPlay;
        var cIsSpriteAnimationAddFrame = uiState.EditorMode == UiStateEditorModeType.SpriteAnimationAddFrame;
        var cIsSpriteAnimationPlayOnCanvas = uiState.EditorMode == UiStateEditorModeType.SpriteAnimationPlayOnCanvas;
        var cIsSubWindowLayoutSettings = uiState.EditorMode == UiStateEditorModeType.SubWindowLayoutSettings;

        // cIsEditable requires Normal mode. cIsEditable2 also accepts SpriteAnimationAddFrame and
        // is used only for undo, redo, add sprite and delete sprites.
        var cIsEditable = cHasCanvas && cIsNormal;
        var cIsEditable2 = cHasCanvas && (cIsNormal || cIsSpriteAnimationAddFrame);
        // -1 stands for no current root. The layer checks below test it before touching
        // CurrentRoot, which is why they apply the null-forgiving operator to it.
        var currentRootHash = cHasCanvas && c!.LayerSelector.CurrentRoot != null ? c!.LayerSelector.CurrentRoot.Hash : -1;
        // The root's current layer index is kept only if the canvas's layers contain it, otherwise
        // -1. For example, a CurrentLayer of 5 with no layer 5 present gives -1.
        var currentLayerIndex = cHasCanvas && currentRootHash != -1 && c!.Layers.ContainsLayer(c!.LayerSelector.CurrentRoot!.CurrentLayer) ? c!.LayerSelector.CurrentRoot!.CurrentLayer : -1;
        // Only a valid index reaches GetLayerInfoLayerType, and the result limits lock-transparent
        // to Paper layers.
        var currentLayerIsPaper = cHasCanvas && currentRootHash != -1 && currentLayerIndex != -1 && c!.Layers.GetLayerInfoLayerType(currentLayerIndex) == LayerType.Paper;
        var cIsFrameAnimation = cHasCanvas && c!.AnimationType == CanvasAnimationType.Frame;
        var cIsSpriteAnimation = cHasCanvas && c!.AnimationType == CanvasAnimationType.Sprite;
        var cCurrentCanvasMarqueeEnabled = cHasCanvas && c!.Marquee.Enabled;
        // These focus flags require a canvas, and they decide which panel a generic cut, copy or
        // delete applies to.
        var cIsModeMainWindowAndPaletteFocused = cHasCanvas && uiState.MainWindow.FocusedPanel.Value == FocusedPanelType.Palette;
        var cIsModeMainWindowAndLayersFocused = cHasCanvas && uiState.MainWindow.FocusedPanel.Value == FocusedPanelType.LayerList;
        var cIsModeMainWindowAndFramesFocused = cHasCanvas && uiState.MainWindow.FocusedPanel.Value == FocusedPanelType.FrameAnimation;
        var cIsModeMainWindowAndSpritesFocused = cHasCanvas && uiState.MainWindow.FocusedPanel.Value == FocusedPanelType.SpriteAnimation;

        // For any one content type at most one of these is true; palette content enables only
        // color paste.
        var clipboardHasPalette = this.clipboard.GetContentType() == ClipboardContentType.Palette;
        var clipboardHasLayers = this.clipboard.GetContentType() == ClipboardContentType.Layers;
        var clipboardHasFrames = this.clipboard.GetContentType() == ClipboardContentType.Frames;
        var clipboardHasSprites = this.clipboard.GetContentType() == ClipboardContentType.Sprites;
        var clipboardHasImage = this.clipboard.GetContentType() == ClipboardContentType.Image;


        // New and open need only Normal mode, not an open canvas.
        var actionNewCanvas = cIsNormal;
        var actionOpenCanvas = cIsNormal;
        // Depends on neither mode nor canvas; layers, frames or an image on the clipboard are
        // enough.
        var actionNewCanvasFromClipboard = clipboardHasLayers || clipboardHasFrames || clipboardHasImage;
        var actionSaveCanvas = cIsEditable;
        var actionSaveAsCanvas = cIsEditable;
        var actionExportImage = cIsEditable;
        var actionExportFrames = cIsEditable && cIsFrameAnimation;
        // Quit is refused in FrameAnimationPlay and in the sub-window modes. The two sprite
        // animation modes are allowed because Quit in the main-window manager force-quits them
        // first.
        var actionQuit = cIsNormal || cIsSpriteAnimationAddFrame || cIsSpriteAnimationPlayOnCanvas;
        // Undo and redo stay available while adding sprite frames, unlike most editing actions,
        // and also need the command history to report something to undo or redo.
        var actionUndo = cIsEditable2 && c!.Cmd.CanUndo;
        var actionRedo = cIsEditable2 && c!.Cmd.CanRedo;
        var actionCanvasSize = cIsEditable;
        var actionGridSize = cIsEditable;
        // Enabling either animation type needs a canvas without animation; disabling needs either
        // type to be set.
        var actionEnableFrameAnimation = cIsEditable && c!.AnimationType == CanvasAnimationType.None;
        var actionEnableSpriteAnimation = cIsEditable && c!.AnimationType == CanvasAnimationType.None;
        var actionDisableAnimation = cIsEditable && (c!.AnimationType != CanvasAnimationType.None);
        // Marquee flips, rotations, transform, cut, copy, delete, inverse and color-index shift
        // all need an active canvas marquee. Select-all does not.
        var actionFlipMarqueeH = cIsEditable && cCurrentCanvasMarqueeEnabled;
        var actionFlipMarqueeV = cIsEditable && cCurrentCanvasMarqueeEnabled;
        var actionRotateMarquee90 = cIsEditable && cCurrentCanvasMarqueeEnabled;
        var actionRotateMarquee180 = cIsEditable && cCurrentCanvasMarqueeEnabled;
        var actionRotateMarquee270 = cIsEditable && cCurrentCanvasMarqueeEnabled;
        var actionTransformMarquee = cIsEditable && cCurrentCanvasMarqueeEnabled;
        var actionSelectAllMarquee = cIsEditable;
        var actionDisableMarquee = cIsEditable && cCurrentCanvasMarqueeEnabled;
        var actionInverseSelectMarquee = cIsEditable && cCurrentCanvasMarqueeEnabled;
        var actionShiftColorIndex = cIsEditable && cCurrentCanvasMarqueeEnabled;
        // View flipping and grid visibility need only a canvas, so they stay usable in every mode,
        // including playback and the sub-windows.
        var actionFlipViewH = cHasCanvas;
        var actionFlipViewV = cHasCanvas;
        var actionOpenManual = true;
        var actionCutMarquee = cIsEditable && cCurrentCanvasMarqueeEnabled;
        var actionCopyMarquee = cIsEditable && cCurrentCanvasMarqueeEnabled;
        var actionDeleteMarquee = cIsEditable && cCurrentCanvasMarqueeEnabled;
        var actionGridVisible = cHasCanvas;
        // Snapping is only offered while the grid is shown.
        var actionGridSnap = cHasCanvas && c!.GridVisible;
        // Duplicating, cutting, copying and deleting colors depend on the palette's own marquee,
        // which is separate from the canvas marquee.
        var actionDuplicateColors = cIsEditable && c!.Palette.Marquee.Enabled;
        var actionCutColors = cIsEditable && c!.Palette.Marquee.Enabled;
        var actionCopyColors = cIsEditable && c!.Palette.Marquee.Enabled;
        var actionPasteColors = cIsEditable && clipboardHasPalette;
        var actionDeleteColors = cIsEditable && c!.Palette.Marquee.Enabled;
        // Palette navigation also needs the palette to be enabled in the UI state.
        var actionSelectColorUp = cIsEditable && uiState.Palette.Enabled.Value;
        var actionSelectColorLeft = cIsEditable && uiState.Palette.Enabled.Value;
        var actionSelectColorDown = cIsEditable && uiState.Palette.Enabled.Value;
        var actionSelectColorRight = cIsEditable && uiState.Palette.Enabled.Value;
        var actionNewLayer = cIsEditable;
        var actionNewFolder = cIsEditable;
        var actionDeleteLayers = cIsEditable && c!.Cmd.Layers.CanDelete();
        var actionMergeDown = cIsEditable && c!.Cmd.Layers.CanMergeDown();
        var actionLockTransparent = cIsEditable && currentLayerIsPaper;
        var actionClipping = cIsEditable;
        var actionDuplicateLayers = cIsEditable;
        var actionRenameLayer = cIsEditable;
        // Cutting layers is gated by the same CanDelete check as deleting them.
        var actionCutLayers = cIsEditable && c!.Cmd.Layers.CanDelete();
        var actionCopyLayers = cIsEditable;
        var actionPasteLayers = cIsEditable && (clipboardHasLayers || clipboardHasImage);
        var actionNewFrame = cIsEditable;
        var actionDeleteFrames = cIsEditable && c!.FrameSelector.CanDelete();
        // First and last depend on position. With three frames at index 0, first is false and last
        // is true (0 < 3 - 1); at index 2 it is the other way round.
        var actionFrameAnimationFirst = cIsEditable && c!.FrameSelector.CurrentIndex > 0;
        // Previous and next only need more than one frame, not any particular position.
        var actionFrameAnimationPrev = cIsEditable && c!.Frames.Length > 1;
        // Play/pause stays enabled in FrameAnimationPlay mode as well as in Normal, and still
        // needs at least two frames.
        var actionFrameAnimationPlayPause = cHasCanvas && (cIsNormal || cIsFrameAnimationPlay) && c!.Frames.Length > 1;
        var actionFrameAnimationNext = cIsEditable && c!.Frames.Length > 1;
        var actionFrameAnimationLast = cIsEditable && c!.FrameSelector.CurrentIndex < c!.Frames.Length - 1;
        var actionToggleOnionskinVisible = cIsEditable && c!.Frames.Length > 1;
        var actionDuplicateFrames = cIsEditable;
        var actionDuplicateLinked = cIsEditable;
        var actionRenameFrame = cIsEditable;
        // Frame cut, copy and paste are limited to frame-animation canvases, while new, delete,
        // duplicate and rename frame are not.
        var actionCutFrames = cIsEditable && cIsFrameAnimation && c!.FrameSelector.CanDelete();
        var actionCopyFrames = cIsEditable && cIsFrameAnimation;
        var actionPasteFrames = cIsEditable && cIsFrameAnimation && clipboardHasFrames;
        var actionAnimationSpeed = cIsEditable;
        var actionAddSprite = cIsEditable2;
        // Deleting sprites also works in SpriteAnimationAddFrame mode through cIsEditable2,
        // whereas duplicate, cut and copy need Normal mode. All of them need a current sprite
        // frame.
        var actionDeleteSprites = cIsEditable2 && cIsSpriteAnimation && c!.SpriteFrameSelector.IsCurrentPresent;
        // Needs no canvas and is off only in SubWindowLayoutSettings mode.
        var actionSpriteAnimationPlayer = !cIsSubWindowLayoutSettings;
        var actionDuplicateSprites = cIsEditable && cIsSpriteAnimation && c!.SpriteFrameSelector.IsCurrentPresent;
        var actionCutSprites = cIsEditable && cIsSpriteAnimation && c!.SpriteFrameSelector.IsCurrentPresent;
        var actionCopySprites = cIsEditable && cIsSpriteAnimation && c!.SpriteFrameSelector.IsCurrentPresent;
        var actionPasteSprites = cIsEditable && cIsSpriteAnimation && clipboardHasSprites;
        // An active marquee enables cut regardless of focus; otherwise a panel's cut counts only
        // while that panel has focus. Example: with no marquee, Layers focused and deletable
        // layers the result is true, but the same layers with Palette focused and no palette
        // selection give false.
        var actionCut = (actionCutMarquee) || (actionCutColors && cIsModeMainWindowAndPaletteFocused) || (actionCutLayers && cIsModeMainWindowAndLayersFocused) || (actionCutFrames && cIsModeMainWindowAndFramesFocused) || (actionCutSprites && cIsModeMainWindowAndSpritesFocused);
        var actionCopy = (actionCopyMarquee) || (actionCopyColors && cIsModeMainWindowAndPaletteFocused) || (actionCopyLayers && cIsModeMainWindowAndLayersFocused) || (actionCopyFrames && cIsModeMainWindowAndFramesFocused) || (actionCopySprites && cIsModeMainWindowAndSpritesFocused);
        // Paste ignores panel focus: any enabled per-type paste enables it.
        var actionPaste = (actionPasteColors) || (actionPasteFrames) || (actionPasteLayers) || (actionPasteSprites);
        // Pasting as a new layer follows exactly the layer paste rule.
        var actionPasteNewLayer = actionPasteLayers;
        // The marquee part equals delete_marquee, because Normal mode with an active marquee
        // implies a canvas. The panel parts follow the same focus rule as cut and copy.
        var actionDelete = (cIsNormal && cCurrentCanvasMarqueeEnabled) || (actionDeleteColors && cIsModeMainWindowAndPaletteFocused) || (actionDeleteLayers && cIsModeMainWindowAndLayersFocused) || (actionDeleteFrames && cIsModeMainWindowAndFramesFocused) || (actionDeleteSprites && cIsModeMainWindowAndSpritesFocused);


        // Each computed value is written to its action's flag, and every key used here must have
        // been registered in the constructor.
        a[Actions.new_canvas].Value = actionNewCanvas;
        a[Actions.open_canvas].Value = actionOpenCanvas;
        a[Actions.new_canvas_from_clipboard].Value = actionNewCanvasFromClipboard;
        a[Actions.save_canvas].Value = actionSaveCanvas;
        a[Actions.save_as_canvas].Value = actionSaveAsCanvas;
        a[Actions.export_image].Value = actionExportImage;
        a[Actions.export_frames].Value = actionExportFrames;
        a[Actions.quit].Value = actionQuit;
        a[Actions.undo].Value = actionUndo;
        a[Actions.redo].Value = actionRedo;
        a[Actions.canvas_size].Value = actionCanvasSize;
        a[Actions.grid_size].Value = actionGridSize;
        a[Actions.enable_frame_animation].Value = actionEnableFrameAnimation;
        a[Actions.enable_sprite_animation].Value = actionEnableSpriteAnimation;
        a[Actions.disable_animation].Value = actionDisableAnimation;
        a[Actions.flip_marquee_h].Value = actionFlipMarqueeH;
        a[Actions.flip_marquee_v].Value = actionFlipMarqueeV;
        a[Actions.rotate_marquee_90].Value = actionRotateMarquee90;
        a[Actions.rotate_marquee_180].Value = actionRotateMarquee180;
        a[Actions.rotate_marquee_270].Value = actionRotateMarquee270;
        a[Actions.transform_marquee].Value = actionTransformMarquee;
        a[Actions.select_all_marquee].Value = actionSelectAllMarquee;
        a[Actions.disable_marquee].Value = actionDisableMarquee;
        a[Actions.inverse_marquee].Value = actionInverseSelectMarquee;
        a[Actions.shift_color_index].Value = actionShiftColorIndex;
        a[Actions.flip_view_h].Value = actionFlipViewH;
        a[Actions.flip_view_v].Value = actionFlipViewV;
        a[Actions.open_manual].Value = actionOpenManual;
        a[Actions.cut_marquee].Value = actionCutMarquee;
        a[Actions.copy_marquee].Value = actionCopyMarquee;
        a[Actions.delete_marquee].Value = actionDeleteMarquee;
        a[Actions.grid_visible].Value = actionGridVisible;
        a[Actions.grid_snap].Value = actionGridSnap;
        a[Actions.duplicate_colors].Value = actionDuplicateColors;
        a[Actions.cut_colors].Value = actionCutColors;
        a[Actions.copy_colors].Value = actionCopyColors;
        a[Actions.paste_colors].Value = actionPasteColors;
        a[Actions.delete_colors].Value = actionDeleteColors;
        a[Actions.select_color_up].Value = actionSelectColorUp;
        a[Actions.select_color_left].Value = actionSelectColorLeft;
        a[Actions.select_color_down].Value = actionSelectColorDown;
        a[Actions.select_color_right].Value = actionSelectColorRight;
        a[Actions.new_layer].Value = actionNewLayer;
        a[Actions.new_folder].Value = actionNewFolder;
        a[Actions.delete_layers].Value = actionDeleteLayers;
        a[Actions.merge_down].Value = actionMergeDown;
        a[Actions.lock_transparent].Value = actionLockTransparent;
        a[Actions.clipping].Value = actionClipping;
        a[Actions.duplicate_layers].Value = actionDuplicateLayers;
        a[Actions.rename_layer].Value = actionRenameLayer;
        a[Actions.cut_layers].Value = actionCutLayers;
        a[Actions.copy_layers].Value = actionCopyLayers;
        a[Actions.paste_layers].Value = actionPasteLayers;
        a[Actions.new_frame].Value = actionNewFrame;
        a[Actions.delete_frames].Value = actionDeleteFrames;
        a[Actions.frame_animation_first].Value = actionFrameAnimationFirst;
        a[Actions.frame_animation_prev].Value = actionFrameAnimationPrev;
        a[Actions.frame_animation_play_pause].Value = actionFrameAnimationPlayPause;
        a[Actions.frame_animation_next].Value = actionFrameAnimationNext;
        a[Actions.frame_animation_last].Value = actionFrameAnimationLast;
        a[Actions.toggle_onionskin_visible].Value = actionToggleOnionskinVisible;
        a[Actions.duplicate_frames].Value = actionDuplicateFrames;
        a[Actions.duplicate_linked].Value = actionDuplicateLinked;
        a[Actions.rename_frame].Value = actionRenameFrame;
        a[Actions.cut_frames].Value = actionCutFrames;
        a[Actions.copy_frames].Value = actionCopyFrames;
        a[Actions.paste_frames].Value = actionPasteFrames;
        a[Actions.animation_speed].Value = actionAnimationSpeed;
        a[Actions.add_sprite].Value = actionAddSprite;
        a[Actions.delete_sprites].Value = actionDeleteSprites;
        a[Actions.sprite_animation_player].Value = actionSpriteAnimationPlayer;
        a[Actions.duplicate_sprites].Value = actionDuplicateSprites;
        a[Actions.cut_sprites].Value = actionCutSprites;
        a[Actions.copy_sprites].Value = actionCopySprites;
        a[Actions.paste_sprites].Value = actionPasteSprites;
        a[Actions.cut].Value = actionCut;
        a[Actions.copy].Value = actionCopy;
        a[Actions.paste].Value = actionPaste;
        a[Actions.paste_new_layer].Value = actionPasteNewLayer;
        a[Actions.delete].Value = actionDelete;
    }
}
