namespace SpriteEditor;

/// <summary>
/// Changes a layout preset on request of the layout settings: moves a panel up, down or to the
/// neighbouring container, moves the canvas between the containers, floats or docks a panel. It
/// works on the preset it is given; the structure tells which panels are shown, so a move passes
/// over hidden ones. Every change returns whether the preset changed.
/// The preset lists its containers from the right edge leftwards (see LayoutDataGenerator), so
/// moving left means going to the next container in the list.
/// </summary>
internal class LayoutOperator
{
    private EditorSettingsLayoutPreset preset;
    private EditorLayoutStructureData structure;
    private IMainPanelService? mainPanels;

    private List<EditorSettingsLayoutPresetDockedContainer> containers => preset.DockedContainers;

    public LayoutOperator(EditorSettingsLayoutPreset preset, EditorLayoutStructureData structure, IMainPanelService? mainPanels)
    {
        this.preset = preset;
        this.structure = structure;
        this.mainPanels = mainPanels;
    }

    /// <summary>
    /// Floating: a preset panel in no docked container. The canvas and the tool option bar never
    /// float.
    /// </summary>
    public bool IsFloating(EditorPanelType panel)
    {
        return LayoutInitializer.PresetPanels.Contains(panel) && preset.FindContainer(panel) == null;
    }

    public bool CanMove(EditorPanelType panel, Directions dir)
    {
        if (panel == EditorPanelType.CanvasEdit)
        {
            return dir switch
            {
                Directions.Left => preset.CanvasPosition < containers.Count,
                Directions.Right => preset.CanvasPosition > 0,
                _ => false,
            };
        }

        var ci = containerIndexOf(panel);
        if (ci == -1)
        {
            return false;
        }

        var alone = containers[ci].Panels.Length == 1;
        switch (dir)
        {
            case Directions.Top:
                return neighbourAbove(panel, ci) != null;
            case Directions.Bottom:
                return neighbourBelow(panel, ci) != null;
            case Directions.Left:
                // The leftmost container can still cross the canvas or split off a new container.
                return ci < containers.Count - 1 || ci < preset.CanvasPosition || !alone;
            default:
                return ci > 0 || ci >= preset.CanvasPosition || !alone;
        }
    }

    public bool MovePanel(EditorPanelType panel, Directions dir)
    {
        if (!CanMove(panel, dir))
        {
            return false;
        }

        if (panel == EditorPanelType.CanvasEdit)
        {
            preset.CanvasPosition += (dir == Directions.Left) ? 1 : -1;
            return true;
        }

        var ci = containerIndexOf(panel);
        switch (dir)
        {
            case Directions.Top:
                var above = neighbourAbove(panel, ci)!.Value;
                preset.RemoveFromDockedContainer(panel);
                preset.SetPanelAboveTarget(panel, above);
                return true;
            case Directions.Bottom:
                var below = neighbourBelow(panel, ci)!.Value;
                preset.RemoveFromDockedContainer(panel);
                preset.SetPanelBelowTarget(panel, below);
                return true;
            case Directions.Left:
                moveSideways(panel, ci, ci + 1);
                return true;
            default:
                moveSideways(panel, ci, ci - 1);
                return true;
        }
    }

    /// <summary>
    /// A floated panel keeps its stored size and opens where the panel is now on the screen. A
    /// docked panel joins the container next to the canvas, on the right if there is one.
    /// </summary>
    public bool SetPanelFloating(EditorPanelType panel, bool value)
    {
        if (!LayoutInitializer.PresetPanels.Contains(panel) || IsFloating(panel) == value)
        {
            return false;
        }

        if (value)
        {
            if (mainPanels != null)
            {
                var data = preset.GetPanels()[panel];
                var location = mainPanels.GetScreenPosition(panel);
                data.X = location.X;
                data.Y = location.Y;
            }
            removeFromContainer(panel, containerIndexOf(panel));
        }
        else
        {
            if (preset.CanvasPosition > 0)
            {
                addToContainer(panel, preset.CanvasPosition - 1);
            }
            else if (containers.Count > 0)
            {
                addToContainer(panel, 0);
            }
            else
            {
                var c = new EditorSettingsLayoutPresetDockedContainer();
                c.SetPanelTypes([panel]);
                containers.Insert(0, c);
                preset.CanvasPosition = 1;
            }
        }
        return true;
    }

    public bool TogglePreviewVisible()
    {
        preset.IsPreviewVisible = !preset.IsPreviewVisible;
        return true;
    }

    private int containerIndexOf(EditorPanelType panel) => containers.FindIndex(x => x.Contains(panel));

    /// <summary>
    /// The nearest shown panel above or below in the same container, or null.
    /// </summary>
    private EditorPanelType? neighbourAbove(EditorPanelType panel, int ci)
    {
        var panels = containers[ci].GetPanelTypes();
        var i = panels.IndexOf(panel);
        return panels.Take(i).Where(structure.Contains).Cast<EditorPanelType?>().LastOrDefault();
    }
    private EditorPanelType? neighbourBelow(EditorPanelType panel, int ci)
    {
        var panels = containers[ci].GetPanelTypes();
        var i = panels.IndexOf(panel);
        return panels.Skip(i + 1).Where(structure.Contains).Cast<EditorPanelType?>().FirstOrDefault();
    }

    /// <summary>
    /// Moves the panel to the bottom of the container at target. Past either end of the list the
    /// panel goes into a new container there; a container left alone on the right of the canvas
    /// crosses to the left instead, and the other way round.
    /// </summary>
    private void moveSideways(EditorPanelType panel, int ci, int target)
    {
        var alone = containers[ci].Panels.Length == 1;
        if (target >= 0 && target < containers.Count)
        {
            removeFromContainer(panel, ci);
            addToContainer(panel, (ci < target && alone) ? target - 1 : target);
            return;
        }

        if (alone)
        {
            // The only container on its side of the canvas moves across it.
            preset.CanvasPosition += (target < 0) ? 1 : -1;
            return;
        }

        removeFromContainer(panel, ci);
        var c = new EditorSettingsLayoutPresetDockedContainer();
        c.SetPanelTypes([panel]);
        if (target < 0)
        {
            containers.Insert(0, c);
            preset.CanvasPosition++;
        }
        else
        {
            containers.Add(c);
        }
    }

    /// <summary>
    /// A container left empty is removed, and the canvas position follows it.
    /// </summary>
    private void removeFromContainer(EditorPanelType panel, int ci)
    {
        var panels = containers[ci].GetPanelTypes();
        panels.Remove(panel);
        if (panels.Count > 0)
        {
            containers[ci].SetPanelTypes(panels);
            return;
        }
        containers.RemoveAt(ci);
        if (ci < preset.CanvasPosition)
        {
            preset.CanvasPosition--;
        }
    }

    private void addToContainer(EditorPanelType panel, int ci)
    {
        var panels = containers[ci].GetPanelTypes();
        panels.Add(panel);
        containers[ci].SetPanelTypes(panels);
    }
}
