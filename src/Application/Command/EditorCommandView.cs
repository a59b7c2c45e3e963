/*
 * Zoom commands for the main canvas camera and the sprite camera. The main-camera ones read the
 * canvas from the main canvas slot taken at construction and ignore args.CurrentCanvas. The
 * sprite-camera ones use args.CurrentCanvas. Each returns without zooming when its canvas is null.
 */
using SpriteEditor.Domain;

namespace SpriteEditor.Application.Command
{
    internal class EditorCommandZoomIn : IEditorCommand
    {
        /// <summary>
        /// The slot is kept for the command's lifetime. Reading slot.Canvas at execution picks up
        /// whichever canvas the slot holds at that moment.
        /// </summary>
        private readonly ReadOnlyCanvasSlot slot;
        private readonly CanvasCameraService camera;

        public EditorCommandZoomIn(CanvasRegistry registry, CanvasCameraService camera)
        {
            this.slot = registry.GetMainCanvasSlot();
            this.camera = camera;
        }

        public void Execute(EditorCommandArgs args)
        {
            if (slot.Canvas != null)
            {
                camera.ZoomIn(slot.Canvas);
            }
        }
    }

    internal class EditorCommandZoomInSprite : IEditorCommand
    {
        private readonly CanvasSpriteCameraService spriteCamera;

        public EditorCommandZoomInSprite(CanvasSpriteCameraService spriteCamera)
        {
            this.spriteCamera = spriteCamera;
        }

        public void Execute(EditorCommandArgs args)
        {
            if (args.CurrentCanvas == null)
            {
                return;
            }
            spriteCamera.ZoomIn(args.CurrentCanvas);
        }
    }

    internal class EditorCommandZoomOut : IEditorCommand
    {
        /// <summary>
        /// Same slot rule as zoom in: the canvas is read from the stored main slot at execution,
        /// not from args.
        /// </summary>
        private readonly ReadOnlyCanvasSlot slot;
        private readonly CanvasCameraService camera;

        public EditorCommandZoomOut(CanvasRegistry registry, CanvasCameraService camera)
        {
            this.slot = registry.GetMainCanvasSlot();
            this.camera = camera;
        }

        public void Execute(EditorCommandArgs args)
        {
            if (slot.Canvas != null)
            {
                camera.ZoomOut(slot.Canvas);
            }
        }
    }

    internal class EditorCommandZoomOutSprite : IEditorCommand
    {
        private readonly CanvasSpriteCameraService spriteCamera;

        public EditorCommandZoomOutSprite(CanvasSpriteCameraService spriteCamera)
        {
            this.spriteCamera = spriteCamera;
        }

        public void Execute(EditorCommandArgs args)
        {
            if (args.CurrentCanvas == null)
            {
                return;
            }
            spriteCamera.ZoomOut(args.CurrentCanvas);
        }
    }
}
