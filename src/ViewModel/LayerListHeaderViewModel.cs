/*
 * Backs the header above the layer list. Bindable alpha, blend mode, transparency-lock and
 * clipping values mirror the current layer service, while two enabled flags follow the editor mode
 * and whether a canvas is open. Alpha and blend mode are written straight to the current layer
 * service; lock and clipping are toggled through named commands. Each group of bindings is filled
 * once in the constructor and then refreshed on the matching events.
 */
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain.Command;
using Application =  SpriteEditor.Application;

namespace SpriteEditor.ViewModel
{
    /// <summary>
    /// 手前ヘッダビュー
    /// </summary>
    internal class LayerListHeaderViewModel
    {
        public readonly BindManager Bind;

        Application.EditorStatusNotifierAppService editorStatus;
        Application.CurrentLayerAppService currentLayer;
        Application.Command.CommandExecutorAppService cmd;

        public readonly BindingObject<bool> AlphaEnabled = new();
        public readonly BindingObject<float> AlphaValue = new();
        public readonly BindingObject<bool> BlendModeEnabled = new();
        public readonly BindingObject<BlendMode> BlendModeValue = new();
        public readonly BindingObject<bool> IsTransparentLocked = new();
        public readonly BindingObject<bool> IsClipping = new();

        public LayerListHeaderViewModel(ViewModelArgs args)
        {
            Bind = args.BindManager;

            editorStatus = args.App.Editor.StatusNotifier;
            editorStatus.EvModeChanged += setEnabled;
            editorStatus.EvHasCurrentCanvasChanged += setEnabled;

            // 初期化
            setEnabled();

            currentLayer = args.App.Layer.Current;
            currentLayer.EvUpdated += setLayerInfo;

            // 初期化
            setLayerInfo();

            cmd = args.App.Command.Executor;
        }

        private void setEnabled()
        {
            AlphaEnabled.SetValue(editorStatus.IsModeNormal && editorStatus.HasCurrentCanvas);
            // Both flags use the same condition, so they always match: true only in normal mode
            // with a current canvas.
            BlendModeEnabled.SetValue(editorStatus.IsModeNormal && editorStatus.HasCurrentCanvas);
        }

        private void setLayerInfo()
        {
            AlphaValue.SetValue(currentLayer.Alpha);
            BlendModeValue.SetValue(currentLayer.BlendMode);
            IsTransparentLocked.SetValue(currentLayer.LockTransparent);
            IsClipping.SetValue(currentLayer.Clipping);
        }

        public void SetAlpha(float alpha)
        {
            currentLayer.SetAlpha(alpha);
        }

        public void SetBlendMode(BlendMode blendMode)
        {
            currentLayer.SetBlendMode(blendMode);
        }

        public void SwitchLayerPaperIsTransparentLocked()
        {
            // No value is passed, so IsTransparentLocked changes only when the current layer
            // service raises EvUpdated.
            cmd.Execute(CmdName.LayerLockTransparent, null);
        }

        public void SwitchLayerClipping()
        {
            cmd.Execute(CmdName.LayerClipping, null);
        }
    }
}
