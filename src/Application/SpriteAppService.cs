using SpriteEditor.Application.Helper;
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain;

namespace SpriteEditor.Application
{
    /// <summary>
    /// Whether the sprites are playing, for the sprite menu.
    /// </summary>
    internal class SpriteInfoAppService
    {
        private SpritePlaybackAppHelper playback;

        public bool IsPlaying => playback.IsPlaying;

        public event Action? EvIsPlayingChanged;

        public SpriteInfoAppService(SpritePlaybackAppHelper playback)
        {
            this.playback = playback;
            playback.EvIsPlayingChanged += () => EvIsPlayingChanged?.Invoke();
        }
    }

    /// <summary>
    /// The rows of the sprite list, one per sprite with its thumbnail. A change of the sprites
    /// sends the whole list; a change of selection or thumbnails sends every row again.
    /// </summary>
    internal class SpriteListAppService
    {
        private ReadOnlyCanvasSlot slot;

        public event Action<SpriteListItemInformation[]>? EvListUpdated;
        public event Action<SpriteListItemInformation>? EvItemUpdated;

        /// <summary>
        /// Raised after the rows were sent again with thumbnails of a new size.
        /// </summary>
        public event Action? EvThumbnailResized;

        public SpriteListAppService(CanvasRegistry registry)
        {
            slot = registry.GetMainCanvasSlot();
            slot.EvChanged += updateList;
            slot.EvEmptied += updateList;
            slot.EvFirstSpriteFrameAdded += updateList;
            slot.EvSpriteFrameAdded += (id, index) => updateList();
            slot.EvSpriteFrameRemoved += (id, index) => updateList();
            slot.EvSpriteFrameEmptied += updateList;
            slot.EvSpriteFrameRearranged += updateList;
            slot.EvSpriteThumbnailsRefreshed += updateItems;
            slot.EvCurrentSpriteFrameChanged += updateItems;
            slot.EvCheckedSpriteFramesChanged += updateItems;
            slot.EvSpriteThumbnailsResized += onThumbnailsResized;
        }

        private void updateList()
        {
            var c = slot.Canvas;
            if (c == null)
            {
                EvListUpdated?.Invoke([]);
                return;
            }
            EvListUpdated?.Invoke(Enumerable.Range(0, c.SpriteFrames.Count).Select(x => generateItemInfo(c, x)).ToArray());
        }

        private void updateItems()
        {
            var c = slot.Canvas;
            if (c == null) return;
            for (int i = 0; i < c.SpriteFrames.Count; i++)
            {
                EvItemUpdated?.Invoke(generateItemInfo(c, i));
            }
        }

        private void onThumbnailsResized()
        {
            updateItems();
            EvThumbnailResized?.Invoke();
        }

        /// <summary>
        /// Selected marks the current sprite, Checked the other selected ones; both can be true.
        /// </summary>
        private static SpriteListItemInformation generateItemInfo(ICanvas c, int index)
        {
            SpriteListItemInformation info;
            info.Index = index;
            info.Thumbnail = c.SpriteFrames.GetSpriteThumbnailByIndex(index);
            info.Selected = c.SpriteFrameSelector.CurrentIndex == index;
            info.Checked = c.SpriteFrameSelector.CheckedSpriteIndexes.Contains(index);
            return info;
        }
    }

    /// <summary>
    /// Selecting, checking and moving sprites of the main canvas by their index in the list. The
    /// current sprite and the checked sprites move together, in their order.
    /// </summary>
    internal class SpriteSelectionAppService
    {
        private ReadOnlyCanvasSlot slot;

        public SpriteSelectionAppService(CanvasRegistry registry)
        {
            slot = registry.GetMainCanvasSlot();
        }

        public void ExclusiveSelect(int index)
        {
            var c = slot.Canvas;
            if (c == null) return;
            c.SpriteFrameSelector.SetCurrentByIndex(index);
            c.SpriteFrameSelector.SetCheckedSpriteIndexes([]);
        }

        /// <summary>
        /// The current sprite cannot be checked; clicking it while unchecked does nothing.
        /// </summary>
        public void SwitchCheck(int index)
        {
            var c = slot.Canvas;
            if (c == null) return;
            var checkedIndexes = c.SpriteFrameSelector.CheckedSpriteIndexes.ToList();
            if (checkedIndexes.Contains(index))
            {
                checkedIndexes.Remove(index);
            }
            else if (c.SpriteFrameSelector.CurrentIndex != index)
            {
                checkedIndexes.Add(index);
            }
            else
            {
                return;
            }
            c.SpriteFrameSelector.SetCheckedSpriteIndexes(checkedIndexes.ToArray());
        }

        /// <summary>
        /// Checks every sprite between the current sprite and index, index included.
        /// </summary>
        public void ContiguousCheck(int index)
        {
            var c = slot.Canvas;
            if (c == null) return;
            var current = c.SpriteFrameSelector.CurrentIndex;
            if (index < 0 || index == current) return;
            var from = Nztk.Min(current, index);
            var to = Nztk.Max(current, index);
            c.SpriteFrameSelector.SetCheckedSpriteIndexes(Enumerable.Range(from, to - from + 1).Where(x => x != current).ToArray());
        }

        /// <summary>
        /// index is the gap in the list before which the sprites go; the sprite count means the
        /// end.
        /// </summary>
        public void MoveSprites(int index)
        {
            if (!CanMove(index)) return;
            slot.Canvas!.Cmd.SpriteFrames.MoveSprites(index);
        }

        public bool CanMove(int index)
        {
            var c = slot.Canvas;
            if (c == null) return false;
            var indexes = Enumerable.Range(0, c.SpriteFrames.Count).ToArray();
            bool isMoving(int i) => i == c.SpriteFrameSelector.CurrentIndex || c.SpriteFrameSelector.CheckedSpriteIndexes.Contains(i);
            return ListOrder.ChangesOrder(indexes, isMoving, index);
        }
    }

    /// <summary>
    /// Zooms the sprite player's view of the main canvas.
    /// </summary>
    internal class SpritePlayerOperationAppService
    {
        private ReadOnlyCanvasSlot slot;
        private CanvasSpriteCameraService camera;

        public SpritePlayerOperationAppService(CanvasRegistry registry, CanvasSpriteCameraService camera)
        {
            slot = registry.GetMainCanvasSlot();
            this.camera = camera;
        }

        public void ZoomIn()
        {
            if (slot.Canvas != null) camera.ZoomIn(slot.Canvas);
        }

        public void ZoomOut()
        {
            if (slot.Canvas != null) camera.ZoomOut(slot.Canvas);
        }
    }
}
