/*
 * Reads and resets the shortcut tables in the editor settings. Command shortcuts map a key to a
 * command's text, so one command can have several keys. SetDefault replaces both tables, then
 * raises EvChanged.
 */
using SpriteEditor.Domain.Settings;
using System.Windows.Forms;
namespace SpriteEditor.Domain.Command;

internal class ShortcutService( EditorSettings settings ) {
	readonly EditorSettings settings = settings;
	public event Action? EvChanged;
	public void SetDefault() {
		settings.Shortcuts.Commands = EditorSettingsShortcut.CommandsDefault;
		settings.Shortcuts.Tools    = EditorSettingsShortcut.ToolsDefault;
		EvChanged?.Invoke();
	}
	public bool ContainsKey( Keys key ) => settings.Shortcuts.Commands.ContainsKey( key );
	public bool ContainsCommand( CmdName cmd ) => settings.Shortcuts.Commands.Values.Contains( cmd.String );
	public Keys[] GetKeys( CmdName cmd ) => settings.Shortcuts.Commands.Where( x => x.Value == cmd.String ).Select( x => x.Key ).ToArray();
	public Keys[] GetKeys( Tools    tool ) => settings.Shortcuts.Tools.Where( x => x.Key == tool ).Select( x => x.Value ).ToArray();
	/// <summary>
	/// Throws if the key has no binding, so check with ContainsKey first.
	/// </summary>
	public CmdName GetCommand( Keys key ) => new CmdName( settings.Shortcuts.Commands[ key ] );
}
