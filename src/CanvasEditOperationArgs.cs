/*
 * Defines the argument objects for canvas-edit mouse handling: raw pointer data from the
 * workspace, the same data combined with the target canvas and grid-snap flag for action handlers,
 * and the canvas passed when an action starts. Every field is readonly and set once in its
 * constructor. CanvasEditMouseActionArgs copies each field of a CanvasEditMouseEventArgs and adds
 * the two extras.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    // CanvasEditWorkspaceで操作を監視して渡す
    internal class CanvasEditMouseEventArgs
    {
        // ポインタが置かれているピクセルのスクリーン座標
        public readonly Point DevicePx;

        // ポインタが置かれているピクセルのキャンバス座標
        public readonly Point CanvasPx;

        public readonly DeviceButtonType Button;
        public readonly Keys ModifierKeys;

        // ホイールのときの移動量
        public readonly int Delta;

        public CanvasEditMouseEventArgs(Point devicePx, Point canvasPx, DeviceButtonType button, Keys modifierKeys, int delta = 0)
        {
            DevicePx = devicePx;
            CanvasPx = canvasPx;
            Button = button;
            ModifierKeys = modifierKeys;
            // Delta defaults to 0, so only wheel events need to pass it.
            Delta = delta;
        }
    }

    // CanvasEditOperationのイベントハンドラに渡す
    internal class CanvasEditMouseActionArgs
    {
        // ポインタが置かれているピクセルの座標
        public readonly Point DevicePx;

        // 置かれているピクセルがキャンバス外ならマウスの動きに従って外の座標が入る
        public readonly Point CanvasPx;

        public readonly DeviceButtonType Button;
        public readonly Keys ModifierKeys;
        public readonly int Delta;

        // グリッドスナップが有効か
        public readonly bool GridSnap;

        // 描画中のキャンバス
        public readonly ICanvas Canvas;

        /// <summary>
        /// Copies the raw event field by field, so later changes to the source object cannot affect
        /// the result.
        /// </summary>
        public CanvasEditMouseActionArgs(CanvasEditMouseEventArgs e, ICanvas canvas, bool gridSnap)
        {
            DevicePx = e.DevicePx;
            CanvasPx = e.CanvasPx;
            Button = e.Button;
            ModifierKeys = e.ModifierKeys;
            Delta = e.Delta;
            Canvas = canvas;
            GridSnap = gridSnap;
        }

        /// <summary>
        /// Only the copied event fields are printed; GridSnap and Canvas are left out.
        /// </summary>
        public override string ToString()
        {
            return $"{DevicePx.ToString()}, {CanvasPx.ToString()}, {Button.ToString()}, {ModifierKeys.ToString()}, {Delta.ToString()}";
        }
    }

    internal class CanvasEditMouseActionStartArgs
    {
        // 描画中のキャンバス
        public readonly ICanvas Canvas;

        public CanvasEditMouseActionStartArgs(ICanvas canvas)
        {
            Canvas = canvas;
        }
    }
}
