/*
 * Connects each drawing tool's options in UiStateManager.ToolOption to the tool option panel. Each
 * tool has a view model whose setters forward the panel's input to its option object. Each tool
 * also has a properties class that subscribes to the option's change events, publishes a fresh
 * value snapshot through a BindingObject, and seeds that snapshot once in its constructor. Values
 * therefore reach the panel through the option's events, not straight from the setters. The last
 * class gathers panel-wide state: the enabled flag, current tool, instruction text, localized
 * strings and the visibility of the transparent-mode control.
 */
namespace SpriteEditor;

/// <summary>
/// Bucket options. The snapshot carries both the current-layer-only flag and outline fill, and
/// either event rebuilds the whole snapshot.
/// </summary>
class ToolOptionBucketViewModelProperties
{
    private UiStateManagerToolOptionBucket option;

    public readonly BindingObject<ToolOptionBucketPropertiesValue> Values = new();

    public ToolOptionBucketViewModelProperties(ModelProvider models, ServiceProvider services)
    {
        this.option = services.UiStateManager.ToolOption.Bucket;

        option.EvReferCurrentLayerOnlyChanged += setValues;
        option.EvOutlineFillChanged += setValues;

        this.setValues();
    }

    private void setValues()
    {
        // A new value object is built on every call, with every field read from the option at that
        // moment.
        Values.SetValue(
            new()
            {
                ReferCurrentLayerOnly = option.ReferCurrentLayerOnly,
                OutlineFill = option.OutlineFill
            }
        );
    }
}

/// <summary>
/// Ellipse tool. The view model reads the option from the same UiStateManager path as its
/// properties object, which it builds and exposes as Properties.
/// </summary>
class ToolOptionDrawEllipseViewModel
{
    public readonly ToolOptionDrawEllipseViewModelProperties Properties;

    private UiStateManagerToolOptionEllipse option;

    public ToolOptionDrawEllipseViewModel(ModelProvider models, ServiceProvider services)
    {
        this.option = services.UiStateManager.ToolOption.Ellipse;

        // Both objects take the option from services independently rather than sharing this field.
        this.Properties = new(models, services);
    }

    /// <summary>
    /// No validation happens here; the width goes to the option unchanged.
    /// </summary>
    public void SetLineWidth(int value) => option.SetLineWidth(value);
}

/// <summary>
/// Republishes the ellipse line width on each EvLineWidthChanged.
/// </summary>
class ToolOptionDrawEllipseViewModelProperties
{
    private UiStateManagerToolOptionEllipse option;

    public readonly BindingObject<ToolOptionDrawEllipsePropertiesValue> Values = new();

    public ToolOptionDrawEllipseViewModelProperties(ModelProvider models, ServiceProvider services)
    {
        this.option = services.UiStateManager.ToolOption.Ellipse;

        option.EvLineWidthChanged += setValues;

        this.setValues();
    }

    private void setValues()
    {
        Values.SetValue(
            new()
            {
                LineWidth = option.LineWidth
            }
        );
    }
}


/// <summary>
/// Eraser tool. Width and smoothing setters forward to the eraser option.
/// </summary>
class ToolOptionEraserViewModel
{
    public readonly ToolOptionEraserViewModelProperties Properties;

    private UiStateManagerToolOptionEraser option;

    public ToolOptionEraserViewModel(ModelProvider models, ServiceProvider services)
    {
        this.option = services.UiStateManager.ToolOption.Eraser;

        this.Properties = new(models, services);
    }

    public void SetLineWidth(int value) => option.SetLineWidth(value);
    public void SetLineSmoothing(bool value) => option.SetLineSmoothing(value);
}

/// <summary>
/// Either the width event or the smoothing event rebuilds a snapshot holding both values, so the
/// panel always receives them as a pair.
/// </summary>
class ToolOptionEraserViewModelProperties
{
    private UiStateManagerToolOptionEraser option;

