using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain;

namespace SpriteEditor.Application
{
    /// <summary>
    /// Read side of the status bar for the footer.
    /// </summary>
    internal class StatusDisplayGetterAppService
    {
        private StatusDisplayService statusDisplay;

        public StatusDisplayItemContainer EditInfo => statusDisplay.EditInfo;
        public StatusDisplayItemContainer CanvasInfo => statusDisplay.CanvasInfo;

        public event Action? EvDataChanged;

        public StatusDisplayGetterAppService(StatusDisplayService statusDisplay)
        {
            this.statusDisplay = statusDisplay;
            statusDisplay.EvDataChanged += () => EvDataChanged?.Invoke();
        }
    }

    /// <summary>
    /// Shows the colour under the pointer in the colour picker.
    /// </summary>
    internal class StatusDisplaySetterForColorPickerAppService
    {
        private StatusDisplayService statusDisplay;

        public StatusDisplaySetterForColorPickerAppService(StatusDisplayService statusDisplay)
        {
            this.statusDisplay = statusDisplay;
        }

        public void Set(BrabeniaColor color) => statusDisplay.SetEditInfoColor(color);

        public void Clear() => statusDisplay.ClearEditInfo();
    }

    /// <summary>
    /// Shows the palette entry under the pointer, with its colour read from the current canvas.
    /// </summary>
    internal class StatusDisplaySetterForPaletteAppService
    {
        private StatusDisplayService statusDisplay;
        private ReadOnlyCanvasSlot slot;

        public StatusDisplaySetterForPaletteAppService(StatusDisplayService statusDisplay, CanvasRegistry registry)
        {
            this.statusDisplay = statusDisplay;
            slot = registry.GetMainCanvasSlot();
        }

        /// <summary>
        /// Without a canvas there is no colour to show, so the status is cleared instead.
        /// </summary>
        public void Set(int index)
        {
            if (slot.Canvas == null)
            {
                statusDisplay.ClearEditInfo();
                return;
            }
            statusDisplay.SetEditInfoPaletteItem(index, slot.Canvas.Palette.GetSurfaceColor(index));
        }

        public void Clear() => statusDisplay.ClearEditInfo();
    }
}
