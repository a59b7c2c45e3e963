/*
 * Hosts the sprite player, with the toolbar on top and the OpenGL body below it, 2 scaled pixels
 * lower. The body is created only once GLPaint is initialized, either right away or later from
 * GLPaint.EvInitialized. For that reason the view model and UI state are kept in fields, and
 * layout has to work before any body exists.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SpriteEditor.ViewModel;
using SpriteEditor.Windows;

namespace SpriteEditor;

class SpritePlayerPanel : AdvancedPanel, IMainPanel, IDefocusablePanel
{
    public PanelHighlightAgent Highlight { get; }
    public DefocusAgent DefocusAgent { get; } = new DefocusAgent();

    SpritePlayerViewModel vm;
    UiStateService uiState;

    SpritePlayerMenu menu;

    SpritePlayerBody body;

    public SpritePlayerPanel(SpritePlayerViewModel vm, UiStateService uiState)
    {
        this.vm = vm;
        this.uiState = uiState;

        menu = new SpritePlayerMenu(vm);

        Highlight = new PanelHighlightAgent(this);

        Controls.Add(menu);
        Controls.Add(DefocusAgent);
        Controls.AddRange(Highlight.Controls);

        vm.Bind.Theme.SpritePlayer(this, x =>
        {
            Highlight.Style = x.Components.PanelHighLight;
        });

        // The body needs GLPaint ready, so if it is not yet initialized its creation waits for the
        // EvInitialized event.
        if (GLPaint.IsInitialized) 
        { 
            initBody(); 
        }
        else 
        {
            GLPaint.EvInitialized += initBody; 
        }
    }

    void initBody()
    {
        body = new SpritePlayerBody(vm, uiState);

        Controls.Add(body);

        // The panel may already have its final size when the body arrives late, so layout is run
        // here as well as on resize.
        setLayout();
    }

    void setLayout()
    {
        menu.Bounds = new Rectangle(0, 0, Width, DpiRound(24));

        // body stays null until initBody runs. Example: with Height 200 and DpiRound giving 24 and
        // 2, the body starts at y 26 and is 174 high, ending exactly at 200.
        if (body != null)
        {
            body.Bounds = new Rectangle(0, menu.Bottom + DpiRound(2), Width, Height - menu.Height - DpiRound(2));
        }
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);

        setLayout();
    }
}
