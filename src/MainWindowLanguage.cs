/*
 * Builds the main window title and republishes it whenever the language changes or the current
 * canvas slot changes, empties, or changes its modified flag or file path.
 */
namespace SpriteEditor;

class MainWindowLanguage
{
    private ReadOnlyCanvasSlot current;
    private EditorLanguage language;

    public readonly BindingObject<string> TitleText = new();

    public MainWindowLanguage(ModelProvider models, ServiceProvider services)
    {
        this.language = models.Language;
        this.current = services.UiStateManager.CurrentCanvas.Slot;

        language.EvChanged += setLanguage;
        current.EvChanged += setLanguage;
        current.EvEmptied += setLanguage;
        current.EvIsModifiedChanged += setLanguage;
        current.EvFilePathChanged += setLanguage;

        this.setLanguage();
    }

    private void setLanguage()
    {
        string str = "";
        if (current.Canvas != null)
        {
            str += current.Canvas.FilePath.FullPath;
            // For example, a modified canvas gives "path* - Name", an unmodified one gives "path -
            // Name", and with no canvas the title is just the localized application name.
            str += current.Canvas.IsModified ? "* - " : " - ";
        }
        str += language.Root.General.Names.Get("application");

        TitleText.SetValue(str);
    }
}
