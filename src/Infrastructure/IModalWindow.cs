/*
 * Declares one show command per window; only editor settings takes an argument, a settings page
 * type.
 */
namespace SpriteEditor.Infrastructure
{
	internal interface IModalWindow
	{
		void ShowNewCanvas();
		void ShowExportImage();
		void ShowExportImageSequence();
		void ShowEditorSettings(EditorSettingsPageType page);
		void ShowAbout();
		void ShowRenameLayer();
		void ShowRenameFrame();
		void ShowAnimationSpeed();
	}
}
