/*
 * Keeps a tree of canvas layers under one or more roots and indexes every registered layer by
 * integer ID, with one dictionary per capability, so callers can address layers by ID alone.
 * Insert, Add, Remove and Move change a parent's child list and keep the dictionaries in step,
 * then raise an event carrying IDs and a LayerAddress. Registering a layer subscribes to its state
 * events, which are re-raised with the layer's ID, and unregistering unsubscribes them. Refresh
 * redraws only the roots that report an update.
 */
namespace SpriteEditor
{
	/// <summary>
	/// Collection of layers and it's publisher.
	/// </summary>
	internal class LayerCollection : ILayerCollection
	{
		/// <summary>
		/// Image refresh event.
		/// </summary>
		public event Action? EvRefreshed;

		/// <summary>
		/// Root image refresh event.
		/// </summary>
		public event Action<int, Rectangle>? EvRootRefreshed;

		/// <summary>
		/// Root addition event.
		/// </summary>
		public event Action<int> EvRootAdded = a => { };

		/// <summary>
		/// Root removal event.
		/// </summary>
		public event Action<int> EvRootRemoved = a => { };

		/// <summary>
		/// Layer insertion event.
		/// </summary>
		public event Action<int, LayerAddress> EvLayerInserted = (a, b) => { };

		/// <summary>
		/// Layer removal event.
		/// </summary>
		public event Action<int, LayerAddress> EvLayerRemoved = (a, b) => { };

		/// <summary>
		/// Layer move event.
		/// </summary>
		public event Action<int, LayerAddress> EvLayerMoved = (a, b) => { };

		/// <summary>
		/// Layer name change event.
		/// </summary>
		public event EventLayerID<string> EvLayerNameChanged = (a, b) => { };

		/// <summary>
		/// Layer visibility change event.
		/// </summary>
		public event EventLayerID<bool> EvLayerVisibleChanged = (a, b) => { };

		/// <summary>
		/// Layer alpha change event.
		/// </summary>
		public event EventLayerID<float> EvLayerAlphaChanged = (a, b) => { };

		/// <summary>
		/// Layer blend mode change event.
		/// </summary>
		public event EventLayerID<BlendMode> EvLayerBlendModeChanged = (a, b) => { };

		/// <summary>
		/// Layer clipping flag change event.
		/// </summary>
		public event EventLayerID<bool> EvLayerIsClippingChanged = (a, b) => { };

		/// <summary>
		/// Folder opened flag change event.
		/// </summary>
		public event EventLayerID<bool> EvFolderIsOpenChanged = (a, b) => { };

		/// <summary>
		/// Paper transparent area change event.
		/// </summary>
		public event EventLayerID<bool> EvPaperIsTransparentLockedChanged = (a, b) => { };

		/// <summary>
		/// Supplies the default name prefixes used when an unnamed paper or folder is registered.
		/// </summary>
		private CanvasSettings settings;
		/// <summary>
		/// Every registered layer, roots and nested layers alike, keyed by ID; the dictionaries
		/// below hold the same objects filtered by interface, so one layer can sit in several, as a
		/// folder does in the folder, parent and actual maps.
		/// </summary>
		private Dictionary<int, ICanvasLayer> layers = new Dictionary<int, ICanvasLayer>();
		private Dictionary<int, ICanvasLayerRoot> rootLayers = new Dictionary<int, ICanvasLayerRoot>();
		private Dictionary<int, ICanvasLayerPaper> paperLayers = new Dictionary<int, ICanvasLayerPaper>();
		private Dictionary<int, ICanvasLayerFolder> folderLayers = new Dictionary<int, ICanvasLayerFolder>();
		private Dictionary<int, ICanvasLayerParent> parentLayers = new Dictionary<int, ICanvasLayerParent>();
		private Dictionary<int, ICanvasLayerActual> actualLayers = new Dictionary<int, ICanvasLayerActual>();
		/// <summary>
		/// Root IDs in the order they were added; GetAllRootIDs and GetAllLayerIDs read this list
		/// because dictionary enumeration order is not guaranteed.
		/// </summary>
		private List<int> rootList = new List<int>();

		public LayerCollection(CanvasSettings settings)
		{
			this.settings = settings;
		}

		/// <summary>
		/// Disposes every registered layer, which covers all descendants because registration is
		/// recursive.
		/// </summary>
		public void Dispose()
		{
			foreach (var item in layers)
				item.Value.Dispose();
		}

		/// <summary>
		/// Registers the root and, recursively, any children it already holds; EvRootAdded is
		/// raised for the root, but no EvLayerInserted is raised for those children.
		/// </summary>
		public void AddRoot(ICanvasLayerRoot root)
		{
			addLayerToDictionary(root);
		}

