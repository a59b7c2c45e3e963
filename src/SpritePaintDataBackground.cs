/*
 * Works out where the canvas background pattern is drawn for the selected sprite. Update reads the
 * shared base geometry and the canvas-edit settings. A change to any of four of those settings
 * triggers a local recompute and EvLocalUpdated, so the pattern follows the settings without a
 * full SpritePaintData.Update.
 */
using System;
using System.Drawing;

namespace SpriteEditor;

class SpritePaintDataBackground
{
    private SpritePaintDataBase @base;
    private EditorSettings settings;
    private GeneralTextureProvider textures;

    public event Action? EvLocalUpdated;

    public IReadOnlyGLTexture32 Texture => textures.CanvasBackground;
    public Rectangle Viewport { get; private set; }
    public RectangleF DstRect { get; private set; }

    public SpritePaintDataBackground(SpritePaintDataBase @base, ModelProvider models, ServiceProvider services)
    {
        this.@base = @base;
        this.settings = models.Settings;
        this.textures = services.Textures;

        settings.CanvasEdit.EvBackgroundPatternSizeChanged += localUpdate;
        settings.CanvasEdit.EvMatchBackgroundToGridChanged += localUpdate;
        settings.CanvasEdit.EvAutoSwitchOnGridVisibilityChanged += localUpdate;
        settings.CanvasEdit.EvIsZoomIgnoredChanged += localUpdate;
    }

    public void Update()
    {
        if (@base.Enabled && @base.Canvas != null)
        {
            // 描画元パラメータ
            int x = 0;
            int y = 0;
            int width, height;

            bool matchGrid;

            // When auto-switch is on, the grid's visibility decides whether to match the grid, and
            // MatchBackgroundToGrid is ignored.
            if (settings.CanvasEdit.AutoSwitchOnGridVisibility)
            {
                matchGrid = @base.Canvas.GridVisible;
            }
            else
            {
                matchGrid = settings.CanvasEdit.MatchBackgroundToGrid;
            }

            if (matchGrid)
            {
                // DstRect spans twice the grid cell on each axis. For example, a 16×16 grid at
                // scale 3 gives a 32×32 canvas-unit rect, which becomes 96×96 panel pixels at
                // DisplayRect's corner.
                width = @base.Canvas.GridSize.Width * 2;
                height = @base.Canvas.GridSize.Height * 2;
            }
            else
            {
                width = settings.CanvasEdit.BackgroundPatternSize * 2;
                height = settings.CanvasEdit.BackgroundPatternSize * 2;
            }

            // The background is clipped to the same visible area as the sprite, so both share one
            // viewport.
            Viewport = @base.ClippedDisplayRect;
            DstRect = @base.ConvertUnitFromCanvasToPanel(new(x, y, width, height));

            // グリッド一致OFFの場合に限りズーム追従を停止可能
            if (!matchGrid && settings.CanvasEdit.IsZoomIgnored)
            {
                DstRect = new(
                    DstRect.X,
                    DstRect.Y,
                    settings.CanvasEdit.BackgroundPatternSize * 2,
                    settings.CanvasEdit.BackgroundPatternSize * 2
                );
            }
        }
        else
        {
            // Both rectangles are reset to empty rather than left over from a previous canvas.
            Viewport = Rectangle.Empty;
            DstRect = Rectangle.Empty;
        }
    }

    private void localUpdate()
    {
        Update();
        EvLocalUpdated?.Invoke();
    }
}
