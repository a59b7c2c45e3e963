// v0.3.1 
// セッション情報のルート
namespace SpriteEditor {
    /// <summary>
    /// Root object of the session JSON. Each section sits in a private JsonInclude property, so the
    /// serializer writes and reads it under its declared name, such as tool_options. The matching
    /// JsonIgnore public getter lets callers reach the section without replacing it or adding a
    /// second key.
    /// </summary>
    internal class EditorSessionRoot {
        // ツール選択からレイヤー表示状態までのセッション情報
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionFile file { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionFile File => file;

        // ツールオプション
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionToolOptions tool_options { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionToolOptions ToolOptions => tool_options;

        // ウィンドウ位置及びグリッド・出力倍率等 ※表示状態と作業状態に支障が無いものだけ
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionWindows windows { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionWindows Windows => windows;

        // 編集画面の表示状態
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionCanvasEdit canvas_edit { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionCanvasEdit CanvasEdit => canvas_edit;

        // フレームアニメーション
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionFrameAnimation frame_animation { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionFrameAnimation FrameAnimation => frame_animation;

        // スプライトアニメーション
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionSpriteAnimation sprite_animation { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionSpriteAnimation SpriteAnimation => sprite_animation;

        /// <summary>
        /// Forwards only to the file section's Init; the other five sections have no initialization
        /// step here and keep their defaults or loaded values.
        /// </summary>
        public void Init() {
            file.Init();
        }
    }
}
