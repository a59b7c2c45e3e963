namespace SpriteEditor;

/// <summary>
/// Questions about the layers that several command facades ask.
/// </summary>
internal class CanvasGeneralMethodProvider
{
    private readonly CanvasModels models;
    private LayerCollection lc => models.LayerCollection;
    private LayerSelector ls => models.LayerSelector;

    public CanvasGeneralMethodProvider(CanvasModels models)
    {
        this.models = models;
    }

    /// <summary>
    /// The default paper name with the lowest number not used by a paper of the root.
    /// </summary>
    public string GeneratePaperName(int rootHash) => generateName(rootHash, models.Settings.LayerDefaultName, LayerType.Paper);

    public string GenerateFolderName(int rootHash) => generateName(rootHash, models.Settings.FolderDefaultName, LayerType.Folder);

    private string generateName(int rootHash, string baseName, LayerType type)
    {
        var names = lc.GetLayerIDs(rootHash)
            .Where(id => lc.GetLayer(id).LayerType == type)
            .Select(id => lc.GetActualLayer(id).ActualState.Name)
            .ToHashSet();
        for (int i = 1; ; i++)
        {
            string name = baseName + " " + i;
            if (!names.Contains(name)) return name;
        }
    }

    /// <summary>
    /// The current and checked layers can be deleted while the root keeps at least one other
    /// paper and none of them carries floating pixels.
    /// </summary>
    public bool CanDelete(int rootHash)
    {
        var sel = ls.GetRoot(rootHash);
        if (sel.CurrentLayer == -1) return false;
        if (sel.HasMarqueeAttachedLayer()) return false;

        var deleted = sel.GetCheckedLayerHashesIncludingInCheckedFolders(true).ToHashSet();
        return lc.GetLayerIDs(rootHash).Any(id => !deleted.Contains(id) && lc.GetLayer(id).LayerType == LayerType.Paper);
    }

    /// <summary>
    /// Number of folders above the layer: 0 for a layer directly in its root.
    /// </summary>
    public int GetLayerInfoDepth(int layerHash)
    {
        return Math.Max(lc.GetLayerInfoForebearIDs(layerHash).Length - 1, 0);
    }

    public bool ContainsPaperInSelectedLayers()
    {
        if (ls.CurrentRoot == null) return false;
        return ls.CurrentRoot.GetCheckedLayerHashesIncludingInCheckedFolders(true).Any(lc.ContainsPaperLayer);
    }
}
