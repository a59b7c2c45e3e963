/*
 * Builds one command area per kind of edit from the same models and services, and turns the
 * command executor's notifications into events that carry the canvas. Do raises only the typed
 * event, while undo and redo each raise their plain event first and then the typed one. Views
 * change the canvas through the areas and listen here to learn when the history moves, or when the
 * undo and redo lists become empty or usable again.
 */
namespace SpriteEditor;

/// <summary>
/// The undoable edits of a canvas, grouped by area, and the undo history itself.
/// </summary>
internal class CanvasFacadeCommand
{
    /// <summary>
    /// Every event starts with an empty handler, so it can be raised without a null check even when
    /// nothing has subscribed.
    /// </summary>
    public event EventCanvas<Type[]> EvDoExecutedWithType = (a, b) => { };
    public event EventCanvas EvUndoExecuted = a => { };
    public event EventCanvas<Type[]> EvUndoExecutedWithType = (a, b) => { };
    public event EventCanvas EvRedoExecuted = a => { };
    public event EventCanvas<Type[]> EvRedoExecutedWithType = (a, b) => { };
    public event EventCanvas EvUndoListActivated = a => { };
    public event EventCanvas EvUndoListEmptied = a => { };
    public event EventCanvas EvRedoListActivated = a => { };
    public event EventCanvas EvRedoListEmptied = a => { };

    /// <summary>
    /// Taken from models, so it is the same history that Basis and Frames push their commands to.
    /// </summary>
    private readonly CanvasCommandExecutor cmdExe;

    public CanvasFacadeCommandBasis Basis { get; }
    public CanvasFacadeCommandLayerCollection Layers { get; }
    public CanvasFacadeCommandMarquee Marquee { get; }
    public CanvasFacadeCommandPalette Palette { get; }
    public CanvasFacadeCommandFrameCollection Frames { get; }
    public CanvasFacadeCommandSpriteFrameCollection SpriteFrames { get; }

    public CanvasFacadeCommand(ICanvas canvas, CanvasModels models, CanvasServices services)
    {
        cmdExe = models.CommandExecutor;
        Basis = new CanvasFacadeCommandBasis(canvas, models, services);
        Layers = new CanvasFacadeCommandLayerCollection(models, services);
        Marquee = new CanvasFacadeCommandMarquee(models, services);
        Palette = new CanvasFacadeCommandPalette(models, services);
        Frames = new CanvasFacadeCommandFrameCollection(models, services);
        SpriteFrames = new CanvasFacadeCommandSpriteFrameCollection(models, services);

        // These handlers are attached once and never removed, and the executor's type arrays are
        // passed on unchanged.
        cmdExe.EvDoExecuted += types => EvDoExecutedWithType(canvas, types);
        cmdExe.EvUndoExecuted += types => { EvUndoExecuted(canvas); EvUndoExecutedWithType(canvas, types); };
        cmdExe.EvRedoExecuted += types => { EvRedoExecuted(canvas); EvRedoExecutedWithType(canvas, types); };
        cmdExe.EvUndoListActivated += () => EvUndoListActivated(canvas);
        cmdExe.EvUndoListEmptied += () => EvUndoListEmptied(canvas);
        cmdExe.EvRedoListActivated += () => EvRedoListActivated(canvas);
        cmdExe.EvRedoListEmptied += () => EvRedoListEmptied(canvas);
    }

    /// <summary>
    /// Both flags read the executor at the moment they are asked, so they always match the
    /// history's current state.
    /// </summary>
    public bool CanUndo => cmdExe.CanUndo;
    public bool CanRedo => cmdExe.CanRedo;

    public void Undo() => cmdExe.Undo();
    public void Redo() => cmdExe.Redo();

    /// <summary>
    /// Drops the newest undo entry, taking its changes back first when undo is set; used to cancel
    /// an edit in progress.
    /// </summary>
    public void DeleteNewestUndoEntry(bool undo) => cmdExe.DeleteNewestUndoEntry(undo);
}
