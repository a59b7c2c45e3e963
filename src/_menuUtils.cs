/*
 * Two ToolStrip renderers paint menus with the colours of a SqThemeComponentMenu held in a public
 * Style field. ComboBoxListRenderer draws each item's frame and text together in the menu item
 * background pass and leaves the text and check passes empty; a checked item is shown through its
 * frame style, not a glyph. MenuRenderer draws text, a check glyph and a themed arrow in their own
 * passes. Both fill strip and separator backgrounds with the body colour and border only drop-down
 * strips. The image margin is left unpainted, and the other passes go to the base renderer.
 */
#pragma warning disable CS8618
#pragma warning disable CS8604

using System.Drawing;
using System.Drawing.Drawing2D;

namespace SpriteEditor;

//------------------------------------------
//  PopupMenu renderer
//------------------------------------------

internal class ComboBoxListRenderer : ToolStripProfessionalRenderer
{
    public SqThemeComponentMenu Style = new();

    protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
    {
        base.OnRenderArrow(e);
    }
    
    /// <summary>
    /// Left empty, so no check glyph is drawn; OnRenderMenuItemBackground shows the checked state
    /// through the frame style instead.
    /// </summary>
    protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
    {
    }

    /// <summary>
    /// Left empty because OnRenderMenuItemBackground already draws the text, so the base text pass
    /// does not draw it again.
    /// </summary>
    protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
    {
    }
    
    protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
    {
        // 外枠と背景を塗る関数
        void render (Rectangle rect, SqStyleBox style)
        {
            // Fills the rectangle, then draws the border one pixel in from the right and bottom
            // edges so it stays inside the rectangle.
            using (var backBrush = new SolidBrush(style.Back.ToColor()))
            {
                e.Graphics.FillRectangle(backBrush, rect);
            }
            
            using (var borderPen = new Pen(style.Border.ToColor()))
            {
                e.Graphics.DrawRectangle(borderPen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
        }

        // タブ全体の背景を塗る
        var rectItem = new Rectangle(0, 0, e.ToolStrip.Width, e.Item.Height);
        // The row uses the whole strip width rather than the item width, so the fill reaches both
        // strip edges.
        using (var brush = new SolidBrush(Style.Body.Back.ToColor())) 
        {
            e.Graphics.FillRectangle(brush, rectItem.X, rectItem.Y, rectItem.Width, rectItem.Height);
        }
        
        // ドロップダウンアイテムの場合のチェック状態をチェックする
        var menu = e.Item as ToolStripMenuItem;
        // Only a ToolStripMenuItem can be checked, and the flag picks the frame style. The frame
        // is inset 3 at the sides and 1 at top and bottom: a 120 wide strip with a 22 high item
        // gives a frame at (3,1) of size 114 by 20.
        var checkedFlag = (menu != null) && menu.Checked == true;
        
        // 表示枠を描く
        render(new Rectangle(rectItem.X + 3, rectItem.Y + 1, rectItem.Width - 6, rectItem.Height - 2), Style.Item.Get(e.Item.Selected, false, checkedFlag, false));
        
        // テキストを描く
        BrabeniaColor textColor;
        // Enabled text uses the same style lookup, with the selected flag in the third position
        // for drop-down items and in the first for others. Disabled text is a 0.5 blend of the
        // body background and the normal text colour.
        if (e.Item.Enabled == true)
        {
            if (e.Item.IsOnDropDown == true)
            {
                textColor = Style.Item.Get(false, false, e.Item.Selected, false).Text;
            }
            else
            {
                textColor = Style.Item.Get(e.Item.Selected, false, e.Item.Pressed, false).Text; 
            }
        }
        else
        {
            textColor = BrabeniaColor.Mix(Style.Body.Back, Style.Item.Normal.Text, 0.5f);
        }
        // Text sits 4 pixels in from each side and is centred vertically; for the 120 by 22 row
        // the text box is at (4,0) with size 112 by 22.
        TextRenderer.DrawText(e.Graphics, e.Item.Text, e.Item.Font, new Rectangle(rectItem.X + 4, rectItem.Y, rectItem.Width - 8, rectItem.Height), textColor.ToColor(), TextFormatFlags.Left|TextFormatFlags.VerticalCenter);
    }
    
    protected override void OnRenderSeparator (ToolStripSeparatorRenderEventArgs e)
    {
        using (var brush = new SolidBrush(Style.Body.Back.ToColor())) 
        {
            e.Graphics.FillRectangle(brush, 0, 0, e.Item.Width, e.Item.Height);
        }
        // The line spans the parent strip between its padding edges at the item's vertical middle.
        // With left padding 10, right padding 2, a 150 wide parent and a 7 high item, it runs from
        // x 8 to x 148 at y 3.
        var parent = e.Item.GetCurrentParent();
        if (parent != null)
        {
            using (var pen = new Pen(Style.Separator.ToColor()))
            {
                var left = parent.Padding.Left - 2;
                var right = parent.Width - parent.Padding.Right;
                var y = e.Item.Height / 2;
                e.Graphics.DrawLine(pen, left, y, right, y);
            }    
        }
    }

    protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
    {
        using (var brush = new SolidBrush(Style.Body.Back.ToColor())) 
        {
            e.Graphics.FillRectangle(brush, e.AffectedBounds);
        }
    }

    protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
    {
        // Only drop-down strips get a border; a strip that is not a drop-down has none.
        if (e.ToolStrip.IsDropDown == true)
        {
            using (var borderPen = new Pen(Style.Body.Border.ToColor()))
            {
                e.Graphics.DrawRectangle(borderPen, e.AffectedBounds.X, e.AffectedBounds.Y, e.AffectedBounds.Width - 1, e.AffectedBounds.Height - 1);
            }
        }
    }
    
    protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e) { base.OnRenderItemImage(e); return; }
    protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e) { base.OnRenderOverflowButtonBackground(e); return; }
    /// <summary>
    /// The image margin is not painted at all, so the strip background shows there; the other
    /// overrides here only forward to the base renderer.
    /// </summary>
    protected override void OnRenderImageMargin(ToolStripRenderEventArgs e) { return; }
    protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e) { base.OnRenderButtonBackground(e); return; }
    protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e) { base.OnRenderDropDownButtonBackground(e); return; }
    protected override void OnRenderGrip(ToolStripGripRenderEventArgs e) { base.OnRenderGrip(e); return; }
    protected override void OnRenderItemBackground(ToolStripItemRenderEventArgs e) { base.OnRenderItemBackground(e); return; }
    protected override void OnRenderLabelBackground(ToolStripItemRenderEventArgs e) { base.OnRenderLabelBackground(e); return; }
    protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e) { base.OnRenderSplitButtonBackground(e); return; }
    protected override void OnRenderStatusStripSizingGrip(ToolStripRenderEventArgs e)  { base.OnRenderStatusStripSizingGrip(e); return; }
    protected override void OnRenderToolStripContentPanelBackground(ToolStripContentPanelRenderEventArgs e) { base.OnRenderToolStripContentPanelBackground(e); return; }
    protected override void OnRenderToolStripPanelBackground(ToolStripPanelRenderEventArgs e) { base.OnRenderToolStripPanelBackground(e); return; }
    protected override void OnRenderToolStripStatusLabelBackground(ToolStripItemRenderEventArgs e) { base.OnRenderToolStripStatusLabelBackground(e); return; }
}

