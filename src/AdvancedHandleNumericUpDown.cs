/*
 * Builds a compact numeric input from a numeric body on the left and a narrow handle strip on the
 * right, both hosted in one panel. The public properties read and write the inner body, except
 * Style, which also themes the handle. Drag steps from the handle and mouse-wheel turns over it
 * change the body's Value by multiples of Increment. Focus changes on the body switch the handle's
 * focused look, and every size change reruns the layout that splits the width between the two
 * children.
 */
using System.Drawing;
using System;
using System.Windows.Forms;

namespace SpriteEditor;

internal class AdvancedHandleNumericUpDown : AdvancedPanel
{
    public readonly AdvancedNumericUpDown NumericUpDown;
    public readonly AdvancedNumericUpDownHandle SideHandle;

    public bool TabStop
    {
        get => NumericUpDown.TabStop;
        set => NumericUpDown.TabStop = value;
    }

    public decimal Increment
    {
        get => NumericUpDown.Increment;
        set => NumericUpDown.Increment = value;
    }

    public decimal Value
    {
        get => NumericUpDown.Value;
        set => NumericUpDown.Value = value;
    }

    public decimal MinValue
    {
        get => NumericUpDown.MinValue;
        set => NumericUpDown.MinValue = value;
    }

    public decimal MaxValue
    {
        get => NumericUpDown.MaxValue;
        set => NumericUpDown.MaxValue = value;
    }

    public int DecimalPlaces
    {
        get => NumericUpDown.DecimalPlaces;
        set => NumericUpDown.DecimalPlaces = value;
    }

    public SqThemeComponentInputBox Style
    {
        get => NumericUpDown.Style;
        set
        {
            NumericUpDown.Style = value;
            // The handle's style and icon come from the same theme object, so assigning
            // NumericUpDown.Style directly would leave the handle with its old look.
            SideHandle.Style = value.Handle;
            SideHandle.Icon = value.IconUpDown;
        }
    }

    /// <summary>
    /// Both events start with an empty handler, so they can be raised without a null check.
    /// </summary>
    public event Action EvValueChanged = () => { };
    public event Action EvEnterKeyPressed = () => { };

    public AdvancedHandleNumericUpDown()
    {
        Font = new Font(this.Font.FontFamily, 10f);
        NumericUpDown = new AdvancedNumericUpDown();
        NumericUpDown.CornerRadius = new CornerRadius(4f);
        NumericUpDown.EvValueChanged += () => { EvValueChanged(); };
        NumericUpDown.EvEnterKeyPressed += () => { EvEnterKeyPressed(); };
        // These lambdas read SideHandle only when they run, which is why the handle can be
        // assigned further down.
        NumericUpDown.EvBodyGotFocus += () => { SideHandle.IsVisuallyFocused = true; };
        NumericUpDown.EvBodyLostFocus += () => { SideHandle.IsVisuallyFocused = false; };

        SideHandle = new AdvancedNumericUpDownHandle(2f);
        SideHandle.CornerRadius = new CornerRadius(4f);
        // The handle reports a signed step count. For example, x = 3 with Increment 0.5 adds 1.5
        // to Value.
        SideHandle.EvHandled += (x) => { NumericUpDown.Value += x * NumericUpDown.Increment; };

        // Each wheel event moves the value by exactly one Increment, whatever the size of Delta;
        // only the sign of Delta sets the direction.
        SideHandle.MouseWheel += (x, e) => { NumericUpDown.Value += NumericUpDown.Increment * (e.Delta < 0 ? -1 : 1); };

        Controls.Add(SideHandle);
        Controls.Add(NumericUpDown);

        this.Size = this.DpiSize(88, 24);
    }

    private void setLayout()
    {
        // The handle keeps a fixed DPI-scaled width of 16 and the body takes the rest. At a scale
        // where DpiRound(16) is 16, a width of 88 gives a body 72 wide and a handle at x = 72.
        NumericUpDown.Bounds = new Rectangle(0, 0, Width - DpiRound(16), Height);
        SideHandle.Bounds = new Rectangle(Width - DpiRound(16), 0, DpiRound(16), Height);
    }

    /// <summary>
    /// Passing focus to the inner body is what makes the handle take on its focused look through
    /// EvBodyGotFocus.
    /// </summary>
    public void Focus()
    {
        NumericUpDown.Focus();
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        setLayout();
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
        base.OnEnabledChanged(e);
        // Both children are disabled together, so the handle cannot change the value while the
        // body is disabled.
        NumericUpDown.Enabled = this.Enabled;
        SideHandle.Enabled = this.Enabled;
    }
}
