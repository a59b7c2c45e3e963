namespace SpriteEditor;

/// <summary>
/// A value that views bind to. Bind hands the current value to the callback at once, and every
/// SetValue hands the new value to all bound callbacks, even when it equals the old one.
/// </summary>
internal class BindingObject<T> {
    private readonly Dictionary<object, Action<T>> callbacks = new();

    public T Value { get; private set; } = default!;

    public void SetValue(T value) {
        Value = value;
        // A callback may bind or unbind while the others run, so a copy is walked.
        foreach (var callback in callbacks.Values.ToArray()) {
            callback(value);
        }
    }

    /// <summary>
    /// Binds for the object's whole life: without a sender there is nothing to Unbind by.
    /// </summary>
    public void Bind(Action<T> callback) {
        Bind(callback, callback);
    }

    /// <summary>
    /// A sender that is already bound is ignored, so its first callback stays in force until
    /// Unbind removes it.
    /// </summary>
    public void Bind(object sender, Action<T> callback) {
        if (callbacks.ContainsKey(sender)) {
            return;
        }
        callbacks.Add(sender, callback);
        callback(Value);
    }

    public void Unbind(object sender) {
        callbacks.Remove(sender);
    }
}
