/*
 * Backs the animation speed window. The constructor reads the current canvas's speed into
 * OriginalFps. SetFps writes each new value straight to the canvas, and Finalize stores the window
 * location in the session. The slot is kept rather than the canvas, so Canvas is read again at
 * each call.
 */
using System.Drawing;

namespace SpriteEditor {
    internal class ModalWindowFrameAnimationSpeedViewModel {

        public readonly ThemeProvidingService Theme;
		public readonly ModalWindowFrameAnimationSpeedViewModelProperties Properties;

        private EditorSession session;
        private ReadOnlyCanvasSlot current;

        public Point InitialLocation {
			get {
				return session.Windows.SubFrameAnimationSpeed;
            }
        }
		/// <summary>
		/// Keeps 15 when no canvas is open at construction.
		/// </summary>
		public float OriginalFps { get; private set; } = 15;

        public ModalWindowFrameAnimationSpeedViewModel(ModelProvider models, ServiceProvider services) {
            session = models.Session;

            Theme = services.Theme;
            Properties = new ModalWindowFrameAnimationSpeedViewModelProperties(models, services);
            current = services.UiStateManager.CurrentCanvas.Slot;

            init();
        }

        private void init() {
			if (current.Canvas == null) { return; }
            OriginalFps = current.Canvas.AnimationSpeed;
        }


        public void Finalize(Point location) {
			session.Windows.SubFrameAnimationSpeed = location;
        }

		public void SetFps(float fps) {
			// Does nothing when the slot holds no canvas.
			if (current.Canvas == null) { return; }
			current.Canvas.AnimationSpeed = fps;
        }
    }
}
