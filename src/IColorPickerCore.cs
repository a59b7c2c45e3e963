/*
 * Color picker contract with a settable color and layout options. The change events report the
 * start of a change and each update with a BrabeniaColor, while the end and cancel events carry no
 * value.
 */
namespace SpriteEditor;

internal interface IColorPickerCore {
    event Action EvMouseEnter;
    event Action<BrabeniaColor> EvColorChangeStarted;
    event Action<BrabeniaColor> EvColorChangeUpdated;
    event Action EvColorChangeEnded;
    event Action EvColorChangeCanceled;

    bool Enabled { get; set; }
    bool CanModify { get; set; }
    BrabeniaColor Color { get; set; }
    bool IsPreviewRight { get; set; }
    SqStyleDuoColor ColorViewBoxBgPattern { get; set; }
    bool ReverseLayout { get; set; }
}
