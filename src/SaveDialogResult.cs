namespace SpriteEditor
{
    /// <summary>
    /// FilePath is only meaningful when Success is true.
    /// </summary>
    internal struct SaveDialogResult
    {
        public readonly bool Success;
        public readonly string FilePath;

        public SaveDialogResult(bool success, string filePath)
        {
            Success = success;
            FilePath = filePath;
        }
    }
}