		/// <summary>
		/// An unknown parentID is ignored. The layer goes into the child list first and is
		/// registered afterwards, so the address sent with EvLayerInserted comes from its new
		/// position; children the layer already holds are registered with it.
		/// </summary>
		public void Insert(int parentID, int index, ICanvasLayerActual layer)
		{
			if (parentLayers.ContainsKey(parentID))
			{
				parentLayers[parentID].ParentState.Children.Insert(index, layer);
				addLayerToDictionary(layer);
				EvLayerInserted(layer.ID, GetLayerInfoAddress(layer.ID));
			}
		}

		/// <summary>
		/// Appends by inserting at the current child count: with three children, the layer lands at
		/// index 3.
		/// </summary>
		public void Add(int parentID, ICanvasLayerActual layer)
		{
			if (parentLayers.ContainsKey(parentID))
			{
				var parent = parentLayers[parentID];
				Insert(parentID, parent.ParentState.Children.Count, layer);
			}
		}

		/// <summary>
		/// An unknown ID throws from the dictionary indexer. A paper whose marquee image is
		/// attached cannot be removed, and the exception comes before anything changes.
		/// </summary>
		public void Remove(int layerHash)
		{
			if (layers[layerHash] is ICanvasLayerActual actual)
			{
				if (actual is ICanvasLayerPaper paper && paper.MarqueeImage.IsAttached == true)
					throw new SqException(0x13FB3);

				// The address is read while the layer is still in its parent and still registered,
				// because the index and the dictionary entry are gone afterwards; subscribers
				// receive this old address.
				var address = GetLayerInfoAddress(layerHash);
				actual.ActualState.Parent.ParentState.Children.Remove(actual);
				// Unregistering comes before the event, so handlers that test ContainsLayer, like
				// the selectors, already see the layer and its descendants as gone.
				removeLayerFromDictionary(layerHash);
				EvLayerRemoved(layerHash, address);
			}
			else
			{
				// Anything that is not an actual layer is treated as a root: it and its
				// descendants are unregistered, and only EvRootRemoved is raised, with no
				// per-layer removal events.
				removeLayerFromDictionary(layerHash);
				EvRootRemoved(layerHash);
			}
		}

		/// <summary>
		/// The index is a position in the child list as it stands before the move. Registration and
		/// IDs stay unchanged, because the layer remains in the collection.
		/// </summary>
		public void Move(int layerHash, int parentLayerHash, int index)
		{
			if (layers[layerHash] is ICanvasLayerActual actual &&
				layers[parentLayerHash] is ICanvasLayerParent parent)
			{
				var address = GetLayerInfoAddress(layerHash);
				// Within the same parent, removing the layer first shifts later siblings down, so
				// a target past the old position is reduced by one: with children [A,B,C,D],
				// moving A to 3 becomes index 2 and gives [B,C,A,D], with A placed just before D.
				if (parent == actual.ActualState.Parent && address.Index < index)
					index--;

				actual.ActualState.Parent.ParentState.Children.Remove(actual);
				parent.ParentState.Children.Insert(index, actual);
				// Subscribers receive the address from before the move.
				EvLayerMoved(layerHash, address);
			}
		}

		public void Refresh(CanvasLayerRefreshArgs args)
		{
			bool isAnyUpdated = false;
			foreach (int hash in rootLayers.Keys)
			{
				// Only roots that report an update are refreshed; the rectangle is read before
				// Refresh runs, so the event carries the area as it stood before the refresh.
				if (rootLayers[hash].IsUpdated)
				{
					isAnyUpdated = true;
					var rect = rootLayers[hash].UpdatedRect;
					rootLayers[hash].Refresh(args);
					EvRootRefreshed?.Invoke(hash, rect);
				}
			}
			// EvRefreshed fires once per call, after all roots, and only if at least one root was
			// refreshed.
			if (isAnyUpdated)
				EvRefreshed?.Invoke();
		}

		public void Resize(int left, int top, int right, int bottom)
		{
			// Applies the same four edge values to every registered layer, roots included.
			foreach (var item in layers.Values)
				item.Resize(left, top, right, bottom);
		}

		public void ReserveAllPaperRefresh()
		{
			// Reaches the papers under every root, not just one.
			foreach (var item in paperLayers.Values)
				item.ReserveRefresh();
		}

		public void RearrangeAllPaperPalette(RearrangementObject rearrangeObj)
		{
			foreach (var item in paperLayers.Values)
				item.RearrangePalette(rearrangeObj);
		}


