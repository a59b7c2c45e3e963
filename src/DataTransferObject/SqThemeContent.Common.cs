/*
 * Holds theme styling for a container separator and for a panel window's body and title bar. The
 * default constructors leave newly created empty styles; the other constructors replace them with
 * the styles they are given.
 */
namespace SpriteEditor.DataTransferObject
{
    internal class SqThemeContentContainer
    {
        public readonly SqStyleReactiveBox Separator = new SqStyleReactiveBox();

        public SqThemeContentContainer() { }
        public SqThemeContentContainer(SqStyleReactiveBox separator)
        {
            Separator = separator;
        }
    }

    internal class SqThemeContentPanelWindow
    {
        public readonly SqStylePlainBox Body = new SqStylePlainBox();
        public readonly SqStyleReactiveBox TitleBar = new SqStyleReactiveBox();

        public SqThemeContentPanelWindow() { }
        public SqThemeContentPanelWindow(SqStylePlainBox panel, SqStyleReactiveBox titlebar)
        {
            Body = panel;
            TitleBar = titlebar;
        }
    }
}
