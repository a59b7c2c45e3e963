namespace SpriteEditor;

// Delegate types of the canvas events: the canvas itself or its hash, then the changed value.
internal delegate void EventCanvas(ICanvas canvas);
internal delegate void EventCanvas<T>(ICanvas canvas, T value);
internal delegate void EventCanvasHash(int canvasHash);
internal delegate void EventCanvasHash<T>(int canvasHash, T value);
