/*
 * Renames the current layer of the canvas that was current at construction; the starting name is
 * read then, and Execute sets the new name through the canvas commands.
 */
using SpriteEditor.Infrastructure;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Domain.Dialog;

namespace SpriteEditor.Application {
  internal class ModalRenameLayerAppService {
    public readonly string InitialName;
    private ICanvas canvas;

    public ModalRenameLayerAppService(CanvasRegistry registry) {
      canvas = registry.CurrentCanvas;
      InitialName = canvas.Layers.GetLayerInfoName(canvas.LayerSelector.GetCurrentLayer());
    }

    public void Execute(string name) {
      // The current layer is looked up again here, not kept from construction.
      canvas.Cmd.Layers.SetLayerInfoName(canvas.LayerSelector.GetCurrentLayer(), name);
    }
  }
}
