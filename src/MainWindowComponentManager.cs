/*
 * Lazily creates the main window's header, body and footer from the view model provider and keeps
 * each one, so every Get call after the first returns the same instance.
 */
namespace SpriteEditor;

internal class MainWindowComponentManager
{
    private ViewModelProvider vms;

    private MainWindowHeader? header;
    private MainWindowBody? body;
    private MainWindowFooter? footer;

    public MainWindowComponentManager(ViewModelProvider vms)
    {
        this.vms = vms;
    }

    public MainWindowHeader GetHeader()
    {
        createHeader();
        return header!;
    }

    public MainWindowBody GetBody()
    {
        createBody();
        return body!;
    }

    public MainWindowFooter GetFooter()
    {
        createFooter();
        return footer!;
    }

    private void createHeader()
    {
        // Same test as the two below: return when a header already exists.
        if (header is null is false)
        {
            return;
        }

        header = new MainWindowHeader(vms);
    }

    private void createBody()
    {
        if (body is not null)
        {
            return;
        }

        body = new MainWindowBody(vms);
    }

    private void createFooter()
    {
        if (footer is not null)
        {
            return;
        }

        footer = new MainWindowFooter(vms.MainWindowFooter);
    }
}
