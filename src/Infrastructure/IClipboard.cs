/*
 * Typed clipboard: binary payloads keyed by ClipboardContentType, optionally written together with
 * an image, which ReadImage returns separately.
 */
namespace SpriteEditor.Infrastructure;

internal interface IClipboard {
    event Action EvInitialized;
    event Action EvChanged;

    bool Contains(ClipboardContentType type);
    void Write(ClipboardContentType type, byte[] binary);
    void Write(ClipboardContentType type, byte[] binary, IGuiImage32 image);
    byte[] Read(ClipboardContentType type);

    IGuiImage32 ReadImage();
}
