/*
 * Panel of canvas-control settings inside the editor settings modal. It covers the right-click
 * tool used in drawing tools, whether the scroll bars are connected, and the undo limit. Init
 * copies the view model's original values into the controls. Each change handler writes the edited
 * value straight back through a view-model setter. Controls are stacked by a vertical group that
 * is laid out again on every resize, and Dispose releases the panel's bindings.
 */
using SpriteEditor.Domain;
using System.Windows.Forms;
using System;
using System.Drawing;
using SpriteEditor.ViewModel;
using SpriteEditor.Resources;

namespace SpriteEditor;

internal class ModalWindowEditorSettingsCanvasControls : AdvancedPanel, IDefocusablePanel
{
    SpriteEditor.ViewModel.ModalWindowEditorSettingsCanvasControlViewModel vm;

    ControlGroupHeadline headRightClick;
    ControlGroupComboBox groupInDrawingTools;
    ControlGroupHeadline headScrollBar;
    AdvancedCheckBox ctrlScrollBarsConnected;
    ControlGroupHeadline headUndo;
    ControlGroupNumericInputBox groupUndoLimit;
    ControlGroupAlignVertical group;

    /// <summary>
    /// Starts with an empty handler, so raising it with no subscribers does not throw.
    /// </summary>
    public event Action EvOk = () => { };

    public DefocusAgent DefocusAgent { get; } = new(false);

    public ModalWindowEditorSettingsCanvasControls(SpriteEditor.ViewModel.ModalWindowEditorSettingsCanvasControlViewModel vm)
    {
        this.vm = vm;

        this.headRightClick = new();
        this.groupInDrawingTools = new() { Margin = DpiPadding(16, 0, 0, 16) };
        this.groupInDrawingTools.ComboBox.Width = DpiRound(128);
        groupInDrawingTools.ComboBox.EvSelectedIndexChanged += onRightClickSelectedIndexChanged;
        this.headScrollBar = new();
        this.ctrlScrollBarsConnected = new(true) { Margin = DpiPadding(16, 0, 0, 16) };
        ctrlScrollBarsConnected.EvCheckedChanged += onScrollbarsConnectedCheckedChanged;
        this.headUndo = new();
        this.groupUndoLimit = new() { Margin = DpiPadding(16, 0, 0, 0) };
        this.groupUndoLimit.Label.AutoSize = true;
        // The undo limit accepts 0 to 1,000,000, which fits in int for the cast in
        // onUndoLimitValueChanged.
        this.groupUndoLimit.InputBox.MinValue = 0;
        this.groupUndoLimit.InputBox.MaxValue = 1_000_000;
        this.groupUndoLimit.InputBox.Width = DpiRound(80);
        groupUndoLimit.InputBox.EvValueChanged += onUndoLimitValueChanged;
        // Pressing Enter in the undo limit box raises EvOk, letting the owning window treat it as
        // confirmation.
        groupUndoLimit.InputBox.EvEnterKeyPressed += () => { EvOk(); };

        // The components are listed in display order: each headline is followed by its control.
        this.group = new(new IGroupableComponent[]
        {
            this.headRightClick,
            this.groupInDrawingTools,
            this.headScrollBar,
            this.ctrlScrollBarsConnected,
            this.headUndo,
            this.groupUndoLimit,
        });

        group.Gap = DpiRound(8);

        // The group supplies its child controls; the group itself is not added to the panel.
        Controls.AddRange(this.group.Controls);
        Controls.Add(DefocusAgent);

        vm.Bind.Theme.Common(this, x =>
        {
            this.groupUndoLimit.Label.Style = x.Components.Window.Text;
            this.headRightClick.Style = x.Components.Window;
            this.groupInDrawingTools.Label.Style = x.Components.Window.Text;
            this.headScrollBar.Style = x.Components.Window;
            this.headUndo.Style = x.Components.Window;

            groupInDrawingTools.ComboBox.Style = x.Components.ComboBox;
            ctrlScrollBarsConnected.Style = x.Components.CheckBox;
            groupUndoLimit.InputBox.Style = x.Components.InputBox;
        });
        
        vm.Bind.Language(this, x =>
        {
            headRightClick.Label.Text = Resources.Text.ModalEditorSettings_RightClick;
            groupInDrawingTools.Label.Text = Resources.Text.ModalEditorSettings_RightClickInDrawingTool + ":";
            // Items are cleared before being re-added so that a language change does not duplicate
            // them. Index 0 (transparent) maps to Eraser and index 1 (pick color) maps to
            // Eyedropper, and both Init and onRightClickSelectedIndexChanged rely on this order.
            groupInDrawingTools.ComboBox.Items.Clear();
            groupInDrawingTools.ComboBox.Items.Add(Resources.Text.ModalEditorSettings_RightClickTransparent);
            groupInDrawingTools.ComboBox.Items.Add(Resources.Text.ModalEditorSettings_RightClickPickColor);
            headScrollBar.Label.Text = Resources.Text.ModalEditorSettings_ScrollBar;
            ctrlScrollBarsConnected.Text = Resources.Text.ModalEditorSettings_ScrollBarConnected;
            headUndo.Label.Text = Resources.Text.ModalEditorSettings_Undo;
            groupUndoLimit.Label.Text = Resources.Text.ModalEditorSettings_UndoLimit + ":";
        });

        // Lays out once for the size at construction; OnSizeChanged repeats it afterwards.
        setLayout();
    }

    void setLayout()
    {
        group.UpdateLayout(new(Point.Empty, this.Size));
    }

    public void Init()
    {
        // Any value other than Eraser or Eyedropper falls back to index 0, so the combo box never
        // stays unselected after Init.
        var t = vm.OriginalRightClickInDrawingTools;
        if (t == Domain.Settings.DrawingRightToolType.Eraser)
        {
            groupInDrawingTools.ComboBox.SelectedIndex = 0;
        }
        else if (t == Domain.Settings.DrawingRightToolType.Eyedropper)
        {
            groupInDrawingTools.ComboBox.SelectedIndex = 1;
        }
        else
        {
            groupInDrawingTools.ComboBox.SelectedIndex = 0;
        }

        ctrlScrollBarsConnected.Checked = vm.OriginalScrollBarsConnected;

        groupUndoLimit.InputBox.Value = (decimal)vm.OriginalUndoLimit;
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);

        // Releases every callback bound with this panel as key, so the view model stops calling
        // into the disposed controls.
        this.vm.Bind.Release(this);
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);

        setLayout();
    }

    void onRightClickSelectedIndexChanged()
    {
        // Any other index, such as -1 when nothing is selected, is ignored and leaves the view
        // model unchanged.
        switch (groupInDrawingTools.ComboBox.SelectedIndex)
        {
            case 0: vm.SetRightClickInDrawingTools(Domain.Settings.DrawingRightToolType.Eraser); break;
            case 1: vm.SetRightClickInDrawingTools(Domain.Settings.DrawingRightToolType.Eyedropper); break;
        }
    }

    void onScrollbarsConnectedCheckedChanged()
    {
        vm.SetScrollBarsConnected(ctrlScrollBarsConnected.Checked);
    }

    void onUndoLimitValueChanged()
    {
        // The decimal-to-int cast truncates toward zero; for example, 12.7 would become 12.
        vm.SetUndoLimit((int)groupUndoLimit.InputBox.Value);
    }
}
