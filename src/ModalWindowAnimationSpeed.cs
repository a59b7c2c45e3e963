/*
 * Shows a small modal dialog for choosing an animation speed in frames per second, seeded from the
 * view model's initial value. The numeric box accepts 1 to 60 with one decimal place. OK, or Enter
 * in the box, hands the value to the view model and closes the window, while Cancel closes without
 * reporting anything. The window height is taken from the group's content height, so the controls
 * must be fully configured before ClientSize is set.
 */
using System.Drawing;

namespace SpriteEditor;

internal class ModalWindowAnimationSpeed : AdvancedForm
{
    private readonly ModalWindowAnimationSpeedViewModel vm;
    private readonly ControlGroupNumericInputBox groupInputBox;
    private readonly ControlGroupFooter2Buttons groupButtons;
    private readonly ControlGroupAlignVertical group;

    public ModalWindowAnimationSpeed(ModalWindowAnimationSpeedViewModel vm)
    {
        this.vm = vm;

        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.StartPosition = FormStartPosition.CenterParent;
        this.ShowInTaskbar = false;
        this.Icon = WindowsGUI.Resources.GetIcon();

        this.groupInputBox = new ControlGroupNumericInputBox();
        this.groupInputBox.Margin = new Padding(this.DpiRound(16f));
        this.groupInputBox.InputBox.MinValue = 1;
        this.groupInputBox.InputBox.MaxValue = 60;
        this.groupInputBox.InputBox.DecimalPlaces = 1;
        // Assigned only after the range and precision are configured; the view model's float is
        // converted to decimal for the box.
        this.groupInputBox.InputBox.Value = (decimal)vm.InitialFps;
        this.groupInputBox.InputBox.EvEnterKeyPressed += this.onOkClicked;

        this.groupButtons = new ControlGroupFooter2Buttons(true);
        this.groupButtons.Button0.EvClicked += this.onOkClicked;
        this.groupButtons.Button1.EvClicked += this.onCancelClicked;

        this.group = new ControlGroupAlignVertical([
            this.groupInputBox,
            this.groupButtons,
        ]);
        // No top padding, because the input box's own 16-unit margin already supplies the space
        // above it.
        this.group.Padding = new Padding(this.DpiRound(8), 0, this.DpiRound(8), this.DpiRound(8));

        // Only the two groups' controls are added to the form; the align group itself just
        // positions them.
        this.Controls.AddRange(this.groupInputBox.Controls);
        this.Controls.AddRange(this.groupButtons.Controls);
        this.Controls.Add(new DefocusAgent(selectable: true));

        vm.Bind.Language(this, x =>
        {
            this.Text = Resources.Text.ModalAnimationSpeed_Title;
            this.groupInputBox.Label.Text = Resources.Text.ModalAnimationSpeed_Fps + ":";
            this.groupButtons.Button0.Text = Resources.Text.General_Ok;
            this.groupButtons.Button1.Text = Resources.Text.General_Cancel;
        });

        vm.Bind.Theme.Common(this, x =>
        {
            this.BackColor = x.Components.Window.Back.ToColor();
            this.groupInputBox.Label.Style = x.Components.Window.Text;
            this.groupButtons.Border.ForeColor = x.Components.Window.Border.ToColor();
            this.groupInputBox.InputBox.Style = x.Components.InputBox;
            this.groupButtons.Button0.Style = x.Components.TextButton;
            this.groupButtons.Button1.Style = x.Components.TextButton;
        });

        // Width is fixed at 320 DPI units, while height is whatever the stacked controls need, so
        // the window fits its content.
        this.ClientSize = new System.Drawing.Size(
            this.DpiRound(320),
            this.group.ContentHeight);
        this.setLayout();
    }

    private void setLayout()
    {
        // The input width is reset to 72 DPI units on each layout pass before the group positions
        // it.
        this.groupInputBox.Width = this.DpiRound(72);
        this.group.UpdateLayout(new Rectangle(Point.Empty, this.ClientSize));
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);

        this.vm.Bind.Release(this);
    }

    private void onOkClicked()
    {
        // The decimal is converted to float: for example, entering 12.5 calls vm.OK(12.5f) before
        // the window closes.
        this.vm.OK((float)this.groupInputBox.InputBox.Value);
        this.Close();
    }

    private void onCancelClicked()
    {
        // Closes without calling the view model, so the chosen value is discarded.
        this.Close();
    }
}
