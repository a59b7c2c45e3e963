/*
 * Connects the main form to its view model and places the header, body and footer inside it. Start
 * wires form and view-model events, applies the stored size, position and maximized state, and
 * binds the title and background to language and theme. It then shows the form if it has not
 * loaded and hands the form to the body so its sub-windows can be shown. Resizes and moves report
 * bounds back to the view model, and closing asks the view model whether the editor may quit.
 */
using SpriteEditor.ViewModel;

namespace SpriteEditor.Windows
{
    class MainWindowHandler
    {
        public readonly MainWindow Form;
        private MainWindowViewModel vm;
        
        private MainWindowHeader header;
        private MainWindowBody body;
        private MainWindowFooter footer;

        public MainWindowHandler(MainWindowViewModel vm, MainWindow form, MainWindowHeader header, MainWindowBody body, MainWindowFooter footer)
        {
            this.Form = form;
            this.vm = vm;
            this.header = header;
            this.body = body;
            this.footer = footer;
        }

        /// <summary>
        /// The window settings are applied before Show, so StartPosition and Location take effect
        /// on the first display.
        /// </summary>
        public void Start()
        {
            setEvents();
            setWindowSettings();
            setBinding();

            if(!Form.IsLoaded) {
                Form.Show();
            }
            // body.Init runs after Show, so sub-windows get an owner form that is already up.
            body.Init(Form);
        }
        /// <summary>
        /// Invoke runs the work on the form's UI thread and blocks the caller until it finishes.
        /// </summary>
        public void ReceiveMessage(string[] args)
        {
            Form.Invoke(new Action(() => {
                // The stored maximized flag picks the window state, so a minimized window is also
                // restored.
                if(vm.GetSettings().Maximized) {
                    Form.WindowState = FormWindowState.Maximized;
                }
                else {
                    Form.WindowState = FormWindowState.Normal;
                }
                Form.Activate();

                // An empty argument array only brings the window forward.
                if(args.Length > 0) {
                    vm.ReceiveMessage(args);
                }
            }));
        }

        private void setEvents()
        {
            vm.EvRequestToQuitApplication += onRequestToQuitApplication;

            Form.ActiveControl = body.Panel;
            Form.Resize += onFormResize;
            Form.LocationChanged += onFormLocationChanged;
            Form.Closing += onFormClosing;

            header.EvDefocus += onReceiveDefocus;
            footer.DefocusAgent.EvDefocus += onReceiveDefocus;
            // A modal window or dialog disables the form, and with it the body panel, while it is up;
            // the body takes the focus back once it is enabled again.
            body.Panel.EnabledChanged += (s, e) => onReceiveDefocus();
        }
        private void setBinding()
        {
            vm.Bind.Language(this, x => {
                Form.Text = x.WindowTitle;
            });
            vm.Bind.Theme.Common(this, x => {
                Form.BackColor = x.Components.Window.Back.ToColor();
            });
        }
        private void setWindowSettings()
        {
            var ws = vm.GetSettings();
            
            // A stored width or height of zero or less falls back to three quarters of the screen,
            // e.g. 1440 on a 1920-pixel-wide screen.
            int width = ws.Bounds.Width <= 0 ?
                Screen.GetBounds(Form).Width * 3 / 4 :
                ws.Bounds.Width;
            int height = ws.Bounds.Height <= 0 ?
                Screen.GetBounds(Form).Height * 3 / 4 :
                ws.Bounds.Height;
            Form.Size = new Size(width, height);

            // A stored location of (0,0) is treated as none stored, so the window is centered; a
            // position saved exactly at the origin is also centered.
            if(ws.Bounds.Location == Point.Empty) {
                Form.StartPosition = FormStartPosition.CenterScreen;
            }
            else {
                Form.StartPosition = FormStartPosition.Manual;
                Form.Location = ws.Bounds.Location;
            }
            
            Form.WindowState = ws.Maximized ? FormWindowState.Maximized : FormWindowState.Normal;
        }

        private void setLayout()
        {
            var width = Form.ClientSize.Width;
            var height = Form.ClientSize.Height;
            // Header, body and footer share an inset of 4 scaled pixels on each side, and the body
            // takes all the height left between header and footer.
            var pad = Form.DpiRound(4);

            header.Width = width - pad * 2;
            footer.Width = width - pad * 2;
            // E.g. a 1000x700 client area at scale 1, with a 30-pixel header and a 24-pixel
            // footer, gives a 992x646 body at (4,30) and a footer at y=676.
            body.Panel.Size = new Size(
                width - pad * 2,
                height - (header.Height + footer.Height)
            );
            header.Location = new Point(pad, 0);
            body.Panel.Location = new Point(pad, header.Bottom);
            footer.Location = new Point(pad, body.Panel.Bottom);
        }

        private void onFormResize(object? sender, EventArgs e)
        {
            // Bounds are recorded only in the normal state, so a maximized or minimized size never
            // replaces the restore bounds. The maximized flag is left alone while minimized, so a
            // window minimized from maximized stays recorded as maximized.
            if(Form.WindowState == FormWindowState.Normal) {
                vm.SetWindowBounds(Form.DesktopBounds);
            }
            if(Form.WindowState != FormWindowState.Minimized) {
                vm.SetWindowMaximized(Form.WindowState == FormWindowState.Maximized);
            }
            setLayout();
        }
        private void onFormLocationChanged(object? sender, EventArgs e)
        {
            if(Form.WindowState == FormWindowState.Normal) {
                vm.SetWindowBounds(Form.DesktopBounds);
            }
        }
        private void onFormClosing(object? sender, System.ComponentModel.CancelEventArgs e)
        {
            // A false result from QuitEditor cancels the close. This covers the window's close
            // button and Form.Close from onRequestToQuitApplication alike.
            e.Cancel = !vm.QuitEditor();
        }

        private void onRequestToQuitApplication()
        {
            Form.Close();
        }

        private void onReceiveDefocus()
        {
            // Defocus requests from the header or the footer, and the return from a modal window,
            // give focus back to the body panel.
            body.Panel.Focus();
        }
    }
}
