/*
 * A panel for one canvas group that holds a workspace and a tab list, both built from the group's
 * view model, and sizes them through a CanvasEditGroupLayout whenever its own size changes. During
 * a tab drag, the container asks it to classify a point into a drop target and to preview that
 * target; the preview goes to both the layout and the tab list. It also accepts files dropped from
 * outside and hands their names to the view model to open.
 */
using SpriteEditor.Windows;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    /// <summary>
    /// ドキュメントのキャンパスグループを管理するコントロールです。
    /// </summary>
    internal class CanvasEditGroupPanel : AdvancedPanel, IDefocusablePanel
    {
        private CanvasEditGroupViewModel vm;
        private CanvasEditGroupWorkspacePanel workspace;
        private CanvasEditGroupTabList tabList;
        private CanvasEditGroupLayout layout;

        /// <summary>
        /// グループのIDを取得します。
        /// </summary>
        public CanvasGroupId Id => vm.Id;

        /// <summary>
        /// 内部の、タブアイテムのコレクションを取得します。
        /// </summary>
        public CanvasEditGroupTabListItemCollection Collection => tabList.Collection;

        /// <summary>
        /// 脱フォーカスを担当するエージェントを取得します。
        /// </summary>
		public DefocusAgent DefocusAgent { get; } = new DefocusAgent(selectable: false);

        /// <summary>
        /// objを初期化します。
        /// </summary>
        public CanvasEditGroupPanel(CanvasEditGroupViewModel vm, UiStateService uiState)
        {
            this.vm = vm;
            this.DoubleBuffered = true;
            this.AllowDrop = true;

            workspace = new CanvasEditGroupWorkspacePanel(vm.Workspace, uiState);
            tabList = new CanvasEditGroupTabList(vm.TabList);
            layout = new CanvasEditGroupLayout(vm.Id, workspace, tabList);

            this.Controls.Add(workspace);
            this.Controls.Add(tabList);
            this.Controls.Add(DefocusAgent);

            // Lays out the children once at construction; OnSizeChanged repeats this on every
            // later resize.
            setLayout();
        }

        private void setLayout()
        {
            layout.Layout(this.Width, this.Height, DpiScale);
        }

        /// <summary>
        /// オブジェクトを破棄します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            workspace.Dispose();
            tabList.Dispose();
            DefocusAgent.Dispose();

            vm.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// レイアウト処理を一時停止します。
        /// </summary>
        public new void SuspendLayout()
        {
            // These methods hide the base methods rather than override them, so the children are
            // suspended and resumed only when the call is made through a CanvasEditGroupPanel
            // reference.
            base.SuspendLayout();

            workspace.SuspendLayout();
            tabList.SuspendLayout();
        }

        /// <summary>
        /// 一時停止していたレイアウト処理を再開します。
        /// </summary>
        public new void ResumeLayout()
        {
            base.ResumeLayout();

            workspace.ResumeLayout();
            tabList.ResumeLayout();
        }

        /// <summary>
        /// 指定したアイテムがドロップされた場合のレイアウトをセットアップします。
        /// </summary>
        public void SetTargetingLayout(CanvasEditGroupTabListItem item, CanvasEditTabMoveTarget target, Rectangle viewBounds)
        {
            layout.SetTargetingLayout(item, target, viewBounds, DpiScale);

            // The tab list's strip is the bottom tabList.Height pixels of viewBounds, in the same
            // coordinates as viewBounds.
            tabList.SetTargetingLayout(item, target, new Rectangle(viewBounds.X, viewBounds.Bottom - tabList.Height, viewBounds.Width, tabList.Height));
        }

        /// <summary>
        /// グループの表示領域内の特定位置にマウスポインタまたはアイテムが来たときの、対象情報を取得します。
        /// </summary>
        /// <param name="item">ドラッグ中のアイテム。</param>
        /// <param name="pt">ターゲット位置。</param>
        /// <param name="realBounds">グループの表示領域。</param>
        /// <param name="soloMode">グループが1個しかない状態で、下が移動対象にならないようにしたいなら、trueを指定してください。</param>
        public CanvasEditTabMoveTarget GetTarget(CanvasEditGroupTabListItem item, Point pt, Rectangle realBounds, bool soloMode)
        {
            int distance = DpiRound(72);
            int nearby = DpiRound(24);

            // Branches are tried in order, so corners go to Left or Right before Top or Bottom. If
            // the dragged tab is this group's only tab, every point yields None, so a group cannot
            // be split by its own sole tab.
            if (Collection.Count == 1 && Collection.Contains(item.Id))
            {
                return new CanvasEditTabMoveTarget(CanvasEditTabMoveDirection.None, vm.Id, -1);
            }
            else if (pt.Y >= realBounds.Height - tabList.Height - nearby)
            {
                return tabList.GetTarget(item, pt, new Rectangle(realBounds.X, realBounds.Bottom - tabList.Height - nearby, realBounds.Width, tabList.Height + nearby));
            }
            else if (pt.X < Nztk.Min(distance, realBounds.Width / 2))
            {
                return new CanvasEditTabMoveTarget(CanvasEditTabMoveDirection.Left, vm.Id, -1);
            }
            else if (pt.X >= Nztk.Max(realBounds.Width - distance, this.Width / 2))
            {
                return new CanvasEditTabMoveTarget(CanvasEditTabMoveDirection.Right, vm.Id, -1);
            }
            else if (pt.Y < Nztk.Min(distance, (realBounds.Height - tabList.Height - nearby) / 2))
            {
                return new CanvasEditTabMoveTarget(CanvasEditTabMoveDirection.Top, vm.Id, -1);
            }
            else if (!soloMode && pt.Y >= Nztk.Max(realBounds.Height - tabList.Height - nearby - distance, (realBounds.Height - tabList.Height - nearby) / 2))
            {
                return new CanvasEditTabMoveTarget(CanvasEditTabMoveDirection.Bottom, vm.Id, -1);
            }
            else
            {
                return new CanvasEditTabMoveTarget(CanvasEditTabMoveDirection.None, vm.Id, -1);
            }
        }

        /// <summary>
        /// 内部コントロールのサイズが変更された際に行う処理。
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);

            setLayout();
        }

        /// <summary>
        /// ドラッグされてきたアイテムがコントロール上に入ってきたときに行う処理。
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            // Only file drops are offered the Copy effect; for any other data, Effect is left as
            // it was.
            if (e.Data != null && e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// ドラッグされてきたアイテムがドロップされた際に行う処理。
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);

            if (e.Data != null)
            {
                var fileNamesB = e.Data.GetData(DataFormats.FileDrop);

                if (fileNamesB != null)
                {
                    // The form is activated first so the window the files were dropped on comes to
                    // the front.
                    FindForm()?.Activate();

                    // The FileDrop data is cast to an array of paths, and all of them go to the
                    // view model in one call.
                    string[] fileNames = (string[])fileNamesB;

                    vm.OpenFileByDragAndDrop(fileNames);
                }
            }
        }
    }
}
