using SpriteEditor.Domain;

namespace SpriteEditor.Application
{
    /// <summary>
    /// Zooms the main canvas for views that have no canvas of their own at hand. Does nothing
    /// without a canvas.
    /// </summary>
    internal class CurrentCanvasCameraAppService
    {
        private ReadOnlyCanvasSlot slot;
        private CanvasCameraService camera;

        public CurrentCanvasCameraAppService(CanvasRegistry registry, CanvasCameraService camera)
        {
            slot = registry.GetMainCanvasSlot();
            this.camera = camera;
        }

        public void ZoomIn()
        {
            if (slot.Canvas != null) camera.ZoomIn(slot.Canvas);
        }

        public void ZoomOut()
        {
            if (slot.Canvas != null) camera.ZoomOut(slot.Canvas);
        }
    }
}
