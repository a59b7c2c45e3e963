namespace SpriteEditor.Domain.Settings;

public partial class EditorSettingsPalette
{
    /// <summary>
    /// The two checker colours behind transparent colours. A colour text that cannot be read falls
    /// back to that colour of the default pattern.
    /// </summary>
    internal SqStyleDuoColor GetBgPattern()
    {
        var pattern = SqStyleDuoColor.Default;
        if (tryParse(BgPatternA, out NztkColor a)) pattern.A = a;
        if (tryParse(BgPatternB, out NztkColor b)) pattern.B = b;
        return pattern;
    }

    private static bool tryParse(string text, out NztkColor color)
    {
        try
        {
            color = NztkColor.FromColor(System.Drawing.ColorTranslator.FromHtml(text));
            return !string.IsNullOrEmpty(text);
        }
        catch
        {
            color = default;
            return false;
        }
    }
}