    public readonly BindingObject<ToolOptionEraserPropertiesValue> Values = new();

    public ToolOptionEraserViewModelProperties(ModelProvider models, ServiceProvider services)
    {
        this.option = services.UiStateManager.ToolOption.Eraser;

        option.EvLineWidthChanged += setValues;
        option.EvLineSmoothingChanged += setValues;

        this.setValues();
    }

    private void setValues()
    {
        Values.SetValue(
            new()
            {
                LineWidth = option.LineWidth,
                LineSmoothing = option.LineSmoothing
            }
        );
    }
}

/// <summary>
/// Eyedropper tool. Only the current-layer-only flag can be set.
/// </summary>
class ToolOptionEyedropperViewModel
{
    public readonly ToolOptionEyedropperViewModelProperties Properties;

    private UiStateManagerToolOptionEyedropper option;

    public ToolOptionEyedropperViewModel(ModelProvider models, ServiceProvider services)
    {
        this.option = services.UiStateManager.ToolOption.Eyedropper;

        this.Properties = new(models, services);
    }

    public void SetReferCurrentLayerOnly(bool value) => option.SetReferCurrentLayerOnly(value);
}

/// <summary>
/// Republishes the eyedropper's current-layer-only flag on each change event.
/// </summary>
class ToolOptionEyedropperViewModelProperties
{
    private UiStateManagerToolOptionEyedropper option;

    public readonly BindingObject<ToolOptionEyedropperPropertiesValue> Values = new();

    public ToolOptionEyedropperViewModelProperties(ModelProvider models, ServiceProvider services)
    {
        this.option = services.UiStateManager.ToolOption.Eyedropper;

        option.EvReferCurrentLayerOnlyChanged += setValues;

        this.setValues();
    }

    private void setValues()
    {
        Values.SetValue(
            new()
            {
                ReferCurrentLayerOnly = option.ReferCurrentLayerOnly
            }
        );
    }
}

/// <summary>
/// Line tool. Only the line width can be set.
/// </summary>
class ToolOptionLineViewModel
{
    public readonly ToolOptionLineViewModelProperties Properties;

    private UiStateManagerToolOptionLine option;

    public ToolOptionLineViewModel(ModelProvider models, ServiceProvider services)
    {
        this.option = services.UiStateManager.ToolOption.Line;

        this.Properties = new(models, services);
    }

    public void SetLineWidth(int value) => option.SetLineWidth(value);
}

/// <summary>
/// Republishes the line tool's width on each EvLineWidthChanged.
/// </summary>
class ToolOptionLineViewModelProperties
{
    private UiStateManagerToolOptionLine option;

    public readonly BindingObject<ToolOptionLinePropertiesValue> Values = new();

    public ToolOptionLineViewModelProperties(ModelProvider models, ServiceProvider services)
    {
        this.option = services.UiStateManager.ToolOption.Line;

        option.EvLineWidthChanged += setValues;

        this.setValues();
    }

    private void setValues()
    {
        Values.SetValue(
            new()
            {
                LineWidth = option.LineWidth
            }
        );
    }
}

/// <summary>
/// Magic wand tool. Besides forwarding its three flags, changing transparent mode also refreshes
/// the current canvas.
/// </summary>
class ToolOptionMagicWandViewModel
{
    public readonly ToolOptionMagicWandViewModelProperties Properties;

    private UiStateManager uiStateManager;
    private UiStateManagerToolOptionMagicWand option;

    public ToolOptionMagicWandViewModel(ModelProvider models, ServiceProvider services)
    {
        this.uiStateManager = services.UiStateManager;
        this.option = services.UiStateManager.ToolOption.MagicWand;

        this.Properties = new(models, services);
    }

