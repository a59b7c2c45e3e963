/*
 * Thin bridge between the canvas size window and UiStateManager.SubWindow.CanvasSize. Call order:
 * Init starts the edit, Update passes each change of the four edges, and Finalize ends the edit
 * with the ok flag. Finalize also saves the window location and anchor into the session, which is
 * where InitialLocation and OriginalAnchor read from on the next opening. Size and grid values are
 * read live from the state manager.
 */
using System.Drawing;

namespace SpriteEditor {
    internal class SubWindowCanvasSizeViewModel {

        public readonly ThemeProvidingService Theme;
        public readonly SubWindowCanvasSizeViewModelProperties Properties;

        private EditorSession session;
        private UiStateManager uiStateManager;
		public Point InitialLocation { get { return session.Windows.SubCanvasSize.Location; } }
		public Point OriginalAnchor { get { return session.Windows.SubCanvasSize.Anchor; } }
		public int OriginalWidth { get { return uiStateManager.SubWindow.CanvasSize.OriginalSize.Width; } }
        public int OriginalHeight { get { return uiStateManager.SubWindow.CanvasSize.OriginalSize.Height; } }
		public Size GridSize { get { return uiStateManager.SubWindow.CanvasSize.GridSize; } }
        public bool GridVisible { get { return uiStateManager.SubWindow.CanvasSize.GridVisible; } }

		public SubWindowCanvasSizeViewModel(ModelProvider models, ServiceProvider services) {
			Theme = services.Theme;
			Properties = new SubWindowCanvasSizeViewModelProperties(models, services);

			session = models.Session;
			uiStateManager = services.UiStateManager;
        }
		public void Init() {
			uiStateManager.SubWindow.CanvasSize.Start();
		}

        /// <summary>
        /// The edit is ended before location and anchor are stored; the ok flag is passed to End
        /// unchanged.
        /// </summary>
        public void Finalize(bool ok, Point location, Point anchor) {
			uiStateManager.SubWindow.CanvasSize.End(ok);
			session.Windows.SubCanvasSize.Location = location;
			session.Windows.SubCanvasSize.Anchor = anchor;
		}

        public void Update(int left, int top, int right, int bottom) {
			uiStateManager.SubWindow.CanvasSize.Update(left, top, right, bottom);
        }

	}
}
