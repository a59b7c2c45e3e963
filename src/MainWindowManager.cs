/*
 * Builds and shows the main window in one of two ways. Show assembles everything at once and opens
 * the command-line files. Alternatively, BuildOneStep advances an eight-step build of a
 * transparent window hidden from the taskbar, and ShowFromBackground finishes the remaining steps
 * and reveals it. Both paths take the same parts from the component manager, and the body is
 * initialized only once the window is visible.
 */
namespace SpriteEditor;

internal class MainWindowManager
{
    public MainWindow Window => mainWindow;
    public event Action? EvClosed;

    private ViewModelProvider vms;
    private MainWindowViewModel vm;

    private MainWindowComponentManager components;
    private MainWindow mainWindow;

    private string[] commandLineArgs = Array.Empty<string>();

    /// <summary>
    /// Next build step, 0 to 7; values above 7 mean the build is complete.
    /// </summary>
    private int buildProgressStep = 0;

    public MainWindowManager(ViewModelProvider vms)
    {
        this.vms = vms;
        vm = vms.MainWindow;

        components = new MainWindowComponentManager(vms);
        mainWindow = new MainWindow(vms.MainWindow, components);

        mainWindow.FormClosed += (x, y) => EvClosed?.Invoke();

        mainWindow.SetWindowSettings(vm.GetSettings());
    }

    public void Show(string[] commandLineArgs)
    {
        this.commandLineArgs = commandLineArgs;

        mainWindow.CreateGLDummy();
        mainWindow.AddGLDummy();
        mainWindow.SetHeader(components.GetHeader());
        mainWindow.SetBody(components.GetBody());
        mainWindow.SetFooter(components.GetFooter());

        mainWindow.SetLayout();
        mainWindow.Shown += onWindowShown;
        mainWindow.Show();

        vm.OpenFiles(commandLineArgs);
    }

    private void onWindowShown(object? sender, EventArgs e)
    {
        components.GetBody().Init(mainWindow);
    }

    public void ShowFromBackground()
    {
        buildAll();
        mainWindow.Opacity = 1.0;
        mainWindow.SetTaskbarVisibility(true);

        // Init is called directly because the step build never subscribes to Shown.
        components.GetBody().Init(mainWindow);
    }

    public void ReceiveMessage(string[] args)
    {
        // Invoke marshals the work onto the window's UI thread and waits for it.
        mainWindow.Invoke(() =>
        {
            mainWindow.SuperActivate();
            // An empty argument list only brings the window forward.
            if (args.Length > 0)
            {
                vm.OpenFiles(args);
            }
        });
    }

    public void BuildOneStep()
    {
        build();
    }

    private void buildAll()
    {
        while (!IsBuildCompleted()) { build(); }
    }

    private void build()
    {
        switch (buildProgressStep)
        {
            case 0:
            {
                // Load fires before the form first appears, so its taskbar entry is removed while
                // it is still at zero opacity.
                mainWindow.Load += (x, y) => mainWindow.SetTaskbarVisibility(false);
                mainWindow.Opacity = 0.0;
                mainWindow.Show();
            }
            break;
            case 1:
            {
                mainWindow.CreateGLDummy();
            }
            break;
            case 2:
            {
                mainWindow.AddGLDummy();
            }
            break;
            case 3:
            {
                // Step 0 loaded the window before the dummy existed, so OnLoad skipped GL setup
                // and it happens here.
                mainWindow.InitGL();
            }
            break;
            case 4:
            {
                mainWindow.SetHeader(components.GetHeader());
            }
            break;
            case 5:
            {
                mainWindow.SetBody(components.GetBody());
            }
            break;
            case 6:
            {
                mainWindow.SetFooter(components.GetFooter());
            }
            break;
            case 7:
            {
                mainWindow.SetLayout();
            }
            break;
            // Steps past 7 do nothing but still advance the counter.
            default:
                break;
        }

        buildProgressStep++;
    }

    public bool IsBuildCompleted()
    {
        return buildProgressStep > 7;
    }
}
