using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Palette;

namespace SpriteEditor.Application
{
    /// <summary>
    /// The palette tool and the column count of the palette list. The tool can change only in
    /// normal mode with a canvas open.
    /// </summary>
    internal class PaletteStateAppService
    {
        private PaletteState state;
        private EditorContext context;
        private ReadOnlyCanvasSlot slot;

        public PaletteToolType CurrentTool { get; private set; } = PaletteToolType.Cursor;
        public bool CanChangeCurrentTool { get; private set; }

        public event Action? EvCurrentToolChanged;
        public event Action? EvCanChangeCurrentToolChanged;

        public PaletteStateAppService(PaletteState state, EditorContext context, CanvasRegistry registry)
        {
            this.state = state;
            this.context = context;
            slot = registry.GetMainCanvasSlot();

            context.EvModeChanged += updateCanChangeCurrentTool;
            slot.EvChanged += updateCanChangeCurrentTool;
            slot.EvEmptied += updateCanChangeCurrentTool;
            updateCanChangeCurrentTool();
        }

        /// <summary>
        /// Ignored while the tool cannot change. Taking up the marquee tool drops the marquee the
        /// canvas had, so a new selection starts from nothing.
        /// </summary>
        public void SetCurrentTool(PaletteToolType tool)
        {
            if (!CanChangeCurrentTool || CurrentTool == tool) return;
            CurrentTool = tool;
            if (tool == PaletteToolType.Marquee && slot.Canvas != null && slot.Canvas.Palette.Marquee.Enabled)
            {
                slot.Canvas.Cmd.Palette.DisableMarquee();
            }
            EvCurrentToolChanged?.Invoke();
        }

        public void SetColumn(int column) => state.SetColumn(column);

        private void updateCanChangeCurrentTool()
        {
            var value = context.Mode == EditorModeType.Normal && slot.Canvas != null;
            if (value != CanChangeCurrentTool)
            {
                CanChangeCurrentTool = value;
                EvCanChangeCurrentToolChanged?.Invoke();
            }
        }
    }

    /// <summary>
    /// The 256 slots of the main canvas's palette as the list shows them. Without a canvas, or
    /// without a current root layer, the list is empty.
    /// </summary>
    internal class PaletteListAppService
    {
        private const int COLOR_COUNT = 256;

        private ReadOnlyCanvasSlot slot;

        public IReadOnlyList<PaletteListItemInformation> Items { get; private set; } = [];

        public bool ExistsMarquee => slot.Canvas != null && slot.Canvas.Palette.Marquee.Enabled;
        public bool IsFloating => slot.Canvas != null && slot.Canvas.Palette.Marquee.IsFloating;

        /// <summary>
        /// Raised after Items has been rebuilt.
        /// </summary>
        public event Action? EvUpdated;

        public PaletteListAppService(CanvasRegistry registry)
        {
            slot = registry.GetMainCanvasSlot();
            slot.EvChanged += update;
            slot.EvEmptied += update;
            slot.EvCurrentRootChanged += update;
            slot.EvSurfacePaletteColorsChanged += update;
            slot.EvSurfacePaletteColorChanged += (index, color) => update();
            slot.EvMainColorIndexChanged += update;
            slot.EvSubColorIndexChanged += update;
            slot.EvPaletteMarqueeUpdated += update;
            update();
        }

        /// <summary>
        /// The colours as stored, which a floating marquee does not cover, unlike the surface
        /// colours of Items.
        /// </summary>
        public BrabeniaColor[] GetRealColors() => slot.Canvas != null ? slot.Canvas.Palette.GetRealColors() : [];

        private void update()
        {
            var c = slot.Canvas;
            if (c == null || c.LayerSelector.CurrentRoot == null)
            {
                Items = [];
            }
            else
            {
                var items = new PaletteListItemInformation[COLOR_COUNT];
                for (int i = 0; i < COLOR_COUNT; i++)
                {
                    items[i] = new PaletteListItemInformation(
                        c.Palette.GetSurfaceColor(i), i == c.Palette.MainColorIndex, i == c.Palette.SubColorIndex, c.Palette.IsIndexSelected(i));
                }
                Items = items;
            }
            EvUpdated?.Invoke();
        }
    }

