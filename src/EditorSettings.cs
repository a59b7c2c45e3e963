/*
 * Loads the editor settings from a JSON file under user_data when constructed and writes them back
 * on Save. The constructor deserializes into EditorSettingsRoot, falls back to a fresh default
 * root when that fails, then calls Init. The public properties forward to that root's sections.
 * Loading and saving build the same serializer options, so the converters and case-sensitive names
 * match in both directions.
 */
using System.Text.Json;
// v0.0.1 - v0.3.1 エディタ設定ファイル
// user_data/settings.json
namespace SpriteEditor {
    internal class EditorSettings {
        // 定数
        private const string DIRECTIRY_PATH = "user_data";
        /// <summary>
        /// A relative path, so the file is resolved against the process's current working
        /// directory.
        /// </summary>
        private const string FILE_PATH = @$"{DIRECTIRY_PATH}\settings.json";

        // settings.jsonが読み込めない・見つからない場合、デフォルト値で生成する
        private EditorSettingsRoot root;

        // メイン
        public EditorSettingsMain Main => root.Main; // 言語・テーマ

        // ショートカットキー
        public EditorSettingsShortcutKeys ShortcutKeys => root.ShortcutKeys;

        // レイアウト
        public EditorSettingsLayout Layout => root.Layout;

        // 編集画面
        public EditorSettingsCanvasEdit CanvasEdit => root.CanvasEdit;

        // カラーピッカーカスタム
        public EditorSettingsColorPicker ColorPicker => root.ColorPicker;

        // パレット
        public EditorSettingsPalette Palette => root.Palette;

        // フレームアニメーション
        public EditorSettingsFrameAnimation FrameAnimation => root.FrameAnimation;

        // スプライトアニメーション
        public EditorSettingsSpriteAnimation SpriteAnimation => root.SpriteAnimation;

        // 作る
        public EditorSettings() {
            root = load();
            root.Init();
        }

        // 保存
        public void Save() {
            // Creates the folder first because WriteAllText does not create missing directories;
            // the whole file is then overwritten with compact single-line JSON.
            if (!System.IO.Directory.Exists(DIRECTIRY_PATH)) {
                System.IO.Directory.CreateDirectory(DIRECTIRY_PATH);
            }

            var options = getOptions();
            var json = JsonSerializer.Serialize(root, options);
            System.IO.File.WriteAllText(FILE_PATH, json);
        }

        // ファイルを読み込む、失敗したらデフォルト値を返す
        private EditorSettingsRoot load() {
            if (System.IO.File.Exists(FILE_PATH)) {
                var json = System.IO.File.ReadAllText(FILE_PATH);
                var options = getOptions();

                // Only deserialization is inside the try. Invalid JSON or a null result falls
                // through to the default root, while an exception from ReadAllText is not caught
                // here.
                try {
                    var read = JsonSerializer.Deserialize<EditorSettingsRoot>(json, options);
                    if (read != null) {
                        return read;
                    }
                } catch {
                }
            }

            return new EditorSettingsRoot();
        }

        // シリアライザオプションを返す
        private JsonSerializerOptions getOptions() {
            // Builds a new options object on each call; property names must match case exactly
            // when reading.
            return new JsonSerializerOptions {
                WriteIndented = false,
                PropertyNameCaseInsensitive = false,
                Converters = {
                    new JsonConverterPoint(),
                    new JsonConverterSize(),
                    new JsonConverterSizeF(),
                    new JsonConverterRectangle(),
                    new JsonConverterDuoColorStyle(),
                },
            };
        }
    }
}
