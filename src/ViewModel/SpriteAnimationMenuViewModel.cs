/*
 * Backs the sprite animation menu. It mirrors the playing and adding states into bindable values
 * and sends each button press to the shared executor as a named command. IsSpritePlaying is read
 * once in the constructor. IsAdding is not read there; it changes only when the add-sprite mode
 * raises EvIsAddingChanged.
 */
using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.Domain.Command;
using SpriteEditor.Resources;

namespace SpriteEditor.ViewModel;

internal class SpriteAnimationMenuViewModel
{
    public readonly BindManager Bind;
    private CommandExecutorAppService cmd;
    private SpriteInfoAppService info;
    private ModeAddSpriteAppService modeAddSprite;

    public readonly BindingObject<bool> IsSpritePlaying = new();
    public readonly BindingObject<bool> IsAdding = new();

    public SpriteAnimationMenuViewModel(ViewModelArgs args)
    {
        Bind = args.BindManager;
        cmd = args.App.Command.Executor;
        info = args.App.Sprite.Info;
        info.EvIsPlayingChanged += setIsPlaying;
        modeAddSprite = args.App.Modes.AddSprite;
        modeAddSprite.EvIsAddingChanged += setIsAdding;
        setIsPlaying();
    }

    private void setIsPlaying()
    {
        IsSpritePlaying.SetValue(info.IsPlaying);
    }

    private void setIsAdding()
    {
        IsAdding.SetValue(modeAddSprite.IsAdding);
    }

    public void ModeChangeAddSpriteFrame()
    {
        // Runs the AddSprite command; IsAdding follows through the mode's event and is not set
        // here.
        cmd.Execute(CmdName.AddSprite);
    }

    public void DeleteSprites()
    {
        cmd.Execute(CmdName.DeleteSprites);
    }

    public void PlayPause()
    {
        cmd.Execute(CmdName.SpritePlayPause);
    }

    public void ChangePlayerEnabled()
    {
        cmd.Execute(CmdName.SpritePlayerVisible);
    }

    public void ShowAnimationSpeed()
    {
        cmd.Execute(CmdName.AnimationSpeed);
    }

    public void DisableAnimation()
    {
        cmd.Execute(CmdName.DisableAnimation);
    }

    public void ShowEditorSettings()
    {
        // The page and panel arguments open the sprite animation section of each dialog.
        cmd.Execute(CmdName.EditorSettings, EditorSettingsPageType.SpriteAnimation);
    }

    public void ShowLayoutSettings()
    {
        cmd.Execute(CmdName.LayoutSettings, EditorPanelType.SpriteAnimation);
    }
}
