namespace SpriteEditor
{
    /// <summary>
    /// DISPLAY DPI SCALE
    /// </summary>
    internal class EditorDpi
    {
        public readonly float Scale;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EditorDpi(float dpiScale)
        {
            // The scale is fixed when the object is built. It is not updated if the display DPI
            // changes later.
            Scale = dpiScale;
        }
    }
}
