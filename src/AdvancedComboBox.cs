/*
 * Implements a drop-down selector on top of the custom button. Items live in a ContextMenuStrip
 * that opens under the button, and the button face shows the selected item's text and a chevron.
 * Mouse down or Enter toggles the menu, and picking an item sets SelectedIndex, which repaints and
 * raises both change events. Selected is true while the menu is open, so the button draws in its
 * selected style. Setting Style splits the combo theme into the button style and the menu renderer
 * style.
 */
namespace SpriteEditor;

using System;
using System.Drawing;
using System.Windows.Forms;


/// <summary>
/// サイズ変更に対応し、DPIスケーリングもうまくいく改造コンボボックスです。
/// 比較的最も複雑な部類のプリミティブコンポーネントで、
/// スタイルの継ぎ接ぎを行っています。
/// 
/// ボタン部分は別のスタイルとして定義できます。
/// DropDown部分はColor部分に関わらずテキストの色はボタン部分から取得します。
/// 余計な色を設けると無駄なオーバーロードを増やしてしまう上に、
/// ユーザーが無駄に工夫しないといけないからです。
/// </summary>
internal class AdvancedComboBox : AdvancedButton
{
    //==============================================================
    //  Visible

    private SqThemeComponentComboBox style;
    
    private ContextMenuStrip menu = new();
    private ComboBoxListRenderer menuRenderer = new();
    public ToolStripItemCollection Items => menu.Items;
    
    /// <summary>
    /// Starts at 0 even with no items, and any value is accepted; painting and highlighting check
    /// the range themselves.
    /// </summary>
    private int selectedIndex = 0;
    public event Action? EvSelectedIndexChanged;
    public event Action<AdvancedComboBox>? EvSelectedIndexChangedWithSender;

    /// <summary>
    /// Hides the base Style. Setting it passes the Button part to the base property, which
    /// invalidates, and the Menu part to the renderer.
    /// </summary>
    public new SqThemeComponentComboBox Style {
        get => style;
        set
        {
            style = value;
            base.Style = value.Button;
            menuRenderer.Style = value.Menu;
        }
    }
    
    /// <summary>
    /// OnMouseDown here raises this class's EvDefocus, which is separate from the one
    /// AdvancedButton raises on click.
    /// </summary>
    public event Action EvDefocus = () => {};
    public event Action EvActivityChanged = () => {};
    /// <summary>
    /// Only a real change repaints and raises the plain event first, then the one carrying the
    /// sender.
    /// </summary>
    public int SelectedIndex
    {
        get => selectedIndex;
        set
        {
            if (value != selectedIndex)
            {
                selectedIndex = value;
                Invalidate();
                EvSelectedIndexChanged?.Invoke();
                EvSelectedIndexChangedWithSender?.Invoke(this);
            }
        }
    }
    
    //==============================================================
    
    /// <summary>コンストラクタ</summary>
    public AdvancedComboBox(bool focusable = true) : base(focusable: focusable)
    {
        menu.Renderer = menuRenderer;
        menu.AutoSize       = false;
        menu.ImageScalingSize = new Size(0, 0); //デフォルトの左に隙間を開ける動作を抑止する
        // The vertical padding (2 + 2) is added to the menu height in showMenu.
        menu.Padding        = new Padding( 1, 2, 1, 2 );
        
        menu.ItemClicked += onMenuItemClicked;
        menu.Closed      += onMenuClosed;
    }
    
    //==============================================================

