/*
 * Flat set of boolean flags that describes the editor's state when command availability is
 * updated. The flags are grouped by command target, editor mode, clipboard contents, canvas and
 * undo state, and layer, frame and sprite selection.
 */
namespace SpriteEditor.Domain.Command;

/// <summary>
/// コマンド状態更新イベント引数
/// </summary>
internal struct CommandAvailabilityUpdatingArgs {
    /// <summary>
    /// One flag per CommandTargetType value, in the same order.
    /// </summary>
    public bool TargetNeutral;
    public bool TargetPalette;
    public bool TargetLayer;
    public bool TargetFrame;
    public bool TargetSprite;

    public bool ModeNormal;
    public bool ModeFramePlay;
    public bool ModeSpritePlayOnCanvas;
    public bool ModeSpriteAdd;
    public bool ModeLayoutSettings;

    /// <summary>
    /// One flag per clipboard content kind other than ClipboardContentType.Other.
    /// </summary>
    public bool HasClipboardImage;
    public bool HasClipboardLayers;
    public bool HasClipboardColors;
    public bool HasClipboardFrames;
    public bool HasClipboardSprites;

    public bool CanvasOpen;
    public bool GridVisible;
    public bool IsAnimeTypeFrame;
    public bool IsAnimeTypeSprite;

    public bool CanUndo;
    public bool CanRedo;

    public bool PaletteMarqueeEnabled;

    public bool CanDeleteLayers;
    public bool CanLayerMergeDown;
    public bool IsCurrentPaper;
    public bool PaperInSelected;
    public bool MarqueeEnabled;

    public bool ExistsFrames;
    public bool CanDeleteFrames;

    public bool ExistsSprites;
    public bool ExistsCurrentSprite;
}
