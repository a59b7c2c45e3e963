namespace SpriteEditor.Windows
{
    /// <summary>
    /// View-wide input state shared by the panels. While a mouse drag runs in any panel, key input
    /// is held back, so a shortcut cannot change the editor in the middle of the drag.
    /// </summary>
    class UiStateService
    {
        private bool isDragging;

        public bool KeyInputPermission => !isDragging;

        /// <summary>
        /// Called on mouse down; a second start before the end changes nothing.
        /// </summary>
        public void DragStart()
        {
            isDragging = true;
        }

        public void DragEnd()
        {
            isDragging = false;
        }
    }
}
