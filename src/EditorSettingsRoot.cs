// 設定ファイルのルート
namespace SpriteEditor {
    /// <summary>
    /// Root of the settings JSON. Each section is a private JsonInclude property created with
    /// defaults and exposed through a JsonIgnore getter, so callers can reach a section but not
    /// replace it, and each section appears once in the file under its declared name.
    /// </summary>
    internal class EditorSettingsRoot {
        // メイン
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSettingsMain main { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSettingsMain Main => main;

        // ショートカットキー
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSettingsShortcutKeys shortcut_keys { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSettingsShortcutKeys ShortcutKeys => shortcut_keys;

        // レイアウト
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSettingsLayout layout { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSettingsLayout Layout => layout;

        // 編集画面
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSettingsCanvasEdit canvas_edit { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSettingsCanvasEdit CanvasEdit => canvas_edit;

        // カラーピッカーカスタム
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSettingsColorPicker color_picker { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSettingsColorPicker ColorPicker => color_picker;

        // パレット
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSettingsPalette palette { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSettingsPalette Palette => palette;

        // フレームアニメーション
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSettingsFrameAnimation frame_animation { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSettingsFrameAnimation FrameAnimation => frame_animation;

        // スプライトアニメーション
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSettingsSpriteAnimation sprite_animation { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSettingsSpriteAnimation SpriteAnimation => sprite_animation;

        /// <summary>
        /// Has an empty body; EditorSettings calls it after every load, including the default
        /// fallback, so any setup placed here runs in both cases.
        /// </summary>
        public void Init() {
        }
    }
}
