/*
 * Keeps one LayerSelectorActual per root of the layer collection, creating and dropping them as
 * the collection raises root addition and removal, and tracks which root is current. Changes to
 * each root's current and checked layers are re-raised here with the root ID first.
 */
using System.Collections.Generic;
using System.Linq;

namespace SpriteEditor
{
	/// <summary>
	/// Layer selector and it's publisher.
	/// </summary>
	internal class LayerSelector : ILayerSelector
	{
		/// <summary>
		/// Current root layer selector.
		/// </summary>
		public LayerSelectorActual? CurrentRoot
		{
			get
			{
				// Gives null until a root has been chosen, and also after the current root has
				// been removed, since currentRoot is not reset then.
				if (roots.ContainsKey(currentRoot)) return roots[currentRoot];
				return null;
			}
		}

		/// <summary>
		/// Root addition event.
		/// </summary>
		public event Action<int> EvRootAdded = a => { };

		/// <summary>
		/// Root removal event.
		/// </summary>
		public event Action<int> EvRootRemoved = a => { };

		/// <summary>
		/// Current root change event.
		/// </summary>
		public event Action<int> EvCurrentRootChanged = a => { };

		/// <summary>
		/// Current layer change event.
		/// </summary>
		public event Action<int, int> EvCurrentLayerChanged = (a, b) => { };

		/// <summary>
		/// Checked layers change event.
		/// </summary>
		public event Action<int, IReadOnlySet<int>> EvCheckedLayersChanged = (a, b) => { };

		private ILayerCollection lc;
		private Dictionary<int, LayerSelectorActual> roots = new Dictionary<int, LayerSelectorActual>();
		private int currentRoot = -1;

		public LayerSelector(ILayerCollection lc)
		{
			this.lc = lc;
			this.lc.EvRootAdded += onCollectionRootAdded;
			this.lc.EvRootRemoved += onCollectionRootRemoved;
		}

		public void Dispose()
		{
		}

		public LayerSelectorActual GetRoot(int rootID)
		{
			return roots[rootID];
		}

		/// <summary>
		/// The ID is not checked against the known roots. Switching away is refused with an
		/// exception while the current root still has a marquee attached to a selected layer.
		/// </summary>
		public void SetCurrentRoot(int rootID)
		{
			if (rootID != currentRoot)
			{
				if (CurrentRoot != null && CurrentRoot.HasMarqueeAttachedLayer()) throw new SqException(0x18298);

				currentRoot = rootID;
				EvCurrentRootChanged(rootID);
			}
		}

		private void onCollectionRootAdded(int rootHash)
		{
			var actual = new LayerSelectorActual(lc, rootHash);
			actual.EvCurrentLayerChanged += onCurrentLayersChanged;
			actual.EvCheckedLayersChanged += onCheckedLayersChanged;
			roots.Add(rootHash, actual);
			EvRootAdded(rootHash);
		}

		private void onCollectionRootRemoved(int rootHash)
		{
			var actual = roots[rootHash];
			actual.EvCurrentLayerChanged -= onCurrentLayersChanged;
			actual.EvCheckedLayersChanged -= onCheckedLayersChanged;
			roots.Remove(rootHash);
			EvRootRemoved(rootHash);
		}

		private void onCurrentLayersChanged(LayerSelectorActual actual, int layerHash)
		{
			// Finds the root key whose selector has the same Hash; because each selector is stored
			// under its own root hash, this yields the sender's root ID.
			EvCurrentLayerChanged(roots.Where(root => root.Value.Hash == actual.Hash).First().Key, layerHash);
		}

		private void onCheckedLayersChanged(LayerSelectorActual actual, IReadOnlySet<int> checkedLayers)
		{
			EvCheckedLayersChanged(roots.Where(root => root.Value.Hash == actual.Hash).First().Key, checkedLayers);
		}
	}
}
