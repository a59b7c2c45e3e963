/*
 * Holds the option state for each drawing tool plus one shared option, grouped under
 * EditorSessionToolOptions. Each option is a private JsonInclude property, so its value is saved
 * and restored under its declared name. A public JsonIgnore wrapper stores the value and raises
 * that option's change event only when the new value differs. Listeners subscribe to those events
 * to react to option edits. Loading writes the private properties directly, so no event fires
 * during deserialization.
 */
using System;
using System.Drawing;
// v0.3.1 
namespace SpriteEditor {
    /// <summary>
    /// Aggregates one options object per tool. The getter-only properties let callers subscribe to
    /// and change each object's members, but outside code cannot swap the object, so subscriptions
    /// made on it stay attached.
    /// </summary>
    internal class EditorSessionToolOptions {
        // 共通
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionToolOptionCommon common { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionToolOptionCommon Common => common;
        
        // 鉛筆
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionToolOptionPen pen { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionToolOptionPen Pen => pen;

        // 消しゴム
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionToolOptionEraser eraser { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionToolOptionEraser Eraser => eraser;

        // 図形
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionToolOptionShape shape { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionToolOptionShape Shape => shape;

        // 直線
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionToolOptionLine line { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionToolOptionLine Line => line;

        // バケツ
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionToolOptionBucket bucket { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionToolOptionBucket Bucket => bucket;

        // 魔法の杖
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionToolOptionMagicWand magic_wand { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionToolOptionMagicWand MagicWand => magic_wand;

        // 投げ縄
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionToolOptionMarqueePen marquee_pen { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionToolOptionMarqueePen MarqueePen => marquee_pen;

        // スポイト
        [System.Text.Json.Serialization.JsonInclude]
        private EditorSessionToolOptionEyedropper eyedropper { get; set; } = new();
        [System.Text.Json.Serialization.JsonIgnore]
        public EditorSessionToolOptionEyedropper Eyedropper => eyedropper;
    }

    /// <summary>
    /// Pen options: width defaults to 1 and smoothing to off. LineWidth accepts any int, with no
    /// clamp to a positive range.
    /// </summary>
    internal class EditorSessionToolOptionPen {
        [System.Text.Json.Serialization.JsonInclude]
        private int line_width { get; set; } = 1;
        [System.Text.Json.Serialization.JsonIgnore]
        public int LineWidth {
            get {
                return line_width;
            }
            set {
                // Comparing first means setting the same width twice, for example 3 then 3, raises
                // EvLineWidthChanged once, so handlers do not rerun for no-op updates.
                if (value != line_width) {
                    line_width = value;
                    EvLineWidthChanged();
                }
            }
        }

        [System.Text.Json.Serialization.JsonInclude]
        private bool line_smoothing { get; set; } = false;
        [System.Text.Json.Serialization.JsonIgnore]
        public bool LineSmoothing {
            get {
                return line_smoothing;
            }
            set {
                // Smoothing toggles raise EvLineSmoothingChanged, separate from the width event,
                // so a handler bound to one never runs for the other.
                if (value != line_smoothing) {
                    line_smoothing = value;
                    EvLineSmoothingChanged();
                }
            }
        }

        /// <summary>
        /// Both events start as empty delegates, so the setters can invoke them without a null
        /// check even when nothing is subscribed.
        /// </summary>
        public event Action EvLineWidthChanged = delegate { };
        public event Action EvLineSmoothingChanged = delegate { };
    }

    /// <summary>
    /// Eraser options mirror the pen's but default to a width of 4. The two are independent, so
    /// changing the pen width leaves the eraser width untouched.
    /// </summary>
    internal class EditorSessionToolOptionEraser {
        [System.Text.Json.Serialization.JsonInclude]
        private int line_width { get; set; } = 4;
        [System.Text.Json.Serialization.JsonIgnore]
        public int LineWidth {
            get {
                return line_width;
            }
            set {
                if (value != line_width) {
                    line_width = value;
                    EvLineWidthChanged();
                }
            }
        }

        [System.Text.Json.Serialization.JsonInclude]
        private bool line_smoothing { get; set; } = false;
        [System.Text.Json.Serialization.JsonIgnore]
        public bool LineSmoothing {
            get {
                return line_smoothing;
            }
            set {
                if (value != line_smoothing) {
                    line_smoothing = value;
                    EvLineSmoothingChanged();
                }
            }
        }

        public event Action EvLineWidthChanged = delegate { };
        public event Action EvLineSmoothingChanged = delegate { };
    }

    /// <summary>
    /// Shape tool options have only a width, default 1, and one change event.
    /// </summary>
    internal class EditorSessionToolOptionShape {
        [System.Text.Json.Serialization.JsonInclude]
        private int line_width { get; set; } = 1;
        [System.Text.Json.Serialization.JsonIgnore]
        public int LineWidth {
            get {
                return line_width;
            }
            set {
                if (value != line_width) {
                    line_width = value;
                    EvLineWidthChanged();
                }
            }
        }

        public event Action EvLineWidthChanged = delegate { };
    }

    /// <summary>
    /// Line tool options keep their own width, separate from the shape tool's even though both
    /// default to 1.
    /// </summary>
    internal class EditorSessionToolOptionLine {
        [System.Text.Json.Serialization.JsonInclude]
        private int line_width { get; set; } = 1;
        [System.Text.Json.Serialization.JsonIgnore]
        public int LineWidth {
            get {
                return line_width;
            }
            set {
                if (value != line_width) {
                    line_width = value;
                    EvLineWidthChanged();
                }
            }
        }

        public event Action EvLineWidthChanged = delegate { };
    }

    /// <summary>
    /// Bucket options hold two flags, both off by default: read only the current layer, and outline
    /// fill. Each flag has its own event, so a handler can tell which one changed.
    /// </summary>
    internal class EditorSessionToolOptionBucket {
        [System.Text.Json.Serialization.JsonInclude]
        private bool refer_current_layer_only { get; set; } = false;
        [System.Text.Json.Serialization.JsonIgnore]
        public bool ReferCurrentLayerOnly {
            get {
                return refer_current_layer_only;
            }
            set {
                if (value != refer_current_layer_only) {
                    refer_current_layer_only = value;
                    EvReferCurrentLayerOnlyChanged();
                }
            }
        }

        [System.Text.Json.Serialization.JsonInclude]
        private bool outline_fill { get; set; } = false;
        [System.Text.Json.Serialization.JsonIgnore]
        public bool OutlineFill {
            get {
                return outline_fill;
            }
            set {
                if (value != outline_fill) {
                    outline_fill = value;
                    EvOutlineFillChanged();
                }
            }
        }

        public event Action EvReferCurrentLayerOnlyChanged = delegate { };
        public event Action EvOutlineFillChanged = delegate { };
    }

    /// <summary>
    /// Magic wand options use the same current-layer-only flag name as the bucket and eyedropper,
    /// but each tool stores its own copy, so toggling it here does not affect the others.
    /// </summary>
    internal class EditorSessionToolOptionMagicWand {
        [System.Text.Json.Serialization.JsonInclude]
        private bool refer_current_layer_only { get; set; } = false;
        [System.Text.Json.Serialization.JsonIgnore]
        public bool ReferCurrentLayerOnly {
            get {
                return refer_current_layer_only;
            }
            set {
                if (value != refer_current_layer_only) {
                    refer_current_layer_only = value;
                    EvReferCurrentLayerOnlyChanged();
                }
            }
        }

        [System.Text.Json.Serialization.JsonInclude]
        private bool select_all { get; set; } = false;
        [System.Text.Json.Serialization.JsonIgnore]
        public bool SelectAll {
            get {
                return select_all;
            }
            set {
                if (value != select_all) {
                    // Select-all changes raise their own event, distinct from the current-layer
                    // one.
                    select_all = value;
                    EvSelectAllChanged();
                }
            }
        }

        public event Action EvReferCurrentLayerOnlyChanged = delegate { };
        public event Action EvSelectAllChanged = delegate { };
    }

    /// <summary>
    /// The marquee pen's width defaults to 4 like the eraser's, and this tool has no smoothing
    /// flag.
    /// </summary>
    internal class EditorSessionToolOptionMarqueePen {
        [System.Text.Json.Serialization.JsonInclude]
        private int line_width { get; set; } = 4;
        [System.Text.Json.Serialization.JsonIgnore]
        public int LineWidth {
            get {
                return line_width;
            }
            set {
                if (value != line_width) {
                    line_width = value;
                    EvLineWidthChanged();
                }
            }
        }
        public event Action EvLineWidthChanged = delegate { };
    }

    /// <summary>
    /// The eyedropper's only option is its own current-layer-only flag, off by default.
    /// </summary>
    internal class EditorSessionToolOptionEyedropper {
        [System.Text.Json.Serialization.JsonInclude]
        private bool refer_current_layer_only { get; set; } = false;
        [System.Text.Json.Serialization.JsonIgnore]
        public bool ReferCurrentLayerOnly {
            get {
                return refer_current_layer_only;
            }
            set {
                if (value != refer_current_layer_only) {
                    refer_current_layer_only = value;
                    EvReferCurrentLayerOnlyChanged();
                }
            }
        }
        public event Action EvReferCurrentLayerOnlyChanged = delegate { };
    }

    /// <summary>
    /// This option is shared across tools rather than owned by one; marquee transparent mode is on
    /// by default.
    /// </summary>
    internal class EditorSessionToolOptionCommon {
        [System.Text.Json.Serialization.JsonInclude]
        private bool marquee_transparent_mode { get; set; } = true;
        [System.Text.Json.Serialization.JsonIgnore]
        public bool MarqueeTransparentMode {
            get {
                return marquee_transparent_mode;
            }
            set {
                // Only a real change raises EvMarqueeTransparentModeChanged; assigning true when
                // it is already true does nothing.
                if (value != marquee_transparent_mode) {
                    marquee_transparent_mode = value;
                    EvMarqueeTransparentModeChanged();
                }
            }
        }

        public event Action EvMarqueeTransparentModeChanged = delegate { };
    }
}
