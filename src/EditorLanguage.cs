using System.Text.Json;
using System.Text.Json.Serialization;

namespace SpriteEditor
{
    /// <summary>
    /// エディタの言語
    /// </summary>
    internal class EditorLanguage
    {
        /// <summary>
        /// 言語のID
        /// </summary>
        private string languageId;

        /// <summary>
        /// JSONインスタンスのルート
        /// </summary>
        private EditorLanguageRoot root;

        /// <summary>
        /// 言語ファイルのルートインスタンス
        /// </summary>
        public EditorLanguageRoot Root => root;

        /// <summary>
        /// 言語が変更された時に実行されるイベント
        /// </summary>
        public event Action EvChanged = () => { };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="languageId">言語のID</param>
        public EditorLanguage(string languageId)
        {
            // languageId must be set before loadRoot, because it forms the resource name.
            this.languageId = languageId;
            root = loadRoot();
        }

        #region loading

        /// <summary>
        /// 言語セットを読み込む
        /// </summary>
        /// <returns></returns>
        private EditorLanguageRoot loadRoot()
        {
            // The resource name is built from the language id. For example, id "en" gives
            // "languages.en.json".
            string? jsonString = ResourceManager.GetJson($"languages.{languageId}.json");
            JsonSerializerOptions options = getOptions();

            if (jsonString != null)
            {
                EditorLanguageRoot? root = JsonSerializer.Deserialize<EditorLanguageRoot>(jsonString, options);
                if (root != null)
                    return root;
            }
            // If the resource is missing or parses to null, an empty root is used. Every lookup
            // then returns "#" plus the key instead of failing.
            return new EditorLanguageRoot();
        }
        /// <summary>
        /// デシリアライズ時の設定を返す
        /// </summary>
        private static JsonSerializerOptions getOptions()
        {
            // Matching is case-sensitive, so JSON keys must equal the snake_case member names
            // exactly. The converter turns each EditorLanguageReader section into a flat string
            // dictionary.
            return new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                Converters = { new JsonConverterLanguageReader() },
            };
        }

        #endregion

        #region format

