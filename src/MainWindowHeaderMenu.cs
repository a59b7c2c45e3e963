/*
 * Top menu bar of the main window. It sets a DPI-scaled height, installs one shared renderer, and
 * adds the seven header menus left to right, each with its own sub view model taken from vm. On
 * theme changes only the renderer's Style is replaced, followed by Filter.UpdateImage.
 */
using System.Windows.Forms;

namespace SpriteEditor;

internal class MainWindowHeaderMenu : AdvancedMenuStrip
{
    MainWindowHeaderViewModel vm;
    MenuRenderer renderer = new();

    public MainWindowHeaderMenu(MainWindowHeaderViewModel vm)
    {
        this.vm = vm;

        // 24 is the height at scale 1; for example, with DpiScale 1.5 it is rounded to 36.
        this.Height = Nztk.RoundI(24 * DpiScale);

        MenuStrip.Padding = new Padding(0, 2, 0, 2);
        MenuStrip.Renderer = renderer;
        MenuStrip.Items.Add(new MainMenuFile(vm.FileViewModel));
        MenuStrip.Items.Add(new MainMenuEdit(vm.EditViewModel));
        MenuStrip.Items.Add(new MainMenuCanvas(vm.CanvasViewModel));
        MenuStrip.Items.Add(new MainMenuSelect(vm.SelectViewModel));
        MenuStrip.Items.Add(new MainMenuView(vm.ViewViewModel));
        MenuStrip.Items.Add(new MainMenuOptions(vm.OptionsViewModel));
        MenuStrip.Items.Add(new MainMenuHelp(vm.HelpViewModel));

        vm.Bind.Theme.Common(this, x =>
        {
            renderer.Style = x.Components.MenuBar;
            Filter.UpdateImage();
        });
    }
}