//------------------------------------------
//  MenuBar renderer
//------------------------------------------

internal class MenuRenderer : ToolStripProfessionalRenderer
{
    /// <summary>
    /// Blend ratio for disabled item text, mixing the body background with the normal text colour.
    /// </summary>
    private const float DISABLED_ALPHA = 0.6f;

    public SqThemeComponentMenu Style = new();
    
    protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
    {
        // The colour is set before the base call so the base renderer draws the arrow in the theme
        // colour.
        e.ArrowColor = Style.Arrow.ToColor();
        base.OnRenderArrow(e);
    }
    
    protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
        // The check mark fills the middle 80 percent of the image rectangle, raised by one pixel:
        // an image rectangle at (2,2) of size 16 gives (3.6,2.6) of size 12.8.
        var rect = new RectangleF(
            e.ImageRectangle.X + e.ImageRectangle.Width * 0.1f,
            e.ImageRectangle.Y - 1 + e.ImageRectangle.Height * 0.1f,
            e.ImageRectangle.Width * 0.8f,
            e.ImageRectangle.Height * 0.8f);
        GeneralPainter.Check(e.Graphics, rect, Style.Checkmark.ToColor());
    }

    protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
    {
        // Same colour choice as ComboBoxListRenderer, but drawn in the text pass with the text
        // rectangle and format the base renderer worked out.
        BrabeniaColor textColor;
        if (e.Item.Enabled == true)
        {
            if (e.Item.IsOnDropDown == true)
            {
                textColor = Style.Item.Get(false, false, e.Item.Selected, false).Text;
            }
            else
            {
                textColor = Style.Item.Get(e.Item.Selected, false, e.Item.Pressed, false).Text; 
            }
        }
        else
        {
            textColor = BrabeniaColor.Mix(Style.Body.Back, Style.Item.Normal.Text, DISABLED_ALPHA);
        }
        TextRenderer.DrawText(e.Graphics, e.Text, e.TextFont, e.TextRectangle, textColor.ToColor(), e.TextFormat);
    }
    
    protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
    {
        // 外枠と背景を塗る関数
        void render (Rectangle rect, SqStyleBox style)
        {
            using (var backBrush = new SolidBrush(style.Back.ToColor()))
            {
                e.Graphics.FillRectangle(backBrush, rect);
            }
            
            using (var borderPen = new Pen(style.Border.ToColor()))
            {
                e.Graphics.DrawRectangle(borderPen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
        }
        
        // タブ全体の背景を塗る
        using (var brush = new SolidBrush(Style.Body.Back.ToColor())) 
        {
            // Unlike ComboBoxListRenderer, the fill covers only the item's own bounds.
            e.Graphics.FillRectangle(brush, 0, 0, e.Item.Width, e.Item.Height);
        }

        // ドロップダウンアイテムの場合とそうでない場合で表示枠を描く
        if (e.Item.IsOnDropDown == true)
        {
            // Drop-down items get a frame inset 3 on the left and 2 on the right, styled by the
            // selected flag. Top-level items are framed over their whole size and styled by the
            // selected and pressed flags.
            render(new Rectangle(3, 0, e.Item.Width - 5, e.Item.Height), Style.Item.Get(false, false, e.Item.Selected, false));
        }
        else
        {
            render(new Rectangle(Point.Empty, e.Item.Size), Style.Item.Get(e.Item.Selected, false, e.Item.Pressed, false));
        }
    }
    
    protected override void OnRenderSeparator (ToolStripSeparatorRenderEventArgs e)
    {
        using (var brush = new SolidBrush(Style.Body.Back.ToColor())) 
        {
            e.Graphics.FillRectangle(brush, 0, 0, e.Item.Width, e.Item.Height);
        }
        var parent = e.Item.GetCurrentParent();
        if (parent != null)
        {
            using (var pen = new Pen(Style.Separator.ToColor()))
            {
                // Same separator line as in ComboBoxListRenderer, running between the parent's
                // padding edges at the item's middle.
                var left = parent.Padding.Left - 2;
                var right = parent.Width - parent.Padding.Right;
                var y = e.Item.Height / 2;
                e.Graphics.DrawLine(pen, left, y, right, y);
            }    
        }
    }

    protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
    {
        using (var brush = new SolidBrush(Style.Body.Back.ToColor())) 
        {
            e.Graphics.FillRectangle(brush, e.AffectedBounds);
        }
    }

    protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
    {
        // As in ComboBoxListRenderer, only drop-down strips get a border.
        if (e.ToolStrip.IsDropDown == true)
        {
            using (var borderPen = new Pen(Style.Body.Border.ToColor()))
            {
                e.Graphics.DrawRectangle(borderPen, e.AffectedBounds.X, e.AffectedBounds.Y, e.AffectedBounds.Width - 1, e.AffectedBounds.Height - 1);
            }
        }
    }
    
    protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e) { base.OnRenderItemImage(e); return; }
    protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e) { base.OnRenderOverflowButtonBackground(e); return; }
    /// <summary>
    /// The image margin is skipped here as well, leaving the strip background showing.
    /// </summary>
    protected override void OnRenderImageMargin(ToolStripRenderEventArgs e) { return; }
    protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e) { base.OnRenderButtonBackground(e); return; }
    protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e) { base.OnRenderDropDownButtonBackground(e); return; }
    protected override void OnRenderGrip(ToolStripGripRenderEventArgs e) { base.OnRenderGrip(e); return; }
    protected override void OnRenderItemBackground(ToolStripItemRenderEventArgs e) { base.OnRenderItemBackground(e); return; }
    protected override void OnRenderLabelBackground(ToolStripItemRenderEventArgs e) { base.OnRenderLabelBackground(e); return; }
    protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e) { base.OnRenderSplitButtonBackground(e); return; }
    protected override void OnRenderStatusStripSizingGrip(ToolStripRenderEventArgs e)  { base.OnRenderStatusStripSizingGrip(e); return; }
    protected override void OnRenderToolStripContentPanelBackground(ToolStripContentPanelRenderEventArgs e) { base.OnRenderToolStripContentPanelBackground(e); return; }
    protected override void OnRenderToolStripPanelBackground(ToolStripPanelRenderEventArgs e) { base.OnRenderToolStripPanelBackground(e); return; }
    protected override void OnRenderToolStripStatusLabelBackground(ToolStripItemRenderEventArgs e) { base.OnRenderToolStripStatusLabelBackground(e); return; }
}
