/*
 * Enters and leaves the sprite-animation add-frame editor mode and keeps the sprite-animation
 * Enabled flag current. That flag is true with a canvas open in Normal or add-frame mode. Every
 * command done, undone or redone on the current canvas is checked, and add-frame mode ends when
 * any of them is not a sprite-list command.
 */
using System;
using System.Linq;

namespace SpriteEditor;

internal class UiStateOperatorSpriteAnimation
{
    UiState uiState;

    public UiStateOperatorSpriteAnimation(UiState uiState)
    {
        this.uiState = uiState;

        uiState.EvEditorModeChanged += updateState;
        uiState.CurrentCanvas.EvChanged += updateState;
        uiState.CurrentCanvas.EvEmptied += updateState;
        uiState.CurrentCanvas.EvDoExecutedWithType += onCommandExecuted;
        uiState.CurrentCanvas.EvUndoExecutedWithType += onCommandExecuted;
        uiState.CurrentCanvas.EvRedoExecutedWithType += onCommandExecuted;
    }

    private void updateState()
    {
        bool canvasFilled = !uiState.CurrentCanvas.IsEmpty;
        bool isNormalMode = uiState.EditorMode == UiStateEditorModeType.Normal;
        bool isAddFrameMode = uiState.EditorMode == UiStateEditorModeType.SpriteAnimationAddFrame;

        uiState.SpriteAnimation.Enabled.Value = canvasFilled && (isNormalMode || isAddFrameMode);
    }

    public void StartAddFrameMode()
    {
        uiState.SetMode(UiStateEditorModeType.SpriteAnimationAddFrame);
    }

    public void StopAddFrameMode()
    {
        uiState.SetMode(UiStateEditorModeType.Normal);
    }

    public void ForceQuitMode_SpriteAnimationAddFrame()
    {
        StopAddFrameMode();
    }

    private void onCommandExecuted(Type[] types)
    {
        if (uiState.EditorMode == UiStateEditorModeType.SpriteAnimationAddFrame)
        {
            // A batch of only set-first, insert, remove or move sprite commands keeps the mode,
            // and so does an empty type array. A single other type anywhere in the batch ends it.
            if (types.Any(x =>
                x != typeof(CanvasCommandSetFirstSprite) &&
                x != typeof(CanvasCommandInsertSprite) &&
                x != typeof(CanvasCommandRemoveSprite) &&
                x != typeof(CanvasCommandMoveSprites)))
            {
                ForceQuitMode_SpriteAnimationAddFrame();
            }
        }
    }
}
