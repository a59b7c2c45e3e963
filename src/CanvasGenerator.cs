namespace SpriteEditor;

/// <summary>
/// Builds a canvas from IntermediateData: the layer trees, frames, sprite frames, palette and view
/// settings. A canvas without frames gets one frame for each root.
/// </summary>
internal class CanvasGenerator
{
    /// <summary>
    /// Null when the data holds no root.
    /// </summary>
    public ICanvas? Generate(IntermediateData med)
    {
        var sourceRoots = med.GetRoots();
        if (sourceRoots.Length == 0 || med.Size.Width <= 0 || med.Size.Height <= 0) return null;

        var canvas = new Canvas(med.Size, med.Palette, med.AnimationType);
        var models = canvas.Models;

        // Roots are registered with their trees; their IDs may change, so frames and sprites are
        // mapped from the IDs in the data.
        var rootIDs = new Dictionary<int, int>();
        foreach (var source in sourceRoots)
        {
            var root = new CanvasLayerRoot(med.Size);
            root.ID = source.ID;
            foreach (var child in med.GetChildren(source.ID))
                root.ParentState.Children.Add(LayerCopyObject.CreateLayer(med, child, med.Size, null));
            models.LayerCollection.AddRoot(root);
            rootIDs[source.ID] = root.ID;
        }

        if (med.Frames.Count == 0)
        {
            int n = 1;
            foreach (var id in rootIDs.Values)
                models.FrameCollection.Insert(models.FrameCollection.Count, new CanvasFrame(id, models.Settings.FrameDefaultName + " " + n++));
        }
        foreach (var frame in med.Frames)
        {
            if (rootIDs.TryGetValue(frame.RootLayerID, out int id))
                models.FrameCollection.Insert(models.FrameCollection.Count, new CanvasFrame(id, frame.Name));
        }

        foreach (var sprite in med.Sprites.Sprites)
        {
            var sf = new CanvasSpriteFrame()
            {
                ID = sprite.ID,
                Location = sprite.Location,
                RootLayerID = rootIDs.TryGetValue(sprite.RootLayerID, out int id) ? id : -1,
            };
            if (models.SpriteFrameCollection.Sprites.Count == 0)
                models.SpriteFrameCollection.SetFirst(med.Sprites.Size, sf);
            else
                models.SpriteFrameCollection.Insert(models.SpriteFrameCollection.Sprites.Count, sf);
        }

        if (med.GridSize.Width > 0 && med.GridSize.Height > 0)
            canvas.GridSize = med.GridSize;
        canvas.GridVisible = med.GridVisible;
        canvas.AnimationSpeed = med.AnimationSpeed;
        canvas.ExportScale = med.ExportScale;
        if (!string.IsNullOrEmpty(med.ExportImagePath))
            canvas.ExportImagePath = new FilePath(med.ExportImagePath!);
        canvas.SetTimeStamp(med.LayerCopyTimeStamp);

        canvas.SelectSomethings();
        if (models.SpriteFrameCollection.Sprites.Count > 0)
            models.SpriteFrameSelector.SetCurrentByIndex(0);
        canvas.Refresh();
        return canvas;
    }
}
