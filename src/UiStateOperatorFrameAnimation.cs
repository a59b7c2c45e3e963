/*
 * Plays a canvas's frames in a loop on a Windows Forms timer while the editor is in
 * FrameAnimationPlay mode. StartAnimation starts the frame-animation mode at the selected frame,
 * sets the timer from the canvas speed and switches the editor mode; StopAnimation undoes all
 * three. Each tick advances the frame index, and updateState keeps Enabled true only with a canvas
 * open in Normal mode.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor;

internal class UiStateOperatorFrameAnimation
{
    UiState uiState;
    System.Windows.Forms.Timer animationTimer = new();

    public bool IsAnimationPlaying => animationTimer.Enabled;

    public UiStateOperatorFrameAnimation(UiState uiState)
    {
        this.uiState = uiState;
        animationTimer.Tick += onAnimationTimerTick;

        uiState.EvEditorModeChanged += updateState;
        uiState.CurrentCanvas.EvChanged += updateState;
        uiState.CurrentCanvas.EvEmptied += updateState;
    }

    private void updateState()
    {
        bool canvasFilled = !uiState.CurrentCanvas.IsEmpty;
        bool isNormalMode = uiState.EditorMode == UiStateEditorModeType.Normal;

        uiState.FrameAnimation.Enabled.Value = canvasFilled && isNormalMode;
    }

    public void StartAnimation()
    {
        if (uiState.CurrentCanvas.Canvas == null)
        {
            return;
        }
        var canvas = uiState.CurrentCanvas.Canvas;
        int index = canvas.FrameSelector.CurrentIndex;
        uiState.Modes.FrameAnimation.Start(canvas, index);
        float speed = canvas.AnimationSpeed;
        // Speeds below 1 are raised to 1, so the interval is at most 1000 ms: speed 10 gives 100
        // ms, and speed 0.5 gives 1000 ms.
        animationTimer.Interval = Brabenia.RoundI(1f / float.Max(1f, speed) * 1000f);
        animationTimer.Start();

        uiState.SetMode(UiStateEditorModeType.FrameAnimationPlay);
    }

    public void StopAnimation()
    {
        uiState.Modes.FrameAnimation.Stop();
        animationTimer.Stop();
        uiState.SetMode(UiStateEditorModeType.Normal);
    }

    private void onAnimationTimerTick(object? sender, EventArgs e)
    {
        if (uiState.Modes.FrameAnimation.Canvas == null)
        {
            return;
        }

        int index = uiState.Modes.FrameAnimation.FrameIndex + 1;
        // Past the last frame, playback wraps to 0; with 4 frames, index 3 is followed by 0.
        if (index >= uiState.Modes.FrameAnimation.Canvas.Frames.Length)
        {
            index = 0;
        }
        uiState.Modes.FrameAnimation.Update(index);
    }
}
