/*
 * Holds the current layer and the set of checked layers for one root, and raises events only when
 * either one actually changes. Each setter refuses to run while any selected paper has its marquee
 * image attached. It listens for layer removals in the collection, moving the current layer to a
 * neighbour and dropping checked IDs that no longer exist. The query methods return selected IDs
 * in the depth-first order of the root's layers.
 */
using System.Collections.Generic;
using System.Linq;

namespace SpriteEditor
{
	/// <summary>
	/// Layer selector of the specific canvas and it's publisher.
	/// </summary>
	internal class LayerSelectorActual : ILayerSelectorActual
	{
		/// <summary>
		/// Root layer hash.
		/// </summary>
		public int Hash => rootHash;
		public int CurrentLayer => currentLayer;
		public IReadOnlySet<int> CheckedLayers => checkedLayers;

		/// <summary>
		/// Current layer change event.
		/// </summary>
		public event Action<LayerSelectorActual, int> EvCurrentLayerChanged = (a, b) => { };

		/// <summary>
		/// Checked layers change event.
		/// </summary>
		public event Action<LayerSelectorActual, IReadOnlySet<int>> EvCheckedLayersChanged = (a, b) => { };

		private ILayerCollection lc;
		private int rootHash;
		/// <summary>
		/// -1 means there is no current layer.
		/// </summary>
		private int currentLayer = -1;
		private HashSet<int> checkedLayers = new HashSet<int>();

		public LayerSelectorActual(ILayerCollection lc, int rootHash)
		{
			this.lc = lc;
			this.rootHash = rootHash;
			lc.EvLayerRemoved += onLayerRemoved;
		}

		public void SetCurrentLayer(int layerHash)
		{
			// The marquee check comes before the equality test, so even re-selecting the same
			// layer throws while a marquee is attached.
			if (HasMarqueeAttachedLayer()) throw new SqException(0x1646D);

			if (layerHash != currentLayer)
			{
				currentLayer = layerHash;
				EvCurrentLayerChanged(this, layerHash);
			}
		}

		public void SetCheckedLayers(HashSet<int> layerHashes)
		{
			SetCheckedLayers(layerHashes.ToArray());
		}

		public void SetCheckedLayers(int[] layerHashes)
		{
			if (HasMarqueeAttachedLayer()) throw new SqException(0x16BC4);

			// Detects a change by comparing the counts and then testing that every requested ID is
			// already checked; only then is the set rebuilt and the event raised with the live
			// set.
			bool isChanged = false;
			if (checkedLayers.Count != layerHashes.Length)
				isChanged = true;
			else
			{
				foreach (int layerHash in layerHashes)
					if (checkedLayers.Contains(layerHash) == false)
					{
						isChanged = true;
						break;
					}
			}
			if (isChanged)
			{
				checkedLayers.Clear();
				foreach (int layerHash in layerHashes)
					checkedLayers.Add(layerHash);
				EvCheckedLayersChanged(this, checkedLayers);
			}
		}

		public void ClearCheckedLayers() => SetCheckedLayers(Array.Empty<int>());

		/// <summary>
		/// Distinct keeps an ID that is already checked from being listed twice.
		/// </summary>
		public void AddCheckedLayer(int layerHash) => SetCheckedLayers(checkedLayers.Append(layerHash).Distinct().ToArray());

		public void RemoveCheckedLayer(int layerHash) => SetCheckedLayers(checkedLayers.Where(x => x != layerHash).ToArray());

		public bool IsCurrentOrChecked(int layerHash) => layerHash == currentLayer || checkedLayers.Contains(layerHash);

