namespace SpriteEditor
{
    /// <summary>
    /// One entry of the status bar; the footer tells the kinds apart by their record type.
    /// </summary>
    internal interface IStatusDisplayItem
    {
    }
}
