/*
 * Builds canvas edit group view models and subscribes to the canvas registry's group-added event
 * in its constructor. A view model can be created on demand by id. One is also pushed through
 * EvGroupAddedFromEmpty when the registry's group count is exactly one after an addition.
 */
using Application =  SpriteEditor.Application;
using System;

namespace SpriteEditor.ViewModel
{
    /// <summary>
    /// CanvasEditGroup用のViewModel(ViewModel)を作る。
    /// </summary>
    internal class CanvasEditGroupVmFactory
    {
        public event Action<CanvasEditGroupViewModel> EvGroupAddedFromEmpty;

        ViewModelArgs args;
        Application.CanvasRegistryAppService registry;

        public CanvasEditGroupVmFactory(ViewModelArgs args)
        {
            this.args = args;
            registry = args.App.Canvas.Registry;
            registry.EvGroupAdded += onCanvasGroupAdded;
        }

        public CanvasEditGroupViewModel CreateGroupViewModel(CanvasGroupId id)
        {
            return new(id, args);
        }

        private void onCanvasGroupAdded(CanvasGroupId id)
        {
            // Additions that leave two or more groups raise nothing here.
            if(registry.GroupCount == 1)
            {
                // 空から1つ追加
                var vm = new CanvasEditGroupViewModel(id, args);
                EvGroupAddedFromEmpty?.Invoke(vm);
            }
        }
    }
}
