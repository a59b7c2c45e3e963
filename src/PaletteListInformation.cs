/*
 * Turns the current canvas's palette into per-entry display records and raises them as events for
 * a palette list view. Whole-canvas changes and emptying rebuild the full list through updateList.
 * A single surface-colour change refreshes one entry through updateItem. Main index, sub index or
 * marquee changes re-send every entry through updateItems. Each record is built on demand by
 * generateItemInfo from the canvas palette, so nothing is cached between events. The list has 256
 * entries when a canvas with a current root layer exists, and is empty otherwise.
 */
using System;
using System.Drawing;

namespace SpriteEditor
{
    internal class PaletteListInformation
    {
        #region イベント

        /// <summary>
        /// Both events start with an empty handler, so raising them needs no null check even when
        /// nothing has subscribed.
        /// </summary>
        public event Action<PaletteListItemInformation[]>
            EvListUpdated = (_) => { };

        public event Action<PaletteListItemInformation>
            EvItemUpdated = (_) => { };

        #endregion




        #region フィールド

        private UiStateManager uiStateManager;

        /// <summary>
        /// Slot for the current canvas; c reads its Canvas on every access, so the value may be
        /// null and is never cached here.
        /// </summary>
        private ReadOnlyCanvasSlot current;

        #endregion




        #region プロパティ

        private ICanvas c => current.Canvas;

        #endregion




        #region コンストラクタ

        public PaletteListInformation(
            ModelProvider models,
            ServiceProvider services
        )
        {
            this.uiStateManager =
                services.UiStateManager;


            this.current =
                services.UiStateManager.CurrentCanvas.Slot;

            current.EvChanged +=
                this.updateList;
            current.EvEmptied +=
                this.updateList;
            // The colour argument is dropped; generateItemInfo re-reads the colour from the
            // palette for that index.
            current.EvSurfacePaletteColorChanged += (index, color) =>
                this.updateItem(index);
            current.EvMainColorIndexChanged +=
                this.updateItems;
            current.EvSubColorIndexChanged +=
                this.updateItems;
            current.EvPaletteMarqueeUpdated
                += updateItems;

            // Initial push so listeners get the list as it stands at construction instead of
            // waiting for the first slot event.
            this.updateList();
        }
        #endregion




        #region メソッド

        private void updateList()
        {
            // Without a root layer the list is sent empty rather than as 256 entries; updateItem
            // checks only c, not the root.
            if (c == null || c.LayerSelector.CurrentRoot == null)
            {
                EvListUpdated(Array.Empty<PaletteListItemInformation>());
                return;
            }

            // Fixed at 256 entries, indexes 0 to 255; updateItems loops over the same bound.
            PaletteListItemInformation[] items
                = new PaletteListItemInformation[256];

            for (int i = 0; i < items.Length; i++)
            {
                items[i] = this.generateItemInfo(i);
            }

            EvListUpdated(items);
        }


        private void updateItems()
        {
            for (int i = 0; i < 256; i++)
            {
                updateItem(i);
            }
        }


        private void updateItem(int index)
        {
            if (c != null)
            {
                EvItemUpdated(
                    generateItemInfo(index)
                );
            }
        }


        /// <summary>
        /// Returns default when there is no canvas. Otherwise, for index 3 with MainColorIndex 3
        /// and SubColorIndex 0, IsMainColor is true and IsSubColor is false.
        /// </summary>
        private PaletteListItemInformation generateItemInfo(int index)
        {
            if (c == null)
            {
                return default;
            }

            else
            {
                return new()
                {
                    Index          = index                                    ,
                    Color          = c.Palette.GetSurfaceColor(index)         ,
                    IsMainColor    = index == c.Palette.MainColorIndex        ,
                    IsSubColor     = index == c.Palette.SubColorIndex         ,
                    Selected       = c.Palette.IsIndexSelected(index)
                };
            }
        }

        #endregion
    }
}
