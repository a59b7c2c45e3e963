namespace SpriteEditor;

/// <summary>
/// 浮いている画素ごとマーキーを移動するコマンド
/// The same move as CanvasCommandSetMarqueeLocation, which carries the attached papers along.
/// </summary>
internal class CanvasCommandSetAttachedMarqueeLocation : CanvasCommandSetMarqueeLocation
{
    public CanvasCommandSetAttachedMarqueeLocation(CanvasModels models, Point location, string id)
        : base(models, location, id)
    {
    }
}
