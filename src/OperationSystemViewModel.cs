/*
 * Passes OS-dependent services from the view into the service layer; SetImageIO hands the image IO
 * implementation to the IO service.
 */
namespace SpriteEditor;

/// <summary>
/// OSの機能が必要なbindingを行うView
/// </summary>
internal class OperationSystemViewModel {
	private ModelProvider models;
	private ServiceProvider services;
	public OperationSystemViewModel ( ModelProvider models , ServiceProvider services ) {
		this.models = models;
		this.services = services;
	}

	public void SetDpiScale ( float dpiScale ) {
	}

	public void SetImageIO ( IImageIoService imageIO ) {
		this.services.IO.SetImageIO( imageIO );
	}
}
