namespace SpriteEditor;

/// <summary>
/// Runs canvas commands and keeps the undo and redo lists. One Do or DoRange makes one undo entry;
/// a command whose Init merges it with the command before takes that command's place. The undo
/// list keeps at most UndoLimit entries; the oldest are disposed.
/// </summary>
internal class CanvasCommandExecutor : ICanvasCommandExecutor, IDisposable
{
    /// <summary>
    /// Each carries the types of the commands of the entry, in the order they ran.
    /// </summary>
    public event Action<Type[]> EvDoExecuted = a => { };
    public event Action<Type[]> EvUndoExecuted = a => { };
    public event Action<Type[]> EvRedoExecuted = a => { };
    public event Action EvUndoListActivated = () => { };
    public event Action EvUndoListEmptied = () => { };
    public event Action EvRedoListActivated = () => { };
    public event Action EvRedoListEmptied = () => { };

    private readonly CanvasSettings settings;
    private readonly LinkedList<List<ICanvasCommand>> undoList = new();
    private readonly Stack<List<ICanvasCommand>> redoList = new();

    public CanvasCommandExecutor(CanvasSettings settings)
    {
        this.settings = settings;
        settings.EvChanged += trim;
    }

    public bool CanUndo => undoList.Count > 0;
    public bool CanRedo => redoList.Count > 0;

    public void Dispose()
    {
        settings.EvChanged -= trim;
        foreach (var entry in undoList) disposeEntry(entry);
        foreach (var entry in redoList) disposeEntry(entry);
        undoList.Clear();
        redoList.Clear();
    }

    public void Do(ICanvasCommand cmd)
    {
        DoRange(new[] { cmd });
    }

    public void DoRange(ICanvasCommand[] cmds)
    {
        if (cmds.Length == 0) return;

        bool hadUndo = CanUndo;
        clearRedo();

        List<ICanvasCommand> entry;
        ICanvasCommand? prev = undoList.Last?.Value.LastOrDefault();
        int first = 0;
        if (cmds[0].Init(prev!) && undoList.Last != null)
        {
            // Merged with the newest entry: the new command replaces its last command.
            entry = undoList.Last.Value;
            entry[entry.Count - 1].Dispose();
            entry[entry.Count - 1] = cmds[0];
            cmds[0].Do();
            first = 1;
        }
        else
        {
            entry = new List<ICanvasCommand>();
            undoList.AddLast(entry);
        }

        for (int i = first; i < cmds.Length; i++)
        {
            var cmd = cmds[i];
            // The first command was given to Init above; each later one meets the one before it.
            if (i > 0 && cmd.Init(entry[entry.Count - 1]))
            {
                entry[entry.Count - 1].Dispose();
                entry[entry.Count - 1] = cmd;
            }
            else
            {
                entry.Add(cmd);
            }
            cmd.Do();
        }

        trim();
        EvDoExecuted(cmds.Select(x => x.GetType()).ToArray());
        if (!hadUndo && CanUndo) EvUndoListActivated();
    }

    public void Undo()
    {
        if (!CanUndo) return;
        bool hadRedo = CanRedo;

        var entry = undoList.Last!.Value;
        undoList.RemoveLast();
        for (int i = entry.Count - 1; i >= 0; i--)
            entry[i].Undo();
        redoList.Push(entry);

        EvUndoExecuted(entry.Select(x => x.GetType()).ToArray());
        if (!CanUndo) EvUndoListEmptied();
        if (!hadRedo) EvRedoListActivated();
    }

    public void Redo()
    {
        if (!CanRedo) return;
        bool hadUndo = CanUndo;

        var entry = redoList.Pop();
        foreach (var cmd in entry)
            cmd.Redo();
        undoList.AddLast(entry);
        trim();

        EvRedoExecuted(entry.Select(x => x.GetType()).ToArray());
        if (!CanRedo) EvRedoListEmptied();
        if (!hadUndo && CanUndo) EvUndoListActivated();
    }

    /// <summary>
    /// Drops the newest undo entry, first taking its changes back when undo is set; it does not go
    /// to the redo list.
    /// </summary>
    public void DeleteNewestUndoEntry(bool undo)
    {
        if (!CanUndo) return;

        var entry = undoList.Last!.Value;
        undoList.RemoveLast();
        if (undo)
        {
            for (int i = entry.Count - 1; i >= 0; i--)
                entry[i].Undo();
        }
        disposeEntry(entry);
        if (!CanUndo) EvUndoListEmptied();
    }

    private void clearRedo()
    {
        if (!CanRedo) return;
        foreach (var entry in redoList) disposeEntry(entry);
        redoList.Clear();
        EvRedoListEmptied();
    }

    private void trim()
    {
        int limit = Math.Max(settings.UndoLimit, 0);
        while (undoList.Count > limit)
        {
            disposeEntry(undoList.First!.Value);
            undoList.RemoveFirst();
        }
    }

    private static void disposeEntry(List<ICanvasCommand> entry)
    {
        foreach (var cmd in entry) cmd.Dispose();
    }
}
