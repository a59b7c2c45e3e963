/*
 * Coordinates the main editor area. A MainPanelManager holds the panels, docked containers and a
 * layout place them in the body panel, and a dictionary keyed by panel type holds the floating sub
 * windows. On each new layout structure or refresh, the docked containers are rebuilt and laid
 * out, and the sub windows are reconciled against the structure. Sub windows are shown only once
 * Init supplies the main window. Key events from the sub windows are forwarded to the view model,
 * and panel bounds are recorded in DPI-independent units.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    /// <summary>
    /// メインウィンドウ内にある各メインパネルを格納しているパネルの動きや表示内容を制御するクラスです。
    /// </summary>

    internal class MainWindowBody
    {
        /// <summary>
        /// 外部に公開しているパネルです。
        /// </summary>
        private MainWindowBodyPanel bodyPanel;
        
        /// <summary>
        /// bodyPanelの中に表示する各パネルや、各パネルの表示状態を管理するクラスです。
        /// </summary>
        private MainPanelManager mainPanelManager;

        /// <summary>
        /// mainPanelManagerでの各パネルの割振り先をもとに、それらのパネルを表示しているクラスです。
        /// </summary>
        private DockedPanelContainerCollection dockedContainers;

        /// <summary>
        /// bodyPanel自体のクライアントのサイズに合わせて、
        /// dockedContainersとmainPanelManagerが表示している各パネルを並べるクラスです。
        /// </summary>
        private MainWindowBodyLayout layout;

        /// <summary>
        /// メインパネルの初期化が終わったかどうかを表すフラグです。
        /// defaultはfalse。
        /// フォームロード直後に表示されるSubWindow系ウィンドウが、
        /// そのまま配置するとDockedContainerの裏側に入ってしまうのを回避するために使います。
        /// </summary>
        private bool isInitialized;

        //サブウィンドウ関連
        private MainWindow? mainWindow;

        public MainWindowBodyPanel Panel { get { return bodyPanel; } }

        MainWindowBodyViewModel vm;

        private Dictionary<EditorPanelType, SubWindowPanelContainer> subWindows = new Dictionary<EditorPanelType, SubWindowPanelContainer>();

        public MainWindowBody(ViewModelProvider vms)
        {
            this.vm = vms.MainWindowBody;

            this.bodyPanel = new MainWindowBodyPanel(this.vm);

            // The panel manager must exist before the docked containers and the layout, because
            // both take it in their constructors.
            this.mainPanelManager = new MainPanelManager(vms, vm.Properties.GetPanelDataSet());

            // ここ↑までは、MainWindowマネージャの指示がなくても大丈夫な処理。
            this.vm.SetMainPanelService(new WindowsGUIMainPanelService(this.mainPanelManager));

            this.vm.EvRequestToRecordMainPanelSizes += this.onRequestToRecordMainPanelSizes;

            this.dockedContainers = new DockedPanelContainerCollection(this.bodyPanel, this.mainPanelManager);
            this.layout = new MainWindowBodyLayout(this.bodyPanel, this.dockedContainers, this.mainPanelManager);

            // The canvas edit panel is added directly to the body panel, not through the docked
            // containers.
            this.bodyPanel.Controls.Add(this.mainPanelManager.GetCanvasEdit());

            this.vm.Properties.LayoutStructure.Bind(x =>
            {
                this.resetContainers(x);
            });

            // The container style goes to the docked containers and to every existing sub window;
            // sub windows created later read the current value when they are built.
            this.vm.Theme.Container.Bind(x =>
            {
                this.dockedContainers.Style = x;

                foreach (var window in this.subWindows.Values)
                {
                    window.ContainerStyle = x;
                }
            });

            this.vm.Theme.MainPanelWindow.Bind(x =>
            {
                foreach (var window in this.subWindows.Values)
                {
                    window.Style = x;
                }
            });

            // The panel data set is reloaded first, then the docked containers are cleared so the
            // rebuild starts from empty.
            this.vm.EvLayoutRefreshed += () =>
            {
                this.mainPanelManager.SetPanelDataSet(vm.Properties.GetPanelDataSet());
                this.dockedContainers.Clear();
                this.resetContainers(vm.Properties.LayoutStructure.Value);
            };
        }

        private void resetContainers(EditorLayoutStructureData structure)
        {
            this.resetDockedContainers(structure);
            this.resetSubWindowContainers(structure);
        }

        private void resetDockedContainers(EditorLayoutStructureData structure)
        {
            this.dockedContainers.Reset(structure);
            this.layout.Layout();
        }

        private void resetSubWindowContainers(EditorLayoutStructureData structure)
        {
            // 既存のウィンドウのうち、この構成に存在しないものは閉じる。
            EditorPanelType[] winTypes = this.subWindows.Keys.ToArray(); 
            for (int i = 0; i < winTypes.Length; i++)
            {
                EditorPanelType winType = winTypes[i];
                if (!structure.SubWindows.Any(x => x.Type == winType))
                {
                    // Each window that is dropped is closed, unhooked from all four handlers,
                    // disposed and then removed, so the dictionary holds only live windows.
                    this.subWindows[winType].Close();

                    this.subWindows[winType].EvNavigationKeyDown -= onSubWindowNavigationKeyDown;
                    this.subWindows[winType].EvNavigationKeyUp -= onSubWindowNavigationKeyUp;
                    this.subWindows[winType].EvShortcutKeyDown -= onSubWindowShortcutKeyDown;
                    this.subWindows[winType].EvBoundsChanged -= this.onSubWindowBoundsChanged;

                    this.subWindows[winType].Dispose();
                    this.subWindows.Remove(winType);
                }
            }


            foreach (EditorLayoutSubWindowContainerData newData in structure.SubWindows)
            {
                // A type that already has a window keeps it unchanged; a new container is built
                // only for types the dictionary lacks.
                if (!this.subWindows.ContainsKey(newData.Type))
                {
                    SubWindowPanelContainer win = new SubWindowPanelContainer(newData, this.mainPanelManager);

                    win.Style = this.vm.Theme.MainPanelWindow.Value;
                    win.ContainerStyle = this.vm.Theme.Container.Value;

                    win.EvNavigationKeyDown += onSubWindowNavigationKeyDown;
                    win.EvNavigationKeyUp += onSubWindowNavigationKeyUp;
                    win.EvShortcutKeyDown += onSubWindowShortcutKeyDown;
                    win.EvBoundsChanged += this.onSubWindowBoundsChanged;

                    this.subWindows.Add(newData.Type, win);

                    // Before Init, new windows are created but not shown, and Init shows them
                    // later; after Init they are shown owned by the main window.
                    if (this.isInitialized && this.mainWindow != null)
                    {
                        win.Show(mainWindow);
                        win.Activated += this.onSubWindowFirstActivated;
                    }
                }
            }
        }

        /// <summary>
        /// Runs once per new window: it unhooks itself and then re-activates the form that contains
        /// the body panel.
        /// </summary>
        private void onSubWindowFirstActivated(object? sender, EventArgs e)
        {
            if (sender is SubWindowPanelContainer win) { win.Activated -= this.onSubWindowFirstActivated; }
            Form? form = this.bodyPanel.FindForm();
            if (form != null) { form.Activate(); }
        }

        /// <summary>
        /// 親ウィンドウを初期化して、ウィンドウ間の親子関係を結び付けます。
        /// </summary>
        /// <param name="mainWindow">絶対に親にしたいウィンドウ</param>
        public void Init(MainWindow mainWindow)
        {
            // The main window is stored before the existing sub windows are shown, and the
            // initialized flag is set last, so windows created from then on are shown at once.
            this.mainWindow = mainWindow;
            foreach (KeyValuePair<EditorPanelType, SubWindowPanelContainer> item in this.subWindows)
            {
                item.Value.Show(mainWindow);
            }
            this.bodyPanel.Focus();
            this.isInitialized = true;
        }

        /// <summary>
        /// Docked panels keep an empty location and record only their size; a panel that is neither
        /// floating nor docked records nothing. For example, at DpiScale 1.5 a 300 by 150 panel is
        /// recorded as 200 by 100.
        /// </summary>
        private void recordMainPanelSize(EditorPanelType panelType)
        {
            AdvancedPanel panel = this.mainPanelManager.GetPanel(panelType);
            Point location = Point.Empty;
            Size size = panel.Size;

            if (this.subWindows.ContainsKey(panelType))
            {
                location = this.subWindows[panelType].Location; 
            }
            else if (!this.dockedContainers.Contains(panelType))
            {
                return;
            }

            this.vm.RecordMainPanelBounds(panelType, new Rectangle(
                Nztk.RoundI(location.X / panel.DpiScale),
                Nztk.RoundI(location.Y / panel.DpiScale),
                Nztk.RoundI(size.Width / panel.DpiScale),
                Nztk.RoundI(size.Height / panel.DpiScale)));
        }

        private void onRequestToRecordMainPanelSizes()
        {
            this.recordMainPanelSize(EditorPanelType.ToolMenu);
            this.recordMainPanelSize(EditorPanelType.ColorPicker);
            this.recordMainPanelSize(EditorPanelType.Palette);
            this.recordMainPanelSize(EditorPanelType.LayerList);
            this.recordMainPanelSize(EditorPanelType.FrameAnimation);
            this.recordMainPanelSize(EditorPanelType.SpriteAnimation);
            this.recordMainPanelSize(EditorPanelType.SpritePlayer);
            this.recordMainPanelSize(EditorPanelType.Preview);
        }

        private void onSubWindowNavigationKeyDown(EditorKeyEventArgs args)
        {
            vm.NavigationKeyDown(args);
        }

        private void onSubWindowNavigationKeyUp(EditorKeyEventArgs args)
        {
            vm.NavigationKeyUp(args);
        }

        private void onSubWindowShortcutKeyDown(EditorKeyEventArgs args)
        {
            vm.ShortcutKeyDown(args);
        }

        /// <summary>
        /// The same DPI conversion as recordMainPanelSize is applied, but here the position and
        /// size both come from the event's rectangle.
        /// </summary>
        private void onSubWindowBoundsChanged(EditorPanelType panelType, Rectangle rect)
        {
            AdvancedPanel panel = this.mainPanelManager.GetPanel(panelType);
            vm.RecordMainPanelBounds(panelType, new Rectangle(
                Nztk.RoundI(rect.X / panel.DpiScale),
                Nztk.RoundI(rect.Y / panel.DpiScale),
                Nztk.RoundI(rect.Width / panel.DpiScale),
                Nztk.RoundI(rect.Height / panel.DpiScale)));
        }
    }
}
