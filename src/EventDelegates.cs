namespace SpriteEditor;

// Delegate types of the editor's events, named after what the first argument identifies.
internal delegate void EventLayerID<T>(int layerID, T value);
internal delegate void EventFrameHash(int frameHash);
internal delegate void EventMouse(MouseEventArgs e);
internal delegate void EventMouseButton(MouseButtons button);
