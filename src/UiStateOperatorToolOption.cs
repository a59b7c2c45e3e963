/*
 * Sets the tool-option instruction, recomputed on editor mode changes and current sprite frame
 * changes. Nothing is displayed in Normal mode or without a canvas. Add-frame mode shows the
 * add-sprite instruction, and any other mode displays an empty instruction.
 */
using System.Linq;

namespace SpriteEditor;

internal class UiStateOperatorToolOption
{
    UiState uiState;
    ModelProvider models;

    public UiStateOperatorToolOption(UiState uiState, ModelProvider models)
    {
        this.uiState = uiState;
        this.models = models;

        uiState.EvEditorModeChanged += updateState;
        uiState.CurrentCanvas.EvCurrentSpriteFrameChanged += updateState;
    }

    private void updateState()
    {
        if (uiState.CurrentCanvas.Canvas != null && uiState.EditorMode != UiStateEditorModeType.Normal)
        {
            if (uiState.EditorMode == UiStateEditorModeType.SpriteAnimationAddFrame)
            {
                // The frame number is 1-based and never below 1: CurrentIndex 2 shows as 3, and a
                // negative index shows as 1.
                int index = Brabenia.Max(0, uiState.CurrentCanvas.Canvas.SpriteFrameSelector.CurrentIndex);
                string instructionSource = models.Language.Root.Instructions.Get("add_sprite");
                string instructionText = EditorLanguage.Format(instructionSource, index + 1);
                uiState.ToolOption.Instruction.Value = instructionText;
            }
            else
            {
                uiState.ToolOption.Instruction.Value = "";
            }
            uiState.ToolOption.IsDisplayingInstruction.Value = true;
        }
        else
        {
            uiState.ToolOption.IsDisplayingInstruction.Value = false;
        }
    }
}
