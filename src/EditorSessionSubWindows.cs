/*
 * Holds the remembered state of several sub-dialogs as plain serializable objects: mostly a window
 * location, plus extra fields where the dialog has them. Each value lives in a private JsonInclude
 * property behind a JsonIgnore wrapper. The wrapper stores whatever it is given, with no range
 * checks and no change events, so readers must fetch the current values when they need them.
 */
using System.Drawing;
// v0.0.4 - v0.3.0 サブウィンドウ情報
namespace SpriteEditor {
    /// <summary>
    /// Keeps a location, defaulting to (-1, -1) like the other sub-window classes, plus an anchor;
    /// the Anchor setter does not reject values other than the two listed beside its default.
    /// </summary>
    internal class EditorSessionSubWindowCanvasSize {
        [System.Text.Json.Serialization.JsonInclude]
        private Point location { get; set; } = new(-1, -1);
        [System.Text.Json.Serialization.JsonIgnore]
        public Point Location {
            get {
                return location;
            }
            set {
                location = value;
            }
        }

        [System.Text.Json.Serialization.JsonInclude]
        private Point anchor { get; set; } = new(1, 1); // (1, 1): 右下基準、(0, 0): 左上基準
        [System.Text.Json.Serialization.JsonIgnore]
        public Point Anchor {
            get {
                return anchor;
            }
            set {
                anchor = value;
            }
        }
    }

    /// <summary>
    /// Export options are a separator string, default "-", and a padding width, default 0. The
    /// setters accept any string, including null, and any int, including negatives.
    /// </summary>
    internal class EditorSessionSubWindowExportFrames {
        [System.Text.Json.Serialization.JsonInclude]
        private string separator { get; set; } = "-";
        [System.Text.Json.Serialization.JsonIgnore]
        public string Separator {
            get {
                return separator;
            }
            set {
                separator = value;
            }
        }

        [System.Text.Json.Serialization.JsonInclude]
        private int zero_padding { get; set; } = 0;
        [System.Text.Json.Serialization.JsonIgnore]
        public int ZeroPadding {
            get {
                return zero_padding;
            }
            set {
                zero_padding = value;
            }
        }
    }

    /// <summary>
    /// Only the dialog location is kept for this dialog.
    /// </summary>
    internal class EditorSessionSubWindowGridSize {
        [System.Text.Json.Serialization.JsonInclude]
        private Point location { get; set; } = new(-1, -1);
        [System.Text.Json.Serialization.JsonIgnore]
        public Point Location {
            get {
                return location;
            }
            set {
                location = value;
            }
        }
    }

    /// <summary>
    /// Besides its location, this keeps the canvas size (default 256x256), grid visibility (default
    /// on) and grid size (default 32x32). Size values are stored unchecked, so zero or negative
    /// sizes pass through.
    /// </summary>
    internal class EditorSessionSubWindowNewCanvas {
        [System.Text.Json.Serialization.JsonInclude]
        private Point location { get; set; } = new(-1, -1);
        [System.Text.Json.Serialization.JsonIgnore]
        public Point Location {
            get {
                return location;
            }
            set {
                location = value;
            }
        }

        [System.Text.Json.Serialization.JsonInclude]
        private Size canvas_size { get; set; } = new(256, 256);
        [System.Text.Json.Serialization.JsonIgnore]
        public Size CanvasSize {
            get {
                return canvas_size;
            }
            set {
                canvas_size = value;
            }
        }

        [System.Text.Json.Serialization.JsonInclude]
        private bool grid_visible { get; set; } = true;
        [System.Text.Json.Serialization.JsonIgnore]
        public bool GridVisible {
            get {
                return grid_visible;
            }
            set {
                grid_visible = value;
            }
        }

        [System.Text.Json.Serialization.JsonInclude]
        private Size grid_size { get; set; } = new(32, 32);
        [System.Text.Json.Serialization.JsonIgnore]
        public Size GridSize {
            get {
                return grid_size;
            }
            set {
                grid_size = value;
            }
        }
    }

    /// <summary>
    /// Only the dialog location is kept for this dialog.
    /// </summary>
    internal class EditorSessionSubWindowShiftColorIndex {
        [System.Text.Json.Serialization.JsonInclude]
        private Point location { get; set; } = new(-1, -1);
        [System.Text.Json.Serialization.JsonIgnore]
        public Point Location {
            get {
                return location;
            }
            set {
                location = value;
            }
        }
    }
}