    public void SetTransparentMode(bool value)
    {
        // The option is updated before Refresh runs, so anything Refresh reads already sees the
        // new mode. With no canvas open, only the option changes.
        option.SetTransparentMode(value);

        if (uiStateManager.CurrentCanvas.Canvas != null)
        {
            uiStateManager.CurrentCanvas.Canvas.Refresh();
        }
    }
    /// <summary>
    /// Unlike SetTransparentMode, these two setters do not refresh the canvas.
    /// </summary>
    public void SetReferCurrentLayerOnly(bool value) => option.SetReferCurrentLayerOnly(value);
    public void SetSelectAll(bool value) => option.SetSelectAll(value);
}

/// <summary>
/// Any of the three events rebuilds a snapshot holding all three magic wand flags.
/// </summary>
class ToolOptionMagicWandViewModelProperties
{
    private UiStateManagerToolOptionMagicWand option;

    public readonly BindingObject<ToolOptionMagicWandPropertiesValue> Values = new();

    public ToolOptionMagicWandViewModelProperties(ModelProvider models, ServiceProvider services)
    {
        this.option = services.UiStateManager.ToolOption.MagicWand;

        option.EvTransparentModeChanged += setValues;
        option.EvReferCurrentLayerOnlyChanged += setValues;
        option.EvSelectAllChanged += setValues;

        this.setValues();
    }

    private void setValues()
    {
        Values.SetValue(
            new()
            {
                TransparentMode = option.TransparentMode,
                ReferCurrentLayerOnly = option.ReferCurrentLayerOnly,
                SelectAll = option.SelectAll
            }
        );
    }
}

/// <summary>
/// Marquee pen tool. Only the line width can be set.
/// </summary>
class ToolOptionMarqueePenViewModel
{
    public readonly ToolOptionMarqueePenViewModelProperties Properties;

    private UiStateManagerToolOptionMarqueePen option;

    public ToolOptionMarqueePenViewModel(ModelProvider models, ServiceProvider services)
    {
        this.option = services.UiStateManager.ToolOption.MarqueePen;

        this.Properties = new(models, services);
    }

    public void SetLineWidth(int value) => option.SetLineWidth(value);
}

/// <summary>
/// Republishes the marquee pen width on each EvLineWidthChanged.
/// </summary>
class ToolOptionMarqueePenViewModelProperties
{
    private UiStateManagerToolOptionMarqueePen option;

    public readonly BindingObject<ToolOptionMarqueePenPropertiesValue> Values = new();

    public ToolOptionMarqueePenViewModelProperties(ModelProvider models, ServiceProvider services)
    {
        this.option = services.UiStateManager.ToolOption.MarqueePen;

        option.EvLineWidthChanged += setValues;

        this.setValues();
    }

    private void setValues()
    {
        Values.SetValue(
            new()
            {
                LineWidth = option.LineWidth
            }
        );
    }
}

/// <summary>
/// Pen tool. Width and smoothing setters forward to the pen option.
/// </summary>
class ToolOptionPenViewModel
{
    public readonly ToolOptionPenViewModelProperties Properties;

    private UiStateManagerToolOptionPen option;

    public ToolOptionPenViewModel(ModelProvider models, ServiceProvider services)
    {
        this.option = services.UiStateManager.ToolOption.Pen;

        this.Properties = new(models, services);
    }

    public void SetLineWidth(int value) => option.SetLineWidth(value);
    public void SetLineSmoothing(bool value) => option.SetLineSmoothing(value);
}

/// <summary>
/// Either pen event rebuilds a snapshot with both width and smoothing.
/// </summary>
class ToolOptionPenViewModelProperties
{
    private UiStateManagerToolOptionPen option;

    public readonly BindingObject<ToolOptionPenPropertiesValue> Values = new();

    public ToolOptionPenViewModelProperties(ModelProvider models, ServiceProvider services)
    {
        this.option = services.UiStateManager.ToolOption.Pen;

        option.EvLineWidthChanged += setValues;
        option.EvLineSmoothingChanged += setValues;

        this.setValues();
    }

