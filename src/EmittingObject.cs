namespace SpriteEditor;

/// <summary>
/// Holds a value and raises EvChanged only when a write actually changes it, so callers may write
/// unconditionally.
/// </summary>
internal class EmittingObject<T> : IReadOnlyEmittingObject<T> {
    public event Action EvChanged = () => { };

    private T value;

    public EmittingObject(T value) {
        this.value = value;
    }

    public T Value {
        get => value;
        set {
            if (EqualityComparer<T>.Default.Equals(this.value, value)) {
                return;
            }
            this.value = value;
            EvChanged();
        }
    }
}
