namespace SpriteEditor;

/// <summary>
/// Style of a combo box: the button that shows the choice and the menu that drops down.
/// </summary>
internal class SqThemeComponentComboBox
{
    public SqThemeComponentButton Button { get; } = new();
    public SqThemeComponentMenu Menu { get; } = new();

    public SqThemeComponentComboBox()
    {
    }

    public SqThemeComponentComboBox(SqThemeComponentButton button, SqThemeComponentMenu menu)
    {
        Button = button;
        Menu = menu;
    }
}
