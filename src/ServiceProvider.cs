/*
 * Builds every service once from the models, in dependency order: shared services first, then the
 * canvas generator and UI state manager that use them, then the operation layer.
 */
using System;

namespace SpriteEditor
{
	class ServiceProvider : IDisposable
	{
		//Services
		public readonly ThemeProvidingService Theme;
		public readonly LanguageProvidingService Language;
		public readonly GeneralTextureProvider Textures;
		public readonly IoService IO;
		public readonly ClipboardService Clipboard;
		public readonly CanvasBaseSettingsProvider CanvasBaseSettings;
		//UIs
		public readonly CanvasGenerator CanvasGenerator;
		public readonly UiStateManager UiStateManager;

		//Operation
		public readonly GeneralMethodProvider GeneralMethods;
		public readonly EditorActionProvider EditorActions;
		public readonly ShortcutKeyManager ShortcutKeyManager;

		public ServiceProvider(ModelProvider models)
		{
			this.Theme = new ThemeProvidingService(models);
			this.Language = new LanguageProvidingService(models.Language);
			this.Textures = new GeneralTextureProvider(models.Settings);
			this.IO = new IoService();
			this.Clipboard = new ClipboardService();
			this.CanvasBaseSettings = new CanvasBaseSettingsProvider(models);

			this.CanvasGenerator = new CanvasGenerator(this.CanvasBaseSettings);
			this.UiStateManager = new UiStateManager(models, this.Language, this.IO, this.Clipboard, this.CanvasBaseSettings);

			this.GeneralMethods = new GeneralMethodProvider(
				models, this.Language, this.IO, this.Clipboard, this.Textures, this.UiStateManager, this.CanvasGenerator);
			// EditorActionProvider receives this provider while the constructor is still running,
			// so only the fields assigned above are set at that point. ShortcutKeyManager needs
			// EditorActions and therefore comes last.
			this.EditorActions = new EditorActionProvider(models, this);
			this.ShortcutKeyManager = new ShortcutKeyManager(models, this.UiStateManager, this.EditorActions);
		}
		public void Dispose()
		{
		}
	}
}
