/*
 * Plays the current canvas's sprite frames in a loop on a Windows Forms timer, and otherwise shows
 * the selected sprite frame in the player. StartAnimation checks for a sprite-type canvas with
 * frames, marks the player as playing from frame 0 and starts the timer. stopSprite runs on stop,
 * on canvas change or emptying, and when the sprite list empties. It halts the timer, clears the
 * playing flag and falls back to the selected frame. The editor mode changes only when the
 * session's player is not enabled: into SpriteAnimationPlayOnCanvas, and back to Normal.
 */
using OpenTK;
using System;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor;

internal class UiStateOperatorSpriteAnimationPlayer
{
    UiState uiState;
    EditorSession session;
    System.Windows.Forms.Timer animationTimer = new System.Windows.Forms.Timer();

    public UiStateOperatorSpriteAnimationPlayer(UiState uiState, ModelProvider models)
    {
        this.uiState = uiState;
        session = models.Session;

        uiState.CurrentCanvas.EvChanged += stopSprite;
        uiState.CurrentCanvas.EvEmptied += stopSprite;
        uiState.CurrentCanvas.EvSpriteFrameAdded += (x, y) => { updateSprite(); };
        uiState.CurrentCanvas.EvSpriteFrameRemoved += (x, y) => { updateSprite(); };
        uiState.CurrentCanvas.EvSpriteFrameEmptied += stopSprite;
        uiState.CurrentCanvas.EvCurrentSpriteFrameChanged += updateSprite;
        animationTimer.Tick += onAnimationTimerTick;
    }

    private void updateSprite()
    {
        // While playing, selection and frame-list changes do not override the frame the timer is
        // showing.
        if (uiState.SpriteAnimationPlayer.IsPlaying.Value)
        {
            return;
        }

        if (uiState.CurrentCanvas.Canvas != null && uiState.CurrentCanvas.Canvas.SpriteFrameSelector.IsCurrentPresent)
        {
            var canvas = uiState.CurrentCanvas.Canvas;
            int index = uiState.CurrentCanvas.Canvas.SpriteFrameSelector.CurrentIndex;

            uiState.SpriteAnimationPlayer.UpdateSprite(canvas, index);
        }
        else
        {
            uiState.SpriteAnimationPlayer.UpdateSprite();
        }
    }

    private void stopSprite()
    {
        if (uiState.SpriteAnimationPlayer.IsPlaying.Value)
        {
            // This reverts only the on-canvas mode that StartAnimation set; with the player
            // enabled, the mode was never changed.
            if (!session.SpriteAnimation.PlayerEnabled)
            {
                uiState.SetMode(UiStateEditorModeType.Normal);
            }
            animationTimer.Stop();
            // The flag is cleared before updateSprite, so updateSprite shows the selected frame
            // instead of returning early.
            uiState.SpriteAnimationPlayer.IsPlaying.Value = false;
        }
        updateSprite();
    }

    public void StartAnimation()
    {
        if (canPlay())
        {
            if (!session.SpriteAnimation.PlayerEnabled)
            {
                uiState.SetMode(UiStateEditorModeType.SpriteAnimationPlayOnCanvas);
            }
            uiState.SpriteAnimationPlayer.IsPlaying.Value = true;
            uiState.SpriteAnimationPlayer.UpdateSprite(uiState.CurrentCanvas.Canvas, 0);
            float speed = uiState.CurrentCanvas.Canvas.AnimationSpeed;
            // The interval follows the frame-playback rule: speed 4 gives 250 ms, and any speed
            // below 1 gives 1000 ms.
            animationTimer.Interval = Brabenia.RoundI(1f / float.Max(1f, speed) * 1000f);
            animationTimer.Start();
        }
    }

    public void StopAnimation()
    {
        stopSprite();
    }

    public void ForceQuitMode_SpriteAnimationPlayOnCanvas()
    {
        stopSprite();
    }

    private bool canPlay()
    {
        return uiState.CurrentCanvas.Canvas != null 
            && uiState.CurrentCanvas.Canvas.AnimationType == CanvasAnimationType.Sprite
            && uiState.CurrentCanvas.Canvas.SpriteFrames.Count > 0;
    }

    private void onAnimationTimerTick(object? sender, EventArgs e)
    {
        var currentSpriteCanvas = uiState.SpriteAnimationPlayer.CurrentSpriteCanvas;
        int currentSpriteIndex = uiState.SpriteAnimationPlayer.CurrentSpriteIndex;
        if (currentSpriteCanvas != null)
        {
            // After the last frame, playback restarts at 0; with 3 frames, index 2 wraps to 0. An
            // index past the end, left after frames are removed during play, also wraps.
            if (currentSpriteIndex >= currentSpriteCanvas.SpriteFrames.Count - 1)
            {
                uiState.SpriteAnimationPlayer.UpdateSprite(currentSpriteCanvas, 0);
            }
            else
            {
                uiState.SpriteAnimationPlayer.UpdateSprite(currentSpriteCanvas, currentSpriteIndex + 1);
            }
        }
        else
        {
            // With no sprite canvas in the player, playback stops and the player is cleared.
            animationTimer.Stop();
            uiState.SpriteAnimationPlayer.IsPlaying.Value = false;
            uiState.SpriteAnimationPlayer.UpdateSprite();
        }
    }
}
