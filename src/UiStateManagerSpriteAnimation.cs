/*
 * Exposes sprite-animation state from UiState, hands add-frame mode to the operator, and converts
 * between thumbnail size presets and pixel sizes.
 */
using System.Drawing;

namespace SpriteEditor;



internal class UiStateManagerSpriteAnimation
{
    public UiStateManagerSpriteAnimation(UiState uiState, UiStateOperator op)
    {
        this.uiState = uiState;
        this.op = op;

        uiState.SpriteAnimation.Enabled.EvChanged += () => EvEnabledChanged?.Invoke();
        uiState.SpriteAnimation.IsOperationInProgress.EvChanged += () => EvIsOperationInProgressChanged?.Invoke();
    }

    private UiState uiState;
    private UiStateOperator op;



    public event Action? EvEnabledChanged;
    public event Action? EvIsOperationInProgressChanged;

    public bool Enabled => uiState.SpriteAnimation.Enabled.Value;
    public bool IsOperationInProgress => uiState.SpriteAnimation.IsOperationInProgress.Value;



    public void StartOperation() => uiState.SpriteAnimation.IsOperationInProgress.Value = true;
    public void EndOperation() => uiState.SpriteAnimation.IsOperationInProgress.Value = false;

    public void StartAddFrameMode() => op.SpriteAnimation.StartAddFrameMode();
    public void StopAddFrameMode() => op.SpriteAnimation.StopAddFrameMode();



    /// <summary>
    /// Every preset keeps a 2:1 width-to-height ratio; any unlisted enum value falls back to
    /// Medium, 72x36.
    /// </summary>
    public Size GetThumbnailSize(SpriteThumbnailSizeType type) =>
        type switch
        {
            SpriteThumbnailSizeType.Small => new(48, 24),
            SpriteThumbnailSizeType.Medium => new(72, 36),
            SpriteThumbnailSizeType.Large => new(96, 48),
            _ => new(72, 36),
        };
    /// <summary>
    /// Inverse mapping by exact match, with any other size mapped to Medium. For example, 96x48
    /// gives Large and maps back to 96x48, but 80x40 gives Medium and so comes back as 72x36.
    /// </summary>
    public SpriteThumbnailSizeType GetThumbnailSize(Size size)
    {
        if(size == new Size(48, 24)) return SpriteThumbnailSizeType.Small;
        if(size == new Size(72, 36)) return SpriteThumbnailSizeType.Medium;
        if(size == new Size(96, 48)) return SpriteThumbnailSizeType.Large;
        return SpriteThumbnailSizeType.Medium;
    }
}
