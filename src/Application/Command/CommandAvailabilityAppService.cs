/*
 * Keeps the CommandAvailability table in step with editor state. The table is rebuilt once in the
 * constructor and again whenever the command target, the editor mode, the clipboard contents or
 * the main canvas slot reports a change. Each rebuild builds a snapshot of flags and passes it to
 * cmdAvail.Update. IsAvailable reads back the stored result. EvChanged is re-raised from
 * cmdAvail.EvUpdated, not from update itself, so listeners hear about changes only after the table
 * has taken the new snapshot.
 */
using SpriteEditor.Domain;
using SpriteEditor.Domain.Command;
using SpriteEditor.Domain.Settings;

namespace SpriteEditor.Application.Command
{
    internal class CommandAvailabilityAppService
    {
        private readonly CommandAvailability cmdAvail;
        private readonly EditorSettings settings;
        private readonly EditorContext context;
        private readonly CanvasRegistry registry;
        private readonly ClipboardService clipboard;
        /// <summary>
        /// Fetched once from the registry. A different canvas being opened or closed shows up
        /// through this slot's Canvas property and events, not by replacing the field.
        /// </summary>
        private readonly ReadOnlyCanvasSlot currentSlot;

        public event Action? EvChanged;

        public CommandAvailabilityAppService(
            CommandAvailability cmdAvail,
            EditorSettings settings,
            EditorContext context,
            CanvasRegistry registry,
            ClipboardService clipboard)
        {
            this.cmdAvail = cmdAvail;
            this.settings = settings;
            this.context = context;
            this.registry = registry;
            this.clipboard = clipboard;

            currentSlot = registry.GetMainCanvasSlot();

            // Runs before any handler is attached, so the table is filled from the state at
            // construction. The EvUpdated forwarder below is not yet subscribed, so this first
            // rebuild cannot reach EvChanged through it.
            update();
            
            // Forwards the table's own update notice, so EvChanged follows the stored data rather
            // than the moment update was called.
            cmdAvail.EvUpdated += () =>
            {
                this.EvChanged?.Invoke();
            };
            cmdAvail.EvTargetChanged += update;
            context.EvModeChanged += update;
            clipboard.EvContentChanged += update;
            currentSlot.EvChanged += update;
            currentSlot.EvEmptied += update;
            currentSlot.EvUndoListActivated += update;
            currentSlot.EvUndoListEmptied += update;
            currentSlot.EvRedoListActivated += update;
            currentSlot.EvRedoListEmptied += update;
            currentSlot.EvGridVisibleChanged += update;
            currentSlot.EvAnimationTypeChanged += update;
            currentSlot.EvPaletteMarqueeUpdated += update;
            // EvLayerMoved passes two arguments that update has no use for, so a lambda discards
            // them.
            currentSlot.EvLayerMoved += (_, _) => update();
            currentSlot.EvCurrentLayerInCurrentRootChanged += update;
            currentSlot.EvCheckedLayersInCurrentRootChanged += update;
            currentSlot.EvMarqueeEnabledChanged += update;
            currentSlot.EvCurrentFrameChanged += update;
            currentSlot.EvCheckedFramesChanged += update;
            currentSlot.EvCurrentSpriteFrameChanged += update;
        }

        /// <summary>
        /// Returns the value stored by the last update; nothing is recomputed here.
        /// </summary>
        public bool IsAvailable(CmdName cmd)
        {
            return cmdAvail.Get(cmd);
        }

        /// <summary>
        /// Each canvas-dependent flag is written as "canvas != null &amp;&amp; ...". With no canvas
        /// open, short-circuiting makes every such flag false without touching canvas members. For
        /// example, CanUndo becomes false without reading canvas.Cmd. The five Target flags compare
        /// one value, so at most one is true; the same holds for the five Mode flags.
        /// </summary>
        private void update()
        {
            // Read once so that every flag in the snapshot describes the same canvas, even if the
            // slot changes during the rebuild.
            var canvas = currentSlot.Canvas;
            cmdAvail.Update(new()
            {
                TargetNeutral = cmdAvail.Target == CommandTargetType.Neutral,
                TargetPalette = cmdAvail.Target == CommandTargetType.Palette,
                TargetLayer = cmdAvail.Target == CommandTargetType.Layer,
                TargetFrame = cmdAvail.Target == CommandTargetType.Frame,
                TargetSprite = cmdAvail.Target == CommandTargetType.Sprite,
                ModeNormal = context.Mode == EditorModeType.Normal,
                ModeFramePlay = context.Mode == EditorModeType.PlayFrame,
                ModeSpritePlayOnCanvas = context.Mode == EditorModeType.PlaySpriteOnCanvas,
                ModeSpriteAdd = context.Mode == EditorModeType.AddSprite,
                ModeLayoutSettings = context.Mode == EditorModeType.LayoutSettings,
                HasClipboardImage = clipboard.ContainsImage,
                HasClipboardLayers = clipboard.ContainsLayers,
                HasClipboardColors = clipboard.ContainsColors,
                HasClipboardFrames = clipboard.ContainsFrames,
                HasClipboardSprites = clipboard.ContainsSprites,
                CanvasOpen = canvas != null,
                GridVisible = canvas != null && canvas.GridVisible,
                IsAnimeTypeFrame = canvas != null && canvas.AnimationType == CanvasAnimationType.Frame,
                IsAnimeTypeSprite = canvas != null && canvas.AnimationType == CanvasAnimationType.Sprite,
                CanUndo = canvas != null && canvas.Cmd.CanUndo,
                CanRedo = canvas != null && canvas.Cmd.CanRedo,
                PaletteMarqueeEnabled = canvas != null && canvas.Palette.Marquee.Enabled,
                CanDeleteLayers = canvas != null && canvas.Cmd.Layers.CanDelete(),
                CanLayerMergeDown = canvas != null && canvas.Cmd.Layers.CanMergeDown(),
                IsCurrentPaper = canvas != null && canvas.LayerSelector.IsCurrentPaper(),
                PaperInSelected = canvas != null && canvas.LayerSelector.HasSelectedPaperLayer(),
                MarqueeEnabled = canvas != null && canvas.Marquee.Enabled,
                ExistsFrames = canvas != null && canvas.Frames.Count > 0,
                CanDeleteFrames = canvas != null && canvas.FrameSelector.CanDelete(),
                ExistsSprites = canvas != null && canvas.SpriteFrames.Count > 0,
                ExistsCurrentSprite = canvas != null && canvas.SpriteFrameSelector.HasCurrent,
            });
        }
    }
}
