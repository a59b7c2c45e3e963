namespace SpriteEditor
{
    /// <summary>
    /// FilePath is only meaningful when Success is true.
    /// </summary>
    internal struct OpenDialogResult
    {
        public readonly bool Success;
        public readonly string FilePath;

        public OpenDialogResult(bool success, string filePath)
        {
            Success = success;
            FilePath = filePath;
        }
    }
}
