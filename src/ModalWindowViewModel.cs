/*
 * Turns show requests from UiStateManager's modal window state into events for the view, each
 * carrying a newly built view model for the requested window. The view subscribes to the Ev events
 * and opens the matching window. Since every request builds a fresh view model, each opening
 * starts from current state, such as the editor settings snapshot. Editor settings arrives through
 * its own event so the requested start page can travel with it.
 */
namespace SpriteEditor {
    internal class ModalWindowViewModel {

        /// <summary>
        /// Each event starts with an empty delegate, so Invoke works even when the view has not
        /// subscribed.
        /// </summary>
        public event Action<ModalWindowEditorSettingsViewModel, EditorSettingsPageType> EvRequestToShowEditorSettings = delegate{ };
        public event Action<ModalWindowNewCanvasViewModel> EvRequestToShowNewCanvas = delegate{ };
		public event Action<ModalWindowExportImageViewModel> EvRequestToShowExportImage = delegate { };
        public event Action<ModalWindowExportFramesViewModel> EvRequestToShowExportFrames = delegate { };
		public event Action<ModalWindowRenameLayerViewModel> EvRequestToShowRenameLayer = delegate { };
        public event Action<ModalWindowRenameFrameViewModel> EvRequestToShowRenameFrame = delegate { };
		public event Action<ModalWindowFrameAnimationSpeedViewModel> EvRequestToShowFrameAnimationSpeed = delegate { };
		public event Action<ModalWindowAboutViewModel> EvRequestToShowAbout = delegate { };

        /// <summary>
        /// Kept only to build view models when a request arrives.
        /// </summary>
        ModelProvider models;
		ServiceProvider services;

        public ModalWindowViewModel(ModelProvider models, ServiceProvider services) {
			this.models = models;
			this.services = services;
			

			services.UiStateManager.ModalWindow.EvRequestToShow += onRequestToShow;
            services.UiStateManager.ModalWindow.EvRequestToShowEditorSettings += onRequestToShowEditorSettings;
		}

        private void onRequestToShow(ModalWindowType type) {
			// No default case, so a window type without a case here raises no event.
			switch (type) {
				case ModalWindowType.NewCanvas:
                    EvRequestToShowNewCanvas.Invoke(new ModalWindowNewCanvasViewModel(models, services));
                    break;
				case ModalWindowType.ExportImage:
                    EvRequestToShowExportImage.Invoke(new ModalWindowExportImageViewModel(models, services));
                    break;
				case ModalWindowType.ExportFrames:
                    EvRequestToShowExportFrames.Invoke(new ModalWindowExportFramesViewModel(models, services));
                    break;
                case ModalWindowType.RenameLayer:
                    EvRequestToShowRenameLayer.Invoke( new ModalWindowRenameLayerViewModel(models, services));
                    break;
                case ModalWindowType.RenameFrame:
                    EvRequestToShowRenameFrame.Invoke(new ModalWindowRenameFrameViewModel(models, services));
                    break;
                case ModalWindowType.FrameAnimationSpeed:
                    EvRequestToShowFrameAnimationSpeed.Invoke(new ModalWindowFrameAnimationSpeedViewModel(models, services));
                    break;
				case ModalWindowType.About:
					EvRequestToShowAbout.Invoke(new ModalWindowAboutViewModel(models, services));
					break;
			}
		}
		/// <summary>
		/// Passes the start page through unchanged to the view.
		/// </summary>
		private void onRequestToShowEditorSettings(EditorSettingsPageType startPage) {
			EvRequestToShowEditorSettings.Invoke(new ModalWindowEditorSettingsViewModel(models, services), startPage);
		}
	}
}