		public ICanvasLayer GetLayer(int layerHash) => layers[layerHash];

		public ICanvasLayerRoot GetRootLayer(int rootHash) => rootLayers[rootHash];

		public ICanvasLayerPaper GetPaperLayer(int layerHash) => paperLayers[layerHash];

		/// <summary>
		/// Tests the type against the main dictionary rather than folderLayers; an existing ID that
		/// is not a folder throws a generic Exception, and an unknown ID throws from the indexer.
		/// </summary>
		public ICanvasLayerFolder GetFolderLayer(int layerHash)
		{
			if (layers[layerHash] is ICanvasLayerFolder folder)
				return folder;

			throw new System.Exception("Error: GetFolderLayer");
		}

		public ICanvasLayerActual GetActualLayer(int layerHash) => actualLayers[layerHash];

		public bool ContainsLayer(ICanvasLayer layer) => layers.ContainsValue(layer);

		public bool ContainsLayer(int layerID) => layers.ContainsKey(layerID);

		public bool ContainsActualLayer(int layerID) => actualLayers.ContainsKey(layerID);

		public bool ContainsRootLayer(int rootId) => rootLayers.ContainsKey(rootId);

		public bool ContainsPaperLayer(int layerID) => paperLayers.ContainsKey(layerID);

		/// <summary>
		/// Lists roots in addition order, each followed by its descendants depth-first, with every
		/// parent before its children: root R holding folder A (which contains X) and then B yields
		/// R, A, X, B.
		/// </summary>
		public int[] GetAllLayerIDs()
		{
			var list = new List<int>();
			foreach (int rootHash in rootList)
			{
				list.Add(rootHash);
				list.AddRange(GetLayerIDs(rootHash));
			}
			return list.ToArray();
		}

		public int[] GetAllRootIDs() => rootList.ToArray();

		/// <summary>
		/// The root's own ID is not included, and an unknown root gives an empty array.
		/// </summary>
		public int[] GetLayerIDs(int rootHash)
		{
			var hashes = new List<int>();
			if (rootLayers.ContainsKey(rootHash))
				getLayerIDsOf(ref hashes, rootLayers[rootHash]);
			return hashes.ToArray();
		}
		/// <summary>
		/// Snapshots the child list with ToArray before walking it and appends IDs in pre-order.
		/// </summary>
		internal static void getLayerIDsOf(ref List<int> hashes, ICanvasLayerParent parent)
		{
			var children = parent.ParentState.Children.ToArray();
			for (int i = 0; i < children.Length; i++)
			{
				hashes.Add(children[i].ID);
				if (children[i] is ICanvasLayerParent nextParent)
					getLayerIDsOf(ref hashes, nextParent);
			}
		}

		/// <summary>
		/// Works like GetLayerIDs, but a closed folder is listed while its contents are skipped;
		/// with folder A closed, the example above gives A, B.
		/// </summary>
		public int[] GetLayerIDsShownOnList(int rootHash)
		{
			var hashes = new List<int>();
			if (rootLayers.ContainsKey(rootHash))
				getLayerIDsShownOnListOf(ref hashes, rootLayers[rootHash]);
			return hashes.ToArray();
		}
		internal static void getLayerIDsShownOnListOf(ref List<int> hashes, ICanvasLayerParent parent)
		{
			var children = parent.ParentState.Children.ToArray();
			for (int i = 0; i < children.Length; i++)
			{
				hashes.Add(children[i].ID);
				// Descends into any parent that is not a folder, and into a folder only when it is
				// open.
				if (children[i] is ICanvasLayerParent nextParent &&
					(children[i] is ICanvasLayerFolder folder == false || folder.FolderState.IsOpen == true))
					getLayerIDsShownOnListOf(ref hashes, nextParent);
			}
		}

		/// <summary>
		/// Returns direct children only; an unknown ID, or a layer that cannot hold children, gives
		/// an empty array.
		/// </summary>
		public int[] GetLayerChildrenIDs(int parentHash)
		{
			if (parentLayers.ContainsKey(parentHash) == false)
				return Array.Empty<int>();
			else
			{
				var children = parentLayers[parentHash].ParentState.Children.ToArray();
				var hashes = new List<int>();
				foreach (var child in children)
					hashes.Add(child.ID);
				return hashes.ToArray();
			}
		}

