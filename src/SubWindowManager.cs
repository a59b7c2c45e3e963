/*
 * Listens for the view model's requests to show settings sub-windows. For each request it builds
 * the matching window around the child view model that the request carries, places it, shows it
 * modeless with the stored parent as owner, and disposes it after it closes. The five request
 * events are subscribed once in the constructor. Four handlers use a stored initial location when
 * one is set and otherwise centre on the parent. The layout settings handler always centres.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    // サブウィンドウ管理
    class SubWindowManager
    {
        private SubWindowViewModel vm;
        // 親ウィンドウ
        private Form? parentWindow = null;
        // コンストラクタ
        public SubWindowManager(SubWindowViewModel vm)
        {
            this.vm = vm;

            // render設定ウィンドウ表示要求
            vm.EvRequestToShowLayoutSettings += onRequestToShowLayoutSettings;

            // canvasサイズウィンドウ表示要求
            vm.EvRequestToShowCanvasSize += onRequestToShowCanvasSize;

            // gridサイズウィンドウ表示要求
            vm.EvRequestToShowGridSize += onRequestToShowGridSize;

            // transform marqueeウィンドウ表示要求
            vm.EvRequestToShowTransformMarquee += onRequestToShowTransformMarquee;

            // 透過色インデックス相殺ウィンドウ表示要求
            vm.EvRequestToShowShiftColorIndex += onRequestToShowShiftColorIndex;
        }

        // 親ウィンドウをセットする
        public void SetParentWindow(Form parent)
        {
            // This must run before any request event fires, because every handler passes this
            // parent with the null-forgiving operator, both for centring and as the owner given to
            // Show.
            parentWindow = parent;
        }

        // 同ウィンドウ中心にサブウィンドウを表示する
        private void setCenterParent(Form child, Form parent)
        {
            // Without a parent, the child keeps its own StartPosition and nothing is moved.
            if (parent is null) return;

            // 位置計算
            child.StartPosition = FormStartPosition.Manual;
            // Integer division centres the child. For example, a parent at (100, 50) sized 800x600
            // and a child of 288x200 give (100 + 256, 50 + 200) = (356, 250). A child larger than
            // the parent gets a negative offset and overhangs it.
            child.Location = new Point(
                parent.Location.X + (parent.Width - child.Width) / 2,
                parent.Location.Y + (parent.Height - child.Height) / 2
            );
        }

        /// <summary>
        /// Inside each handler, the vm parameter is the sub-window's own view model and hides the
        /// field of the same name.
        /// </summary>
        private void onRequestToShowLayoutSettings(SubWindowLayoutSettingsViewModel vm)
        {
            // 詳細設定ウィンドウを用意する
            SubWindowLayoutSettings sub = new SubWindowLayoutSettings(vm);

            // ダイアログ的な動作をするため前面の同ウィンドウの中央に表示する
            setCenterParent(sub, parentWindow!);
            // Show is modeless, so the handler returns at once and the FormClosed handler below is
            // attached while the window is already open.
            sub.Show(parentWindow!);

            // ウィンドウを閉じたイベント
            sub.FormClosed += (object? x, FormClosedEventArgs y) =>
            {
                sub.Dispose();
            };
        }

        private void onRequestToShowCanvasSize(SubWindowCanvasSizeViewModel vm)
        {
            // canvasサイズウィンドウを用意する
            SubWindowCanvasSize sub = new SubWindowCanvasSize(vm);

            // ダイアログ表示位置
            // 初期位置が決まっていれば、それを使用する
            if (vm.InitialLocation != new Point(-1, -1))
            {
                // A location of (-1, -1) means no initial location is set. Any other point is used
                // as it stands, and StartPosition must be Manual or the Location assigned next
                // would not be used.
                sub.StartPosition = FormStartPosition.Manual;
                sub.Location = vm.InitialLocation;
            }
            else
            {
                // 前面の同ウィンドウの中央に表示する
                setCenterParent(sub, parentWindow!);
            }
            sub.Show(parentWindow!);

            // ウィンドウを閉じたイベント
            sub.FormClosed += (object? x, FormClosedEventArgs y) =>
            {
                // Each request creates a new instance, so each window is disposed exactly once,
                // after it has closed.
                sub.Dispose();
            };
        }

        private void onRequestToShowGridSize(SubWindowGridSizeViewModel vm)
        {
            // 格子サイズウィンドウを用意する
            SubWindowGridSize sub = new SubWindowGridSize(vm);

            // ダイアログ表示位置
            // 初期位置が決まっていれば、それを使用する
            if (vm.InitialLocation != new Point(-1, -1))
            {
                sub.StartPosition = FormStartPosition.Manual;
                sub.Location = vm.InitialLocation;
            }
            else
            {
                // 前面の同ウィンドウの中央に表示する
                setCenterParent(sub, parentWindow!);
            }
            sub.Show(parentWindow!);

            // ウィンドウを閉じたイベント
            sub.FormClosed += (object? x, FormClosedEventArgs y) =>
            {
                sub.Dispose();
            };
        }

        private void onRequestToShowTransformMarquee(SubWindowTransformMarqueeViewModel vm)
        {
            // ウィンドウを用意する
            SubWindowTransformMarquee sub = new SubWindowTransformMarquee(vm);

            // ダイアログ表示位置
            // 初期位置が決まっていれば、それを使用する
            if (vm.InitialLocation != new Point(-1, -1))
            {
                sub.StartPosition = FormStartPosition.Manual;
                sub.Location = vm.InitialLocation;
            }
            else
            {
                // 前面の同ウィンドウの中央に表示する
                setCenterParent(sub, parentWindow!);
            }
            sub.Show(parentWindow!);

            // ウィンドウを閉じたイベント
            sub.FormClosed += (object? x, FormClosedEventArgs y) =>
            {
                sub.Dispose();
            };
        }

        private void onRequestToShowShiftColorIndex(SubWindowShiftColorIndexViewModel vm)
        {
            // ウィンドウを用意する
            SubWindowShiftColorIndex sub = new SubWindowShiftColorIndex(vm);

            // ダイアログ表示位置
            // 初期位置が決まっていれば、それを使用する
            if (vm.InitialLocation != new Point(-1, -1))
            {
                sub.StartPosition = FormStartPosition.Manual;
                sub.Location = vm.InitialLocation;
            }
            else
            {
                // 前面の同ウィンドウの中央に表示する
                setCenterParent(sub, parentWindow!);
            }
            sub.Show(parentWindow!);

            // ウィンドウを閉じたイベント
            sub.FormClosed += (object? x, FormClosedEventArgs y) =>
            {
                sub.Dispose();
            };
        }
    }
}
