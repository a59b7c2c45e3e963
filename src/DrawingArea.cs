namespace SpriteEditor;

/// <summary>
/// Clips a draw of srcRect (in a source of SrcFieldSize) onto distRect (in a target of the given
/// size) so both rectangles stay inside their fields, cutting the same part from each. When the
/// rectangles differ in size, the cut is scaled between them.
/// </summary>
internal readonly struct DrawingArea
{
    public readonly Size SrcFieldSize;
    public readonly Rectangle SrcRect;
    public readonly Rectangle DistRect;

    public Size DistSize => DistRect.Size;

    public bool IsEmpty => DistRect.Width <= 0 || DistRect.Height <= 0 || SrcRect.Width <= 0 || SrcRect.Height <= 0;

    public DrawingArea(Size distFieldSize, Size srcFieldSize, Rectangle distRect, Rectangle srcRect)
    {
        SrcFieldSize = srcFieldSize;
        if (distRect.Width <= 0 || distRect.Height <= 0 || srcRect.Width <= 0 || srcRect.Height <= 0)
        {
            SrcRect = Rectangle.Empty;
            DistRect = Rectangle.Empty;
            return;
        }

        float scaleX = (float)srcRect.Width / distRect.Width;
        float scaleY = (float)srcRect.Height / distRect.Height;

        // Edges of both rectangles in target pixels; the source field is mapped onto the target
        // through the same offset and scale as srcRect onto distRect.
        float left = distRect.Left, top = distRect.Top, right = distRect.Right, bottom = distRect.Bottom;
        left = Math.Max(left, Math.Max(0, distRect.Left - srcRect.Left / scaleX));
        top = Math.Max(top, Math.Max(0, distRect.Top - srcRect.Top / scaleY));
        right = Math.Min(right, Math.Min(distFieldSize.Width, distRect.Left + (srcFieldSize.Width - srcRect.Left) / scaleX));
        bottom = Math.Min(bottom, Math.Min(distFieldSize.Height, distRect.Top + (srcFieldSize.Height - srcRect.Top) / scaleY));

        if (right <= left || bottom <= top)
        {
            SrcRect = Rectangle.Empty;
            DistRect = Rectangle.Empty;
            return;
        }

        int dl = (int)Math.Ceiling(left), dt = (int)Math.Ceiling(top);
        int dr = (int)Math.Floor(right), db = (int)Math.Floor(bottom);
        DistRect = Rectangle.FromLTRB(dl, dt, Math.Max(dl, dr), Math.Max(dt, db));

        int sl = srcRect.Left + (int)Math.Round((dl - distRect.Left) * scaleX);
        int st = srcRect.Top + (int)Math.Round((dt - distRect.Top) * scaleY);
        int sr = srcRect.Left + (int)Math.Round((DistRect.Right - distRect.Left) * scaleX);
        int sb = srcRect.Top + (int)Math.Round((DistRect.Bottom - distRect.Top) * scaleY);
        SrcRect = Rectangle.FromLTRB(sl, st, Math.Min(sr, srcFieldSize.Width), Math.Min(sb, srcFieldSize.Height));
    }
}
