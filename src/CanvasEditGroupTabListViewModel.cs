/*
 * Gives the view one canvas group's tab list. It builds a tab-info service for the group id,
 * relays that service's added, removed and updated notifications through its own events, and sends
 * tab selection and closing to the registry and close services. Enabled tracks the editor's normal
 * mode: it is set once at construction and again on every mode change until Dispose unsubscribes.
 */
using SpriteEditor.Application;
using SpriteEditor.DataTransferObject;
using SpriteEditor.ViewModel;
using System;

namespace SpriteEditor
{
    internal class CanvasEditGroupTabListViewModel : IDisposable
    {
        /// <summary>
        /// [C] View controls will be bound to this object.
        /// [M] Child ViewModels refer to this object.
        /// [Domain] Overwrite this object to change value to be bound.
        /// </summary>
        public readonly BindManager Bind;

        public readonly CanvasGroupId Id;

        /// <summary>
        /// [C] Enabled status for header buttons.
        /// </summary>
        public readonly BindingObject<bool> Enabled = new BindingObject<bool>();

        public event Action<CanvasTabInfo, int>? EvCanvasAdded;

        public event Action<CanvasId>? EvCanvasRemoved;

        public event Action? EvCanvasInfoUpdated;

        private CanvasRegistryAppService registryApp = null!;
        private CanvasCloseAppService closeApp = null!;
        private CanvasEditTabInfoAppService tabInfo = null!;
        private EditorStatusNotifierAppService editorStatus = null!;

        public CanvasEditGroupTabListViewModel(CanvasGroupId id, ViewModelArgs args)
        {
            this.Bind = args.BindManager;

            this.Id = id;
            
            // The tab-info service is created for this group and owned here, so Dispose disposes
            // it.
            this.tabInfo = args.App.Canvas.CreateCanvasEditTabInfoAppService(id);
            // Forwarding lambdas let the view subscribe to this view model and not to the service;
            // with no subscribers, the null-conditional call drops the notification.
            this.tabInfo.EvAdded += (info, index) => EvCanvasAdded?.Invoke(info, index);
            this.tabInfo.EvRemoved += (canvasId) => EvCanvasRemoved?.Invoke(canvasId);
            this.tabInfo.EvUpdated += () => EvCanvasInfoUpdated?.Invoke();

            this.registryApp = args.App.Canvas.Registry;
            this.closeApp = args.App.Canvas.Close;
            this.editorStatus = args.App.Editor.StatusNotifier;
            this.editorStatus.EvModeChanged += this.setEnabled;

            // Gives Enabled its initial value, since EvModeChanged only fires on later mode
            // changes.
            this.setEnabled();
        }

        public void Dispose()
        {
            this.tabInfo.Dispose();
            // Without this unsubscription the editor status service would keep calling setEnabled
            // on a disposed view model.
            this.editorStatus.EvModeChanged -= this.setEnabled;
        }

        public CanvasTabInfo[] GetTabInfo() => this.tabInfo.GetTabInfo();

        public void SelectTab(CanvasId id) => this.registryApp.SetCurrentCanvas(id);

        public void CloseTab(CanvasId id) => this.closeApp.Close(id);

        private void setEnabled() => this.Enabled.SetValue(this.editorStatus.IsModeNormal);
    }
}
