namespace SpriteEditor
{
    /// <summary>
    /// Checked states of the help menu; none of its items can be checked.
    /// </summary>
    internal struct MainMenuHelpPropertiesChecked
    {
    }
}
