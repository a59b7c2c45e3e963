
/*
 * Reads the sprite animation player's current canvas, index and playing flag from UiState, relays
 * sprite updates and playing changes as events, and sends start and stop requests to the operator.
 */
namespace SpriteEditor;

internal class UiStateManagerSpriteAnimationPlayer
{
    public UiStateManagerSpriteAnimationPlayer(UiState uiState, UiStateOperator op)
    {
        this.uiState = uiState;
        this.op = op;

        uiState.SpriteAnimationPlayer.IsPlaying.EvChanged += () => EvIsPlayingChanged?.Invoke();
        // Raised on each sprite update, at which point listeners can re-read CurrentCanvas and
        // CurrentIndex.
        uiState.SpriteAnimationPlayer.EvSpriteUpdated += () => EvDisplayedSpriteChanged?.Invoke();
    }

    private UiState uiState;
    private UiStateOperator op;



    public event Action? EvDisplayedSpriteChanged;
    public event Action? EvIsPlayingChanged;
    public ICanvas CurrentCanvas => uiState.SpriteAnimationPlayer.CurrentSpriteCanvas;
    public int CurrentIndex => uiState.SpriteAnimationPlayer.CurrentSpriteIndex;
    public bool IsAnimationPlaying => uiState.SpriteAnimationPlayer.IsPlaying.Value;



    public void StartAnimation() => op.SpriteAnimationPlayer.StartAnimation();
    public void StopAnimation() => op.SpriteAnimationPlayer.StopAnimation();
}
