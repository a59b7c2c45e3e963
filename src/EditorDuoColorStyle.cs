
/*
 * Pairs two colours; the parameterless constructor gives opaque light grey A and dark grey B, but
 * default(EditorDuoColorStyle) skips that constructor.
 */
namespace SpriteEditor;

internal struct EditorDuoColorStyle
{
    public readonly BrabeniaColor A;
    public readonly BrabeniaColor B;

    public EditorDuoColorStyle(BrabeniaColor a, BrabeniaColor b)
    {
        this.A = a;
        this.B = b;
    }
    
    public EditorDuoColorStyle()
    {
        this.A = BrabeniaColor.FromARGB(255, 192, 192, 192);
        this.B = BrabeniaColor.FromARGB(255, 64, 64, 64);
    }
}
