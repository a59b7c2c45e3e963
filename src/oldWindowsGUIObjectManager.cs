/*
 * Builds the model, service and view-model providers for the main window and creates its header,
 * body and footer on demand. The three parts can be built step by step by calling LazyLoad
 * repeatedly until IsLoadingCompleted returns true. They can also be fetched directly, and each
 * getter creates its part if it does not exist yet. Dispose releases the service provider.
 */
using SpriteEditor.Resources;
using System;
using System.Windows.Forms;

namespace SpriteEditor {
    /// <summary>
    /// 開発的な都合で、新・GUIではなく旧・GUI
    /// </summary>
    internal class oldWindowsGUIObjectManager : IDisposable {
        public readonly MainWindow MainWindow;
        public readonly ViewModelProvider ViewModels;

        ModelProvider models;
        ServiceProvider services;
        DialogManager dialogManager;
        ModalWindowManager modalWindowManager;
        SubWindowManager subWindowManager;

        MainWindowHeader header;
        MainWindowBody body;
        MainWindowFooter footer;

        public oldWindowsGUIObjectManager() {
            // Models are built with the DPI scale, services from the models, and view models from
            // both, so this order of construction is required.
            var dpiscale = WindowsGUI.GetDpiScale();
            models = new ModelProvider(dpiscale);
            services = new ServiceProvider(models);
            ViewModels = new ViewModelProvider(models, services);
            ViewModels.OS.SetImageIO(new WindowsGUIImageIoService());
        }

        #region Load Dispose

        public void Dispose() {
            services.Dispose();
        }
        #endregion

        #region Window Property

        public bool IsLoadingCompleted() {
            return header != null 
                && body != null
                && footer != null;
        }

        /// <summary>
        /// Each call builds at most one part, in header, body, footer order, and does nothing once
        /// all three exist.
        /// </summary>
        public void LazyLoad() {
            if(header == null) {
                loadHeader();
                return;
            }
            if(body == null) {
                loadBody();
                return;
            }
            if(footer == null) {
                loadFooter();
                return;
            }
        }
        #endregion

        #region Window Getter

        public MainWindowHeader GetMainWindowHeader() {
            loadHeader();
            return header;
        }

        public MainWindowBody GetMainWindowBody() {
            loadBody();
            return body;
        }

        public MainWindowFooter GetMainWindowFooter() {
            loadFooter();
            return footer;
        }

        /// <summary>
        /// The null check makes the getters and LazyLoad share one instance per part, however often
        /// they are called.
        /// </summary>
        private void loadHeader() {
            if(header == null) {
                header = new(ViewModels);
            }
        }

        private void loadBody() {
            if(body == null) {
                body = new(ViewModels);
            }
        }


        private void loadFooter() {
            if(footer == null) {
                // The footer receives only its own view model, while the header and body receive
                // the whole provider.
                footer = new(ViewModels.MainWindowFooter);
            }
        }
        #endregion

    }
}