		/// <summary>
		/// An actual layer gives its root ID, parent ID and index among the parent's children. A
		/// root gives its own ID with -1 for parent and index. An actual layer with no root or
		/// parent gives all -1. An unknown ID throws from the indexer.
		/// </summary>
		public LayerAddress GetLayerInfoAddress(int layerHash)
		{
			if (layers[layerHash] is ICanvasLayerActual actual &&
				actual.Root != null && actual.ActualState.Parent != null)
			{
				int rootHash = actual.Root.ID;
				int parentHash = actual.ActualState.Parent.ID;
				int index = actual.ActualState.Parent.ParentState.Children.IndexOf(actual);
				return new LayerAddress(rootHash, parentHash, index);
			}
			else if (rootLayers.ContainsKey(layerHash))
			{
				return new LayerAddress(layerHash, -1, -1);
			}
			return new LayerAddress(-1, -1, -1);
		}

		/// <summary>
		/// Returns -1 for roots and for layers with no parent, which is what ends the upward walk
		/// in GetLayerInfoForebearIDs.
		/// </summary>
		public int GetLayerInfoParentID(int layerHash)
		{
			if (layers[layerHash] is ICanvasLayerActual actual &&
					actual.ActualState.Parent != null)
				return actual.ActualState.Parent.ID;
			else
				return -1;
		}

		public int GetLayerInfoRootID(int layerHash)
		{
			if (layers[layerHash] is ICanvasLayerActual actual)
				return actual.Root != null ? actual.Root.ID : -1;
			else if (rootLayers.ContainsKey(layerHash))
				return layerHash;
			return -1;
		}

		/// <summary>
		/// Walks up through the parents and inserts each at the front, so the outermost comes first
		/// and the direct parent last; the layer itself is excluded. X in folder A under root R
		/// gives [R, A], and the loop stops at R because a root's parent is -1.
		/// </summary>
		public int[] GetLayerInfoForebearIDs(int layerHash)
		{
			var list = new List<int>();
			int next;
			while (true)
			{
				next = GetLayerInfoParentID(layerHash);
				if (next == -1) break;

				list.Insert(0, next);
				layerHash = next;
			}
			return list.ToArray();
		}

		public IReadOnlyGLTexture32 GetViewTexture(int rootHash)
		{
			return rootLayers[rootHash].Images.ViewTexture;
		}

		/// <summary>
		/// Returns the lowest non-negative ID not in use, scanning from zero on each call: with 0,
		/// 1 and 3 taken, it returns 2.
		/// </summary>
		private int getEmptyID()
		{
			for (int i = 0; i < int.MaxValue; i++)
				if (layers.ContainsKey(i) == false) return i;
			return -1;
		}

		/// <summary>
		/// Registers the layer in every dictionary that matches its interfaces and recurses into
		/// its children.
		/// </summary>
		private void addLayerToDictionary(ICanvasLayer layer)
		{
			// An ID of -1, or one already taken, is replaced by the lowest free ID, so the layer
			// object's ID can change here.
			if (layer.ID == -1 || layers.ContainsKey(layer.ID))
				layer.ID = getEmptyID();
			layers.Add(layer.ID, layer);

			if (layer is ICanvasLayerRoot root)
			{
				rootLayers.Add(layer.ID, root);
				rootList.Add(layer.ID);
				// EvRootAdded is raised before the root's children are registered, so handlers see
				// the root ID while its descendants are not yet in the collection.
				EvRootAdded(layer.ID);
			}
			if (layer is ICanvasLayerPaper paper)
			{
				// Naming runs before the paper is added to paperLayers, so the search for a free
				// default name does not compare the paper against itself.
				setPaperLayerEventAndName(paper);
				paperLayers.Add(layer.ID, paper);
			}
			if (layer is ICanvasLayerFolder folder)
			{
				setFolderLayerEventAndName(folder);
				folderLayers.Add(layer.ID, folder);
			}
			if (layer is ICanvasLayerParent parent)
			{
				parentLayers.Add(layer.ID, parent);
				var children = parent.ParentState.Children.ToArray();
				foreach (var child in children)
					addLayerToDictionary(child);
			}
			if (layer is ICanvasLayerActual actual)
			{
				setActualLayerEvent(actual);
				actualLayers.Add(layer.ID, actual);
			}
		}

		/// <summary>
		/// Mirrors addLayerToDictionary: it drops the ID from each dictionary that holds it,
		/// detaches the handlers that were attached, and recurses into children while the parent's
		/// entry is still present. The layers stay in their parents' child lists.
		/// </summary>
		private void removeLayerFromDictionary(int layerID)
		{
			layers.Remove(layerID);

			if (rootLayers.ContainsKey(layerID))
			{
				rootLayers.Remove(layerID);
				rootList.Remove(layerID);
			}
			if (paperLayers.ContainsKey(layerID))
			{
				removePaperLayerEvent(paperLayers[layerID]);
				paperLayers.Remove(layerID);
			}
			if (folderLayers.ContainsKey(layerID))
			{
				removeFolderLayerEvent(folderLayers[layerID]);
				folderLayers.Remove(layerID);
			}
			if (parentLayers.ContainsKey(layerID))
			{
				var children = parentLayers[layerID].ParentState.Children.ToArray();
				foreach (var child in children)
					removeLayerFromDictionary(child.ID);
				parentLayers.Remove(layerID);
			}
			if (actualLayers.ContainsKey(layerID))
			{
				removeActualLayerEvent(actualLayers[layerID]);
				actualLayers.Remove(layerID);
			}
		}