		/// <summary>
		/// Drops any ID that has an ancestor also in the filter: with folder A, X inside A, and B
		/// checked, the result is [A, B]. The final pass keeps only IDs found in
		/// GetLayerIDs(rootHash), in that order, so IDs outside this root drop out.
		/// </summary>
		public int[] GetCheckedLayerHashesExceptInsideCheckedFolders(bool includingCurrent)
		{
			var layerHashes = new HashSet<int>();
			var filter = checkedLayers.ToList();
			if (includingCurrent && currentLayer != -1)
				filter.Add(currentLayer);

			foreach (int hash in filter)
			{
				bool removeChild = false;
				foreach (int parent in lc.GetLayerInfoForebearIDs(hash))
				{
					if (filter.Contains(parent))
					{
						removeChild = true;
						break;
					}
				}
				if (removeChild == false) layerHashes.Add(hash);
			}

			var array = new List<int>();
			foreach (int hash in lc.GetLayerIDs(rootHash))
				if (layerHashes.Contains(hash)) array.Add(hash);
			return array.ToArray();
		}

		/// <summary>
		/// The current layer is always put into the filter, so its folder contents are expanded,
		/// and it is taken out again afterwards when includingCurrent is false. The loop reads
		/// filter.Count on each pass, so children appended for a folder are visited too and nested
		/// folders expand fully.
		/// </summary>
		public int[] GetCheckedLayerHashesIncludingInCheckedFolders(bool includingCurrent)
		{
			var hashes = new HashSet<int>();
			var filter = checkedLayers.ToList();
			if (currentLayer != -1)
				filter.Add(currentLayer);

			for (int i = 0; i < filter.Count; i++)
			{
				int hash = filter[i];
				var item = lc.GetLayer(hash);
				hashes.Add(hash);
				if (item.LayerType == LayerType.Folder)
					filter.AddRange(lc.GetLayerChildrenIDs(hash));
			}
			if (includingCurrent == false && hashes.Contains(currentLayer)) hashes.Remove(currentLayer);

			var array = new List<int>();
			foreach (int hash in lc.GetLayerIDs(rootHash))
				if (hashes.Contains(hash)) array.Add(hash);
			return array.ToArray();
		}

		public bool HasMarqueeAttachedLayer()
		{
			return GetMarqueeAttachedLayers().Length > 0;
		}

		public int[] GetMarqueeAttachedLayers()
		{
			// Uses the expanded selection including the current layer, so a paper that is selected
			// only through a checked or current folder also counts.
			var hashes = GetCheckedLayerHashesIncludingInCheckedFolders(true);
			var array = new List<int>();
			foreach (int layerHash in hashes)
				if (lc.GetLayer(layerHash).LayerType == LayerType.Paper &&
					lc.GetPaperLayer(layerHash).MarqueeImage.IsAttached == true)
					array.Add(layerHash);
			return array.ToArray();
		}

		/// <summary>
		/// This runs for removals under every root of the collection. Once this root's current layer
		/// has gone, it falls to the sibling now at the same index, or to the last sibling, or to
		/// the parent when no siblings remain. A root with no current layer is left alone, since the
		/// removed layer was not in its tree.
		/// </summary>
		private void onLayerRemoved(int layerHash, LayerAddress address)
		{
			bool currentLayerChanged = false;
			bool checkedLayersChanged = false;
			if (currentLayer != -1 && lc.ContainsLayer(currentLayer) == false)
			{
				// The neighbours come from the parent's children after the removal: when C is
				// removed at index 2 from [A,B,C], the list is [A,B], index 2 is past the end, and
				// B becomes current.
				int[] children = lc.GetLayerChildrenIDs(address.ParentID);
				if (children.Length == 0)
					currentLayer = address.ParentID;
				else if (address.Index < children.Length)
					currentLayer = children[address.Index];
				else
					currentLayer = children[children.Length - 1];
				currentLayerChanged = true;
			}
			// A copy is enumerated, since removing from the HashSet while enumerating it throws.
			foreach (int layerHash2 in checkedLayers.ToArray())
				if (lc.ContainsLayer(layerHash2) == false)
				{
					checkedLayers.Remove(layerHash2);
					checkedLayersChanged = true;
				}
			// Both events are raised only after both updates, so handlers see the current and
			// checked state already settled.
			if (currentLayerChanged) EvCurrentLayerChanged(this, currentLayer);
			if (checkedLayersChanged) EvCheckedLayersChanged(this, checkedLayers);
		}
	}
}
