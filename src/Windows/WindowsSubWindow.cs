using SpriteEditor.Infrastructure;
using SpriteEditor.ViewModel;
using System.Windows.Forms;

namespace SpriteEditor.Windows
{
    /// <summary>
    /// SetFactory and SetParent must be called before any Show method. The sub windows are
    /// modeless: each Show returns at once, and the window disposes itself when it closes.
    /// </summary>
    class WindowsSubWindow : ISubWindow
    {
        // SubWindowのViewModelを作るクラス
        private SubWindowViewModelFactory? vmFactory;

        // このSubWindowの親
        private Form? parent;

        // SubWindowのViewModelを作るクラスをセット
        public void SetFactory(SubWindowViewModelFactory vmFactory)
        {
            this.vmFactory = vmFactory;
        }

        // 親のウインドウを設定します
        public void SetParent(Form parent)
        {
            this.parent = parent;
        }

        public void ShowCanvasResize()
        {
            var vm = vmFactory!.CreateCanvasResize();
            show(new SubWindowCanvasResize(vm), vm.WindowLocation);
        }

        public void ShowGridResize()
        {
            var vm = vmFactory!.CreateGridResize();
            show(new SubWindowGridResize(vm), vm.WindowLocation);
        }

        public void ShowMarqueeShiftColor()
        {
            var vm = vmFactory!.CreateMarqueeShiftColor();
            show(new SubWindowMarqueeShiftColor(vm), vm.WindowLocation);
        }

        public void ShowMarqueeTransform()
        {
            var vm = vmFactory!.CreateMarqueeTransform();
            show(new SubWindowMarqueeTransform(vm), vm.WindowLocation);
        }

        public void ShowLayoutSettings(EditorPanelType startPanel)
        {
            var vm = vmFactory!.CreateLayoutSettings();
            show(new SubWindowLayoutSettings(vm, startPanel), vm.WindowLocation);
        }

        /// <summary>
        /// A window reopens where it was last closed; (-1, -1) means it was never placed, and it is
        /// then centred on the parent.
        /// </summary>
        private void show(Form sub, Point location)
        {
            if (location != new Point(-1, -1))
            {
                sub.StartPosition = FormStartPosition.Manual;
                sub.Location = location;
            }
            else if (parent != null)
            {
                // CenterParent only applies to ShowDialog, so a modeless window is centred by
                // hand on the parent's outer bounds.
                sub.StartPosition = FormStartPosition.Manual;
                sub.Location = new Point(
                    parent.Location.X + (parent.Width - sub.Width) / 2,
                    parent.Location.Y + (parent.Height - sub.Height) / 2
                );
            }

            // ウィンドウを閉じたら破棄する
            sub.FormClosed += (_, _) => sub.Dispose();

            // Show with an owner keeps the window in front of the main window without blocking it.
            sub.Show(parent);
        }
    }
}
