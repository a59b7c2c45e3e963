/*
 * Maps each CmdName to one IEditorCommand instance and dispatches calls to it. The instances are
 * built in the constructor from the domain, service and helper factories and the DI container.
 * Execute and ExecuteShortcut both end in execute, which runs a command only when it has an entry
 * in the map and cmdAvail.Get reports it available; any other call is ignored without error. Each
 * run receives a fresh EditorCommandArgs. It carries the current target, the triggering key
 * (Keys.None for direct calls), the whole command map, the registry's current canvas and an
 * optional parameter, so a command can reach other entries of the same map.
 */
using SpriteEditor.Domain;
using SpriteEditor.Domain.Command;
using SpriteEditor.Infrastructure;
using System.Windows.Forms;

namespace SpriteEditor.Application.Command
{
    internal class CommandExecutorAppService
    {
        private readonly CommandAvailability cmdAvail;
        private readonly CanvasRegistry registry;
        private readonly ShortcutService shortcut;

        /// <summary>
        /// One instance per command name, created eagerly and reused on every call, so any state a
        /// command keeps lives as long as this service. Constructors with side effects run during
        /// construction of this map; for example, EditorCommandFramePlayPause subscribes to the
        /// context's deactivate request at that point.
        /// </summary>
        private readonly Dictionary<CmdName, IEditorCommand> commands;

