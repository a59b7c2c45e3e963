/*
 * Keeps a frame list view in step with the canvas in a ReadOnlyCanvasSlot by turning slot events
 * into two kinds of notification. Structural changes rebuild every row and raise EvListUpdated:
 * the canvas being swapped or emptied, or frames being added, removed or moved. Name, link,
 * current-frame and checked-frame changes re-send each row through EvItemUpdated. Rows come from
 * generateItemInfo, which reads frame data and selection state from whatever canvas the slot holds
 * when it is called.
 */
#nullable enable

namespace SpriteEditor
{
	internal class FrameAnimationListState
	{
		private ReadOnlyCanvasSlot current;

		private ICanvas? c { get => current.Canvas; }

		/// <summary>
		/// Both events start with an empty handler, so they can be raised without a null check even
		/// when nothing has subscribed.
		/// </summary>
		public event Action<FrameAnimationItemInformation[]> EvListUpdated =
			(FrameAnimationItemInformation[] a) => { };

		public event Action<FrameAnimationItemInformation> EvItemUpdated =
			(FrameAnimationItemInformation a) => { };

		public FrameAnimationListState(ReadOnlyCanvasSlot current)
		{
			this.current = current;

			current.EvChanged += updateList;
			current.EvEmptied += updateList;
			current.EvFrameAdded += (int x) => { updateList(); };
			current.EvFrameRemoved += (int x) => { updateList(); };
			current.EvFrameMoved += (int x) => { updateList(); };
			current.EvFrameNameChanged += (int x) => { updateItems(); };
			current.EvFrameIsLinkedChanged += (int x) => { updateItems(); };
			current.EvCurrentFrameChanged += updateItems;
			current.EvCheckedFramesChanged += updateItems;
			updateList();
		}

		private void updateList()
		{
			// With no canvas or no current layer root, listeners still get an event, carrying an
			// empty list.
			if (c == null || c.LayerSelector.CurrentRoot == null)
			{
				EvListUpdated(Array.Empty<FrameAnimationItemInformation>());
				return;
			}
			int[] frames = c.Frames.GetFrameHashes();
			List<FrameAnimationItemInformation> items = new();
			foreach (var hash in frames)
			{
				items.Add(generateItemInfo(hash));
			}
			EvListUpdated(items.ToArray());
		}

		private void updateItems()
		{
			var frames = c.Frames.GetFrameHashes();
			foreach (var hash in frames)
			{
				updateItem(hash);
			}
		}

		private void updateItem(int frameHash)
		{
			if (c != null)
				EvItemUpdated(generateItemInfo(frameHash));
		}

		private FrameAnimationItemInformation generateItemInfo(int frameHash)
		{
			if (c == null)
			{
				return new();
			}

			FrameAnimationItemInformation info;

			info.Hash = frameHash;
			info.FrameName = c.Frames.GetFrameInfoName(frameHash);
			info.IsLinked = c.Frames.GetFrameInfoIsLinked(frameHash);

			info.Selected = (frameHash == c.FrameSelector.CurrentFrame);
			info.Checked = c.FrameSelector.CheckedFrames.Contains(frameHash);

			return info;
		}
	}
}
