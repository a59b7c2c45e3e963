/*
 * Shows one image button per drawing tool in a centred grid, keeps each button in step with the
 * view model, and reports which tool the user presses. The constructor creates the buttons, orders
 * them for layout, then binds the enabled flag, the current tool, language strings, shortcut keys
 * and theme. Language and shortcut callbacks each fill half of a name/key field pair and then
 * rebuild every tooltip from both halves. Layout runs once at the end of construction and again on
 * each size change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor;

/// <summary>ツール選択パネル</summary>
class ToolMenuPanel : AdvancedPanel, IMainPanel, IDefocusablePanel {
    ToolMenuViewModel vm;
    /// <summary>
    /// Maps each tool to its button and is the lookup used by the theme icons, the tooltips and the
    /// click handler; indexing a tool that was not added here would throw KeyNotFoundException.
    /// </summary>
    Dictionary<Tools, AdvancedButton> buttons = new();
    /// <summary>
    /// Holds the same buttons in visual order, because setLayout places them by index, filling left
    /// to right and then top to bottom.
    /// </summary>
    AdvancedButton[] contents;
    AdvancedToolTip toolTip;

    /// <summary>
    /// Each pair holds a tooltip's display name and shortcut text; they start as null and are
    /// assigned by separate bindings, so setTooltips passes whatever each half holds at that
    /// moment.
    /// </summary>
    string namePen, keyPen;
    string nameLine, keyLine;
    string nameDrawRectangle, keyDrawRectangle;
    string nameFillRectangle, keyFillRectangle;
    string nameBucket, keyBucket;
    string nameRectangularMarquee, keyRectangularMarquee;
    string nameEyedropper, keyEyedropper;
    string nameDrawEllipse, keyDrawEllipse;
    string nameFillEllipse, keyFillEllipse;
    string nameMagicWand, keyMagicWand;
    string nameMove, keyMove;
    string nameHand, keyHand;
    string nameZoom, keyZoom;
    string nameEraser, keyEraser;
    string nameMarqueePen, keyMarqueePen;

    public DefocusAgent DefocusAgent { get; }
    public PanelHighlightAgent Highlight { get; }

    public ToolMenuPanel(ToolMenuViewModel vm) {
        this.vm = vm;
        buttons.Add(Tools.Pen, new(false));
        buttons.Add(Tools.Eraser, new(false));
        buttons.Add(Tools.Line, new(false));
        buttons.Add(Tools.DrawRectangle, new(false));
        buttons.Add(Tools.FillRectangle, new(false));
        buttons.Add(Tools.DrawEllipse, new(false));
        buttons.Add(Tools.FillEllipse, new(false));
        buttons.Add(Tools.Bucket, new(false));
        buttons.Add(Tools.Eyedropper, new(false));
        buttons.Add(Tools.Move, new(false));
        buttons.Add(Tools.Hand, new(false));
        buttons.Add(Tools.Zoom, new(false));
        buttons.Add(Tools.RectangularMarquee, new(false));
        buttons.Add(Tools.MagicWand, new(false));
        buttons.Add(Tools.MarqueePen, new(false));
        // All buttons share one handler, which finds the pressed button by reference.
        foreach (var x in buttons.Values) { x.MouseDown += onButtonMouseDown; }

        contents = [ // レイアウトに合わせて並び替える
                buttons[Tools.Pen], buttons[Tools.Eraser], buttons[Tools.Line], buttons[Tools.DrawRectangle],
                buttons[Tools.FillRectangle], buttons[Tools.DrawEllipse], buttons[Tools.FillEllipse], buttons[Tools.Bucket],
                buttons[Tools.Eyedropper], buttons[Tools.Move], buttons[Tools.Hand], buttons[Tools.Zoom],
                buttons[Tools.RectangularMarquee], buttons[Tools.MagicWand], buttons[Tools.MarqueePen],
            ];

        DefocusAgent = new(false);
        Highlight = new(this);
        Controls.AddRange(contents);
        Controls.Add(DefocusAgent);
        Controls.AddRange(Highlight.Controls);
        toolTip = new(Font);

        // Enables or disables every button at once.
        vm.Enabled.Bind(x => {
            foreach (var k in buttons) { k.Value.Enabled = x; }
        });
        // Marks the button whose key equals the current tool and clears the rest, so if the value
        // matches no key, no button is shown as selected.
        vm.CurrentTool.Bind(x => {
            foreach (var k in buttons) { k.Value.Selected = (k.Key == x); }
        });
        vm.Bind.Language(this, x => {
            namePen = Resources.Text.Tool_Pen;
            nameEraser = Resources.Text.Tool_Eraser;
            nameLine = Resources.Text.Tool_Line;
            nameDrawRectangle = Resources.Text.Tool_DrawRectangle;
            nameFillRectangle = Resources.Text.Tool_FillRectangle;
            nameDrawEllipse = Resources.Text.Tool_DrawEllipse;
            nameFillEllipse = Resources.Text.Tool_FillEllipse;
            nameBucket = Resources.Text.Tool_Bucket;
            nameEyedropper = Resources.Text.Tool_Eyedropper;
            nameMove = Resources.Text.Tool_Move;
            nameHand = Resources.Text.Tool_Hand;
            nameZoom = Resources.Text.Tool_Zoom;
            nameRectangularMarquee = Resources.Text.Tool_RectangularMarquee;
            nameMagicWand = Resources.Text.Tool_MagicWand;
            nameMarqueePen = Resources.Text.Tool_MarqueePen;
            // Tooltips are rebuilt here because they combine the new names with the stored
            // shortcut texts.
            setTooltips();
        });
        vm.Bind.Shortcut(this, x => {
            keyPen = x.Get(Tools.Pen);
            keyEraser = x.Get(Tools.Eraser);
            keyLine = x.Get(Tools.Line);
            keyDrawRectangle = x.Get(Tools.DrawRectangle);
            keyFillRectangle = x.Get(Tools.FillRectangle);
            keyDrawEllipse = x.Get(Tools.DrawEllipse);
            keyFillEllipse = x.Get(Tools.FillEllipse);
            keyBucket = x.Get(Tools.Bucket);
            keyEyedropper = x.Get(Tools.Eyedropper);
            keyMove = x.Get(Tools.Move);
            keyHand = x.Get(Tools.Hand);
            keyZoom = x.Get(Tools.Zoom);
            keyRectangularMarquee = x.Get(Tools.RectangularMarquee);
            keyMagicWand = x.Get(Tools.MagicWand);
            keyMarqueePen = x.Get(Tools.MarqueePen);
            // Rebuilt again so the new shortcut texts join the stored names.
            setTooltips();
        });
        // Every button takes the same image-button style; only the icon differs per tool.
        vm.Bind.Theme.Common(this, x => {
            BackColor = x.Components.Window.Back.ToColor();
            foreach (var b in buttons.Values) { b.Style = x.Components.ImageButton; }
            Highlight.Style = x.Components.PanelHighLight;
            toolTip.Style = x.Components.ToolTip;
            buttons[Tools.Pen].Image = x.Icons.Pen;
            buttons[Tools.Eraser].Image = x.Icons.Eraser;
            buttons[Tools.Line].Image = x.Icons.DrawLine;
            buttons[Tools.DrawRectangle].Image = x.Icons.DrawRect;
            buttons[Tools.FillRectangle].Image = x.Icons.FillRect;
            buttons[Tools.Bucket].Image = x.Icons.Bucket;
            buttons[Tools.Eyedropper].Image = x.Icons.Eyedropper;
            buttons[Tools.DrawEllipse].Image = x.Icons.DrawEllipse;
            buttons[Tools.FillEllipse].Image = x.Icons.FillEllipse;
            buttons[Tools.Move].Image = x.Icons.Move;
            buttons[Tools.Hand].Image = x.Icons.Hand;
            buttons[Tools.Zoom].Image = x.Icons.Zoom;
            buttons[Tools.RectangularMarquee].Image = x.Icons.RectMarquee;
            buttons[Tools.MagicWand].Image = x.Icons.MagicWand;
            buttons[Tools.MarqueePen].Image = x.Icons.MarqueePen;
        });
        // Runs after the controls exist so the first layout uses the panel's current Width.
        setLayout();
    }

    /// <summary>ボタンのレイアウト</summary>
    void setLayout() {
        // Suspending layout lets all bounds change before the panel lays out again.
        SuspendLayout();
        var size = DpiRound(24f);
        // Integer division gives whole columns; e.g. with a 24-pixel cell and Width 100,
        // widthCount is 4, width 96 and xOffset 50 - 48 = 2, so the fifteen buttons fill three
        // rows of four and a fourth row of three.
        var widthCount = Width / size;
        var width = size * widthCount;
        var xOffset = Width / 2 - width / 2;
        var x = 0; var y = 0;
        for (int i = 0; i < contents.Length; i++) {
            contents[i].Bounds = new Rectangle(new(x * size + xOffset, y * size), DpiSize(24f, 24f));
            // If the panel is narrower than one cell, widthCount is 0, so x resets after every
            // button and they stack in a single column at xOffset = Width / 2.
            x++; if (x >= widthCount) { x = 0; y++; }
        }
        ResumeLayout();
    }

    /// <summary>
    /// Sets all fifteen tooltips from the stored name and key fields.
    /// </summary>
    void setTooltips() {
        toolTip.SetToolTip(buttons[Tools.Pen], namePen, keyPen);
        toolTip.SetToolTip(buttons[Tools.Line], nameLine, keyLine);
        toolTip.SetToolTip(buttons[Tools.DrawRectangle], nameDrawRectangle, keyDrawRectangle);
        toolTip.SetToolTip(buttons[Tools.FillRectangle], nameFillRectangle, keyFillRectangle);
        toolTip.SetToolTip(buttons[Tools.Bucket], nameBucket, keyBucket);
        toolTip.SetToolTip(buttons[Tools.RectangularMarquee], nameRectangularMarquee, keyRectangularMarquee);
        toolTip.SetToolTip(buttons[Tools.Eyedropper], nameEyedropper, keyEyedropper);
        toolTip.SetToolTip(buttons[Tools.DrawEllipse], nameDrawEllipse, keyDrawEllipse);
        toolTip.SetToolTip(buttons[Tools.FillEllipse], nameFillEllipse, keyFillEllipse);
        toolTip.SetToolTip(buttons[Tools.MagicWand], nameMagicWand, keyMagicWand);
        toolTip.SetToolTip(buttons[Tools.Move], nameMove, keyMove);
        toolTip.SetToolTip(buttons[Tools.Hand], nameHand, keyHand);
        toolTip.SetToolTip(buttons[Tools.Zoom], nameZoom, keyZoom);
        toolTip.SetToolTip(buttons[Tools.Eraser], nameEraser, keyEraser);
        toolTip.SetToolTip(buttons[Tools.MarqueePen], nameMarqueePen, keyMarqueePen);
    }

    protected override void OnSizeChanged(EventArgs e) {
        // The base handler runs first, then the buttons are laid out for the new Width.
        base.OnSizeChanged(e);
        setLayout();
    }

    void onButtonMouseDown(object? sender, MouseEventArgs e) {
        // The sender is cast to object to compare references; First throws if no button matches,
        // and this handler is attached only to buttons in the dictionary.
        var b = buttons.First(x => (object)x.Value == sender);
        vm.SelectTool(b.Key);
    }
}
