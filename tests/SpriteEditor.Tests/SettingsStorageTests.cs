/*
 * Checks that editor settings survive a save and load through the Windows settings storage, that a
 * missing, malformed, null or partial settings file leaves the editor starting with defaults, and
 * that the default shortcuts map keys to commands. Each test gets a fresh temporary directory as
 * its working directory. The constructor sets it, and Dispose restores the old one and deletes it,
 * so the storage's relative user_data/settings.json lands there. Whole settings objects are
 * compared by serializing both sides with the same JSON resolver.
 */
using SpriteEditor.Domain;
using SpriteEditor.Domain.Command;
using SpriteEditor.Infrastructure;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Windows;

// The settings file is found from the working directory, which these tests change and the editor
// reads when it starts; the working directory is one for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpriteEditor.Tests;

public class SettingsStorageTests : IDisposable
{
	/// <summary>
	/// Read when the instance is built, before the constructor changes it, so Dispose can put it
	/// back.
	/// </summary>
	readonly string previousDirectory = Environment.CurrentDirectory;
	/// <summary>
	/// A new GUID per test instance keeps tests from ever sharing a settings file.
	/// </summary>
	readonly string directory = Path.Combine(Path.GetTempPath(), "settings-test-" + Guid.NewGuid().ToString("N"));

	public SettingsStorageTests()
	{
		Directory.CreateDirectory(directory);
		Environment.CurrentDirectory = directory;
	}

	public void Dispose()
	{
		Environment.CurrentDirectory = previousDirectory;
		// The working directory is restored first, so the directory being deleted is no longer the
		// process's current one.
		Directory.Delete(directory, true);
	}

	/// <summary>
	/// Two settings objects count as equal when their JSON from the SqJsonContext resolver matches;
	/// anything the resolver does not write takes no part in the comparison.
	/// </summary>
	static string json<T>(T settings) =>
		System.Text.Json.JsonSerializer.Serialize(settings, new System.Text.Json.JsonSerializerOptions { TypeInfoResolver = SqJsonContext.Default });

	[Fact]
	public void ChangedSettingsSaveAndLoadBackEqual()
	{
		var settings = new EditorSettings();
		settings.RecentFiles.Add("/tmp/a.spcv");
		settings.RecentFiles.Add("/tmp/b.spcv");
		// Removing Ctrl+S as well as adding Ctrl+Alt+F5 checks that a removal survives the round
		// trip, not only an addition.
		settings.Shortcuts.Commands.Remove(Keys.Control | Keys.S);
		settings.Shortcuts.Commands[Keys.Control | Keys.Alt | Keys.F5] = "CanvasSave";
		settings.Shortcuts.Tools[Tools.Pen] = Keys.P;
		settings.ToolOptions.PenLineWidth = 7;
		settings.ToolOptions.MarqueeTransparentMode = false;
		settings.Layout.Preset.CanvasPosition = 1;
		settings.Layout.Preset.IsToolRight = true;
		settings.Layout.Preset.DockedContainers.Add(new EditorSettingsLayoutPresetDockedContainer { Panels = [(int)EditorPanelType.Palette, (int)EditorPanelType.LayerList] });
		settings.Layout.Preset.Palette.Bounds = new Rectangle(10, 20, 300, 400);
		settings.Main.Theme = "dark";

		var storage = new WindowsSettingsStorage();
		// The directory is new, so there is no file until Save writes user_data/settings.json.
		Assert.False(storage.CanLoad());
		storage.Save(settings);
		Assert.True(File.Exists(Path.Combine(directory, "user_data", "settings.json")));
		Assert.True(storage.CanLoad());

		var loaded = storage.Load();
		Assert.Equal(json(settings), json(loaded));
		Assert.Equal(["/tmp/a.spcv", "/tmp/b.spcv"], loaded.RecentFiles);
		// The binding was stored as the string "CanvasSave" and comes back through ShortcutService
		// as CmdName.CanvasSave.
		Assert.Equal(CmdName.CanvasSave, new ShortcutService(loaded).GetCommand(Keys.Control | Keys.Alt | Keys.F5));
		Assert.False(loaded.Shortcuts.Commands.ContainsKey(Keys.Control | Keys.S));
		Assert.Equal(Keys.P, loaded.Shortcuts.Tools[Tools.Pen]);
		Assert.Equal(7, loaded.ToolOptions.PenLineWidth);
		Assert.False(loaded.ToolOptions.MarqueeTransparentMode);
		// Panels are stored as ints; GetPanelTypes turns them back, and index 1 is the LayerList
		// added second.
		Assert.Equal(EditorPanelType.LayerList, loaded.Layout.Preset.DockedContainers[0].GetPanelTypes()[1]);
		Assert.Equal(new Rectangle(10, 20, 300, 400), loaded.Layout.Preset.Palette.Bounds);
		Assert.Equal("dark", loaded.Main.Theme);
	}

	/// <summary>
	/// Builds the settings through EditorDomainFactory with no launch arguments, the way the editor
	/// does on start, where a failed load is expected to give defaults.
	/// </summary>
	static EditorSettings loadAsTheEditorStarts() =>
		new EditorDomainFactory(new EditorLaunchArgs([]), new WindowsSettingsStorage()).Settings;

	[Fact]
	public void MissingOrMalformedFileGivesTheDefaults()
	{
		var storage = new WindowsSettingsStorage();
		Assert.False(storage.CanLoad());
		// With no file, Load throws SqException NotFound instead of returning defaults; the
		// fallback happens in the factory.
		Assert.Equal(SqExceptionID.NotFound, Assert.Throws<SqException>(() => storage.Load()).ID);
		Assert.Equal(json(new EditorSettings()), json(loadAsTheEditorStarts()));

		var file = Path.Combine("user_data", "settings.json");
		Directory.CreateDirectory("user_data");
		// Truncated JSON: CanLoad is true because the file exists, yet Load throws a
		// JsonException.
		File.WriteAllText(file, "{ \"RecentFiles\": [ 1, ");
		Assert.True(storage.CanLoad());
		Assert.ThrowsAny<System.Text.Json.JsonException>(() => storage.Load());
		Assert.Equal(json(new EditorSettings()), json(loadAsTheEditorStarts()));

		// A literal null reads as no object and is reported as NotFound, like a missing file.
		File.WriteAllText(file, "null");
		Assert.Equal(SqExceptionID.NotFound, Assert.Throws<SqException>(() => storage.Load()).ID);

		// A file that names only some sections keeps the defaults of the others.
		File.WriteAllText(file, "{ \"Main\": { \"Theme\": \"dark\" } }");
		var partial = loadAsTheEditorStarts();
		Assert.Equal("dark", partial.Main.Theme);
		Assert.Equal(json(new EditorSettings().Shortcuts), json(partial.Shortcuts));
	}

	[Fact]
	public void DefaultShortcutReachesItsCommand()
	{
		var settings = new EditorSettings();
		// Commands are emptied first so that Ctrl+S can only come back through SetDefault.
		settings.Shortcuts.Commands.Clear();
		var shortcut = new ShortcutService(settings);
		Assert.False(shortcut.ContainsKey(Keys.Control | Keys.S));

		shortcut.SetDefault();
		Assert.True(shortcut.ContainsKey(Keys.Control | Keys.S));
		Assert.Equal(CmdName.CanvasSave, shortcut.GetCommand(Keys.Control | Keys.S));
		Assert.Equal(CmdName.ToolChange, shortcut.GetCommand(shortcut.GetKeys(Tools.Eraser)[0]));
		// Redo has two default keys.
		Assert.Equal(2, shortcut.GetKeys(CmdName.Redo).Length);
	}
}
