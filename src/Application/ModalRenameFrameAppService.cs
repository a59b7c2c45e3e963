/*
 * Renames the current frame of the canvas that was current at construction; the starting name is
 * read then, and Execute sets the new name through the canvas commands.
 */
using SpriteEditor.Infrastructure;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Domain.Dialog;

namespace SpriteEditor.Application {
  internal class ModalRenameFrameAppService {
    public readonly string InitialName;
    private ICanvas canvas;

    public ModalRenameFrameAppService(CanvasRegistry registry) {
      canvas = registry.CurrentCanvas;
      InitialName = canvas.Frames.GetFrameInfoName(canvas.FrameSelector.CurrentFrame);
    }

    public void Execute(string name) {
      // The current frame is looked up again here, not kept from construction.
      canvas.Cmd.Frames.SetFrameInfoName(canvas.FrameSelector.CurrentFrame, name);
    }
  }
}
