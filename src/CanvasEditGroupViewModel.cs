/*
 * Bundles a canvas group's workspace and tab-list view models, which are built from the same id
 * and arguments and are disposed together. It also opens dropped files into this group.
 */
using SpriteEditor.Application;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
    /// <summary>
    /// [M] Update view controls individually.
    /// </summary>
    internal class CanvasEditGroupViewModel : System.IDisposable
    {
        public readonly CanvasGroupId Id;

        public readonly CanvasEditGroupWorkspaceViewModel Workspace;

        public readonly CanvasEditGroupTabListViewModel TabList;

        private CanvasRegistryAppService registry = null!;
        private CanvasOpenAppService canvasOpen = null!;

        public CanvasEditGroupViewModel(CanvasGroupId id, ViewModelArgs args)
        {
            this.registry = args.App.Canvas.Registry;
            this.canvasOpen = args.App.Canvas.Open;

            this.Id = id;

            this.Workspace = new CanvasEditGroupWorkspaceViewModel(id, args);
            this.TabList = new CanvasEditGroupTabListViewModel(id, args);
        }

        public void Dispose()
        {
            // Both children hold service subscriptions or services of their own, so each must be
            // disposed here.
            this.Workspace.Dispose();
            this.TabList.Dispose();
        }

        public void OpenFileByDragAndDrop(string[] filePaths)
        {
            // The group is made current before any file is opened. An empty array still performs
            // this step and opens nothing.
            this.registry.SetCurrentGroup(this.Id);

            foreach (var path in filePaths)
            {
                this.canvasOpen.Open(new FilePath(path));
            }
        }
    }
}
