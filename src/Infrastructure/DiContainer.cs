/*
 * Holds one instance of each storage, clipboard, dialog, window and text-rendering service, handed
 * in through the constructor. It exposes them as read-only fields so that other parts can receive
 * them all from a single object.
 */
using SpriteEditor.Domain.Dialog;
using SpriteEditor.Domain.Settings;

namespace SpriteEditor.Infrastructure
{
    class DiContainer
    {
        public readonly IImageStorage ImageStorage;
        public readonly IEditorSettingsStorage SettingsStorage;
        public readonly ICanvasStorage CanvasStorage;
        public readonly IClipboard Clipboard;
        public readonly IDialog Dialog;
        public readonly IErrorDialog ErrorDialog;
        public readonly IOpenDialog OpenDialog;
        public readonly ISaveDialog SaveDialog;
        public readonly IModalWindow ModalWindow;
        public readonly ISubWindow SubWindow;
        public readonly ITextRenderer TextRenderer;

        /// <summary>
        /// Each argument is stored as given, with no null check. Because the fields are readonly,
        /// the set of services is fixed for the container's lifetime.
        /// </summary>
        public DiContainer(
            IImageStorage imageStorage,
            IEditorSettingsStorage settingsStorage,
            ICanvasStorage canvasStorage,
            IClipboard clipboard,
            IDialog dialog,
            IErrorDialog errorDialog,
            IOpenDialog openDialog,
            ISaveDialog saveDialog,
            IModalWindow modalWindow,
            ISubWindow subWindow,
            ITextRenderer textRenderer
        )
        {
            this.ImageStorage = imageStorage;
            this.SettingsStorage = settingsStorage;
            this.CanvasStorage = canvasStorage;
            this.Clipboard = clipboard;
            this.Dialog = dialog;
            this.ErrorDialog = errorDialog;
            this.OpenDialog = openDialog;
            this.SaveDialog = saveDialog;
            this.ModalWindow = modalWindow;
            this.SubWindow = subWindow;
            this.TextRenderer = textRenderer;
        }
    }
}
