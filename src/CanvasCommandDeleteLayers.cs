namespace SpriteEditor;

/// <summary>
/// 選択中のレイヤーを削除するコマンド
/// Removes the current and checked layers of the current root (a checked folder takes its contents
/// with it). Undoing puts each back at its old place and restores the selection.
/// </summary>
internal class CanvasCommandDeleteLayers : ICanvasCommand
{
    private readonly ILayerCollection lc;
    private readonly LayerSelector ls;
    private readonly List<(ICanvasLayerActual layer, int parentID, int index)> removed = new();
    private int undoCurrent = -1;
    private int[] undoChecked = Array.Empty<int>();
    private bool isDone;

    public CanvasCommandDeleteLayers(CanvasModels models)
    {
        lc = models.LayerCollection;
        ls = models.LayerSelector;
    }

    public void Dispose()
    {
        if (isDone)
        {
            foreach (var r in removed)
                CanvasCommandRemoveFrame.DisposeTree(r.layer);
        }
    }

    public bool Init(ICanvasCommand prev)
    {
        var root = ls.CurrentRoot!;
        undoCurrent = root.CurrentLayer;
        undoChecked = root.CheckedLayers.ToArray();
        return false;
    }

    public void Do()
    {
        removed.Clear();
        var root = ls.CurrentRoot!;
        foreach (int id in root.GetCheckedLayerHashesExceptInsideCheckedFolders(true))
        {
            var address = lc.GetLayerInfoAddress(id);
            removed.Add((lc.GetActualLayer(id), address.ParentID, address.Index));
            lc.Remove(id);
        }
        root.ClearCheckedLayers();
        isDone = true;
    }

    public void Undo()
    {
        // Put back in reverse order, so each index is valid again when it is used.
        for (int i = removed.Count - 1; i >= 0; i--)
            lc.Insert(removed[i].parentID, removed[i].index, removed[i].layer);
        ls.CurrentRoot?.SetCurrentLayer(undoCurrent);
        ls.CurrentRoot?.SetCheckedLayers(undoChecked);
        isDone = false;
    }

    public void Redo() => Do();
}