        public CommandExecutorAppService(
            EditorDomainFactory domains,
            EditorServiceFactory services,
            AppHelperFactory helpers,
            DiContainer di)
        {
            cmdAvail = domains.CommandAvailability;
            registry = domains.CanvasRegistry;
            shortcut = services.Shortcut;

            // A collection initializer adds entries with Add, which throws on a repeated key, so
            // each CmdName can appear only once. PasteMarquee and PasteLayers share one class and
            // differ only in canPasteMarquee. ZoomIn and ZoomOut take the registry to reach the
            // main slot, while the sprite zoom commands take only the sprite camera.
            commands = new()
            {
                //ToolChange
                { CmdName.ToolChange, new EditorCommandToolChange(domains.Settings, domains.CurrentTool) },

                //File
                { CmdName.CanvasNew, new EditorCommandCanvasNew(di.ModalWindow) },
                { CmdName.CanvasOpen, new EditorCommandCanvasOpen(helpers.CanvasOpen) },
                { CmdName.CanvasNewFromClipboard, new EditorCommandNewCanvasFromClipboard(domains.CanvasRegistry, services.Clipboard) },
                { CmdName.CanvasSave, new EditorCommandCanvasSave(helpers.CanvasSave) },
                { CmdName.CanvasSaveAs, new EditorCommandCanvasSaveAs(helpers.CanvasSave) },
                { CmdName.ExportImage, new EditorCommandExportImage(di.ModalWindow) },
                { CmdName.ExportImageSequence, new EditorCommandExportImageSequence(di.ModalWindow) },
                { CmdName.Quit, new EditorCommandQuit(helpers.EventSender) },

                //Edit
                { CmdName.Undo, new EditorCommandUndo() },
                { CmdName.Redo, new EditorCommandRedo() },
                { CmdName.ResizeCanvas, new EditorCommandStartModeCanvasResize(di.SubWindow) },
                { CmdName.ResizeGrid, new EditorCommandStartModeGridResize(di.SubWindow) },
                { CmdName.EnableFrameAnimation, new EditorCommandEnableFrameAnimation() },
                { CmdName.EnableSpriteAnimation, new EditorCommandEnableSpriteAnimation() },
                { CmdName.DisableAnimation, new EditorCommandDisableAnimation(services.Dialog) },
                { CmdName.MarqueeFlipH, new EditorCommandMarqueeFlipH() },
                { CmdName.MarqueeFlipV, new EditorCommandMarqueeFlipV() },
                { CmdName.MarqueeRotate90, new EditorCommandMarqueeRotate90() },
                { CmdName.MarqueeRotate180, new EditorCommandMarqueeRotate180() },
                { CmdName.MarqueeRotate270, new EditorCommandMarqueeRotate270() },
                { CmdName.MarqueeSelectAll, new EditorCommandMarqueeSelectAll() },
                { CmdName.MarqueeDisable, new EditorCommandMarqueeDisable() },
                { CmdName.MarqueeInverse, new EditorCommandMarqueeInverse() },
                { CmdName.MarqueeTransform, new EditorCommandMarqueeTransform(di.SubWindow) },
                { CmdName.MarqueeShiftColor, new EditorCommandMarqueeShiftColor(di.SubWindow) },
                { CmdName.ViewFlipH, new EditorCommandViewFlipH() },
                { CmdName.ViewFlipV, new EditorCommandViewFlipV() },

                //View
                { CmdName.GridVisible, new EditorCommandGridVisible() },
                { CmdName.GridSnap, new EditorCommandGridSnap(domains.Settings) },

                //Settings
                { CmdName.EditorSettings, new EditorCommandEditorSettings(di.ModalWindow) },
                { CmdName.LayoutSettings, new EditorCommandLayoutSettings(di.SubWindow) },

                //Help
                { CmdName.OpenManual, new EditorCommandManualOpen() },
                { CmdName.About, new EditorCommandAbout(di.ModalWindow) },

                //Palette
                { CmdName.PaletteSelectLeft, new EditorCommandPaletteSelectLeft(domains.PaletteState) },
                { CmdName.PaletteSelectUp, new EditorCommandPaletteSelectUp(domains.PaletteState) },
                { CmdName.PaletteSelectRight, new EditorCommandPaletteSelectRight(domains.PaletteState) },
                { CmdName.PaletteSelectDown, new EditorCommandPaletteSelectDown(domains.PaletteState) },

                //Layer
                { CmdName.LayerLockTransparent, new EditorCommandLockTransparent() },
                { CmdName.LayerClipping, new EditorCommandLayerClipping() },
                { CmdName.NewLayer, new EditorCommandNewLayer() },
                { CmdName.NewFolder, new EditorCommandNewFolder() },
                { CmdName.LayerMergeDown, new EditorCommandLayerMergeDown() },

                //Frame
                { CmdName.NewFrame, new EditorCommandNewFrame() },
                { CmdName.FramePlayPause, new EditorCommandFramePlayPause(domains.Context) },
                { CmdName.OnionskinVisible, new EditorCommandToggleOnionskinVisible(domains.Settings) },
                { CmdName.DuplicateLinkedFrame, new EditorCommandDuplicateLinkedFrame() },
                { CmdName.AnimationSpeed, new EditorCommandAnimationSpeed(di.ModalWindow) },

                //Zoom
                { CmdName.ZoomIn, new EditorCommandZoomIn(domains.CanvasRegistry, services.Canvas.Camera) },
                { CmdName.ZoomOut, new EditorCommandZoomOut(domains.CanvasRegistry, services.Canvas.Camera) },
                { CmdName.ZoomInSprite, new EditorCommandZoomInSprite(services.Canvas.SpriteCamera) },
                { CmdName.ZoomOutSprite, new EditorCommandZoomOutSprite(services.Canvas.SpriteCamera) },

                //Sprite
                { CmdName.AddSprite, new EditorCommandAddSprite(domains.Context) },
                { CmdName.SpritePlayPause, new EditorCommandSpritePlayPause(helpers.SpritePlayback) },
                { CmdName.SpritePlayerVisible, new EditorCommandSpritePlayerVisible(domains.Settings) },

                //Common
                { CmdName.Rename, new EditorCommandRename(domains.CommandAvailability) },
                { CmdName.RenameLayer, new EditorCommandRenameLayer(di.ModalWindow) },
                { CmdName.RenameFrame, new EditorCommandRenameFrame(di.ModalWindow) },
                { CmdName.Cut, new EditorCommandCut(domains.CommandAvailability) },
                { CmdName.CutMarquee, new EditorCommandCutMarquee() },
                { CmdName.CutLayers, new EditorCommandCutLayers() },
                { CmdName.CutColors, new EditorCommandCutColors() },
                { CmdName.CutFrames, new EditorCommandCutFrames() },
                { CmdName.CutSprites, new EditorCommandCutSprites() },
                { CmdName.Copy, new EditorCommandCopy(domains.CommandAvailability) },
                { CmdName.CopyMarquee, new EditorCommandCopyMarquee(services.Clipboard) },
                { CmdName.CopyLayers, new EditorCommandCopyLayers(services.Clipboard) },
                { CmdName.CopyColors, new EditorCommandCopyColors(services.Clipboard) },
                { CmdName.CopyFrames, new EditorCommandCopyFrames(services.Clipboard) },
                { CmdName.CopySprites, new EditorCommandCopySprites(services.Clipboard) },
                { CmdName.Paste, new EditorCommandPaste(services.Clipboard) },
                { CmdName.PasteMarquee, new EditorCommandPasteLayers(services.Clipboard, helpers.Paste, canPasteMarquee: true) },
                { CmdName.PasteLayers, new EditorCommandPasteLayers(services.Clipboard, helpers.Paste, canPasteMarquee: false) },
                { CmdName.PasteColors, new EditorCommandPasteColors(services.Clipboard, helpers.Paste) },
                { CmdName.PasteFrames, new EditorCommandPasteFrames(services.Clipboard, helpers.Paste) },
                { CmdName.PasteSprites, new EditorCommandPasteSprites(services.Clipboard, helpers.Paste) },
                { CmdName.Delete, new EditorCommandDelete(domains.CommandAvailability) },
                { CmdName.DeleteMarquee, new EditorCommandDeleteMarquee() },
                { CmdName.DeleteLayers, new EditorCommandDeleteLayers() },
                { CmdName.DeleteColors, new EditorCommandDeleteColors() },
                { CmdName.DeleteFrames, new EditorCommandDeleteFrames() },
                { CmdName.DeleteSprites, new EditorCommandDeleteSprites() },
                { CmdName.Duplicate, new EditorCommandDuplicate(domains.CommandAvailability) },
                { CmdName.DuplicateLayers, new EditorCommandDuplicateLayers(helpers.Paste) },
                { CmdName.DuplicateColors, new EditorCommandDuplicateColors(helpers.Paste) },
                { CmdName.DuplicateFrames, new EditorCommandDuplicateFrames(helpers.Paste) },
                { CmdName.DuplicateSprites, new EditorCommandDuplicateSprites(helpers.Paste) },
            };
        }

