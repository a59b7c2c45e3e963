/*
 * Stacks the sprite animation toolbar above the sprite list in a vertical group, with the list set
 * to stretch into the height the toolbar leaves. The panel also holds the defocus agent and the
 * highlight agent, whose style follows the theme.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SpriteEditor.Windows;
using SpriteEditor.ViewModel;

namespace SpriteEditor;

class SpriteAnimationPanel : AdvancedPanel, IMainPanel, IDefocusablePanel
{
    public PanelHighlightAgent Highlight { get; }
    public DefocusAgent DefocusAgent { get; } = new DefocusAgent();

    ControlGroupAlignVertical group;
    SpriteAnimationMenu menu;
    SpriteAnimationListView list;

    public SpriteAnimationPanel(SpriteAnimationViewModel vm, UiStateService uiState)
    {
        menu = new SpriteAnimationMenu(vm.MenuViewModel);
        list = new SpriteAnimationListView(vm.ListViewModel, uiState);

        group = new ControlGroupAlignVertical(new IGroupableComponent[] { menu, list });
        group.Gap = DpiRound(2);
        // Only the list stretches, and a scaled 2-pixel gap separates it from the menu.
        group.SetStretchComponent(list);

        Highlight = new PanelHighlightAgent(this);

        Controls.Add(menu);
        Controls.Add(list);
        Controls.Add(DefocusAgent);
        Controls.AddRange(Highlight.Controls);

        vm.Bind.Theme.SpriteAnimation(this, x =>
        {
            Highlight.Style = x.Components.PanelHighLight;
        });

        setLayout();
    }

    void setLayout()
    {
        // The menu's height is fixed before UpdateLayout runs, so the group lays it out at 24
        // scaled pixels and only the list grows or shrinks with the panel.
        menu.Height = DpiRound(24);
        group.UpdateLayout(new Rectangle(0, 0, Width, Height));
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);

        setLayout();
    }
}
