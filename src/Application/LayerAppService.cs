using SpriteEditor.DataTransferObject;
using SpriteEditor.ViewModel;

namespace SpriteEditor.Application
{
    /// <summary>
    /// The properties of the current layer of the main canvas, for the layer header. Without a
    /// current layer the last values stay.
    /// </summary>
    internal class CurrentLayerAppService
    {
        private ReadOnlyCanvasSlot slot;

        public float Alpha { get; private set; } = 1f;
        public BlendMode BlendMode { get; private set; }
        public bool LockTransparent { get; private set; }
        public bool Clipping { get; private set; }

        /// <summary>
        /// Raised whenever the values are read again; any of them may have changed.
        /// </summary>
        public event Action? EvUpdated;

        public CurrentLayerAppService(CanvasRegistry registry)
        {
            slot = registry.GetMainCanvasSlot();
            slot.EvChanged += update;
            slot.EvCurrentRootChanged += update;
            slot.EvCurrentLayerInCurrentRootChanged += update;
            slot.EvLayerAlphaChanged += (hash, _) => updateIfCurrent(hash);
            slot.EvLayerBlendModeChanged += (hash, _) => updateIfCurrent(hash);
            slot.EvPaperIsTransparentLockedChanged += (hash, _) => updateIfCurrent(hash);
            slot.EvLayerIsClippingChanged += (hash, _) => updateIfCurrent(hash);
            update();
        }

        public void SetAlpha(float alpha)
        {
            var layer = getCurrentLayer();
            if (layer == -1) return;
            slot.Canvas!.Cmd.Layers.SetLayerInfoAlpha(layer, alpha);
            slot.Canvas.Refresh();
        }

        public void SetBlendMode(BlendMode blendMode)
        {
            var layer = getCurrentLayer();
            if (layer == -1) return;
            slot.Canvas!.Cmd.Layers.SetLayerInfoBlendMode(layer, blendMode);
            slot.Canvas.Refresh();
        }

        private int getCurrentLayer() => slot.Canvas?.LayerSelector.CurrentRoot?.CurrentLayer ?? -1;

        private void updateIfCurrent(int hash)
        {
            if (hash == getCurrentLayer()) update();
        }

        private void update()
        {
            var layer = getCurrentLayer();
            if (layer == -1) return;
            var layers = slot.Canvas!.Layers;
            Alpha = layers.GetLayerInfoAlpha(layer);
            BlendMode = layers.GetLayerInfoBlendMode(layer);
            LockTransparent = layers.GetLayerInfoPaperIsTransparentLocked(layer);
            Clipping = layers.GetLayerInfoIsClipping(layer);
            EvUpdated?.Invoke();
        }
    }

    /// <summary>
    /// The rows of the layer list: the layers of the current root that are shown, folders' children
    /// only while the folder is open. A change of structure sends the whole list; a change of one
    /// layer sends that row.
    /// </summary>
    internal class LayerListAppService
    {
        private ReadOnlyCanvasSlot slot;

        public event Action<LayerListItemInformation[]>? EvListUpdated;
        public event Action<LayerListItemInformation>? EvItemUpdated;

        public LayerListAppService(CanvasRegistry registry)
        {
            slot = registry.GetMainCanvasSlot();
            slot.EvChanged += updateList;
            slot.EvEmptied += updateList;
            slot.EvLayerInserted += (_, _) => updateList();
            slot.EvLayerMoved += (_, _) => updateList();
            slot.EvLayerRemoved += (_, _) => updateList();
            slot.EvFolderIsOpenChanged += (_, _) => updateList();
            slot.EvCurrentRootChanged += updateList;
            slot.EvCurrentLayerInCurrentRootChanged += updateItems;
            slot.EvCheckedLayersInCurrentRootChanged += updateItems;
            slot.EvLayerNameChanged += (hash, _) => updateItem(hash);
            slot.EvLayerAlphaChanged += (hash, _) => updateItem(hash);
            slot.EvLayerBlendModeChanged += (hash, _) => updateItem(hash);
            slot.EvLayerVisibleChanged += (hash, _) => updateItem(hash);
            slot.EvLayerIsClippingChanged += (hash, _) => updateItem(hash);
            slot.EvPaperIsTransparentLockedChanged += (hash, _) => updateItem(hash);
        }

