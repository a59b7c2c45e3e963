/*
 * Builds the option controls shown for each tool that has settings, sends user edits to the view
 * model, and reflects stored option values back into them. The constructor creates one shared
 * tooltip, then calls a per-tool init method and stores the returned control array under that
 * tool. Each init method creates its controls in display order, subscribes their change events to
 * a view-model setter, and registers language and tool-option bindings keyed by the init method
 * itself. Callers fetch one tool's controls with Get or every control with GetControls; the arrays
 * are built once and the same instances are handed out on every call.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor;

/// <summary> ツールオプションコントロール管理 </summary>
class ToolOptionControlManager {
    /// <summary>
    /// Upper bound shared by every line-width spinner; each one has a lower bound of 1.
    /// </summary>
    const int LINE_WIDTH_MAX = 200;

    ToolOptionViewModel vm;
    AdvancedToolTip toolTip;
    /// <summary>
    /// Only tools given an entry in the constructor have options; FillRectangle, FillEllipse, Move,
    /// Hand and Zoom have none, and Get returns an empty array for them.
    /// </summary>
    Dictionary<Tools, Control[]> tools = new();

    public ToolOptionControlManager(ToolOptionViewModel vm, Font font) {
        this.vm = vm;

        // Takes only the font family from the given font and uses a fixed 9-point size.
        toolTip = new(new(font.Name, 9f));
        vm.Bind.Theme.Common(this, x => {
            toolTip.Style = x.Components.ToolTip;
        });
        // Each init method registers its bindings under its own method as the key, keeping the
        // bindings of different tools apart.
        tools[Tools.Pen] = initPen();
        tools[Tools.Eraser] = initEraser();
        tools[Tools.Line] = initLine();
        tools[Tools.DrawRectangle] = initDrawRectangle();
        tools[Tools.DrawEllipse] = initDrawEllipse();
        tools[Tools.Bucket] = initBucket();
        tools[Tools.RectangularMarquee] = initRectangularMarquee();
        tools[Tools.MagicWand] = initMagicWand();
        tools[Tools.MarqueePen] = initMarqueePen();
        tools[Tools.Eyedropper] = initEyedropper();
    }

    /// <summary>
    /// Produces label, width spinner, separator and smoothing check box, in that display order.
    /// </summary>
    Control[] initPen() {
        var lineWidthText = new AdvancedLabel();
        var lineWidth = new AdvancedHandleNumericUpDown();
        var sep = new AdvancedBorder(Orientation.Vertical);
        var lineSmoothing = new AdvancedCheckBox(false);
        // The range is set before the change handler is attached, so nothing adjusted while
        // setting it reaches the view model.
        lineWidth.NumericUpDown.MinValue = 1;
        lineWidth.NumericUpDown.MaxValue = LINE_WIDTH_MAX;
        lineWidth.NumericUpDown.EvValueChanged += () => {
            // The spinner value is converted to int before it is stored as the pen width.
            vm.Pen_SetLineWidth((int)lineWidth.NumericUpDown.Value);
        };
        lineSmoothing.EvCheckedChanged += () => {
            vm.Pen_SetLineSmoothing(lineSmoothing.Checked);
        };
        vm.Bind.Language(initPen, x => {
            // A colon is appended to the label text, which is not part of the resource string.
            lineWidthText.Text = Resources.Text.ToolOption_LineWidth + ":";
            lineSmoothing.Text = Resources.Text.ToolOption_LineSmoothing;
            toolTip.SetToolTip(lineWidthText, Resources.Text.ToolOptionCaption_LineWidth);
            toolTip.SetToolTip(lineSmoothing, Resources.Text.ToolOptionCaption_LineSmoothing);
        });
        // Copies the stored pen width and smoothing back into the controls whenever the tool
        // options change.
        vm.Bind.ToolOptions(initPen, x => {
            lineWidth.NumericUpDown.Value = x.Pen_LineWidth;
            lineSmoothing.Checked = x.Pen_LineSmoothing;
        });
        return [lineWidthText, lineWidth, sep, lineSmoothing];
    }

    /// <summary>
    /// Same controls as the pen, but reads and writes the Eraser values, so eraser width and
    /// smoothing are kept apart from the pen's.
    /// </summary>
    Control[] initEraser() {
        var lineWidthText = new AdvancedLabel();
        var lineWidth = new AdvancedHandleNumericUpDown();
        var sep = new AdvancedBorder(Orientation.Vertical);
        var lineSmoothing = new AdvancedCheckBox(false);
        lineWidth.NumericUpDown.MinValue = 1;
        lineWidth.NumericUpDown.MaxValue = LINE_WIDTH_MAX;
        lineWidth.NumericUpDown.EvValueChanged += () => {
            vm.Eraser_SetLineWidth((int)lineWidth.NumericUpDown.Value);
        };
        lineSmoothing.EvCheckedChanged += () => {
            vm.Eraser_SetLineSmoothing(lineSmoothing.Checked);
        };
        vm.Bind.Language(initEraser, x => {
            lineWidthText.Text = Resources.Text.ToolOption_LineWidth + ":";
            lineSmoothing.Text = Resources.Text.ToolOption_LineSmoothing;
            toolTip.SetToolTip(lineWidthText, Resources.Text.ToolOptionCaption_LineWidth);
            toolTip.SetToolTip(lineSmoothing, Resources.Text.ToolOptionCaption_LineSmoothing);
        });
        vm.Bind.ToolOptions(initEraser, x => {
            lineWidth.NumericUpDown.Value = x.Eraser_LineWidth;
            lineSmoothing.Checked = x.Eraser_LineSmoothing;
        });
        return [lineWidthText, lineWidth, sep, lineSmoothing];
    }

    /// <summary>
    /// Only a labelled width spinner; the line tool stores its own width.
    /// </summary>
    Control[] initLine() {
        var lineWidthText = new AdvancedLabel();
        var lineWidth = new AdvancedHandleNumericUpDown();
        lineWidth.NumericUpDown.MinValue = 1;
        lineWidth.NumericUpDown.MaxValue = LINE_WIDTH_MAX;
        lineWidth.NumericUpDown.EvValueChanged += () => {
            vm.Line_SetLineWidth((int)lineWidth.NumericUpDown.Value);
        };
        vm.Bind.Language(initLine, x => {
            lineWidthText.Text = Resources.Text.ToolOption_LineWidth + ":";
            toolTip.SetToolTip(lineWidthText, Resources.Text.ToolOptionCaption_LineWidth);
        });
        vm.Bind.ToolOptions(initLine, x => {
            lineWidth.NumericUpDown.Value = x.Line_LineWidth;
        });
        return [lineWidthText, lineWidth];
    }

    /// <summary>
    /// Writes and reads the shared Shape width, the same value the ellipse tool uses.
    /// </summary>
    Control[] initDrawRectangle() {
        var lineWidthText = new AdvancedLabel();
        var lineWidth = new AdvancedHandleNumericUpDown();
        lineWidth.NumericUpDown.MinValue = 1;
        lineWidth.NumericUpDown.MaxValue = LINE_WIDTH_MAX;
        lineWidth.NumericUpDown.EvValueChanged += () => {
            vm.Shape_SetLineWidth((int)lineWidth.NumericUpDown.Value);
        };
        vm.Bind.Language(initDrawRectangle, x => {
            lineWidthText.Text = Resources.Text.ToolOption_LineWidth + ":";
            toolTip.SetToolTip(lineWidthText, Resources.Text.ToolOptionCaption_LineWidth);
        });
        vm.Bind.ToolOptions(initDrawRectangle, x => {
            lineWidth.NumericUpDown.Value = x.Shape_LineWidth;
        });
        return [lineWidthText, lineWidth];
    }

    /// <summary>
    /// Uses the Shape width like the rectangle tool, so a width set under one of them appears under
    /// the other once the option binding fires.
    /// </summary>
    Control[] initDrawEllipse() {
        var lineWidthText = new AdvancedLabel();
        var lineWidth = new AdvancedHandleNumericUpDown();
        lineWidth.NumericUpDown.MinValue = 1;
        lineWidth.NumericUpDown.MaxValue = LINE_WIDTH_MAX;
        lineWidth.NumericUpDown.EvValueChanged += () => {
            vm.Shape_SetLineWidth((int)lineWidth.NumericUpDown.Value);
        };
        vm.Bind.Language(initDrawEllipse, x => {
            lineWidthText.Text = Resources.Text.ToolOption_LineWidth + ":";
            toolTip.SetToolTip(lineWidthText, Resources.Text.ToolOptionCaption_LineWidth);
        });
        vm.Bind.ToolOptions(initDrawEllipse, x => {
            lineWidth.NumericUpDown.Value = x.Shape_LineWidth;
        });
        return [lineWidthText, lineWidth];
    }

    /// <summary>
    /// Two check boxes with a separator between them; one limits the fill to the current layer, the
    /// other sets the outline-fill option.
    /// </summary>
    Control[] initBucket() {
        var referCurrentLayerOnly = new AdvancedCheckBox(false);
        var outlineFill = new AdvancedCheckBox(false);
        var sep = new AdvancedBorder(Orientation.Vertical);
        referCurrentLayerOnly.EvCheckedChanged += () => {
            vm.Bucket_SetReferCurrentLayerOnly(referCurrentLayerOnly.Checked);
        };
        outlineFill.EvCheckedChanged += () => {
            vm.Bucket_SetOutlineFill(outlineFill.Checked);
        };
        vm.Bind.Language(initBucket, x => {
            referCurrentLayerOnly.Text = Resources.Text.ToolOption_CurrentOnly;
            outlineFill.Text = Resources.Text.ToolOption_BucketOutlineFill;
            toolTip.SetToolTip(referCurrentLayerOnly, Resources.Text.ToolOptionCaption_BucketCurrentOnly);
            toolTip.SetToolTip(outlineFill, Resources.Text.ToolOptionCaption_BucketOutlineFill);
        });
        vm.Bind.ToolOptions(initBucket, x => {
            referCurrentLayerOnly.Checked = x.Bucket_CurrentOnly;
            outlineFill.Checked = x.Bucket_OutlineFill;
        });
        return [referCurrentLayerOnly, sep, outlineFill];
    }

    /// <summary>
    /// Stores transparent mode through the Marquee setter, which the magic wand also uses.
    /// </summary>
    Control[] initRectangularMarquee() {
        var transparentMode = new AdvancedCheckBox(false);
        transparentMode.EvCheckedChanged += () => {
            vm.Marquee_SetTransparentMode(transparentMode.Checked);
        };
        vm.Bind.Language(initRectangularMarquee, x => {
            transparentMode.Text = Resources.Text.ToolOption_TransparentMode;
            toolTip.SetToolTip(transparentMode, Resources.Text.ToolOptionCaption_TransparentMode);
        });
        vm.Bind.ToolOptions(initRectangularMarquee, x => {
            transparentMode.Checked = x.Marquee_TransparentMode;
        });
        return [transparentMode];
    }

    /// <summary>
    /// Yields five controls, three check boxes with separators between them.
    /// </summary>
    Control[] initMagicWand() {
        var transparentMode = new AdvancedCheckBox(false);
        var referCurrentLayerOnly = new AdvancedCheckBox(false);
        var selectAll = new AdvancedCheckBox(false);
        var sep1 = new AdvancedBorder(Orientation.Vertical);
        var sep2 = new AdvancedBorder(Orientation.Vertical);
        transparentMode.EvCheckedChanged += () => {
            // Shares Marquee transparent mode with the rectangular marquee, so toggling it under
            // either tool changes both.
            vm.Marquee_SetTransparentMode(transparentMode.Checked);
        };
        referCurrentLayerOnly.EvCheckedChanged += () => {
            vm.MagicWand_SetReferCurrentLayerOnly(referCurrentLayerOnly.Checked);
        };
        selectAll.EvCheckedChanged += () => {
            vm.MagicWand_SetSelectAll(selectAll.Checked);
        };
        vm.Bind.Language(initMagicWand, x => {
            transparentMode.Text = Resources.Text.ToolOption_TransparentMode;
            referCurrentLayerOnly.Text = Resources.Text.ToolOption_CurrentOnly;
            selectAll.Text = Resources.Text.ToolOption_MagicWandSelectAll;
            toolTip.SetToolTip(transparentMode, Resources.Text.ToolOptionCaption_TransparentMode);
            // Uses the magic-wand-specific caption, while the check box label is the same
            // current-layer text used by the bucket and eyedropper.
            toolTip.SetToolTip(referCurrentLayerOnly, Resources.Text.ToolOptionCaption_MagicwandCurrentOnly);
            toolTip.SetToolTip(selectAll, Resources.Text.ToolOptionCaption_MagicWandSelectAll);
        });
        vm.Bind.ToolOptions(initMagicWand, x => {
            transparentMode.Checked = x.Marquee_TransparentMode;
            referCurrentLayerOnly.Checked = x.MagicWand_CurrentOnly;
            selectAll.Checked = x.MagicWand_SelectAll;
        });
        return [transparentMode, sep1, referCurrentLayerOnly, sep2, selectAll];
    }

    /// <summary>
    /// A labelled width spinner whose value is kept apart from the pen and line widths.
    /// </summary>
    Control[] initMarqueePen() {
        var lineWidthText = new AdvancedLabel();
        var lineWidth = new AdvancedHandleNumericUpDown();
        lineWidth.NumericUpDown.MinValue = 1;
        lineWidth.NumericUpDown.MaxValue = LINE_WIDTH_MAX;
        lineWidth.NumericUpDown.EvValueChanged += () => {
            vm.MarqueePen_SetLineWidth((int)lineWidth.NumericUpDown.Value);
        };
        vm.Bind.Language(initMarqueePen, x => {
            lineWidthText.Text = Resources.Text.ToolOption_LineWidth + ":";
            toolTip.SetToolTip(lineWidthText, Resources.Text.ToolOptionCaption_LineWidth);
        });
        vm.Bind.ToolOptions(initMarqueePen, x => {
            lineWidth.NumericUpDown.Value = x.MarqueePen_LineWidth;
        });
        return [lineWidthText, lineWidth];
    }

    /// <summary>
    /// A single check box that limits color sampling to the current layer.
    /// </summary>
    Control[] initEyedropper() {
        var referCurrentLayerOnly = new AdvancedCheckBox(false);
        referCurrentLayerOnly.EvCheckedChanged += () => {
            vm.Eyedropper_SetReferCurrentLayerOnly(referCurrentLayerOnly.Checked);
        };
        vm.Bind.Language(initEyedropper, x => {
            referCurrentLayerOnly.Text = Resources.Text.ToolOption_CurrentOnly;
            toolTip.SetToolTip(referCurrentLayerOnly, Resources.Text.ToolOptionCaption_EyedropperCurrentOnly);
        });
        vm.Bind.ToolOptions(initEyedropper, x => {
            referCurrentLayerOnly.Checked = x.Eyedropper_CurrentOnly;
        });
        return [referCurrentLayerOnly];
    }

    /// <summary>指定のツールの設定コントロールを取得</summary>
    public Control[] Get(Tools toolType) {
        if (!tools.ContainsKey(toolType)) {
            return [];
        }
        return tools[toolType];
    }

    /// <summary>すべてのツールの設定コントロールを取得</summary>
    public Control[] GetControls() {
        return tools.Values.SelectMany(controls => controls).ToArray();
    }
}