    /// <summary>Dropdown Menu を表示します。</summary>
    private void showMenu()
    {            
        // Every item is forced to the button's width and a scaled height of 22 pixels.
        int itemHeight = DpiRound(22);
        for (int i = 0; i < menu.Items.Count; i++)
        {
            menu.Items[i].AutoSize = false;
            menu.Items[i].Size = new Size(Width, itemHeight);

            if (menu.Items[i] is ToolStripMenuItem item)
            {
                // Checks only the item at selectedIndex and clears the check on the others.
                item.Checked = (i == selectedIndex);
                // The selected item is highlighted only when selectedIndex lies inside Items.
                if (selectedIndex >= 0 && selectedIndex < menu.Items.Count)
                    menu.Items[selectedIndex].Select();
            }

        }
        
        // For 3 items at scale 1 the menu is 66 + 4 = 70 pixels high and exactly as wide as the
        // button.
        menu.ClientSize = new Size(Width, itemHeight * menu.Items.Count + menu.Padding.Vertical);
        
        // Opening at Height - 1 makes the menu overlap the button's bottom border row.
        menu.Show(PointToScreen(new Point(0, Height - 1)));
        
        // Keeps the button in its selected style while open; onMenuClosed resets it.
        Selected = true;

    }
    
    /// <summary>Dropdown Menuの表示を切り替えます。</summary>
    private void doAction()
    {
        // A mouse down that arrives after the menu has closed itself, such as the click on the
        // button that dismissed it, only clears the flag instead of reopening the menu.
        if (menu.Visible == false)
        {
            if (isJustClosing)
            {
                isJustClosing = false;
                return;
            }
            showMenu();
        }
        else
        {
            menu.Close();
        }
        
    }
    
    //==============================================================
    //  Overrided Methods
    //--------------------------------------------------------------
    //  Events
    
    // PreviewKeyDownよりも＜ソフトに＞キー入力を処理できる
    protected override bool IsInputKey(Keys keyData)
    {
        // Enter clears the flag first, so the keyboard always toggles. Returning true marks Enter
        // as an input key, and the toggle runs each time the framework asks about Enter.
        if (keyData == Keys.Enter)
        {
            isJustClosing = false;
            doAction();
            return true;
        }
        else
        {
            return base.IsInputKey(keyData);
        }
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        if (!GetStyle(ControlStyles.Selectable))
            EvDefocus();
        doAction();
    }
    
    private bool isJustClosing = false;
    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);
        // Clearing the flag on re-entry keeps a menu closed by clicking elsewhere from swallowing
        // the next real click on the button.
        isJustClosing = false;
    }
    
    //--------------------------------------------------------------
    
    private void onMenuItemClicked(object? sender, ToolStripItemClickedEventArgs e)
    {
        if (e.ClickedItem != null)
        {
            // The clicked item belongs to menu.Items, so IndexOf yields a valid index.
            SelectedIndex = menu.Items.IndexOf(e.ClickedItem);
        }
    }
    
    private void onMenuClosed(object? sender, ToolStripDropDownClosedEventArgs e)
    {
        Selected = false;
        // Set on every close so the mouse down that may follow is ignored once by doAction.
        isJustClosing = true;
    }

    //--------------------------------------------------------------
    
    protected override void OnPaintText(PaintEventArgs e, AdvancedButtonPaintArgs args)
    {
        // Replaces the base centred-text drawing: Text itself is not drawn, only a chevron and the
        // selected item's text.
        var g = e.Graphics;
        using (var pen = new Pen(args.Style.Text.ToColor()))
        {
            // The chevron is 8 scaled pixels wide and 4 high, sitting 6 to 14 pixels from the
            // right edge; Height / 2 uses integer division.
            g.DrawLines(pen, new[] {
                new PointF(Width - 14f * DpiScale, Height / 2 - 2f * DpiScale),
                new PointF(Width - 10f * DpiScale, Height / 2 + 2f * DpiScale),
                new PointF(Width -  6f * DpiScale, Height / 2 - 2f * DpiScale)
            });
        }

        // Nothing is drawn when the index is out of range, for example -1 or with an empty list.
        if (selectedIndex >= 0 && selectedIndex < menu.Items.Count)
        {
            var text = menu.Items[selectedIndex].Text;
            using (var brush = new SolidBrush(args.Style.Text.ToColor()))
            using (var left = new StringFormat())
            {
                left.LineAlignment = StringAlignment.Center;
                // The text is left-aligned 4 scaled pixels from the edge and vertically centred.
                g.DrawString(text, Font, brush, 4 * DpiScale, Height / 2f, left);
            }
        }
    }
}
