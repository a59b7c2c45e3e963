/*
 * Holds the window layout remembered in the session: the main window's maximized flag and bounds,
 * and the state of each sub-dialog. Dialogs that need only a location are stored as a plain Point
 * here, while dialogs with more settings get their own object from the sub-window classes. Every
 * value is a private JsonInclude property behind a JsonIgnore wrapper. The setters store values as
 * given and raise no events, so readers pick up the current values on demand.
 */
using System.Drawing;
// v0.0.4 - v0.3.1 ウィンドウ情報
namespace SpriteEditor {
    internal class EditorSessionWindows {
        // メインウィンドウの最大化状態
        [System.Text.Json.Serialization.JsonInclude]
        private bool main_maximized { get; set; } = false;
        [System.Text.Json.Serialization.JsonIgnore]
        public bool MainMaximized {
            get {
                return main_maximized;
            }
            set {
                main_maximized = value;
            }
        }

        // メインウィンドウの位置とサイズ
        [System.Text.Json.Serialization.JsonInclude]
        private Rectangle main_bounds { get; set; } = new(-1, -1, -1, -1); // 起動時はエディタデフォルト矩形を使う
        [System.Text.Json.Serialization.JsonIgnore]
        public Rectangle MainBounds {
            get {
                return main_bounds;
            }
            set {
                main_bounds = value;
            }
        }

        // 新規キャンバス作成画面
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionSubWindowNewCanvas sub_new_canvas { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionSubWindowNewCanvas SubNewCanvas => sub_new_canvas;

        // コマ出力（SpriteEditor連番PNG形式）
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionSubWindowExportFrames sub_export_frames { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionSubWindowExportFrames SubExportFrames => sub_export_frames;

        // コマ名前変更
        [System.Text.Json.Serialization.JsonInclude]
        private Point sub_rename_frame { get; set; } = new(-1, -1);
        [System.Text.Json.Serialization.JsonIgnore]
        public Point SubRenameFrame {
            get {
                return sub_rename_frame;
            }
            set {
                sub_rename_frame = value;
            }
        }

        // コマアニメーション速度変更
        [System.Text.Json.Serialization.JsonInclude]
        private Point sub_frame_animation_speed { get; set; } = new(-1, -1);
        [System.Text.Json.Serialization.JsonIgnore]
        public Point SubFrameAnimationSpeed {
            get {
                return sub_frame_animation_speed;
            }
            set {
                sub_frame_animation_speed = value;
            }
        }

        // レイヤー名前変更
        [System.Text.Json.Serialization.JsonInclude]
        private Point sub_rename_layer { get; set; } = new(-1, -1);
        [System.Text.Json.Serialization.JsonIgnore]
        public Point SubRenameLayer {
            get {
                return sub_rename_layer;
            }
            set {
                sub_rename_layer = value;
            }
        }

        // キャンバスサイズ変更
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionSubWindowCanvasSize sub_canvas_size { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionSubWindowCanvasSize SubCanvasSize => sub_canvas_size;

        // グリッドサイズ変更
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionSubWindowGridSize sub_grid_size { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionSubWindowGridSize SubGridSize => sub_grid_size;

        // 選択範囲のエッジ描画移動
        [System.Text.Json.Serialization.JsonInclude]
        private Point sub_transform_marquee { get; set; } = new(-1, -1);
        [System.Text.Json.Serialization.JsonIgnore]
        public Point SubTransformMarquee {
            get {
                return sub_transform_marquee;
            }
            set {
                sub_transform_marquee = value;
            }
        }

        // インデックスカラーシフト
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionSubWindowShiftColorIndex sub_shift_color_index { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionSubWindowShiftColorIndex SubShiftColorIndex => sub_shift_color_index;
    }
}
