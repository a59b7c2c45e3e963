/*
 * Menu actions for debugging: showing active textures through GLPaint and resetting shortcut keys
 * through the shortcut service. It also holds a shared static event.
 */
using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.ViewModel;
using System;

namespace SpriteEditor
{
    /// <summary>
    /// [M] Associate with GUI in MainWindow.
    /// </summary>
    internal class MainMenuDebugViewModel
    {
        /// <summary>
        /// Starts with an empty handler that outside code cannot remove, so raising it needs no
        /// null check. Being static, it is shared by every instance.
        /// </summary>
        public static event Action EvDebugEvent = () => { };
        private ShortcutAppService shortcut = null!;

        public MainMenuDebugViewModel(ViewModelArgs args)
        {
            this.shortcut = args.App.Command.Shortcut;
        }

        public void ShowUndoList()
        {
        }

        public void ShowRedoList()
        {
        }

        public void AnalyzeDrawnRect()
        {
        }

        public void ShowActiveTextures()
        {
            GLPaint.ShowActiveTextureList();
        }

        /// <summary>
        /// Goes straight to the shortcut service and does not pass through the command executor.
        /// </summary>
        public void ResetShortcutKeySettings() => this.shortcut.Reset();

        public void General()
        {
        }
    }
}
