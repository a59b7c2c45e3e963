/*
 * Top-level entry point for the view. It builds the application factory from the launch arguments
 * and a DI container, then shares one ViewModelArgs between the sub-window factory and the view
 * model factory. Launch type and file paths are read from the launch service, and StartEditor
 * opens the startup canvases.
 */
using SpriteEditor.Application;
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain.Launch;
using SpriteEditor.Infrastructure;
using System.Collections.Generic;

namespace SpriteEditor.ViewModel
{
    /// <summary>
    /// エディタ(View)のフロントエンド。
    /// ViewにImportしやすいように、フラットに配置している。
    /// </summary>
    internal class EditorViewModel
    {
        public readonly SubWindowViewModelFactory SubWindowViewModelFactory;
        public readonly ViewModelFactory ViewModels;

        AppFactory factory;
        LaunchInfoAppService launch;

        public EditorLaunchType LaunchType => launch.Type;

        public IReadOnlyList<FilePath> LaunchFilePaths => launch.FilePaths;

        public EditorViewModel(EditorLaunchArgs args, DiContainer di)
        {
            factory = new(args, di);
            launch = factory.Editor.Launch;

            // Both factories receive this one args object.
            var a = new ViewModelArgs(factory);
            SubWindowViewModelFactory = new(a);
            ViewModels = new(a);
        }

        public void StartEditor()
        {
            factory.Canvas.Open.OpenStartupCanvases();
        }
    }
}
