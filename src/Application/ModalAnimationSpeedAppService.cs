/*
 * Backs the animation speed dialog for the canvas that is current at construction. It exposes that
 * canvas's starting speed and writes the chosen fps back, rounded to an integer by
 * Brabenia.RoundI.
 */
using SpriteEditor.Infrastructure;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Domain.Dialog;

namespace SpriteEditor.Application {
  internal class ModalAnimationSpeedAppService {
    public readonly float InitialFps;
    private ICanvas canvas;

    public ModalAnimationSpeedAppService(CanvasRegistry registry) {
      canvas = registry.CurrentCanvas;
      InitialFps = canvas.AnimationSpeed;
    }

    public void Execute(float fps) {
      canvas.AnimationSpeed = Brabenia.RoundI(fps);
    }
  }
}