		private void setActualLayerEvent(ICanvasLayerActual actual)
		{
			actual.ActualState.EvNameChanged += onLayerNameChanged;
			actual.ActualState.EvVisibleChanged += onLayerVisibleChanged;
			actual.ActualState.EvAlphaChanged += onLayerAlphaChanged;
			actual.ActualState.EvBlendModeChanged += onLayerBlendModeChanged;
			actual.ActualState.EvIsClippingChanged += onIsClippingChanged;
		}

		private void removeActualLayerEvent(ICanvasLayerActual actual)
		{
			actual.ActualState.EvNameChanged -= onLayerNameChanged;
			actual.ActualState.EvVisibleChanged -= onLayerVisibleChanged;
			actual.ActualState.EvAlphaChanged -= onLayerAlphaChanged;
			actual.ActualState.EvBlendModeChanged -= onLayerBlendModeChanged;
			actual.ActualState.EvIsClippingChanged -= onIsClippingChanged;
		}

		/// <summary>
		/// Subscribes to the transparency lock event. A paper whose name is empty gets the first
		/// "&lt;LayerDefaultName&gt; &lt;n&gt;", counting n from 1, that no registered paper uses:
		/// with "L 1" and "L 3" taken, it is named "L 2".
		/// </summary>
		private void setPaperLayerEventAndName(ICanvasLayerPaper paper)
		{
			paper.PaperState.EvIsTransparentLocked += onIsTransparentLocked;
			if (paper.ActualState.Name == "")
			{
				for (int i = 1; i < int.MaxValue; i++)
				{
					string name = settings.LayerDefaultName + " " + i;
					if (paperLayers.Values.All(x => name != x.ActualState.Name))
					{
						paper.ActualState.Name = name;
						break;
					}
				};
			}
		}

		private void removePaperLayerEvent(ICanvasLayerPaper paper)
		{
			paper.PaperState.EvIsTransparentLocked -= onIsTransparentLocked;
		}

		/// <summary>
		/// Uses the same naming scheme with FolderDefaultName, checked only against folders, so a
		/// folder and a paper can share a number.
		/// </summary>
		private void setFolderLayerEventAndName(ICanvasLayerFolder folder)
		{
			folder.FolderState.EvIsOpenChanged += onIsOpenChanged;
			if (folder.ActualState.Name == "")
			{
				for (int i = 1; i < int.MaxValue; i++)
				{
					string name = settings.FolderDefaultName + " " + i;
					if (folderLayers.Values.All(x => name != x.ActualState.Name))
					{
						folder.ActualState.Name = name;
						break;
					}
				};
			}
		}

		private void removeFolderLayerEvent(ICanvasLayerFolder folder)
		{
			folder.FolderState.EvIsOpenChanged -= onIsOpenChanged;
		}


		/// <summary>
		/// These handlers turn the layer object passed by a state event into its ID and re-raise it
		/// on the matching collection event; the collection events start with empty handlers, so
		/// they can be raised without a null check.
		/// </summary>
		private void onLayerNameChanged(ICanvasLayer layer, string name) => EvLayerNameChanged(layer.ID, name);

		private void onLayerVisibleChanged(ICanvasLayer layer, bool visible) => EvLayerVisibleChanged(layer.ID, visible);

		private void onLayerAlphaChanged(ICanvasLayer layer, float alpha) => EvLayerAlphaChanged(layer.ID, alpha);

		private void onLayerBlendModeChanged(ICanvasLayer layer, BlendMode blendMode) => EvLayerBlendModeChanged(layer.ID, blendMode);

		private void onIsClippingChanged(ICanvasLayer layer, bool isClipping) => EvLayerIsClippingChanged(layer.ID, isClipping);

		private void onIsOpenChanged(ICanvasLayer layer, bool isOpen) => EvFolderIsOpenChanged(layer.ID, isOpen);

		private void onIsTransparentLocked(ICanvasLayer layer, bool isTransparentLocked) => EvPaperIsTransparentLockedChanged(layer.ID, isTransparentLocked);
	}
}
