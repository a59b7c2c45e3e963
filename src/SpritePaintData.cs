/*
 * Holds the inputs for drawing one sprite on a panel and recomputes the shared geometry, the
 * background and the main layer in a single Update call.
 */
using System;
using System.Drawing;

namespace SpriteEditor;

class SpritePaintData
{
    public Size PanelSize;
    public ICanvas? Canvas;

    public event Action? EvUpdated;

    public readonly SpritePaintDataBase Base;
    public readonly SpritePaintDataBackground Background;
    public readonly SpritePaintDataMain Main;

    public int SpriteIndex = -1;
    public float Scale = 1f;

    public SpritePaintData(ModelProvider models, ServiceProvider services)
    {
        this.Base = new();
        this.Background = new(this.Base, models, services);
        Background.EvLocalUpdated += onLocalUpdated;
        this.Main = new(this.Base);
        Main.EvLocalUpdated += onLocalUpdated;
    }

    public void Update()
    {
        // Base goes first because Background and Main read its rectangles. EvUpdated fires once,
        // after all three parts are done.
        Base.Update(PanelSize, Scale, this.Canvas, SpriteIndex);
        Background.Update();
        Main.Update();
        EvUpdated?.Invoke();
    }

    /// <summary>
    /// Settings-driven refreshes inside a part re-raise EvUpdated without recomputing Base.
    /// </summary>
    private void onLocalUpdated()
    {
        EvUpdated?.Invoke();
    }
}
