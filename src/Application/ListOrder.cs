namespace SpriteEditor.Application
{
    /// <summary>
    /// Order check shared by the flat lists, whose selected items move as one block.
    /// </summary>
    internal static class ListOrder
    {
        /// <summary>
        /// Whether taking the moving items out and putting them, in their order, into the gap
        /// before index gives an order other than items.
        /// </summary>
        public static bool ChangesOrder(int[] items, Func<int, bool> isMoving, int index)
        {
            var moving = new List<int>();
            var staying = new List<int>();
            int insertIndex = 0;
            for (int i = 0; i < items.Length; i++)
            {
                if (isMoving(items[i]))
                {
                    moving.Add(items[i]);
                }
                else
                {
                    staying.Add(items[i]);
                    if (i < index) ++insertIndex;
                }
            }
            if (moving.Count == 0) return false;
            staying.InsertRange(insertIndex, moving);
            return !staying.SequenceEqual(items);
        }
    }
}