        /// <summary>
        /// The target set here is what update reads for its Target flags. It is also copied into
        /// args.Target on every later execution.
        /// </summary>
        public void SetTarget(CommandTargetType target)
        {
            cmdAvail.SetTarget(target);
        }

        /// <summary>
        /// Direct calls carry Keys.None as the key. EditorCommandToolChange picks tools by
        /// comparing args.Key with tool shortcuts, so it relies on the real key that
        /// ExecuteShortcut passes.
        /// </summary>
        public void Execute(CmdName cmd, object? parameter = null)
        {
            execute(cmd, Keys.None, parameter);
        }

        /// <summary>
        /// A key with no shortcut binding does nothing. A bound key is passed on so key-driven
        /// commands can see which key fired.
        /// </summary>
        public void ExecuteShortcut(Keys key)
        {
            if (shortcut.ContainsKey(key))
            {
                var cmd = shortcut.GetCommand(key);
                execute(cmd, key, null);
            }
        }

        private void execute(CmdName cmd, Keys key, object? parameter)
        {
            // Both checks must pass: a name missing from the map or currently unavailable is
            // dropped. Availability is the value from the last update, not one computed now.
            if (commands.ContainsKey(cmd)
                && cmdAvail.Get(cmd))
            {
                // registry.CurrentCanvas may be null. Commands that need a canvas check for that
                // themselves.
                var args = new EditorCommandArgs(cmdAvail.Target, key, commands, registry.CurrentCanvas, parameter);
                commands[cmd].Execute(args);
            }
        }
    }
}
