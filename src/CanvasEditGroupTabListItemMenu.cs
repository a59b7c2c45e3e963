using SpriteEditor.DataTransferObject;
using SpriteEditor.Resources;
using SpriteEditor.ViewModel;
using System.Windows.Forms;

namespace SpriteEditor;

internal class CanvasEditGroupTabListItemMenu : ContextMenuStrip
{
    /// <summary>
    /// The renderer takes its style from the theme binding and is attached after the items are
    /// built.
    /// </summary>
    private MenuRenderer renderer;
    private ToolStripMenuItem itemOpenFileLocation = new();
    private ToolStripMenuItem itemClose = new();

    public CanvasEditGroupTabListItemMenu(CanvasEditGroupTabListViewModel vm, CanvasTabInfo info)
    {
        renderer = new MenuRenderer();

        itemOpenFileLocation.Click += (x, y) =>
        {
            // The existence check runs again on click because the file may have been deleted after
            // the menu opened.
            if (File.Exists(info.FilePath.FullPath))
            {
                // The /select option opens Explorer with the file highlighted; the path is quoted
                // so spaces in it do not split the argument.
                // A launch failure (no Explorer, as under Mono) is swallowed, as the manual command does.
                try { System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + info.FilePath.FullPath + "\""); } catch { }
            }
        };
        itemClose.Click += (x, y) =>
        {
            vm.CloseTab(info.Id);
        };

        vm.Bind.Theme.CanvasEdit(this, style =>
        {
            renderer.Style = style.Components.MenuBar;
        });
        vm.Bind.Language(this, x =>
        {
            itemOpenFileLocation.Text = Resources.Text.MenuItem_OpenFileLocation;
            itemClose.Text = Resources.Text.MenuItem_Close;
        });
        // Disabled for files not yet saved to disk or since deleted, since Explorer would have no
        // file to select.
        itemOpenFileLocation.Enabled = File.Exists(info.FilePath.FullPath);
        itemClose.Enabled = true;

        Items.Add(itemOpenFileLocation);
        Items.Add(itemClose);

        Renderer = renderer;
    }
}
