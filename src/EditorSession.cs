/*
 * Keeps per-user editor state between runs as JSON at user_data\session.json, a relative path
 * resolved against the working directory. The constructor loads it once and Save rewrites the
 * whole file. The sub-session classes store their data in private JsonInclude members whose
 * snake_case names are the JSON keys, and expose them through JsonIgnore wrappers; the wrappers
 * for grid snap and onion skin raise their change events only when the value actually changes. The
 * recent-files list is kept most-recent-first, capped at ten and pruned of paths that no longer
 * exist.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SpriteEditor
{
    /// <summary>
    /// プログラム起動中の一時データ
    /// </summary>
    internal class EditorSession
    {
        /// <summary>
        /// 保存ファイルパス
        /// </summary>
        private const string FILE_PATH = @"user_data\session.json";


        /// <summary>
        /// Never null after construction, since load falls back to a fresh root.
        /// </summary>
        private EditorSessionRoot root;

        /// <summary>
        /// ファイルのセッション
        /// </summary>
        public EditorSessionFile File => root.File;

        /// <summary>
        /// ツールオプション セッションデータ
        /// </summary>
        public EditorSessionToolOptions ToolOptions => root.ToolOptions;

        /// <summary>
        /// ウィンドウのセッションデータ
        /// </summary>
        public EditorSessionWindows Windows => root.Windows;

        /// <summary>
        /// キャンバス編集のセッションデータ
        /// </summary>
        public EditorSessionCanvasEdit CanvasEdit => root.CanvasEdit;

        /// <summary>
        /// フレームアニメーションのセッションデータ
        /// </summary>
        public EditorSessionFrameAnimation FrameAnimation => root.FrameAnimation;

        /// <summary>
        /// スプライトアニメーションのセッションデータ
        /// </summary>
        public EditorSessionSpriteAnimation SpriteAnimation => root.SpriteAnimation;

        public EditorSession()
        {
            root = load();
        }

        /// <summary>
        /// ファイルを保存する
        /// </summary>
        public void Save()
        {
            JsonSerializerOptions options = getOptions();
            string jsonString = JsonSerializer.Serialize(root, options);
            // Overwrites any existing file; if the user_data folder does not exist, WriteAllText
            // throws.
            System.IO.File.WriteAllText(FILE_PATH, jsonString);
        }

        /// <summary>
        /// ファイルを読み込む
        /// </summary>
        private EditorSessionRoot load()
        {
            // A missing file simply yields default settings.
            if (System.IO.File.Exists(FILE_PATH))
            {
                string jsonString = System.IO.File.ReadAllText(FILE_PATH);
                JsonSerializerOptions options = getOptions();
                // Deserialize returns null only for a JSON null literal; malformed JSON throws
                // JsonException out of the constructor.
                EditorSessionRoot? root = JsonSerializer.Deserialize<EditorSessionRoot>(jsonString, options);
                if (root != null)
                {
                    // Init runs only on a root read from disk, not on the fresh default.
                    root.Init();
                    return root;
                }
            }

            return new EditorSessionRoot();
        }

        /// <summary>
        /// シリアライズ時の設定を返す
        /// </summary>
        private JsonSerializerOptions getOptions()
        {
            // The same options serve reading and writing, so the Point, Size and Rectangle
            // converters define both directions of the format; with case-sensitive matching,
            // stored keys must match the member names exactly.
            return new JsonSerializerOptions()
            {
                WriteIndented = false,
                PropertyNameCaseInsensitive = false,
                Converters =
                {
                    new JsonConverterPoint(),
                    new JsonConverterSize(),
                    new JsonConverterRectangle(),
                }
            };
        }
    }

    #region sub sessions

    /// <summary>
    /// キャンバス編集のセッションデータ
    /// </summary>
    internal class EditorSessionCanvasEdit
    {
        /// <summary>
        /// グリッド吸着
        /// </summary>
        [JsonInclude]
        private bool grid_snap { get; set; }

        /// <summary>
        /// グリッド吸着
        /// </summary>
        [JsonIgnore]
        public bool GridSnap
        {
            get { return grid_snap; }
            set
            {
                // Assigning the current value again raises no event; the event starts with a no-op
                // handler, so Invoke needs no null check.
                if (value != grid_snap)
                {
                    grid_snap = value;
                    EvGridSnapChanged.Invoke();
                }
            }
        }
        /// <summary>
        /// グリッド表示状態変更時に実行されるイベント
        /// </summary>
        public event Action EvGridSnapChanged = () => { };
    }

    /// <summary>
    /// ファイルのセッション
    /// </summary>
    internal class EditorSessionFile
    {
        /// <summary>
        /// 最大保存件数
        /// </summary>
        private const int RECENT_FILE_COUNT_MAX = 10;

        /// <summary>
        /// 保存するファイルリスト
        /// </summary>
        [JsonInclude]
        private List<string> recent_files { get; set; } = [];

        /// <summary>
        /// Stays an empty string when the stored file has no such key.
        /// </summary>
        [JsonInclude]
        private string last_saved_directory_path = "";

        /// <summary>
        /// 最近開いたファイルのリストが更新されると実行されるイベント
        /// </summary>
        public event Action? EvRecentFilesChanged;

        /// <summary>
        /// 履歴が空かどうかを取得する
        /// </summary>
        [JsonIgnore]
        public bool RecentFilesIsEmpty
        {
            get { return recent_files.Count == 0; }
        }

        /// <summary>
        /// 最後に保存したディレクトリパスを取得/設定する
        /// </summary>
        [JsonIgnore]
        public string LastSavedDirectoryPath
        {
            get { return last_saved_directory_path; }
            set { last_saved_directory_path = value; }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            // Drops stored paths whose files have since disappeared.
            RefreshRecentFiles();
        }

        /// <summary>
        /// 最近開いたファイルの履歴に追加する
        /// </summary>
        /// <param name="filePath">フルパス</param>
        public void AddRecentFiles(string filePath)
        {
            // Moves an existing entry to the front instead of duplicating it: adding b to [a,b,c]
            // gives [b,a,c].
            recent_files.Remove(filePath);
            recent_files.Insert(0, filePath);

            // Trims from the end, so with ten entries a new path pushes out the oldest.
            while (recent_files.Count > RECENT_FILE_COUNT_MAX)
                recent_files.RemoveAt(recent_files.Count - 1);

            // RefreshRecentFiles may already raise EvRecentFilesChanged, so one call can raise it
            // twice.
            RefreshRecentFiles();
            EvRecentFilesChanged?.Invoke();
        }

        /// <summary>
        /// 最近開いたファイルの履歴を返す
        /// </summary>
        /// <returns>フルパスの配列</returns>
        public string[] GetRecentFiles()
        {
            // Returns a copy, so callers cannot alter the stored list through it.
            return recent_files.ToArray();
        }

        /// <summary>
        /// 最近開いたファイルの履歴をチェックして、無いファイルを削除する
        /// </summary>
        public void RefreshRecentFiles()
        {
            bool removed = false;
            for (int i = 0; i < recent_files.Count; i++)
            {
                // Here File resolves to System.IO.File; EditorSession must qualify it because its
                // own File property would shadow it.
                if (!File.Exists(recent_files[i]))
                {
                    recent_files.RemoveAt(i);
                    // Steps back so the entry that slid into this index is checked too: with [x,y]
                    // and x missing, i returns to 0 and y is tested.
                    i--;
                    removed = true;
                }
            }
            // Raised at most once per refresh, however many entries were removed.
            if (removed)
                EvRecentFilesChanged?.Invoke();
        }
    }

    /// <summary>
    /// フレームアニメーションのセッションデータ
    /// </summary>
    internal class EditorSessionFrameAnimation
    {
        /// <summary>
        /// オニオンスキンの表示状態
        /// </summary>
        [JsonInclude]
        private bool onionskin_visible { get; set; }

        /// <summary>
        /// フレームアニメーションのオニオンスキンの表示状態を取得/設定する
        /// </summary>
        [JsonIgnore]
        public bool OnionSkinVisible
        {
            get { return onionskin_visible; }
            set
            {
                // Same rule as grid snap: only a real change raises the event.
                if (value != onionskin_visible)
                {
                    onionskin_visible = value;
                    EvOnionSkinVisibleChanged.Invoke();
                }
            }
        }
        /// <summary>
        /// オニオンスキン表示状態変更時に実行されるイベント
        /// </summary>
        public event Action EvOnionSkinVisibleChanged = () => { };
    }

    #endregion

}
