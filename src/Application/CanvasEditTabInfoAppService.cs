/*
 * Supplies tab information for the canvases of one group. Registry and slot events become add,
 * remove and update notifications for the tab strip. GetTabInfo builds the whole list in registry
 * order. The add events carry fresh per-canvas info, while EvUpdated only asks listeners to
 * re-read.
 */
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain;
using SpriteEditor.Domain.CanvasBoard;
namespace SpriteEditor.Application
{
    internal class CanvasEditTabInfoAppService : IDisposable
    {
        public event Action<CanvasTabInfo, int>? EvAdded;
        public event Action<CanvasId>? EvRemoved;
        public event Action? EvUpdated;

        private CanvasGroupId id;

        private CanvasRegistry registry;

        private ReadOnlyCanvasSlot slot;

        public CanvasEditTabInfoAppService(CanvasGroupId id, EditorDomainFactory domains, EditorServiceFactory services)
        {
            this.id = id;

            this.registry = domains.CanvasRegistry;
            this.registry.EvCurrentGroupChanged += this.updateTabsInfo;
            this.registry.EvCanvasAdded += this.onCanvasAdded;
            this.registry.EvCanvasRemoved += this.onCanvasRemoved;
            this.registry.EvCanvasMoved += this.onCanvasMoved;

            this.slot = domains.CanvasRegistry.GetGroupCanvasSlot(id);
            this.slot.EvChanged += this.updateTabsInfo;
            this.slot.EvIsModifiedChanged += this.updateTabsInfo;
            this.slot.EvFilePathChanged += this.updateTabsInfo;
        }

        /// <summary>
        /// Only the registry handlers are detached here.
        /// </summary>
        public void Dispose()
        {
            this.registry.EvCurrentGroupChanged -= this.updateTabsInfo;
            this.registry.EvCanvasAdded -= this.onCanvasAdded;
            this.registry.EvCanvasRemoved -= this.onCanvasRemoved;
            this.registry.EvCanvasMoved -= this.onCanvasMoved;
        }

        public CanvasTabInfo[] GetTabInfo()
        {
            CanvasId[] canvasIds = this.registry.GetCanvasIdListByGroupId(this.id);
            List<CanvasTabInfo> result = new List<CanvasTabInfo>();

            foreach (CanvasId canvasId in canvasIds)
            {
                result.Add(this.generateInfo(canvasId));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Marks two separate things: whether the canvas is the selected one within its group, and
        /// whether that group is the registry's current group.
        /// </summary>
        private CanvasTabInfo generateInfo(CanvasId canvasId)
        {
            ICanvas canvas = this.registry.GetCanvas(canvasId);
            CanvasGroupId groupId = this.registry.FindGroup(canvasId);
            return new CanvasTabInfo(canvasId, canvas.FilePath, canvas.IsModified, this.registry.IsCurrentCanvasInGroup(canvasId), this.registry.IsCurrentGroup(groupId));
        }

        private void updateTabsInfo()
        {
            EvUpdated?.Invoke();
        }

        /// <summary>
        /// Events for other groups are ignored; index is passed through so the tab is inserted at
        /// the registry position.
        /// </summary>
        private void onCanvasAdded(CanvasId canvasId, CanvasGroupId groupId, int index)
        {
            if(this.id == groupId)
            {
                this.EvAdded?.Invoke(this.generateInfo(canvasId), index);
            }
        }

        private void onCanvasRemoved(CanvasId canvasId, CanvasGroupId groupId)
        {
            if(this.id == groupId)
            {
                this.EvRemoved?.Invoke(canvasId);
            }
        }

        /// <summary>
        /// A move within this group is a reorder and triggers a full update. Leaving the group
        /// removes the tab and arriving adds it at toIndex. A move between two other groups is
        /// ignored.
        /// </summary>
        private void onCanvasMoved(CanvasId canvasId, CanvasGroupId fromGroupId, CanvasGroupId toGroupId, int toIndex)
        {
            if(this.id == fromGroupId && this.id == toGroupId)
            {
                this.EvUpdated?.Invoke();
                return;
            }

            if (this.id == fromGroupId)
            {
                this.EvRemoved?.Invoke(canvasId);
                return;
            }

            if (this.id == toGroupId)
            {
                this.EvAdded?.Invoke(this.generateInfo(canvasId), toIndex);
                return;
            }
        }
    }
}
