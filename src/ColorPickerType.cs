namespace SpriteEditor;

/// <summary>
/// How the colour picker panel shows the colour: a hue wheel or one slider per RGB channel.
/// </summary>
public enum ColorPickerType {
    ColorWheel,
    RgbSliders,
}
