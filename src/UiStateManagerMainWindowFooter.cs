/*
 * Builds the status shown in the main window footer. Each Set_ method assembles a fresh array of
 * footer items (cursor position, rectangle size, color, palette entry) and replaces UiState's
 * OperationStatus in one assignment, so the footer shows only what the last call set; Clear
 * replaces it with an empty array. Labels come from the language service by text id.
 */
using System.Drawing;

namespace SpriteEditor;



internal class UiStateManagerMainWindowFooter
{
    private LanguageProvidingService language;
    private UiStateMainWindowFooter uiStateFooter;



    public UiStateManagerMainWindowFooter(UiState uiState, LanguageProvidingService language)
    {
        uiStateFooter = uiState.MainWindowFooter;
        uiStateFooter.OperationStatus.EvChanged += () => EvOperationStatusChanged();
        this.language = language;
    }

    public event Action EvOperationStatusChanged = delegate { };
    public FooterOperationStatus OperationStatus => uiStateFooter.OperationStatus.Value;



    /// <summary>
    /// An empty array rather than null, so consumers get a status with zero items.
    /// </summary>
    public void Clear()
        => uiStateFooter.OperationStatus.Value = new FooterOperationStatus(Array.Empty<IFooterContentItem>());

    public void Set_Cursor(Point pt)
    {
        FooterContentItemCursor fc_cursor = new FooterContentItemCursor(pt);
        FooterOperationStatus s = new FooterOperationStatus(new IFooterContentItem[] { fc_cursor });
        uiStateFooter.OperationStatus.Value = s;
    }
    public void Set_Cursor_Size(Point pt, Size size)
    {
        FooterContentItemCursor fc_cursor = new FooterContentItemCursor(pt);
        FooterContentItemRectSize fc_size = new FooterContentItemRectSize(size);
        FooterOperationStatus s = new FooterOperationStatus(new IFooterContentItem[] { fc_cursor, fc_size });
        uiStateFooter.OperationStatus.Value = s;
    }
    /// <summary>
    /// Cursor first, then the palette items; for example, index 3 yields three items: cursor, index
    /// text, and the color with its opacity label.
    /// </summary>
    public void Set_Cursor_PaletteItem(Point pt, int index, BrabeniaColor color)
    {
        List<IFooterContentItem> list = new();
        list.Add(new FooterContentItemCursor(pt));
        list.AddRange(getPaletteItem(index, color));
        FooterOperationStatus s = new FooterOperationStatus(list.ToArray());
        uiStateFooter.OperationStatus.Value = s;
    }

    public void Set_Color(BrabeniaColor color)
    {
        FooterContentItemColor fc_color = new FooterContentItemColor(color, getText("opacity"));
        FooterOperationStatus s = new FooterOperationStatus(new IFooterContentItem[] { fc_color });
        uiStateFooter.OperationStatus.Value = s;
    }
    public void Set_PaletteItem(int index, BrabeniaColor color)
    {
        FooterOperationStatus s = new FooterOperationStatus(getPaletteItem(index, color));
        uiStateFooter.OperationStatus.Value = s;
    }



    /// <summary>
    /// Index 0 is shown as the transparent color, with the color and the transparent_color text;
    /// any other index gets a color item labelled with the opacity text. Either way the index text
    /// comes first, so the result always has two items.
    /// </summary>
    private IFooterContentItem[] getPaletteItem(int index, BrabeniaColor color)
    {
        var itemIndex = new FooterContentItemText(EditorLanguage.Format(getText("palette_index"), index));
        if(index == 0)
        {
            var colorAndText = new FooterContentItemColorAndText(color, getText("transparent_color"));
            return [itemIndex, colorAndText];
        }
        else
        {
            var itemColor = new FooterContentItemColor(color, getText("opacity"));
            return [itemIndex, itemColor];
        }
    }
    private string getText(string id) => language.MainWindow.Footer.Get(id);
}
