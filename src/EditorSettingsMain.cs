/*
 * Keeps the main display settings (editor version, language and theme), each stored as a private
 * serialized string.
 */
using System;
// v0.0.1 - v0.3.1 いろんな表示設定
namespace SpriteEditor {
    internal class EditorSettingsMain {
        // エディタバージョン
        [System.Text.Json.Serialization.JsonInclude]
        private string version { get; set; } = Editor.EditorVersion.ToString();

        /// <summary>
        /// The getter parses the stored string into a new Version on every read, so a malformed
        /// value from the file throws there. The setter stores value.ToString(); for example, 1.2.3
        /// round-trips as "1.2.3".
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public Version Version {
            get {
                return new Version(version);
            }
            set {
                version = value.ToString();
            }
        }

        // 言語
        [System.Text.Json.Serialization.JsonInclude]
        private string language { get; set; } = "ja";

        [System.Text.Json.Serialization.JsonIgnore]
        public string Language => language;

        // テーマの状態（"light" or "dark"）
        [System.Text.Json.Serialization.JsonInclude]
        private string theme { get; set; } = "light";

        [System.Text.Json.Serialization.JsonIgnore]
        public string Theme {
            get {
                return theme;
            }
            set {
                // Any string is accepted, and EvThemeChanged fires only when it differs from the
                // current one.
                if (value != theme) {
                    theme = value;
                    EvThemeChanged();
                }

            }
        }
        public event Action EvThemeChanged = delegate { };
    }
}
