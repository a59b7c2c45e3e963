/*
 * Builds the editor body: a panel holding the canvas, docked panel containers and separate
 * sub-window forms, all filled with panels from one MainPanelManager. Whenever the layout
 * structure changes, the docked containers are reset and laid out again. Sub-windows are closed or
 * created so that one exists per sub-window type the structure lists. Sub-windows made before Init
 * are shown when Init receives the main window; later ones are shown at once. Key events from
 * sub-windows reach the view model only while key input is permitted, and panel bounds are
 * reported in DPI-independent units.
 */
using SpriteEditor.DataTransferObject;
using SpriteEditor.Resources;
using SpriteEditor.ViewModel;

namespace SpriteEditor.Windows
{
    class MainWindowBody
    {
        public MainWindowBodyPanel Panel => bodyPanel;

        /// <summary>
        /// Keyed by panel type, so there is at most one sub-window per type.
        /// </summary>
        private Dictionary<EditorPanelType, SubWindowPanelContainer> subWindows = new Dictionary<EditorPanelType, SubWindowPanelContainer>();
        private MainWindowBodyPanel bodyPanel;
        private MainPanelManager mainPanelManager;
        private DockedPanelContainerCollection dockedContainers;
        private MainWindowBodyLayout layout;
        /// <summary>
        /// Set by Init. Sub-windows created before then are only stored until Init shows them.
        /// </summary>
        private bool isInitialized = false;
        private MainWindow mainWindow;
        private MainWindowBodyViewModel vm;
        private UiStateService uiState;
        /// <summary>
        /// These hold the latest theme styles, so sub-windows created after a theme change start
        /// with the current styles.
        /// </summary>
        private SqThemeContentContainer styleContainer = new SqThemeContentContainer();
        private SqThemeContentPanelWindow stylePanelWindow = new SqThemeContentPanelWindow();

        public MainWindowBody(EditorViewModel evm, UiStateService uiState)
        {
            vm = evm.ViewModels.Body;
            this.uiState = uiState;

            bodyPanel = new MainWindowBodyPanel(vm, uiState);
            mainPanelManager = new MainPanelManager(evm, uiState, vm.Properties.GetPanelDataSet());
            vm.SetMainPanelService(new WindowsGUIMainPanelService(mainPanelManager));
            vm.EvRequestToRecordMainPanelSizes += onRequestToRecordMainPanelSizes;

            dockedContainers = new DockedPanelContainerCollection(bodyPanel, mainPanelManager);
            layout = new MainWindowBodyLayout(bodyPanel, dockedContainers, mainPanelManager);

            bodyPanel.Controls.Add(mainPanelManager.GetCanvasEdit());

            // layout is created above because resetContainers reaches layout.Layout through
            // resetDockedContainers.
            vm.Properties.LayoutStructure.Bind(x => {
                resetContainers(x);
            });

            vm.Bind.Theme.MainBody(this, x => {
                styleContainer = x.Container;
                stylePanelWindow = x.PanelWindow;

                dockedContainers.Style = x.Container;
                foreach(var win in subWindows.Values) {
                    win.ContainerStyle = x.Container;
                    win.Style = x.PanelWindow;
                }
            });

            // On a refresh, the panel data set is reloaded and the docked containers are emptied
            // before the current structure is applied again. Docked containers are therefore
            // rebuilt even when the structure value is unchanged, while sub-windows whose type is
            // still listed are kept.
            vm.EvLayoutRefreshed += () => {
                mainPanelManager.SetPanelDataSet(vm.Properties.GetPanelDataSet());
                dockedContainers.Clear();
                resetContainers(vm.Properties.LayoutStructure.Value);
            };
        }