    private void setValues()
    {
        Values.SetValue(
            new()
            {
                LineWidth = option.LineWidth,
                LineSmoothing = option.LineSmoothing
            }
        );
    }
}

/// <summary>
/// Rectangle tool. Only the line width can be set.
/// </summary>
class ToolOptionRectangleViewModel
{
    public readonly ToolOptionRectangleViewModelProperties Properties;

    private UiStateManagerToolOptionRectangle option;

    public ToolOptionRectangleViewModel(ModelProvider models, ServiceProvider services)
    {
        this.option = services.UiStateManager.ToolOption.Rectangle;

        this.Properties = new(models, services);
    }

    public void SetLineWidth(int value) => option.SetLineWidth(value);
}

/// <summary>
/// Republishes the rectangle tool's width on each EvLineWidthChanged.
/// </summary>
class ToolOptionRectangleViewModelProperties
{
    private UiStateManagerToolOptionRectangle option;

    public readonly BindingObject<ToolOptionRectanglePropertiesValue> Values = new();

    public ToolOptionRectangleViewModelProperties(ModelProvider models, ServiceProvider services)
    {
        this.option = services.UiStateManager.ToolOption.Rectangle;

        option.EvLineWidthChanged += setValues;

        this.setValues();
    }

    private void setValues()
    {
        Values.SetValue(
            new()
            {
                LineWidth = option.LineWidth
            }
        );
    }
}

/// <summary>
/// Rectangular marquee tool. It exposes only transparent mode, with the same update-then-refresh
/// order as the magic wand.
/// </summary>
class ToolOptionRectangularMarqueeViewModel
{
    public readonly ToolOptionRectangularMarqueeViewModelProperties Properties;

    private UiStateManager uiStateManager;
    private UiStateManagerToolOptionRectangularMarquee option;

    public ToolOptionRectangularMarqueeViewModel(ModelProvider models, ServiceProvider services)
    {
        this.uiStateManager = services.UiStateManager;
        this.option = services.UiStateManager.ToolOption.RectangularMarquee;

        this.Properties = new(models, services);
    }

    public void SetTransparentMode(bool value)
    {
        option.SetTransparentMode(value);

        if (uiStateManager.CurrentCanvas.Canvas != null)
        {
            uiStateManager.CurrentCanvas.Canvas.Refresh();
        }
    }
}

/// <summary>
/// Republishes the rectangular marquee's transparent mode on each EvTransparentModeChanged.
/// </summary>
class ToolOptionRectangularMarqueeViewModelProperties
{
    private UiStateManagerToolOptionRectangularMarquee option;

    public readonly BindingObject<ToolOptionRectangularMarqueePropertiesValue> Values = new();

    public ToolOptionRectangularMarqueeViewModelProperties(ModelProvider models, ServiceProvider services)
    {
        this.option = services.UiStateManager.ToolOption.RectangularMarquee;

        option.EvTransparentModeChanged += setValues;

        this.setValues();
    }

    private void setValues()
    {
        Values.SetValue(
            new()
            {
                TransparentMode = option.TransparentMode
            }
        );
    }
}

/// <summary>
/// Panel-wide state. Each binding has its own setter, and the constructor wires the events before
/// calling all six setters once, so every binding starts filled.
/// </summary>
class ToolOptionViewModelProperties
{
    private LanguageProvidingService language;
    private UiStateManager uiStateManager;

    public readonly BindingObject<bool> Enabled = new();
    public readonly BindingObject<Tools> CurrentTool = new();
    public readonly BindingObject<bool> IsDisplayingInstruction = new();
    public readonly BindingObject<string> Instruction = new();
    public readonly BindingObject<ToolOptionPropertiesString> Strings = new();
    public readonly BindingObject<ToolOptionPropertiesValue> Values = new();
    public readonly BindingObject<ToolOptionPropertiesVisible> Visible = new();

