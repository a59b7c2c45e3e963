/*
 * Picks the view texture of the root layer bound to the selected sprite. It exposes that texture
 * together with the base's clipped display and source rectangles for drawing.
 */
using System;
using System.Drawing;

namespace SpriteEditor;

class SpritePaintDataMain
{
    private SpritePaintDataBase @base;

    public event Action? EvLocalUpdated;

    public bool Enabled => MainTexture != null;

    public IReadOnlyGLTexture32? MainTexture { get; private set; }
    public Rectangle MainDisplayRect => @base.ClippedDisplayRect;
    public RectangleF MainSrcRect => @base.ClippedSrcRect;

    public SpritePaintDataMain(SpritePaintDataBase @base)
    {
        this.@base = @base;
    }

    public void Update()
    {
        if (@base.Canvas != null)
        {
            // The bound root layer id is checked before its texture is fetched, and MainTexture is
            // only assigned when that root layer exists.
            if (@base.Canvas.Layers.ContainsRootLayer(@base.Canvas.SpriteFrames.GetSpriteBindingRootLayerIdByIndex(@base.SpriteIndex)))
            {
                int rootLayerId = @base.Canvas.SpriteFrames.GetSpriteBindingRootLayerIdByIndex(@base.SpriteIndex);

                MainTexture = @base.Canvas.Layers.GetViewTexture(rootLayerId);
            }
        }
    }

    private void localUpdate()
    {
        Update();
        EvLocalUpdated?.Invoke();
    }
}
