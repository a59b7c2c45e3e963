using SpriteEditor.DataTransferObject;

namespace SpriteEditor.Application
{
    /// <summary>
    /// The rows of the frame list. Adding, removing or moving frames sends the whole list; a
    /// change of names, links or selection sends every row again.
    /// </summary>
    internal class FrameListAppService
    {
        private ReadOnlyCanvasSlot slot;

        public event Action<FrameAnimationItemInformation[]>? EvListUpdated;
        public event Action<FrameAnimationItemInformation>? EvItemUpdated;

        public FrameListAppService(CanvasRegistry registry)
        {
            slot = registry.GetMainCanvasSlot();
            slot.EvChanged += updateList;
            slot.EvEmptied += updateList;
            slot.EvFrameAdded += _ => updateList();
            slot.EvFrameRemoved += _ => updateList();
            slot.EvFrameMoved += _ => updateList();
            slot.EvFrameNameChanged += _ => updateItems();
            slot.EvFrameIsLinkedChanged += _ => updateItems();
            slot.EvCurrentFrameChanged += updateItems;
            slot.EvCheckedFramesChanged += updateItems;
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
            EvListUpdated?.Invoke(c.Frames.GetFrameHashes().Select(x => generateItemInfo(c, x)).ToArray());
        }

        private void updateItems()
        {
            var c = slot.Canvas;
            if (c == null) return;
            foreach (var hash in c.Frames.GetFrameHashes())
            {
                EvItemUpdated?.Invoke(generateItemInfo(c, hash));
            }
        }

        private static FrameAnimationItemInformation generateItemInfo(ICanvas c, int hash)
        {
            FrameAnimationItemInformation info;
            info.Hash = hash;
            info.FrameName = c.Frames.GetFrameInfoName(hash);
            info.IsLinked = c.Frames.GetFrameInfoIsLinked(hash);
            info.Selected = hash == c.FrameSelector.CurrentFrame;
            info.Checked = c.FrameSelector.CheckedFrames.Contains(hash);
            return info;
        }
    }

    /// <summary>
    /// Selecting, checking and moving frames of the main canvas. The current frame and the checked
    /// frames move together, in their order.
    /// </summary>
    internal class FrameSelectionAppService
    {
        private ReadOnlyCanvasSlot slot;

        public FrameSelectionAppService(CanvasRegistry registry)
        {
            slot = registry.GetMainCanvasSlot();
        }

        public void ExclusiveSelect(int frameHash)
        {
            var c = slot.Canvas;
            if (c == null) return;
            c.FrameSelector.SetCurrentFrame(frameHash);
            c.FrameSelector.ClearCheckedFrames();
        }

        /// <summary>
        /// The current frame cannot be checked; clicking it while unchecked does nothing.
        /// </summary>
        public void SwitchCheck(int frameHash)
        {
            var c = slot.Canvas;
            if (c == null) return;
            var checkedFrames = c.FrameSelector.CheckedFrames.ToList();
            if (checkedFrames.Contains(frameHash))
            {
                checkedFrames.Remove(frameHash);
            }
            else if (c.FrameSelector.CurrentFrame != frameHash)
            {
                checkedFrames.Add(frameHash);
            }
            else
            {
                return;
            }
            c.FrameSelector.SetCheckedFrames(checkedFrames.ToArray());
        }

        /// <summary>
        /// Checks every frame between the current frame and frameHash, frameHash included.
        /// </summary>
        public void ContiguousCheck(int frameHash)
        {
            var c = slot.Canvas;
            if (c == null) return;
            var current = c.FrameSelector.CurrentFrame;
            if (frameHash == -1 || frameHash == current) return;

            var newChecked = new List<int>();
            bool inside = false;
            foreach (var h in c.Frames.GetFrameHashes())
            {
                if (h == current)
                {
                    inside = !inside;
                }
                else if (h == frameHash)
                {
                    inside = !inside;
                    newChecked.Add(h);
                }
                else if (inside)
                {
                    newChecked.Add(h);
                }
            }
            c.FrameSelector.SetCheckedFrames(newChecked.ToArray());
        }

        /// <summary>
        /// index is the gap in the list before which the frames go; the frame count means the
        /// end.
        /// </summary>
        public void MoveFrames(int index)
        {
            if (!CanMove(index)) return;
            slot.Canvas!.Cmd.Frames.MoveFrames(index);
            slot.Canvas.Refresh();
        }

        /// <summary>
        /// False when the frames would stay where they are, e.g. moving frames 2 and 3 to the gap
        /// before 2, 3 or 4.
        /// </summary>
        public bool CanMove(int index)
        {
            var c = slot.Canvas;
            if (c == null) return false;
            var hashes = c.Frames.GetFrameHashes();
            bool isMoving(int h) => h == c.FrameSelector.CurrentFrame || c.FrameSelector.CheckedFrames.Contains(h);
            return ListOrder.ChangesOrder(hashes, isMoving, index);
        }
    }
}