    public ToolOptionViewModelProperties(ModelProvider models, ServiceProvider services)
    {
        this.uiStateManager = services.UiStateManager;

        uiStateManager.ToolMenu.EvEnabledChanged += setEnabled;
        uiStateManager.ToolMenu.EvCurrentToolChanged += setCurrentTool;
        // Both instruction events run the same handler, which republishes the flag and the text
        // together.
        uiStateManager.ToolOption.EvIsDisplayingInstruction += setInstruction;
        uiStateManager.ToolOption.EvInstruction += setInstruction;

        // The language field is assigned after the UI state events are wired but before setStrings
        // runs in the seeding calls below, which need it.
        this.language = services.Language;
        language.EvChanged += setStrings;

        // Visibility depends on the marquee, so it is recomputed when marquee enablement changes
        // and when the marquee is translated.
        uiStateManager.CurrentCanvas.Slot.EvMarqueeEnabledChanged += setVisible;
        uiStateManager.CurrentCanvas.Slot.EvMarqueeTranslated += setVisible;

        this.setEnabled();
        this.setCurrentTool();
        this.setInstruction();
        this.setStrings();
        this.setValues();
        this.setVisible();
    }

    private void setEnabled()
    {
        Enabled.SetValue(uiStateManager.ToolMenu.Enabled);
    }
    private void setCurrentTool()
    {
        CurrentTool.SetValue(uiStateManager.ToolMenu.CurrentTool);
    }
    private void setInstruction()
    {
        IsDisplayingInstruction.SetValue(uiStateManager.ToolOption.IsDisplayingInstruction);
        Instruction.SetValue(uiStateManager.ToolOption.Instruction);
    }
    /// <summary>
    /// Each option label and caption is looked up by key in the current language's tool tables. The
    /// bucket, magic wand and eyedropper each get their own current-layer-only caption.
    /// </summary>
    private void setStrings()
    {
        Strings.SetValue(
            new()
            {
                LineWidth = language.Tools.Options.Get("line_width"),
                LineSmoothing = language.Tools.Options.Get("line_smoothing"),
                ReferCurrentLayerOnly = language.Tools.Options.Get("refer_current_layer_only"),
                OutlineFill = language.Tools.Options.Get("bucket_outline_fill"),
                MagicWandSelectAll = language.Tools.Options.Get("magic_wand_select_all"),
                TransparentMode = language.Tools.Options.Get("transparent_mode"),

                CaptionLineWidth = language.Tools.Captions.Get("line_width"),
                CaptionLineSmoothing = language.Tools.Captions.Get("line_smoothing"),
                CaptionReferCurrentLayerOnlyForBucket = language.Tools.Captions.Get("refer_current_layer_only_for_bucket"),
                CaptionReferCurrentLayerOnlyForMagicWand = language.Tools.Captions.Get("refer_current_layer_only_for_magicwand"),
                CaptionReferCurrentLayerOnlyForEyedropper = language.Tools.Captions.Get("refer_current_layer_only_for_eyedropper"),
                CaptionOutlineFill = language.Tools.Captions.Get("bucket_outline_fill"),
                CaptionMagicWandSelectAll = language.Tools.Captions.Get("magic_wand_select_all"),
                CaptionTransparentMode = language.Tools.Captions.Get("transparent_mode")
            }
        );
    }
    /// <summary>
    /// Not subscribed to any event: it runs once in the constructor and always publishes
    /// TransparentMode as false.
    /// </summary>
    private void setValues()
    {
        Values.SetValue(
            new()
            {
                TransparentMode = false
            }
        );
    }
    private void setVisible()
    {
        // True only while a canvas is open and its marquee is Floating. The null check comes
        // first, so Marquee is never read without a canvas.
        Visible.SetValue(
            new()
            {
                TransparentMode = uiStateManager.CurrentCanvas.Canvas != null
                    && uiStateManager.CurrentCanvas.Canvas.Marquee.Status == MarqueeStatus.Floating
            }
        );
    }
}
