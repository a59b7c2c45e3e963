/*
 * Exposes the color picker's enabled state and current color as bindable values. These are
 * refreshed from events of the picker service and the editor status notifier, and also once at
 * construction. Color choices go to the picker service, while hover information is sent to, or
 * cleared from, a status-bar display service.
 */
using Infrastructure=SpriteEditor.Infrastructure;
using Application =  SpriteEditor.Application;
using SpriteEditor.DataTransferObject;

namespace SpriteEditor.ViewModel
{
    /// <summary>
    /// カラーピッカー
    /// </summary>
    internal class ColorPickerViewModel
    {
        public readonly BindManager Bind;

        Application.ColorPickerAppService colorPicker;
        Application.EditorStatusNotifierAppService editorStatus;
        Application.StatusDisplaySetterForColorPickerAppService statusDisplay;

        public readonly BindingObject<bool> Enabled = new();
        public readonly BindingObject<BrabeniaColor?> CurrentColor = new();

        public ColorPickerViewModel(ViewModelArgs args)
        {
            Bind = args.BindManager;

            colorPicker = args.App.Palette.ColorPicker;
            colorPicker.EvCurrentColorChanged += setCurrentColor;

            editorStatus = args.App.Editor.StatusNotifier;
            editorStatus.EvModeChanged += setEnabled;
            editorStatus.EvHasCurrentCanvasChanged += setEnabled;

            statusDisplay = args.App.StatusDisplay.ColorPicker;

            // 初期化
            setEnabled();
            setCurrentColor();
        }

        public void SetColor(BrabeniaColor color)
        {
            colorPicker.SetColor(color);
        }

        public void SendInfoToStatusBar(BrabeniaColor color)
        {
            statusDisplay.Set(color);
        }

        public void ClearStatusBar()
        {
            statusDisplay.Clear();
        }

        private void setEnabled()
        {
            // Enabled needs both normal mode and a current canvas. For example, a canvas open
            // while in a non-normal mode gives false.
            Enabled.SetValue(editorStatus.IsModeNormal && editorStatus.HasCurrentCanvas);
        }

        private void setCurrentColor()
        {
            CurrentColor.SetValue(colorPicker.CurrentColor);
        }
    }
}
