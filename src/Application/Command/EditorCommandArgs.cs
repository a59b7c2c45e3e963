using SpriteEditor.Domain.Command;

namespace SpriteEditor.Application.Command;

/// <summary>
/// What a command gets when it runs: the command target, the shortcut key that fired it
/// (Keys.None from a menu), the whole command table so generic commands can hand on to a
/// specific one, the current canvas and an optional parameter.
/// </summary>
internal class EditorCommandArgs {
    public readonly CommandTargetType Target;
    public readonly Keys Key;
    public readonly IReadOnlyDictionary<CmdName, IEditorCommand> Commands;
    public readonly ICanvas? CurrentCanvas;
    public readonly object? Parameter;
    /// <summary>
    /// Set by a command whose work failed, so a command that runs it as a step, such as Cut, stops.
    /// </summary>
    public bool Failed;

    public EditorCommandArgs( CommandTargetType target, Keys key, IReadOnlyDictionary<CmdName, IEditorCommand> commands, ICanvas? currentCanvas, object? parameter ) {
        Target = target;
        Key = key;
        Commands = commands;
        CurrentCanvas = currentCanvas;
        Parameter = parameter;
    }
}
