/*
 * Keeps editor settings as indented JSON in settings.json inside a user_data folder, resolved
 * relative to the current working directory. Serialization goes through the source-generated
 * SqJsonContext. Load reads and deserializes the file, and Save creates the folder when needed and
 * overwrites the file. CanLoad lets callers check first, since Load throws NotFound when the file
 * is absent.
 */
using SpriteEditor.Domain.Settings;

namespace SpriteEditor.Windows
{
    class WindowsSettingsStorage : IEditorSettingsStorage
    {
        // user_dataを置くフォルダのパス
        private const string FOLDER_PATH = "user_data";

        // settings.jsonファイルのパス
        // Path.Combine gives user_data\settings.json on Windows; under Mono, File.Exists does not
        // map a backslash path even with MONO_IOMAP=all, so the separator comes from the system.
        private static readonly string FILE_PATH = System.IO.Path.Combine(FOLDER_PATH, "settings.json");

        public bool CanLoad()
        {
            // Only existence is checked. A file that exists but does not parse still makes CanLoad
            // true, while Load on it fails inside the deserializer.
            return System.IO.File.Exists(FILE_PATH);
        }

        public EditorSettings Load()
        {
            if (System.IO.File.Exists(FILE_PATH))
            {
                // jsonを開く
                var json = System.IO.File.ReadAllText(FILE_PATH);

                // SqJsonContext.Default supplies the generated type information for
                // EditorSettings, which is its only registered type.
                var options = new System.Text.Json.JsonSerializerOptions
                {
                    TypeInfoResolver = SqJsonContext.Default
                };
                var settings = System.Text.Json.JsonSerializer.Deserialize<EditorSettings>(json, options);

                // A file holding the JSON literal null deserializes to null and is treated like a
                // missing file.
                if (settings != null)
                {
                    return settings;
                }
            }

            throw new SqException(SqExceptionID.NotFound);
        }

        public void Save(EditorSettings settings)
        {
            // Serializeの設定（設定値が入っているクラスから型情報を探します）
            var options = new System.Text.Json.JsonSerializerOptions
            {
                TypeInfoResolver = SqJsonContext.Default,
                WriteIndented = true            // インデント（データの中の見やすさのための空白）を入れるかどうか
            };

            // 新規作成するなら、新しいフォルダを作る
            if (!System.IO.Directory.Exists(FOLDER_PATH))
            {
                // Without the folder, the WriteAllText call below would fail with
                // DirectoryNotFoundException on the first save.
                System.IO.Directory.CreateDirectory(FOLDER_PATH);
            }

            // Jsonに変換
            var json = System.Text.Json.JsonSerializer.Serialize(settings, options);

            // jsonを記録
            System.IO.File.WriteAllText(FILE_PATH, json);
        }
    }
}
