/*
 * Commands for tool switching, undo and redo, and file actions: new, open, save, save as, export,
 * a canvas built from the clipboard, and quit. Most forward straight to a modal window or an app
 * helper. Those that act on a canvas check args.CurrentCanvas and return, or skip the work, when
 * it is null. Tool switching is driven by args.Key and cycles through every tool bound to that
 * same key.
 */
using SpriteEditor.Domain;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Domain.Tool;
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application.Command
{
    internal class EditorCommandToolChange : IEditorCommand
    {
        private readonly EditorSettings settings;
        private readonly CurrentTool currentTool;

        public EditorCommandToolChange(EditorSettings settings, CurrentTool currentTool)
        {
            this.settings = settings;
            this.currentTool = currentTool;
        }

        public void Execute(EditorCommandArgs args)
        {
            // Keeps the tool entries whose shortcut equals the pressed key, in the order of
            // settings.Shortcuts.Tools. That order sets the cycle.
            var keys = (from x in settings.Shortcuts.Tools where x.Value == args.Key select x).ToList();
            if (keys.Count > 0)
            {
                // If the current tool is not bound to this key, the first matching tool is chosen.
                // Otherwise the next one is chosen, wrapping around. Example: tools A, B, C share
                // the key and C is current (idx 2), so (2 + 1) % 3 = 0 selects A. With a single
                // match, the same tool is set again.
                var idx = keys.FindIndex(x => x.Key == currentTool.Type);
                if (idx == -1)
                {
                    currentTool.Set(keys[0].Key);
                }
                else
                {
                    currentTool.Set(keys[(idx + 1) % keys.Count].Key);
                }
            }
        }
    }

    internal class EditorCommandRedo : IEditorCommand
    {
        public void Execute(EditorCommandArgs args)
        {
            var current = args.CurrentCanvas;
            if (current == null)
            {
                return;
            }
            // Refresh follows the history step so the display shows the restored state.
            current.Cmd.Redo();
            current.Refresh();
        }
    }

    internal class EditorCommandUndo : IEditorCommand
    {
        public void Execute(EditorCommandArgs args)
        {
            var current = args.CurrentCanvas;
            if (current == null)
            {
                return;
            }
            // Same order as redo: step the history first, then refresh.
            current.Cmd.Undo();
            current.Refresh();
        }
    }

    internal class EditorCommandCanvasNew : IEditorCommand
    {
        private readonly IModalWindow modal;

        public EditorCommandCanvasNew(IModalWindow modal)
        {
            this.modal = modal;
        }

        public void Execute(EditorCommandArgs args)
        {
            modal.ShowNewCanvas();
        }
    }

    internal class EditorCommandCanvasOpen : IEditorCommand
    {
        private readonly CanvasOpenAppHelper open;

        public EditorCommandCanvasOpen(CanvasOpenAppHelper open)
        {
            this.open = open;
        }

        public void Execute(EditorCommandArgs args)
        {
            open.OpenWithDialog();
        }
    }

    internal class EditorCommandCanvasSave : IEditorCommand
    {
        private readonly CanvasSaveAppHelper save;

        public EditorCommandCanvasSave(CanvasSaveAppHelper save)
        {
            this.save = save;
        }

        public void Execute(EditorCommandArgs args)
        {
            // With no canvas open, save does nothing and no dialog appears; save as below behaves
            // the same.
            if (args.CurrentCanvas != null)
            {
                save.Save(args.CurrentCanvas);
            }
        }
    }

    internal class EditorCommandCanvasSaveAs : IEditorCommand
    {
        private readonly CanvasSaveAppHelper save;

        public EditorCommandCanvasSaveAs(CanvasSaveAppHelper save)
        {
            this.save = save;
        }

        public void Execute(EditorCommandArgs args)
        {
            if (args.CurrentCanvas != null)
            {
                save.SaveAs(args.CurrentCanvas);
            }
        }
    }

    internal class EditorCommandExportImage : IEditorCommand
    {
        private readonly IModalWindow modal;

        public EditorCommandExportImage(IModalWindow modal)
        {
            this.modal = modal;
        }

        public void Execute(EditorCommandArgs args)
        {
            modal.ShowExportImage();
        }
    }

    internal class EditorCommandExportImageSequence : IEditorCommand
    {
        private readonly IModalWindow modal;

        public EditorCommandExportImageSequence(IModalWindow modal)
        {
            this.modal = modal;
        }

        public void Execute(EditorCommandArgs args)
        {
            modal.ShowExportImageSequence();
        }
    }

    internal class EditorCommandNewCanvasFromClipboard : IEditorCommand
    {
        private readonly CanvasRegistry registry;
        private readonly ClipboardService clipboard;

        public EditorCommandNewCanvasFromClipboard(CanvasRegistry registry, ClipboardService clipboard)
        {
            this.registry = registry;
            this.clipboard = clipboard;
        }

        public void Execute(EditorCommandArgs args)
        {
            // Only the first kind found is used, in the order frames, then layers, then an image.
            // Any exception from creation is swallowed and leaves canvas null. Empty or
            // unsupported clipboard content also ends with nothing added.
            ICanvas? canvas = null;
            try
            {
                if(clipboard.ContainsFrames)
                {
                    canvas = clipboard.CreateCanvasFromFrames();
                }
                else if (clipboard.ContainsLayers)
                {
                    canvas = clipboard.CreateCanvasFromLayers();
                }
                else if(clipboard.ContainsImage)
                {
                    canvas = clipboard.CreateCanvasFromImage();
                }
            }
            catch
            {
            }

            if(canvas != null)
            {
                // The new canvas is added only when creation succeeded.
                registry.AddCanvas(canvas);
            }
        }
    }

    internal class EditorCommandQuit : IEditorCommand
    {
        private readonly EventSendingAppHelper sender;

        public EditorCommandQuit(EventSendingAppHelper sender)
        {
            this.sender = sender;
        }

        public void Execute(EditorCommandArgs args)
        {
            sender.RequestToQuitApplication();
        }
    }
}
