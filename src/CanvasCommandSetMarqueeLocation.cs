/*
 * An undoable command that moves the marquee to a point and moves the marquee image of each
 * checked paper layer with it. Init must run before Do; Undo and Redo only swap which stored point
 * is applied. Consecutive commands with the same id take over the first command's starting point,
 * so a whole drag undoes in one step back to where it began.
 */
namespace SpriteEditor
{
    /// <summary>
    /// マーキー画像の位置を設定するコマンド
    /// </summary>
    internal class CanvasCommandSetMarqueeLocation : ICanvasCommand
    {
        private ILayerCollection lc;
        private ILayerSelectorActual lsa;

        private CanvasMarquee marquee;

        private Point location;
        private Point undoLocation;

        private string id = "";

        public CanvasCommandSetMarqueeLocation(CanvasModels models, Point location, string id)
        {
            lc = models.LayerCollection;
            // The selector root current at construction is the one used by every later Do, Undo
            // and Redo.
            lsa = models.LayerSelector.CurrentRoot;

            marquee = models.Marquee;

            this.location = location;
            this.id = id;
        }
        public void Dispose()
        {
        }

        public bool Init(ICanvasCommand prev)
        {
            // Example: a drag from (0,0) through (5,0) to (10,0) under one id gives the later
            // commands the undo point (0,0) taken from the earlier one; true reports that
            // takeover.
            if(prev is CanvasCommandSetMarqueeLocation c&&id == c.id)
            {
                undoLocation = c.undoLocation;
                return true;
            }
            else
            {
                // The first command of a series records where the marquee is now, before Do moves
                // it.
                undoLocation = marquee.Location;
                return false;
            }
        }

        public void Do()
        {
            marquee.SetLocation(location);
            setAttachedLayersLocation(location);
        }
        public void Undo()
        {
            marquee.SetLocation(undoLocation);
            setAttachedLayersLocation(undoLocation);
        }
        public void Redo()
        {
            marquee.SetLocation(location);
            setAttachedLayersLocation(location);
        }

        private void setAttachedLayersLocation(Point pt)
        {
            // Precondition: the root must have a marquee-attached layer, or this throws after the
            // marquee itself has been moved.
            if (!lsa.HasMarqueeAttachedLayer())
                throw new Exception();

            var atIds = lsa.GetCheckedLayerHashesIncludingInCheckedFolders(true);
            foreach (int id in atIds)
            {
                // Only paper layers carry a marquee image; other checked layers are skipped.
                if (lc.GetLayer(id).LayerType == LayerType.Paper)
                {
                    lc.GetPaperLayer(id).MarqueeImage.SetLocation(pt);
                }
            }
        }
    }
}
