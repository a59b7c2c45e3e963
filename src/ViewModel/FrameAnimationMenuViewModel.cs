/*
 * Runs the frame animation menu's actions as named commands through the command executor. Most
 * pass null. The two settings entries pass which page or panel to use, FrameAnimation in both
 * cases.
 */
using SpriteEditor.Domain.Command;
using Application =  SpriteEditor.Application;

namespace SpriteEditor.ViewModel
{
    /// <summary>
    /// フレームアニメーションのメニュー。
    /// </summary>
    internal class FrameAnimationMenuViewModel
    {
        public readonly BindManager Bind;

        Application.Command.CommandExecutorAppService cmd;

        public FrameAnimationMenuViewModel(ViewModelArgs args)
        {
            Bind = args.BindManager;

            cmd = args.App.Command.Executor;
        }

        public void NewFrame()
        {
            cmd.Execute(CmdName.NewFrame, null);
        }

        public void DeleteFrames()
        {
            cmd.Execute(CmdName.DeleteFrames, null);
        }

        public void ToggleOnionSkinVisibility()
        {
            // No on/off value is passed, so the onion skin state is not tracked in this view
            // model.
            cmd.Execute(CmdName.OnionskinVisible, null);
        }

        public void PlayPause()
        {
            cmd.Execute(CmdName.FramePlayPause, null);
        }

        public void ShowAnimationSpeed()
        {
            cmd.Execute(CmdName.AnimationSpeed, null);
        }

        public void DisableAnimation()
        {
            cmd.Execute(CmdName.DisableAnimation, null);
        }

        public void ShowEditorSettings()
        {
            // The argument here is a settings page type, while LayoutSettings below takes a panel
            // type, so the two commands take different argument types.
            cmd.Execute(CmdName.EditorSettings, EditorSettingsPageType.FrameAnimation);
        }

        public void ShowLayoutSettings()
        {
            cmd.Execute(CmdName.LayoutSettings, EditorPanelType.FrameAnimation);
        }
    }
}
