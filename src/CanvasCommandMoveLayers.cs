namespace SpriteEditor;

/// <summary>
/// 選択中のレイヤーを移動するコマンド
/// Moves the current and checked layers, in list order, to moveToParentHash starting at
/// moveToIndex (an index in the parent's list before the move). Undoing restores the order of every
/// parent involved.
/// </summary>
internal class CanvasCommandMoveLayers : ICanvasCommand
{
    private readonly ILayerCollection lc;
    private readonly LayerSelector ls;
    private readonly int moveToParentHash;
    private readonly int moveToIndex;
    private readonly Dictionary<int, int[]> undoOrders = new();

    public CanvasCommandMoveLayers(CanvasModels models, int moveToParentHash, int moveToIndex)
    {
        lc = models.LayerCollection;
        ls = models.LayerSelector;
        this.moveToParentHash = moveToParentHash;
        this.moveToIndex = moveToIndex;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev)
    {
        undoOrders.Clear();
        var ids = getMovedIDs();
        foreach (int parent in ids.Select(lc.GetLayerInfoParentID).Append(moveToParentHash).Distinct())
            undoOrders[parent] = lc.GetLayerChildrenIDs(parent);
        return false;
    }

    private int[] getMovedIDs()
    {
        var root = ls.CurrentRoot;
        if (root == null) return Array.Empty<int>();
        var ids = root.GetCheckedLayerHashesExceptInsideCheckedFolders(true).ToHashSet();
        // The target and its ancestors cannot move into themselves.
        ids.ExceptWith(lc.GetLayerInfoForebearIDs(moveToParentHash).Append(moveToParentHash));
        return lc.GetLayerIDs(root.Hash).Where(ids.Contains).ToArray();
    }

    public void Do()
    {
        int index = moveToIndex;
        foreach (int id in getMovedIDs())
        {
            lc.Move(id, moveToParentHash, index);
            index = lc.GetLayerInfoAddress(id).Index + 1;
        }
    }

    public void Undo()
    {
        // Layers first go back to their parents, then each list is put back in order.
        foreach (var pair in undoOrders)
        {
            foreach (int id in pair.Value)
            {
                if (lc.GetLayerInfoParentID(id) != pair.Key)
                    lc.Move(id, pair.Key, lc.GetLayerChildrenIDs(pair.Key).Length);
            }
        }
        foreach (var pair in undoOrders)
        {
            for (int i = 0; i < pair.Value.Length; i++)
            {
                if (lc.GetLayerInfoAddress(pair.Value[i]).Index != i)
                    lc.Move(pair.Value[i], pair.Key, i);
            }
        }
    }

    public void Redo() => Do();
}
