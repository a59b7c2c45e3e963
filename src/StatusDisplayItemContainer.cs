using System.Collections.Generic;

namespace SpriteEditor
{
    /// <summary>
    /// The entries of one status-bar group, painted in list order.
    /// </summary>
    internal class StatusDisplayItemContainer
    {
        public List<IStatusDisplayItem> Items { get; }

        public StatusDisplayItemContainer(params IStatusDisplayItem[] items)
        {
            Items = new List<IStatusDisplayItem>(items);
        }
    }
}
