/*
 * Creates the editor-wide models once and exposes them as readonly fields. Settings must be built
 * before Language and Theme, which both read Settings.Main.
 */
namespace SpriteEditor
{
    /// <summary>
    /// データプロバイダ
    /// </summary>
    internal class ModelProvider
    {
        public readonly EditorDpi Dpi;
        public readonly EditorSettings Settings;
        public readonly EditorSession Session;
        public readonly EditorLanguage Language;
        public readonly EditorTheme Theme;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dpiScale">ディスプレイ表示のスケール値</param>
        public ModelProvider(float dpiScale)
        {
            Dpi = new EditorDpi(dpiScale);
            Settings = new EditorSettings();
            // Loads the session file from disk, so a malformed file can make this constructor
            // throw.
            Session = new EditorSession();
            Language = new EditorLanguage(Settings.Main.Language);
            Theme = new EditorTheme(Settings.Main.Theme);
        }
    }
}
