/*
 * Builds display records for the current canvas's sprite frames and publishes them through events
 * for a sprite list view. Structural changes rebuild the whole list with updateList: a canvas
 * change, emptying, or frames being added, removed or rearranged. Thumbnail refreshes,
 * current-frame changes and checked-frame changes re-send each existing record through
 * updateItems. A thumbnail resize first re-sends every record and then raises EvThumbnailResized.
 * Records are built fresh from the canvas by generateItemInfo, and the events can have no
 * subscribers, so each is raised with ?.Invoke.
 */
using System;
using System.Collections.Generic;

namespace SpriteEditor
{
    internal class SpriteAnimationListState
    {
        #region イベント

        /// <summary>
        /// リストが更新されたとき
        /// </summary>
        public event Action<
            SpriteAnimationItemInformation[]
        > EvListUpdated;

        /// <summary>
        /// 項目が更新されたとき
        /// </summary>
        public event Action<
            SpriteAnimationItemInformation
        > EvItemUpdated;

        /// <summary>
        /// サムネイルのサイズが変更されたとき
        /// </summary>
        public event Action EvThumbnailResized;

        #endregion




        #region フィールド

        /// <summary>
        /// Slot for the current canvas; c reads its Canvas on every access and may be null.
        /// </summary>
        private ReadOnlyCanvasSlot current;

        #endregion




        #region プロパティ

        private ICanvas c => current.Canvas;

        #endregion




        #region コンストラクタ

        public SpriteAnimationListState(
            ModelProvider models,
            ServiceProvider services
        )
        {
            this.current = services.UiStateManager.CurrentCanvas.Slot;

            current.EvChanged +=
                this.updateList;
            current.EvEmptied +=
                this.updateList;
            // Both arguments of the add and remove events are ignored, and the full list is
            // rebuilt.
            current.EvSpriteFrameAdded +=
                (x, y) => this.updateList();
            current.EvSpriteFrameRemoved +=
                (x, y) => this.updateList();
            current.EvSpriteFrameRearranged +=
                this.updateList;

            current.EvSpriteThumbnailsRefreshed +=
                updateItems;
            current.EvSpriteThumbnailsResized +=
                this.onThumbnailResized;

            current.EvCurrentSpriteFrameChanged +=
                this.updateItems;
            current.EvCheckedSpriteFramesChanged +=
                this.updateItems;
            
            // 初期更新
            this.updateList();
        }
        #endregion




        #region メソッド

        /// <summary>
        /// 項目リストを更新する
        /// </summary>
        private void updateList()
        {
            // With no canvas an empty array, never null, is sent to listeners.
            if (c == null)
            {
                EvListUpdated?.Invoke(Array.Empty<SpriteAnimationItemInformation>());
                return;
            }

            // Count is read once; for a canvas with 3 frames, records for indexes 0, 1 and 2 are
            // sent in one array.
            int count = c.SpriteFrames.Count;

            List<SpriteAnimationItemInformation> items = new();

            for (int i = 0; i < count; i++)
            {
                items.Add(this.generateItemInfo(i));
            }

            EvListUpdated?.Invoke(items.ToArray());
        }

        /// <summary>
        /// 項目を全部更新する
        /// </summary>
        private void updateItems()
        {
            // Sends one EvItemUpdated per existing frame instead of a new array, so the list
            // length seen by listeners does not change.
            int count = c.SpriteFrames.Count;

            for (int i = 0; i < count; i++)
            {
                updateItem(i);
            }
        }
        
        /// <summary>
        /// 項目を更新する
        /// </summary>
        private void updateItem(int index)
        {
            if (c != null)
            {
                EvItemUpdated?.Invoke(
                    generateItemInfo(index)
                );
            }
        }


        /// <summary>
        /// Selected marks the current frame and Checked marks membership in the checked set. With
        /// CurrentIndex 2 and checked indexes {0, 2}, index 2 gets both true, index 0 only Checked,
        /// and index 1 neither.
        /// </summary>
        private SpriteAnimationItemInformation generateItemInfo(
            int index
        )
        {
            if (c == null)
            {
                return default;
            }

            else
            {
                return new()
                {
                    Index       = index                                          ,
                    Thumbnail   = c.SpriteFrames.GetSpriteThumbnailByIndex(index),
                    Selected    = c.SpriteFrameSelector.CurrentIndex    == index ,
                    Checked     = c.SpriteFrameSelector.CheckedSpriteIndexes
                                    .Contains(index)
                };
            }
        }


        /// <summary>
        /// Records are re-sent before EvThumbnailResized is raised, so they are already up to date
        /// when resize listeners run.
        /// </summary>
        private void onThumbnailResized()
        {
            updateItems();
            EvThumbnailResized?.Invoke();
        }
        #endregion
    }
}
