/*
 * Backs the new-canvas dialog. Its starting size and grid values come from the session settings,
 * and Execute builds intermediate data from the chosen values, generates a canvas and registers
 * it.
 */
using System.Drawing;
using SpriteEditor.Infrastructure;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Domain.Dialog;

namespace SpriteEditor.Application {
  internal class ModalNewCanvasAppService {
    private EditorSettings settings;
    private CanvasRegistry registry;
    private CanvasGenerator generator;

    public Size InitialCanvasSize => new Size(settings.Session.CanvasW, settings.Session.CanvasH);
    public bool InitialGridVisible => settings.Session.GridVisible;
    public Size InitialGridSize => new Size(settings.Session.GridW, settings.Session.GridH);

    public ModalNewCanvasAppService(EditorSettings settings, CanvasRegistry registry, CanvasGenerator generator) {
      this.settings = settings;
      this.registry = registry;
      this.generator = generator;
    }

    public void Execute(Size canvasSize, bool gridVisible, Size gridSize) {
      var med = IntermediateDataGenerator.Generate(canvasSize, gridSize, gridVisible);
      var canvas = generator.Generate(med);
      // If generation yields null, nothing is registered and the chosen values are not stored. On
      // success they become the session defaults that the next dialog starts with.
      if(canvas != null) {
        registry.AddCanvas(canvas);
        settings.Session.SetCanvasDefault(canvasSize, gridVisible, gridSize);
      }
    }
  }
}