        private void resetContainers(EditorLayoutStructureData structure)
        {
            resetDockedContainers(structure);
            resetSubWindowContainers(structure);
        }
        private void resetDockedContainers(EditorLayoutStructureData structure)
        {
            dockedContainers.Reset(structure);
            layout.Layout();
        }
        private void resetSubWindowContainers(EditorLayoutStructureData structure)
        {
            // Keys are copied to an array because entries are removed from the dictionary inside
            // the loop.
            var removeKeys = subWindows.Keys.ToArray();
            for(int i = 0; i < removeKeys.Length; i++) {
                var key = removeKeys[i];
                if(!structure.SubWindows.Any(x => x.Type == key)) {
                    // The handlers are detached before disposal so the closed window no longer
                    // holds references back to this object.
                    subWindows[key].Close();
                    subWindows[key].EvNavigationKeyDown -= onSubWindowNavigationKeyDown;
                    subWindows[key].EvNavigationKeyUp -= onSubWindowNavigationKeyUp;
                    subWindows[key].EvShortcutKeyDown -= onSubWindowShortcutKeyDown;
                    subWindows[key].EvBoundsChanged -= onSubWindowBoundsChanged;
                    subWindows[key].Dispose();
                    subWindows.Remove(key);
                }
            }
            foreach(var item in structure.SubWindows) {
                if(!subWindows.ContainsKey(item.Type)) {
                    var win = new SubWindowPanelContainer(item, mainPanelManager);
                    win.Style = stylePanelWindow;
                    win.ContainerStyle = styleContainer;
                    win.EvNavigationKeyDown += onSubWindowNavigationKeyDown;
                    win.EvNavigationKeyUp += onSubWindowNavigationKeyUp;
                    win.EvShortcutKeyDown += onSubWindowShortcutKeyDown;
                    win.EvBoundsChanged += onSubWindowBoundsChanged;
                    subWindows.Add(item.Type, win);

                    // Before Init there is no owner window yet, so a new sub-window is only stored
                    // and Init shows it later.
                    if(isInitialized && mainWindow is not null) {
                        win.Show(mainWindow);
                        // On the first activation of a sub-window created after Init, activation
                        // is handed back to the main form.
                        win.Activated += onSubWindowFirstActivated;
                    }
                }
            }
        }
        private void onSubWindowFirstActivated(object? sender, EventArgs e)
        {
            // The handler detaches itself, so the main form is reactivated only once per new
            // sub-window.
            if(sender is SubWindowPanelContainer sw) {
                sw.Activated -= onSubWindowFirstActivated;
            }

            var form = bodyPanel.FindForm();
            if(form is not null) {
                form.Activate();
            }
        }

        /// <summary>
        /// Shows every sub-window collected so far, owned by the given main window. Sub-windows
        /// created after this point are shown as soon as they are made.
        /// </summary>
        public void Init(MainWindow mainWindow)
        {
            this.mainWindow = mainWindow;
            foreach(var subWindow in subWindows) {
                subWindow.Value.Show(mainWindow);
            }
            isInitialized = true;
        }

        /// <summary>
        /// Reports the panel size, and its position when it lives in a sub-window, divided by the
        /// panel's DPI scale. E.g. a 300x240 panel at scale 1.5 is recorded as 200x160. Panels
        /// outside sub-windows keep the location (0,0).
        /// </summary>
        private void recordMainPanelSize(EditorPanelType panelType)
        {
            var panel = mainPanelManager.GetPanel(panelType);
            var location = Point.Empty;
            var size = panel.Size;
            if(subWindows.ContainsKey(panelType)) {
                location = subWindows[panelType].Location;
            }
            else if(dockedContainers.Contains(panelType)) {
            }
            vm.RecordMainPanelBounds(panelType, new Rectangle(
                Brabenia.RoundI(location.X / panel.DpiScale),
                Brabenia.RoundI(location.Y / panel.DpiScale),
                Brabenia.RoundI(size.Width / panel.DpiScale),
                Brabenia.RoundI(size.Height / panel.DpiScale)
            ));
        }
        private void onRequestToRecordMainPanelSizes()
        {
            // Runs when the view model asks for the current sizes; each of the eight listed panel
            // types is recorded in turn.
            recordMainPanelSize(EditorPanelType.ToolMenu);
            recordMainPanelSize(EditorPanelType.ColorPicker);
            recordMainPanelSize(EditorPanelType.Palette);
            recordMainPanelSize(EditorPanelType.LayerList);
            recordMainPanelSize(EditorPanelType.FrameAnimation);
            recordMainPanelSize(EditorPanelType.SpriteAnimation);
            recordMainPanelSize(EditorPanelType.SpritePlayer);
            recordMainPanelSize(EditorPanelType.Preview);
        }

        private void onSubWindowNavigationKeyDown(EditorKeyEventArgs args)
        {
            // Key events from sub-windows are dropped while uiState withholds key input
            // permission.
            if(uiState.KeyInputPermission) {
                vm.NavigationKeyDown(args);
            }
        }
        private void onSubWindowNavigationKeyUp(EditorKeyEventArgs args)
        {
            if(uiState.KeyInputPermission) {
                vm.NavigationKeyUp(args);
            }
        }
        private void onSubWindowShortcutKeyDown(EditorKeyEventArgs args)
        {
            if(uiState.KeyInputPermission) {
                vm.ShortcutKeyDown(args);
            }
        }
        /// <summary>
        /// The bounds a sub-window reports are divided by the panel's DPI scale, as
        /// recordMainPanelSize does. E.g. x=150 at scale 1.5 is stored as 100.
        /// </summary>
        private void onSubWindowBoundsChanged(EditorPanelType panelType, Rectangle rect)
        {
            var panel = mainPanelManager.GetPanel(panelType);
            vm.RecordMainPanelBounds(panelType, new Rectangle(
                Brabenia.RoundI(rect.X / panel.DpiScale),
                Brabenia.RoundI(rect.Y / panel.DpiScale),
                Brabenia.RoundI(rect.Width / panel.DpiScale),
                Brabenia.RoundI(rect.Height / panel.DpiScale)
            ));
        }
    }
}