        /// <summary>
        /// Without a canvas or a current root the list is empty.
        /// </summary>
        private void updateList()
        {
            var c = slot.Canvas;
            if (c == null || c.LayerSelector.CurrentRoot == null)
            {
                EvListUpdated?.Invoke([]);
                return;
            }
            var hashes = c.Layers.GetLayerHashesShownOnList(c.LayerSelector.CurrentRoot.Hash);
            EvListUpdated?.Invoke(hashes.Select(x => generateItemInfo(c, x)).ToArray());
        }

        private void updateItems()
        {
            var c = slot.Canvas;
            if (c == null || c.LayerSelector.CurrentRoot == null) return;
            foreach (var hash in c.Layers.GetLayerHashesShownOnList(c.LayerSelector.CurrentRoot.Hash))
            {
                EvItemUpdated?.Invoke(generateItemInfo(c, hash));
            }
        }

        private void updateItem(int hash)
        {
            var c = slot.Canvas;
            if (c == null || c.LayerSelector.CurrentRoot == null) return;
            EvItemUpdated?.Invoke(generateItemInfo(c, hash));
        }

        private static LayerListItemInformation generateItemInfo(ICanvas c, int hash)
        {
            LayerListItemInformation info;
            info.Hash = hash;
            info.Type = c.Layers.GetLayerInfoLayerType(hash);
            info.Depth = c.Layers.GetLayerInfoDepth(hash);
            info.LayerName = c.Layers.GetLayerInfoName(hash);
            info.Visible = c.Layers.GetLayerInfoVisible(hash);
            info.Alpha = c.Layers.GetLayerInfoAlpha(hash);
            info.BlendMode = c.Layers.GetLayerInfoBlendMode(hash);
            info.Clipping = c.Layers.GetLayerInfoIsClipping(hash);
            // Only a folder has an open state.
            info.FolderIsOpen = info.Type == LayerType.Folder && c.Layers.GetLayerInfoFolderIsOpen(hash);
            info.PaperIsTransparentLocked = c.Layers.GetLayerInfoPaperIsTransparentLocked(hash);
            info.Selected = c.LayerSelector.CurrentRoot!.CurrentLayer == hash;
            info.Checked = c.LayerSelector.CurrentRoot.CheckedLayers.Contains(hash);
            return info;
        }
    }

    /// <summary>
    /// Toggles on one layer of the main canvas from the layer list.
    /// </summary>
    internal class LayerOperationAppService
    {
        private ReadOnlyCanvasSlot slot;

        public LayerOperationAppService(CanvasRegistry registry)
        {
            slot = registry.GetMainCanvasSlot();
        }

        public void SwitchLayerVisible(int hash)
        {
            var c = slot.Canvas;
            if (c == null) return;
            c.Layers.SetLayerInfoVisible(hash, !c.Layers.GetLayerInfoVisible(hash));
            c.Refresh();
        }

        /// <summary>
        /// No refresh: opening or closing a folder changes only the list, which rebuilds itself.
        /// </summary>
        public void SwitchLayerFolderIsOpen(int hash)
        {
            var c = slot.Canvas;
            if (c == null) return;
            c.Layers.SetLayerInfoFolderIsOpen(hash, !c.Layers.GetLayerInfoFolderIsOpen(hash));
        }
    }

    /// <summary>
    /// Selecting, checking and moving layers in the current root of the main canvas. The current
    /// layer and the checked layers move together.
    /// </summary>
    internal class LayerSelectionAppService
    {
        private ReadOnlyCanvasSlot slot;

        public LayerSelectionAppService(CanvasRegistry registry)
        {
            slot = registry.GetMainCanvasSlot();
        }

        private LayerSelectorActual? root => slot.Canvas?.LayerSelector.CurrentRoot;

        private bool isCurrentOrChecked(int hash) => root!.CurrentLayer == hash || root.CheckedLayers.Contains(hash);

        public void ExclusiveSelect(int hash)
        {
            if (root == null) return;
            root.SetCurrentLayer(hash);
            root.ClearCheckedLayers();
        }

        /// <summary>
        /// The current layer cannot be checked; clicking it while unchecked does nothing.
        /// </summary>
        public void SwitchCheck(int hash)
        {
            if (root == null) return;
            var checkedLayers = new HashSet<int>(root.CheckedLayers);
            if (checkedLayers.Contains(hash))
            {
                checkedLayers.Remove(hash);
            }
            else if (root.CurrentLayer != hash)
            {
                checkedLayers.Add(hash);
            }
            else
            {
                return;
            }
            root.SetCheckedLayers(checkedLayers);
        }

