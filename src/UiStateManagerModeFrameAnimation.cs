/*
 * Gives a read-through view of the frame-animation mode state. Canvas, FrameIndex and IsAnimating
 * read uiState on each access, and the state's start, update and stop events are relayed
 * unchanged.
 */
using System;

namespace SpriteEditor;

class UiStateManagerModeFrameAnimation
{
    public event Action? EvStarted;
    public event Action? EvUpdated;
    public event Action? EvStopped;

    public ICanvas Canvas => uiState.Modes.FrameAnimation.Canvas;
    public int FrameIndex => uiState.Modes.FrameAnimation.FrameIndex;
    public bool IsAnimating => uiState.Modes.FrameAnimation.IsAnimating;

    private UiState uiState;

    public UiStateManagerModeFrameAnimation(UiState uiState)
    {
        this.uiState = uiState;

        // The null-conditional invokes are needed because these events have no default handler.
        uiState.Modes.FrameAnimation.EvStarted += () => EvStarted?.Invoke();
        uiState.Modes.FrameAnimation.EvUpdated += () => EvUpdated?.Invoke();
        uiState.Modes.FrameAnimation.EvStopped += () => EvStopped?.Invoke();
    }

}