    /// <summary>
    /// Edits of the main canvas's palette from the palette list. Each edit does nothing without a
    /// canvas.
    /// </summary>
    internal class PaletteOperationAppService
    {
        private const int COLOR_COUNT = 256;
        private static int cmdId = 0;

        private ReadOnlyCanvasSlot slot;

        public PaletteOperationAppService(CanvasRegistry registry)
        {
            slot = registry.GetMainCanvasSlot();
        }

        public void SetMainColorIndex(byte index)
        {
            if (slot.Canvas != null) slot.Canvas.Palette.MainColorIndex = index;
        }

        public void SetSubColorIndex(byte index)
        {
            if (slot.Canvas != null) slot.Canvas.Palette.SubColorIndex = index;
        }

        /// <summary>
        /// Moves the target colours, in their order, to start at moveToIndex; the other colours
        /// keep their order around them. Moving 2 to 5 shifts 3 to 5 down by one. The layers'
        /// pixels are remapped with the colours.
        /// </summary>
        public void MoveColor(byte[] targetIndexes, byte moveToIndex)
        {
            if (slot.Canvas == null) return;
            var order = Enumerable.Range(0, COLOR_COUNT).Where(x => !targetIndexes.Contains((byte)x)).ToList();
            order.InsertRange(Nztk.Min(moveToIndex, order.Count), targetIndexes.Select(x => (int)x));

            // The map gives each colour its new position.
            var map = new byte[COLOR_COUNT];
            for (int i = 0; i < COLOR_COUNT; i++)
            {
                map[order[i]] = (byte)i;
            }
            slot.Canvas.Cmd.Palette.Rearrange(map);
            slot.Canvas.Refresh();
        }

        /// <summary>
        /// The mask covers all 256 slots.
        /// </summary>
        public void SetMarquee(bool[] mask)
        {
            if (slot.Canvas == null) return;
            slot.Canvas.Cmd.Palette.SetMarquee(mask, 0, "PaletteMarquee" + (cmdId++).ToString());
        }

        public void DisableMarquee()
        {
            slot.Canvas?.Cmd.Palette.DisableMarquee();
        }

        /// <summary>
        /// Places the floating colours so that they start at location.
        /// </summary>
        public void SetFloatingLocation(int location)
        {
            if (slot.Canvas == null || location < 0) return;
            slot.Canvas.Cmd.Palette.SetFloatingMarqueeLocation(location, "PaletteFloating" + (cmdId++).ToString());
            slot.Canvas.Refresh();
        }
    }

    /// <summary>
    /// The colour of the main colour index of the main canvas, edited by the colour picker.
    /// </summary>
    internal class ColorPickerAppService
    {
        private ReadOnlyCanvasSlot slot;

        /// <summary>
        /// Null without a canvas.
        /// </summary>
        public BrabeniaColor? CurrentColor => slot.Canvas != null ? slot.Canvas.Palette.GetSurfaceColor(slot.Canvas.Palette.MainColorIndex) : null;

        public event Action? EvCurrentColorChanged;

        public ColorPickerAppService(CanvasRegistry registry)
        {
            slot = registry.GetMainCanvasSlot();
            slot.EvChanged += onChanged;
            slot.EvEmptied += onChanged;
            slot.EvMainColorIndexChanged += onChanged;
            slot.EvSurfacePaletteColorsChanged += onChanged;
            slot.EvSurfacePaletteColorChanged += (index, color) => onChanged();
        }

        /// <summary>
        /// Sets the colour of the main colour index as one undoable edit.
        /// </summary>
        public void SetColor(BrabeniaColor color)
        {
            if (slot.Canvas == null) return;
            slot.Canvas.Cmd.Palette.SetColor(slot.Canvas.Palette.MainColorIndex, color);
            slot.Canvas.Refresh();
        }

        private void onChanged() => EvCurrentColorChanged?.Invoke();
    }
}
