/*
 * Owns every open canvas, keyed by a random id, and assigns the id and the current settings when a
 * canvas is added. When the settings provider reports an update, each stored canvas gets the new
 * settings and is refreshed. A lookup with an unknown id throws, as Dictionary indexing does.
 */
using SpriteEditor.Domain;

namespace SpriteEditor;

internal class CanvasCollection
{
    private readonly CanvasSettingsProvider settings;

    private readonly Dictionary<CanvasId, ICanvas> canvases = new();
    private readonly Random rand = new();

    public CanvasCollection(CanvasSettingsProvider settings)
    {
        this.settings = settings;
        settings.EvUpdated += onSettingsUpdated;
    }

    public ICanvas Get(CanvasId id)
    {
        return canvases[id];
    }

    public IReadOnlyDictionary<CanvasId, ICanvas> GetDictionary()
    {
        return canvases;
    }

    public void Add(ICanvas canvas)
    {
        if (canvases.Count >= int.MaxValue)
        {
            throw new SqException(SqExceptionCode.CanvasesMaximumLimit);
        }
        // A canvas instance can be registered only once; ContainsValue checks this with a linear
        // scan of the values.
        if (canvases.ContainsValue(canvas))
        {
            throw new SqException(SqExceptionCode.CanvasesRegisterAlreadyRegistered);
        }

        // Random ids are drawn until an unused one comes up; Random.Next(0, int.MaxValue) returns
        // values from 0 up to int.MaxValue - 1.
        CanvasId id;
        do
        {
            id = new CanvasId(rand.Next(0, int.MaxValue));
        } while (canvases.ContainsKey(id));

        // The id is written onto the canvas before it is stored, so the key and canvas.Id match.
        canvas.Id = id;

        canvas.Settings.Set(settings.Data);
        // A canvas never saved shows the default display name in its tab and prompts.
        if (canvas.FilePath.FullPath == "") canvas.FilePath = new FilePath(settings.DefaultName);

        canvases.Add(id, canvas);
    }

    public void Remove(CanvasId id)
    {
        // Removing an unknown id does nothing, because Dictionary.Remove just returns false.
        canvases.Remove(id);
    }

    public bool IsOpen(FilePath path)
    {
        return canvases.Values.Any(x => x.FilePath == path);
    }

    private void onSettingsUpdated()
    {
        foreach (var canvas in canvases.Values)
        {
            canvas.Settings.Set(settings.Data);
            canvas.Refresh();
        }
    }
}
