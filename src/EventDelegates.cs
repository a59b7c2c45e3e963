namespace SpriteEditor;

// Delegate types of the editor's events, named after what the first argument identifies.
internal delegate void EventCanvas(ICanvas canvas);
internal delegate void EventCanvas<T>(ICanvas canvas, T value);
internal delegate void EventCanvasHash(int canvasHash);
internal delegate void EventCanvasHash<T>(int canvasHash, T value);
internal delegate void EventLayerID<T>(int layerID, T value);
internal delegate void EventFrameHash(int frameHash);
internal delegate void EventMouse(MouseEventArgs e);
internal delegate void EventMouseButton(MouseButtons button);