        /// <summary>
        /// テキスト内の指定文字列を置換して返す
        /// </summary>
        /// <param name="text">変換するテキスト</param>
        /// <param name="v0">変換する文字列</param>
        /// <returns></returns>
        public static string Format(string text, int v0)
        {
            // The number is converted with the current culture.
            return format(text, [v0.ToString()]);
        }
        /// <summary>
        /// テキスト内の指定文字列を置換して返す
        /// </summary>
        /// <param name="text">変換するテキスト</param>
        /// <param name="v0">変換する文字列</param>
        /// <returns></returns>
        public static string Format(string text, float v0)
        {
            // The number is converted with the current culture, so the decimal separator follows
            // the user's locale.
            return format(text, [v0.ToString()]);
        }
        /// <summary>
        /// テキスト内の指定文字列を置換して返す
        /// </summary>
        /// <param name="text">変換するテキスト</param>
        /// <param name="v0">変換する文字列</param>
        /// <returns></returns>
        public static string Format(string text, string v0)
        {
            return format(text, [v0]);
        }
        /// <summary>
        /// テキスト内の指定文字列を置換して返す
        /// </summary>
        /// <param name="text">変換するテキスト</param>
        /// <param name="v0">変換する文字列</param>
        /// <param name="v1">変換する文字列</param>
        /// <returns></returns>
        public static string Format(string text, string v0, string v1)
        {
            return format(text, [v0, v1]);

        }
        /// <summary>
        /// テキスト内の指定文字列を置換して返す
        /// </summary>
        /// <param name="text">変換するテキスト</param>
        /// <param name="variables">text内の変換する文字列</param>
        /// <returns></returns>
        private static string format(string text, string[] variables)
        {
            // Values are placed by order, not by the digit in the marker. "\1" and "\0" both take
            // the next value in turn.
            string[] texts = splitText(text);
            string res = "";
            int i = 0;
            if (text.Length >= 3 && text[0..3] == "\\0")
            {
                while (true)
                {
                    if (i >= variables.Length) break;
                    res += variables[i];
                    if (i >= texts.Length) break;
                    res += texts[i];
                    i++;
                }
            }
            else
            {
                // Text pieces and values alternate. For example, "Size \0 x \1" with ["16","32"]
                // splits into ["Size ", " x ", ""] and gives "Size 16 x 32".
                while (true)
                {
                    if (i >= texts.Length) break;
                    res += texts[i];
                    // Extra values beyond the markers are dropped. If there are fewer values than
                    // markers, the remaining text pieces are lost after the last value.
                    if (i >= variables.Length) break;
                    res += variables[i];
                    i++;
                }
            }
            return res;
        }
        private static string[] splitText(string text)
        {
            // Only single-digit markers are recognized. "\10" splits at "\1" and leaves a literal
            // "0".
            return text.Split(["\\0", "\\1", "\\2", "\\3", "\\4", "\\5", "\\6", "\\7", "\\8", "\\9"], StringSplitOptions.None);
        }
        #endregion
    }


    /// <summary>
    /// 言語ファイルのルート
    /// </summary>
    internal class EditorLanguageRoot
    {
        /// <summary>
        /// 全般
        /// </summary>
        [JsonInclude]
        private EditorLanguageGeneral general { get; set; } = new();
        /// <summary>
        /// パネル操作
        /// </summary>
        [JsonInclude]
        private EditorLanguagePanels panels { get; set; } = new();
        /// <summary>
        /// メインウィンドウ
        /// </summary>
        [JsonInclude]
        private EditorLanguageMainWindow main_window { get; set; } = new();
        /// <summary>
        /// サブウィンドウ
        /// </summary>
        [JsonInclude]
        private EditorLanguageSubWindow sub_windows { get; set; } = new();
        /// <summary>
        /// キャンバス
        /// </summary>
        [JsonInclude]
        private EditorLanguageCanvas canvas { get; set; } = new();
        /// <summary>
        /// ツール
        /// </summary>
        [JsonInclude]
        private EditorLanguageTools tools { get; set; } = new();
        /// <summary>
        /// ステータスバーコンテンツ
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader status_bar_contents { get; set; } = new();
        /// <summary>
        /// アクション
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader actions { get; set; } = new();
        /// <summary>
        /// 指示文
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader instructions { get; set; } = new();
        /// <summary>
        /// アラートメッセージ
        /// </summary>
        [JsonInclude]
        private EditorLanguageAlerts alerts { get; set; } = new();

        /// <summary>
        /// 全般
        /// </summary>
        [JsonIgnore]
        public EditorLanguageGeneral General => general;
        /// <summary>
        /// パネル操作
        /// </summary>
        [JsonIgnore]
        public EditorLanguagePanels Panels => panels;
        /// <summary>
        /// メインウィンドウ
        /// </summary>
        [JsonIgnore]
        public EditorLanguageMainWindow MainWindow => main_window;
        /// <summary>
        /// サブウィンドウ
        /// </summary>
        [JsonIgnore]
        public EditorLanguageSubWindow SubWindows => sub_windows;
        /// <summary>
        /// キャンバス
        /// </summary>
        [JsonIgnore]
        public EditorLanguageCanvas Canvas => canvas;
        /// <summary>
        /// ツール
        /// </summary>
        [JsonIgnore]
        public EditorLanguageTools Tools => tools;
        /// <summary>
        /// ステータスバーコンテンツ
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader StatusBarContents => status_bar_contents;
        /// <summary>
        /// アクション
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Actions => actions;
        /// <summary>
        /// 指示文
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Instructions => instructions;
        /// <summary>
        /// アラートメッセージ
        /// </summary>
        [JsonIgnore]
        public EditorLanguageAlerts Alerts => alerts;
    }

    /// <summary>
    /// 言語ファイル 全般項目
    /// </summary>
    internal class EditorLanguageGeneral
    {
        /// <summary>
        /// 名前
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader names { get; set; } = new();
        /// <summary>
        /// ボタン
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader buttons { get; set; } = new();

        /// <summary>
        /// 名前
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Names => names;
        /// <summary>
        /// ボタン
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Buttons => buttons;
    }

    /// <summary>
    /// 言語ファイル パネルの項目
    /// </summary>
    internal class EditorLanguagePanels
    {
        /// <summary>
        /// キャンバス編集
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader canvas_edit { get; set; } = new();
        /// <summary>
        /// ツールメニュー
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader tool_menu { get; set; } = new();
        /// <summary>
        /// ツールオプション
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader tool_option { get; set; } = new();
        /// <summary>
        /// カラーピッカー
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader color_picker { get; set; } = new();
        /// <summary>
        /// パレット
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader palette { get; set; } = new();
        /// <summary>
        /// レイヤーリスト
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader layer_list { get; set; } = new();
        /// <summary>
        /// アニメーション
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader animation { get; set; } = new();
        /// <summary>
        /// アニメーション_フレーム
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader frame_animation { get; set; } = new();
        /// <summary>
        /// アニメーション_スプライト
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader sprite_animation { get; set; } = new();
        /// <summary>
        /// アニメーション_プレビュー
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader sprite_animation_player { get; set; } = new();
        /// <summary>
        /// プレビュー
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader preview { get; set; } = new();

        /// <summary>
        /// キャンバス編集
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader CanvasEdit => canvas_edit;
        /// <summary>
        /// ツールメニュー
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader ToolMenu => tool_menu;
        /// <summary>
        /// ツールオプション
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader ToolOption => tool_option;
        /// <summary>
        /// カラーピッカー
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader ColorPicker => color_picker;
        /// <summary>
        /// パレット
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Palette => palette;
        /// <summary>
        /// レイヤーリスト
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader LayerList => layer_list;
        /// <summary>
        /// アニメーション
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Animation => animation;
        /// <summary>
        /// アニメーション_フレーム
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader FrameAnimation => frame_animation;
        /// <summary>
        /// アニメーション_スプライト
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader SpriteAnimation => sprite_animation;
        /// <summary>
        /// アニメーション_プレビュー
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader SpriteAnimationPlayer => sprite_animation_player;
        /// <summary>
        /// プレビュー
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Preview => preview;
    }

    /// <summary>
    /// 言語ファイル メインウィンドウの項目
    /// </summary>
    internal class EditorLanguageMainWindow
    {
        /// <summary>
        /// ヘッダメニュー
        /// </summary>
        [JsonInclude]
        private EditorLanguageMainWindowHeaderMenu header_menu { get; set; } = new();
        /// <summary>
        /// フッタ
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader footer { get; set; } = new();

        /// <summary>
        /// ヘッダメニュー
        /// </summary>
        [JsonIgnore]
        public EditorLanguageMainWindowHeaderMenu HeaderMenu => header_menu;
        /// <summary>
        /// フッタ
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Footer => footer;
    }

    /// <summary>
    /// 言語ファイル メインウィンドウの項目 ヘッダメニュー項目
    /// </summary>
    internal class EditorLanguageMainWindowHeaderMenu
    {
        /// <summary>
        /// ファイル
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader file { get; set; } = new();
        /// <summary>
        /// 編集
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader edit { get; set; } = new();
        /// <summary>
        /// キャンバス
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader canvas { get; set; } = new();
        /// <summary>
        /// 選択
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader select { get; set; } = new();
        /// <summary>
        /// 表示
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader view { get; set; } = new();
        /// <summary>
        /// オプション
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader options { get; set; } = new();
        /// <summary>
        /// ヘルプ
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader help { get; set; } = new();

        /// <summary>
        /// ファイル
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader File => file;
        /// <summary>
        /// 編集
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Edit => edit;
        /// <summary>
        /// キャンバス
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Canvas => canvas;
        /// <summary>
        /// 選択
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Select => select;
        /// <summary>
        /// 表示
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader View => view;
        /// <summary>
        /// オプション
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Options => options;
        /// <summary>
        /// ヘルプ
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Help => help;
    }

    /// <summary>
    /// 言語ファイル サブウィンドウの項目
    /// </summary>
    internal class EditorLanguageSubWindow
    {
        /// <summary>
        /// 新規キャンバス
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader new_canvas { get; set; } = new();
        /// <summary>
        /// 画像として書き出し
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader export_image { get; set; } = new();
        /// <summary>
        /// 連番画像として書き出し
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader export_frames { get; set; } = new();
        /// <summary>
        /// キャンバスサイズ
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader canvas_size { get; set; } = new();
        /// <summary>
        /// グリッドサイズ
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader grid_size { get; set; } = new();
        /// <summary>
        /// マーキーを変形
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader transform_marquee { get; set; } = new();
        /// <summary>
        /// 色番号をシフト
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader shift_color_index { get; set; } = new();
        /// <summary>
        /// レイヤー名の変更
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader rename_layer { get; set; } = new();
        /// <summary>
        /// フレーム名の変更
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader rename_frame { get; set; } = new();
        /// <summary>
        /// フレーム速度の設定
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader frame_animation_speed { get; set; } = new();
        /// <summary>
        /// エディタ設定
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader editor_settings { get; set; } = new();
        /// <summary>
        /// ウィンドウレイアウトの設定
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader layout_settings { get; set; } = new();

        /// <summary>
        /// 新規キャンバス
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader NewCanvas => new_canvas;
        /// <summary>
        /// 画像として書き出し
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader ExportImage => export_image;
        /// <summary>
        /// 連番画像として書き出し
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader ExportFrames => export_frames;
        /// <summary>
        /// キャンバスサイズ
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader CanvasSize => canvas_size;
        /// <summary>
        /// グリッドサイズ
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader GridSize => grid_size;
        /// <summary>
        /// マーキーを変形
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader TransformMarquee => transform_marquee;
        /// <summary>
        /// 色番号をシフト
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader ShiftColorIndex => shift_color_index;
        /// <summary>
        /// レイヤー名の変更
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader RenameLayer => rename_layer;
        /// <summary>
        /// フレーム名の変更
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader RenameFrame => rename_frame;
        /// <summary>
        /// フレーム速度の設定
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader FrameAnimationSpeed => frame_animation_speed;
        /// <summary>
        /// エディタ設定
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader EditorSettings => editor_settings;
        /// <summary>
        /// ウィンドウレイアウトの設定
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader LayoutSettings => layout_settings;
    }

    /// <summary>
    /// 言語ファイル 各種ツール名の項目
    /// </summary>
    internal class EditorLanguageTools
    {
        /// <summary>
        /// ツールの名前
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader names { get; set; } = new();
        /// <summary>
        /// オプションの名前
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader options { get; set; } = new();
        /// <summary>
        /// コントロールの説明
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader captions { get; set; } = new();

        /// <summary>
        /// ツールの名前
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Names => names;
        /// <summary>
        /// オプションの名前
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Options => options;
        /// <summary>
        /// コントロールの説明
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Captions => captions;
    }

    /// <summary>
    /// 言語ファイル キャンバス項目
    /// </summary>
    internal class EditorLanguageCanvas
    {
        /// <summary>
        /// ファイル形式
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader file_formats { get; set; } = new();
        /// <summary>
        /// デフォルト名
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader default_names { get; set; } = new();
        /// <summary>
        /// ブレンドモード
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader blend_modes { get; set; } = new();

        /// <summary>
        /// ファイル形式
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader FileFormats => file_formats;
        /// <summary>
        /// デフォルト名
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader DefaultNames => default_names;
        /// <summary>
        /// ブレンドモード
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader BlendModes => blend_modes;
    }

    /// <summary>
    /// 言語ファイル アラートメッセージ項目
    /// </summary>
    internal class EditorLanguageAlerts
    {
        /// <summary>
        /// 通知アラート
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader notifications { get; set; } = new();
        /// <summary>
        /// 確認アラート
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader confirmations { get; set; } = new();
        /// <summary>
        /// エラーアラート
        /// </summary>
        [JsonInclude]
        private EditorLanguageReader errors { get; set; } = new();

        /// <summary>
        /// 通知アラート
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Notifications => notifications;
        /// <summary>
        /// 確認アラート
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Confirmations => confirmations;
        /// <summary>
        /// エラーアラート
        /// </summary>
        [JsonIgnore]
        public EditorLanguageReader Errors => errors;
    }
}