        /// <summary>
        /// Checks every shown layer between the current layer and hash, hash included.
        /// </summary>
        public void ContiguousCheck(int hash)
        {
            if (root == null) return;
            var currentLayer = root.CurrentLayer;
            if (hash == -1 || hash == currentLayer) return;

            var hashes = slot.Canvas!.Layers.GetLayerHashesShownOnList(root.Hash);
            var newChecked = new List<int>();
            bool inside = false;
            foreach (var h in hashes)
            {
                if (h == currentLayer)
                {
                    inside = !inside;
                }
                else if (h == hash)
                {
                    inside = !inside;
                    newChecked.Add(h);
                }
                else if (inside)
                {
                    newChecked.Add(h);
                }
            }
            root.SetCheckedLayers(newChecked.ToArray());
        }

        /// <summary>
        /// index is a row of the shown list; an index past the last row moves the layers to the end
        /// of the current root. Into puts them first inside the folder at index.
        /// </summary>
        public void MoveLayers(int index, LayerListMoveToPosition pos)
        {
            if (!CanMove(index, pos)) return;
            var c = slot.Canvas!;
            var parent = root!.Hash;
            var items = c.Layers.GetLayerHashesShownOnList(parent);

            if (index >= items.Length)
            {
                c.Cmd.Layers.MoveLayers(parent, c.Layers.GetLayerChildrenHashes(parent).Length);
            }
            else
            {
                var address = c.Layers.GetLayerInfoAddress(items[index]);
                if (pos == LayerListMoveToPosition.Before)
                {
                    c.Cmd.Layers.MoveLayers(address.ParentID, address.Index);
                }
                else if (pos == LayerListMoveToPosition.After)
                {
                    c.Cmd.Layers.MoveLayers(address.ParentID, address.Index + 1);
                }
                else if (pos == LayerListMoveToPosition.Into)
                {
                    c.Cmd.Layers.MoveLayers(items[index], 0);
                }
            }
            c.Refresh();
        }

        /// <summary>
        /// False when the move would change nothing, or would put layers into themselves or into
        /// their own descendants. The new order is built as the list would show it and compared
        /// row by row, depth included.
        /// </summary>
        public bool CanMove(int index, LayerListMoveToPosition pos)
        {
            if (root == null) return false;
            var layers = slot.Canvas!.Layers;
            var items = layers.GetLayerHashesShownOnList(root.Hash);

            if (index < items.Length)
            {
                if (pos == LayerListMoveToPosition.Into && isCurrentOrChecked(items[index]))
                {
                    return false;
                }
                foreach (var forebear in layers.GetLayerInfoForebearHashes(items[index]))
                {
                    if (isCurrentOrChecked(forebear)) return false;
                }
            }

            int baseDepth = (index < items.Length) ? layers.GetLayerInfoDepth(items[index]) : 0;
            switch (pos)
            {
                case LayerListMoveToPosition.Before:
                    break;
                case LayerListMoveToPosition.After:
                    index += 1;
                    break;
                case LayerListMoveToPosition.Into:
                    index += 1;
                    baseDepth += 1;
                    break;
                default:
                    return false;
            }

            var movLayers = new List<int>();
            var movDepths = new List<int>();
            var newLayers = new List<int>();
            var newDepths = new List<int>();
            // The staying layers above the insertion point; the moving block goes after them.
            int insertIndex = 0;
            bool inside = false;
            int insideBaseDepth = -1;

            for (int i = 0; i < items.Length; i++)
            {
                var hash = items[i];
                var depth = layers.GetLayerInfoDepth(hash);

                if (insideBaseDepth >= depth)
                {
                    inside = false;
                    insideBaseDepth = -1;
                }

                if (inside)
                {
                    // Children keep their depth relative to the moved folder.
                    movLayers.Add(hash);
                    movDepths.Add(baseDepth + (depth - insideBaseDepth));
                }
                else if (isCurrentOrChecked(hash))
                {
                    movLayers.Add(hash);
                    movDepths.Add(baseDepth);
                    // Only an open folder shows its children, which then move with it.
                    if (layers.IsFolder(hash) && layers.GetLayerInfoFolderIsOpen(hash))
                    {
                        inside = true;
                        insideBaseDepth = depth;
                    }
                }
                else
                {
                    newLayers.Add(hash);
                    newDepths.Add(depth);
                    if (i < index) ++insertIndex;
                }
            }

            newLayers.InsertRange(insertIndex, movLayers);
            newDepths.InsertRange(insertIndex, movDepths);

            for (int i = 0; i < items.Length; i++)
            {
                if (newLayers[i] != items[i]) return true;
                if (newDepths[i] != layers.GetLayerInfoDepth(items[i])) return true;
            }
            return false;
        }
    }
}
