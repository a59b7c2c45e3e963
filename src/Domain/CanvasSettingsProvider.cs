/*
 * Builds the values a new canvas is created with from the editor settings and keeps them current.
 * The constructor subscribes to the settings events and then fills the default name, the grid size
 * and Data once. A change to the undo limit, the marquee transparency or the thumbnail size
 * rebuilds Data and raises EvUpdated. A change to the session canvas defaults only refreshes
 * DefaultGridSize and raises nothing. The default name is read from the text resources once and is
 * not refreshed afterwards.
 */
using SpriteEditor.Domain.Settings;
using SpriteEditor.DataTransferObject;
using SpriteEditor.Resources;

namespace SpriteEditor.Domain
{
    /// <summary>
    /// Canvasを生成するさいに参照する設定値を提供するクラス。
    /// 値をフィルタリングしたり簡単な編集を施したりしたうえで提供する。
    /// </summary>
    class CanvasSettingsProvider
    {
        /// <summary>
        /// 表示名を取得する。
        /// </summary>
        public string DefaultName { get; private set; }
        /// <summary>
        /// 作成するさいのマス目のサイズを取得する。
        /// </summary>
        public Size DefaultGridSize { get; private set; }

        /// <summary>
        /// Each rebuild assigns a new CanvasSettingsData instance, so a reference taken earlier
        /// keeps the old values.
        /// </summary>
        public CanvasSettingsData Data { get; private set; }

        /// <summary>
        /// Canvasの設定値（Dataプロパティ）が更新されると発生する。
        /// </summary>
        public event Action? EvUpdated;

        public CanvasSettingsProvider(EditorSettings settings)
        {
            this.settings = settings;
            settings.CanvasEdit.EvUndoLimitChanged += updateData;
            settings.ToolOptions.EvMarqueeTransparentModeChanged += updateData;
            settings.SpriteAnimation.EvThumbnailSizeChanged += updateData;
            // Grid changes only reset DefaultGridSize and raise no EvUpdated.
            settings.Session.EvCanvasDefaultChanged += updateGrid;

            this.updateName();
            updateGrid();
            // Runs last so that Data is set before the constructor returns. EvUpdated also fires
            // here, but nothing can have subscribed yet.
            updateData();
        }

        private void updateName()
        {
            DefaultName = Text.Canvas_DefaultCanvas;
        }
        private void updateGrid()
        {
            DefaultGridSize = new Size(settings.Session.GridW, settings.Session.GridH);
        }
        private void updateData()
        {
            var thumbnailSize = settings.SpriteAnimation.GetThumbnailSize();
            // The stored thumbnail size is scaled by the DPI factor, e.g. 64x64 at a scale of 1.5
            // becomes 96x96.
            thumbnailSize = new Size(
                Brabenia.RoundI(thumbnailSize.Width * WindowsGUI.GetDpiScale()),
                Brabenia.RoundI(thumbnailSize.Height * WindowsGUI.GetDpiScale())
            );
            Data = new CanvasSettingsData(
                settings.CanvasEdit.UndoLimit,
                Text.Canvas_DefaultLayer,
                Text.Canvas_DefaultFolder,
                Text.Canvas_DefaultFrame,
                Text.Canvas_DefaultCopy,
                thumbnailSize,
                settings.ToolOptions.MarqueeTransparentMode
            );
            EvUpdated?.Invoke();
        }

        private EditorSettings settings;
    }
}
