
/*
 * Keeps the preview panel's label text, button enablement and camera-lock check state bound to the
 * language service and the current canvas slot. The zoom and camera-lock buttons are enabled
 * exactly when the slot is not empty. The lock check mirrors the canvas's PreviewLocked flag and
 * falls back to false when there is no canvas. All three setters run once at the end of the
 * constructor and again on the events wired to them.
 */
namespace SpriteEditor
{
    internal class PreviewViewModelProperties
    {
        #region フィールド

        public BindingObject<PreviewPropertiesStrings>
            Strings = new();

        public BindingObject<PreviewPropertiesEnabled>
            Enabled = new();

        public BindingObject<PreviewPropertiesSelected>
            Selected = new();

        private LanguageProvidingService language;

        private UiStateManager uiStateManager;

        #endregion




        #region コンストラクタ

        public PreviewViewModelProperties(
            ModelProvider models,
            ServiceProvider services
        )
        {
            this.language       = services.Language;

            this.language.EvChanged +=
                this.setLanguage;
            
            this.uiStateManager = services.UiStateManager;

            // Enabled is set from slot events, and once below so it matches the slot's
            // state at construction.
            this.uiStateManager.CurrentCanvas.Slot.EvChanged +=
                this.setEnabled;
            this.uiStateManager.CurrentCanvas.Slot.EvEmptied +=
                this.setEnabled;

            // setChecked also runs on lock toggles, which the slot's change and emptied events do
            // not cover.
            this.uiStateManager.CurrentCanvas.Slot.EvChanged +=
                this.setChecked;
            this.uiStateManager.CurrentCanvas.Slot.EvEmptied +=
                this.setChecked;
            this.uiStateManager.CurrentCanvas.Slot.EvPreviewLockedChanged +=
                this.setChecked;

            this.setLanguage();
            this.setEnabled();
            this.setChecked();
        }

        #endregion




        #region メソッド

        /// <summary>
        /// Only the camera-lock label is localized here, and it is rebuilt on each language change.
        /// </summary>
        private void setLanguage()
            => Strings.SetValue(new()
            {
                CameraLock
                    = language.Panels.Preview.Get("camera_lock")
            });


        /// <summary>
        /// All three flags read the same IsEmpty value, so they always agree.
        /// </summary>
        private void setEnabled()
            => this.Enabled.SetValue(new()
            {
                ZoomIn
                    = !uiStateManager.CurrentCanvas.Slot.IsEmpty,
                ZoomOut
                    = !uiStateManager.CurrentCanvas.Slot.IsEmpty,
                CameraLock
                    = !uiStateManager.CurrentCanvas.Slot.IsEmpty
            });


        /// <summary>
        /// Reads the canvas through CurrentCanvas, not the slot. With no canvas, CameraLock is set
        /// to false rather than left unchanged.
        /// </summary>
        private void setChecked()
        {
            if (uiStateManager.CurrentCanvas.Canvas == null)
            { Selected.SetValue(new() { CameraLock = false }); return; }


            Selected.SetValue(new()
            {
                CameraLock
                    = uiStateManager.CurrentCanvas.Canvas.PreviewLocked
            });
        }

        #endregion
    }
}
