/*
 * Builds the palette panel's header strip: cursor and marquee tool buttons on the left, and a
 * kebab drop-down menu aligned to the right. The view model drives the buttons' styles, icons,
 * tooltips, enabled state and selection through bindings. Clicks go back to the view model as a
 * tool change. Layout is recalculated from the panel size whenever that size changes.
 */
using SpriteEditor.Domain.Command;
using SpriteEditor.Domain.Palette;
using SpriteEditor.Resources;
using SpriteEditor.ViewModel;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class PaletteHeader : AdvancedPanel, IDefocusablePanel
    {
        public DefocusAgent DefocusAgent { get; } = new DefocusAgent(false);

        private AdvancedButton btCursor = new AdvancedButton(false);
        private AdvancedButton btMarquee = new AdvancedButton(false);
        private AdvancedDropDownButton btKebab = new AdvancedDropDownButton(false);

        private ControlGroupAlignHorizontal group;
        private ControlGroupAlignHorizontal groupToolButtons;

        private AdvancedToolTip toolTip;
        private PaletteHeaderViewModel vm;

        public PaletteHeader(PaletteHeaderViewModel vm)
        {
            this.vm = vm;

            btCursor.Size = DpiSize(24f, 24f);
            btCursor.EvClicked += onCursorClicked;
            btMarquee.Size = DpiSize(24f, 24f);
            btMarquee.EvClicked += onMarqueeSlideClicked;
            btKebab.Size = DpiSize(24f, 24f);
            btKebab.MenuStrip = new PaletteHeaderKebabMenu(vm);
            // The kebab button keeps focus when clicked, unlike what its defocus setting would
            // otherwise do.
            btKebab.ClickDefocus = false;
            btKebab.IsRightAligned = true;

            groupToolButtons = new ControlGroupAlignHorizontal(new IGroupableComponent[]
            {
                btCursor,
                btMarquee,
            });
            group = new ControlGroupAlignHorizontal(new IGroupableComponent[]
            {
                groupToolButtons,
                btKebab,
            });
            // The tool-button group stretches to fill the leftover width, which pushes the kebab
            // button to the right end.
            group.SetStretchComponent(groupToolButtons);
            // Two pixels of vertical padding on a 28-pixel-high strip centre the 24-pixel buttons.
            group.Padding = DpiPadding(0f, 2f, 0f, 2f);

            this.toolTip = new AdvancedToolTip(this.Font);

            vm.Bind.Theme.Palette(this, x =>
            {
                btCursor.Style = x.Components.ImageButton;
                btMarquee.Style = x.Components.ImageButton;
                btKebab.Style = x.Components.ImageButton;
                toolTip.Style = x.Components.ToolTip;

                btCursor.Image = x.Icons.PaletteCursor;
                btMarquee.Image = x.Icons.PaletteMarqueeSlide;
                btKebab.Image = x.Icons.Kebab;
            });
            vm.Bind.Language(this, x =>
            {
                toolTip.SetToolTip(btCursor, Resources.Text.PaletteTool_Cursor);
                toolTip.SetToolTip(btMarquee, Resources.Text.PaletteTool_Marquee);
            });

            // Both tool buttons are enabled or disabled together; there is no way to switch off
            // only one.
            vm.CanChangeCurrentTool.Bind(x =>
            {
                btCursor.Enabled = x;
                btMarquee.Enabled = x;
            });
            // Exactly one button shows as selected when the current tool is Cursor or Marquee; any
            // other tool leaves both unselected.
            vm.CurrentTool.Bind(x =>
            {
                btCursor.Selected = x == PaletteToolType.Cursor;
                btMarquee.Selected = x == PaletteToolType.Marquee;
            });

            Controls.Add(btCursor);
            Controls.Add(btMarquee);
            Controls.Add(btKebab);
            // The defocus agent is added as a child control alongside the buttons.
            Controls.Add(DefocusAgent);
            Height = DpiRound(28f);
        }
        private void setLayout()
        {
            // The layout covers the whole panel from its origin and is only run on a size change,
            // not in the constructor.
            group.UpdateLayout(new Rectangle(Point.Empty, this.Size));
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            setLayout();
        }

        private void onCursorClicked()
        {
            vm.SetCurrentTool(PaletteToolType.Cursor);
        }
        private void onMarqueeSlideClicked()
        {
            vm.SetCurrentTool(PaletteToolType.Marquee);
        }
    }
}
