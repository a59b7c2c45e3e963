/*
 * Forwards color picks to the current canvas: SetColor writes the color into the palette slot at
 * the main color index and refreshes the canvas, while the other methods fill or clear the
 * footer's palette entry.
 */
namespace SpriteEditor;

internal class ColorPickerViewModel {
	public readonly ColorPickerViewModelProperties Properties;
	public ThemeProvidingService Theme { get; }
	/// <summary>
	/// Re-read on each access so a canvas switch is seen at once; it is null when no canvas is
	/// open, hence the checks in the methods that use it.
	/// </summary>
	private ICanvas? c => this.services.UiStateManager.CurrentCanvas.Canvas;
	private ModelProvider models;
	private ServiceProvider services;
	EditorSettings settings;
	private UiStateManager uiStateManager;
	public ColorPickerViewModel ( ModelProvider models , ServiceProvider services ) {
		this.models = models;
		this.services = services;
		this.settings = models.Settings;
		this.uiStateManager = services.UiStateManager;
		this.Theme = services.Theme;
		this.Properties = new( models , services );
	}

	public void SetColor ( NztkColor color ) {
		if ( this.c != null ) {
			this.c.Cmd.Palette.SetColor( this.c.Palette.MainColorIndex , color );
			this.c.Refresh();
		}
	}

	public void SendInfoToStatusBar ( NztkColor color ) {
		if ( this.c != null ) {
			this.uiStateManager.MainWindowFooter.Set_PaletteItem( this.c.Palette.MainColorIndex , color );
		}
	}

	public void ClearStatusBar () {
		this.uiStateManager.MainWindowFooter.Clear();
	}
}
