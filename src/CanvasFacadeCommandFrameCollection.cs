namespace SpriteEditor;

/// <summary>
/// Undoable frame edits. New frames go right after the current one.
/// </summary>
internal class CanvasFacadeCommandFrameCollection
{
    private readonly CanvasModels models;
    private readonly CanvasGeneralCommandProvider cmdProvider;
    private FrameCollection fc => models.FrameCollection;
    private FrameSelector fs => models.FrameSelector;

    public CanvasFacadeCommandFrameCollection(CanvasModels models, CanvasServices services)
    {
        this.models = models;
        cmdProvider = services.CommandProvider;
    }

    private string generateName()
    {
        var names = fc.Frames.Select(x => x.Name).ToHashSet();
        for (int i = 1; ; i++)
        {
            string name = models.Settings.FrameDefaultName + " " + i;
            if (!names.Contains(name)) return name;
        }
    }

    /// <summary>
    /// Adds a frame with a new root holding one empty paper and returns its hash.
    /// </summary>
    public int CreateFrame()
    {
        var size = models.State.Size;
        var root = new CanvasLayerRoot(size);
        root.ParentState.Children.Add(new CanvasLayerPaper(size, new GLTexture8(size), Point.Empty));
        var frame = new CanvasFrame(root, generateName());

        var cmd1 = cmdProvider.FinishMarqueeFloating_LandAndDisable();
        var cmd2 = new CanvasCommandInsertFrame(models, fs.CurrentIndex + 1, frame);
        models.CommandExecutor.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2 }).ToArray());
        return frame.ID;
    }

    /// <summary>
    /// Inserts frames from index on, in order.
    /// </summary>
    public void AddFrames(int index, CanvasFrame[] frames)
    {
        if (frames.Length == 0) return;
        var cmds = cmdProvider.FinishMarqueeFloating_LandAndDisable().ToList();
        for (int i = 0; i < frames.Length; i++)
        {
            if (frames[i].Name == "") frames[i].Name = generateName();
            cmds.Add(new CanvasCommandInsertFrame(models, index + i, frames[i]));
        }
        models.CommandExecutor.DoRange(cmds.ToArray());
    }

    /// <summary>
    /// Deletes the current and checked frames, while at least one frame remains.
    /// </summary>
    public void Delete()
    {
        if (!fs.CanDelete()) return;
        var hashes = fs.CheckedFrames.Append(fs.CurrentFrame).ToArray();
        var cmds = cmdProvider.FinishMarqueeFloating_LandAndDisable().ToList();
        cmds.AddRange(hashes.Select(h => new CanvasCommandRemoveFrame(models, h)));
        models.CommandExecutor.DoRange(cmds.ToArray());
    }

    /// <summary>
    /// After the last selected frame, adds one frame linked to each selected frame (showing the
    /// same root). Returns the copy of the current frame and the other copies.
    /// </summary>
    public (int created, int[] checkedFrames) DuplicateLinked()
    {
        var selected = fc.Frames.Where(x => x.ID == fs.CurrentFrame || fs.CheckedFrames.Contains(x.ID)).ToArray();
        if (selected.Length == 0) return (-1, Array.Empty<int>());

        int index = selected.Max(x => fc.IndexOf(x.ID)) + 1;
        var copies = selected.Select(x => new CanvasFrame(x.RootLayerID, x.Name)).ToArray();
        var cmds = cmdProvider.FinishMarqueeFloating_LandAndDisable().ToList();
        for (int i = 0; i < copies.Length; i++)
            cmds.Add(new CanvasCommandInsertFrame(models, index + i, copies[i]));
        models.CommandExecutor.DoRange(cmds.ToArray());

        int current = Array.FindIndex(selected, x => x.ID == fs.CurrentFrame);
        return (copies[current].ID, copies.Where((x, i) => i != current).Select(x => x.ID).ToArray());
    }

    /// <summary>
    /// Moves the current and checked frames into the gap before index.
    /// </summary>
    public void MoveFrames(int index)
    {
        models.CommandExecutor.Do(new CanvasCommandMoveFrames(index, fc, fs));
    }

    public void SetFrameInfoName(int frameHash, string name)
    {
        if (fc.GetFrame(frameHash).Name != name)
            models.CommandExecutor.Do(new CanvasCommandSetFrameName(models, frameHash, name));
    }
}
