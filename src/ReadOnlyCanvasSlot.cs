/*
 * Holds at most one ICanvas at a time and re-publishes that canvas's change notifications as its
 * own events, so views can subscribe once to the slot and keep their handlers when the canvas is
 * swapped. Derived classes attach a canvas with set and detach it with remove. Each attach goes
 * through setCanvas, which hooks a private relay method onto every canvas, palette, layer,
 * marquee, frame, sprite, preview and command event. Each detach goes through removeCanvas, which
 * unhooks the same relay methods before clearing the field. Most relays drop the sending canvas
 * and often the payload as well, so subscribers read the current values back through Canvas.
 */
using System;
using System.Collections.Generic;
using NzSize = System.Drawing.Size;
using NzPoint = System.Drawing.Point;
using NzPointF = System.Drawing.PointF;
using NzRectangle = System.Drawing.Rectangle;

namespace SpriteEditor
{
    /// <summary>
    /// Shared state is the single canvas field, read through Canvas, Id and IsEmpty. Outside code
    /// can only subscribe and read; replacing the canvas is reserved to subclasses through the
    /// protected set and remove.
    /// </summary>
    internal class ReadOnlyCanvasSlot
    {
        // https://atmarkit.itmedia.co.jp/fdotnet/dotnettips/1216invokerewrite/invokerewrite2.html

        // ===== イベント ===================================================

        #region ドキュメント全体
        public event Action EvChanging = () => { } ;
        /// <summary>
        /// Events declared with an empty-lambda initializer are raised without a null check. A
        /// subscriber never holds a reference to that default delegate, so it cannot remove it, and
        /// the delegate list never becomes null.
        /// </summary>
        public event Action EvChanged = () => { } ;
        /// <summary>
        /// Raised by remove instead of EvChanged, and without a preceding EvChanging, so a listener
        /// that must react to both swaps and clears has to subscribe to both.
        /// </summary>
        public event Action EvEmptied = () => { } ;
        /// <summary>
        /// Relayed from the canvas's own EvRefreshed; the slot adds nothing of its own to the
        /// refresh.
        /// </summary>
        public event Action EvRefreshed = () => { } ;
        /// <summary>
        /// Relayed from the canvas's EvMainRefreshed, which the canvas raises separately from
        /// EvRefreshed.
        /// </summary>
        public event Action EvMainRefreshed = () => { } ;

        // CanvasParts.oldTemporaryImageのレンダリング結果が書き込み禁止になった瞬間に発生します。
        public event Action EvOldTemporaryImageCleared = () => { };

        // oldTemporaryImage部分だけ書き替えたいという気持ちになったら発生します。
        public event Action EvOldTemporaryImageRendered = () => { };

        // CanvasParts.TemporaryImageのレンダリング結果が書き込み禁止になった瞬間に発生します。
        public event Action EvTemporaryImageCleared = () => { };

        // TemporaryImage部分だけ書き替えたいという気持ちになったら発生します。
        public event Action EvTemporaryImageRendered = () => { };

        // 何らかのコマンドを実行した時に発生します。
        public event Action<Type[]> EvDoExecutedWithType;

        // Undoを実行した時に発生します。
        public event Action EvUndoExecuted = () => { };

        // Undoを実行した時に発生します。
        public event Action<Type[]> EvUndoExecutedWithType;

        // Redoを実行した時に発生します。
        public event Action EvRedoExecuted = () => { };

        // Redo時に発生します。
        public event Action<Type[]> EvRedoExecutedWithType;

        // アンドゥリストに要素が入った直後に発生します。
        public event Action EvUndoListActivated = () => { };

        // アンドゥリストが空になった直後に発生します。
        public event Action EvUndoListEmptied = () => { };

        // リドゥリストに要素が入った直後に発生します。
        public event Action EvRedoListActivated = () => { };

        // リドゥリストが空になった直後に発生します。
        public event Action EvRedoListEmptied = () => { };

        // 保存された時に発生します。
        public event Action EvSaved = () => { };

        // 保存するかどうかのフラグの状態が変わった時に発生します。
        public event Action EvIsModifiedChanged = () => { };

        // 参照先ファイルが変わった時に発生します。
        public event Action EvFilePathChanged = () => { };

        // サイズが変更された時に発生します。
        public event Action EvResized = () => { };
        #endregion

        #region ビュー関連
        // ビューの左上隅の位置が変わった時に発生します。
        public event Action EvViewPositionChanged = () => { };

        // ビューの左上隅位置の上下限が変わった時に発生します。
        public event Action EvViewPositionLimitsChanged = () => { };

        // ビューの拡大率が変わった時に発生します。
        public event Action EvViewScaleChanged = () => { };

        // ビューの反転状態が変わった時に発生します。
        public event Action EvViewFlipHChanged = () => { };

        // ビューの反転状態が変わった時に発生します。
        public event Action EvViewFlipVChanged = () => { };

        // ビューのグリッドサイズが変わった時に発生します。
        public event Action EvGridSizeChanged = () => { };

        // ビューのグリッド表示状態が変わった時に発生します。
        public event Action EvGridVisibleChanged = () => { };

        // アニメーション速度が変わった時に発生します。
        public event Action EvFrameAnimationSpeedChanged = () => { };

        // アニメーションの種別が変わる時に発生する。
        public event Action EvAnimationTypeChanged = () => { };
        #endregion

        #region パレット関連
        // 現在の選択色が変わった時に発生する
        public event Action EvMainColorIndexChanged = () => { };

        // 現在の第２選択色が変わった時に発生する
        public event Action EvSubColorIndexChanged = () => { };

        // パレット色が変わった時に発生する
        public event Action<int, NztkColor> EvRealPaletteColorChanged = (a, b) => { };

        // パレット色が変わった時に発生する
        public event Action EvRealPaletteColorsChanged = () => { };

        // パレット色が変わった時に発生する
        public event Action<int, NztkColor> EvSurfacePaletteColorChanged = (a, b) => { };

        // パレット色が変わった時に発生する
        public event Action EvSurfacePaletteColorsChanged = () => { };

        // パレットマーキーの作成、変更時に発生する。
        public event Action EvPaletteMarqueeUpdated = () => { };

        // パレットマーキーが確定されたあとに発生する。
        public event Action EvPaletteMarqueeFloatedUp = () => { };
        #endregion

        #region レイヤー関連
        // レイヤーが挿入された時に発生する
        public event Action<int, LayerAddress> EvLayerInserted = (a, b) => { };

        // レイヤーが削除された時に発生する
        public event Action<int, LayerAddress> EvLayerRemoved = (a, b) => { };

        // レイヤーが移動した時に発生する
        public event Action<int, LayerAddress> EvLayerMoved = (a, b) => { };

        // これから抜けるカレントルートがチェック済みノードだった時に
        // これから入るカレントルートがチェックされていなければ発生する
        // 抜ける→入る
        public event Action EvCurrentRootChanged = () => { };

        // カレントレイヤーが変わった時に発生する
        public event Action EvCurrentLayerInCurrentRootChanged = () => { };

        // カレントルートにおいてチェック済みレイヤーのリストが変わった時に発生する。
        public event Action EvCheckedLayersInCurrentRootChanged = () => { };

        // レイヤー名が変わった時に発生する
        public event EventLayerID<string> EvLayerNameChanged = (a, b) => { };

        // レイヤーの可視状態が変わった時に発生する
        public event EventLayerID<bool> EvLayerVisibleChanged = (a, b) => { };

        // レイヤーα値が変わった時に発生する
        public event EventLayerID<float> EvLayerAlphaChanged = (a, b) => { };

        // レイヤー描画モードが変わった時に発生する
        public event EventLayerID<BlendMode> EvLayerBlendModeChanged = (a, b) => { };

        // レイヤークリッピング状態が変わった時に発生する
        public event EventLayerID<bool> EvLayerIsClippingChanged = (a, b) => { };

        // フォルダアイコン開閉状態フラグが変わった時に発生する
        public event EventLayerID<bool> EvFolderIsOpenChanged = (a, b) => { };

        // PaperLayerのIsTransparentLockedが変わった時に発生する
        public event EventLayerID<bool> EvPaperIsTransparentLockedChanged = (a, b) => { };
        #endregion

        #region 選択範囲関連
        // 機能を出したり引っ込めたりした時に発生する
        public event Action EvMarqueeEnabledChanged = () => { };

        // マーキー枠線の座標が変わった時に発生する
        public event Action EvMarqueeBorderUpdated = () => { };

        // マーキー枠線が選択範囲座標自体が変わった時に発生する
        public event Action EvMarqueeTranslated = () => { };
        #endregion

        #region フレーム関連
        // フレームが追加された時に発生する
        public event Action<int> EvFrameAdded = a => { };

        // フレームが削除された時に発生する
        public event Action<int> EvFrameRemoved = a => { };

        // フレームが移動した時に発生する
        public event Action<int> EvFrameMoved = a => { };

        // フレームの名前が変わった時に発生する
        public event EventFrameHash EvFrameNameChanged = a => { };

        // フレームの連動フラグが変わった時に発生する
        public event EventFrameHash EvFrameIsLinkedChanged = a => { };

        // カレントフレームが変わった時に発生する
        public event Action EvCurrentFrameChanged = () => { };

        // チェック済みフレームのリストが変わった時に発生する
        public event Action EvCheckedFramesChanged = () => { };
        #endregion

        #region スプライト関連
        // 最初のスプライトが追加された時に呼ばれる
        public event Action EvFirstSpriteFrameAdded;

        // スプライトが空になった時に呼ばれる
        public event Action EvSpriteFrameEmptied;

        // １つのスプライトが追加された時に呼ばれる。各スプライトの固有IDと、追加されたインデックスが通知される。
        public event Action<int, int> EvSpriteFrameAdded;

        // １つのスプライトが削除された時に呼ばれる。各スプライトの固有IDと、削除されるインデックスが通知される。
        public event Action<int, int> EvSpriteFrameRemoved;

        // スプライトが再配置された時に呼ばれる。
        public event Action EvSpriteFrameRearranged;
        #endregion

        #region スプライト表示とサムネイル関連
        // スプライトプレビューの表示を更新する必要が出たときに呼ばれる
        public event Action EvSpriteThumbnailsRefreshed;

        // スプライトプレビューが拡大縮小された時に呼ばれる
        public event Action EvSpriteThumbnailsResized;

        // カレントスプライトが変更された時に呼ばれる
        public event Action EvCurrentSpriteFrameChanged;

        // チェック対象のスプライトが変更された時に呼ばれる。
        public event Action EvCheckedSpriteFramesChanged;

        // スプライトの拡大比率が変わったことを伝えるイベント
        public event Action EvSpriteViewScaleChanged;
        #endregion

        #region プレビュー関連
        // プレビューの位置・拡大率・ロック状態が変わったことを伝えるイベント
        public event Action EvPreviewPositionChanged;
        /// <summary>
        /// Like the other events here that have no initializer, this one is null until someone
        /// subscribes, so its relay raises it with ?.Invoke.
        /// </summary>
        public event Action EvPreviewScaleChanged;
        /// <summary>
        /// Raised with ?.Invoke by onPreviewLockedChanged, so having no subscriber is allowed.
        /// </summary>
        public event Action EvPreviewLockedChanged;
        #endregion

        // ===== プロパティ =================================================
        #region プロパティ
        // 現在還流しているキャンバスオブジェクト。無い場合はnull。
        public ICanvas Canvas => canvas;

        // キャンバスオブジェクトに割り当てられたID
        public CanvasId Id => (canvas is null) ? CanvasId.Empty : canvas.Id;

        // 還流しているキャンバスオブジェクトを持たない。
        public bool IsEmpty => canvas is null;
        #endregion

        // ===== フィールド =================================================
        #region フィールド
        private ICanvas canvas;
        #endregion

        // ===== メソッド ===================================================
        #region メソッド
        // キャンバスオブジェクトを設定・変更するメソッド
        protected void set(ICanvas canvas)
        {
            // Reference comparison: assigning the canvas that is already held raises nothing and
            // does not resubscribe. Without this guard, the handlers would be detached and
            // attached again, and listeners would get a Changing and Changed pair for a change
            // that did not happen.
            if (canvas != this.canvas)
            {
                // Raised while the old canvas is still attached, so listeners can still read the
                // outgoing document through Canvas and Id before it goes away.
                EvChanging();
                // Detaches the old canvas first so no relay stays hooked to it. When the slot is
                // empty, removeCanvas returns at once. Example: the first set(A) raises
                // EvChanging, skips unhooking, hooks A and raises EvChanged. A later set(B)
                // unhooks A before hooking B.
                removeCanvas();
                // setCanvas dereferences the argument to subscribe, so set is meant for a real
                // canvas. Clearing the slot goes through remove.
                setCanvas(canvas);
                // By this point Canvas already returns the new object and all its events are
                // relayed, so a handler can read and observe it right away.
                EvChanged();
            }
        }

        // キャンバスオブジェクトをクリアするメソッド
        protected void remove()
        {
            // On an empty slot, remove does nothing and raises no event, so calling it twice
            // raises EvEmptied only once.
            if(!IsEmpty)
            {
                // removeCanvas unhooks every relay and sets the field to null before EvEmptied
                // runs, so listeners see IsEmpty as true and Id as CanvasId.Empty.
                removeCanvas();
                EvEmptied();
            }
        }

        // キャンバスオブジェクトを関連付けるメソッド
        private void setCanvas(ICanvas canvas)
        {
            // The field is assigned before any hooks are added, so a relay triggered during
            // subscription would already find Canvas set.
            this.canvas = canvas;

            // Each += here has a matching -= in removeCanvas using the same method group. A hook
            // added here without its removal there would keep forwarding events from a canvas that
            // was replaced.
            this.canvas.EvSaved += onSaved;
            this.canvas.EvIsModifiedChanged += onIsModifiedChanged;
            this.canvas.EvFilePathChanged += onFilePathChanged;
            this.canvas.EvViewPositionChanged += onViewPositionChanged;
            this.canvas.EvViewScaleChanged += onViewScaleChanged;
            this.canvas.EvViewFlipHChanged += onViewFlipHChanged;
            this.canvas.EvViewFlipVChanged += onViewFlipVChanged;
            this.canvas.EvGridSizeChanged += onGridSizeChanged;
            this.canvas.EvGridVisibleChanged += onGridVisibleChanged;
            this.canvas.EvFrameAnimationSpeedChanged += onFrameAnimationSpeedChanged;
            this.canvas.EvAnimationTypeChanged += onAnimationTypeChanged;
            this.canvas.EvSpriteViewScaleChanged += onSpriteViewScaleChanged;
            this.canvas.EvRefreshed += onRefreshed;
            this.canvas.EvMainRefreshed += onMainRefreshed;
            // These hook into the canvas's oldTemporaryImage and TemporaryImage objects, not the
            // canvas itself. This assumes both objects stay the same while the canvas is held,
            // because removeCanvas unhooks through the same properties.
            this.canvas.oldTemporaryImage.EvCleared += onOldTemporaryImageCleared;
            this.canvas.oldTemporaryImage.EvRendered += onOldTemporaryImageRendered;
            this.canvas.TemporaryImage.EvCleared += onTemporaryImageCleared;
            this.canvas.TemporaryImage.EvRendered += onTemporaryImageRendered;
            // Palette and Palette.Marquee are reached through the canvas, so their events are
            // relayed only while this canvas is in the slot.
            this.canvas.Palette.EvMainColorIndexChanged += onMainColorChanged;
            this.canvas.Palette.EvSubColorIndexChanged += onSubColorChanged;
            this.canvas.Palette.EvRealColorChanged += onRealPaletteColorChanged;
            this.canvas.Palette.EvRealColorsChanged += onRealPaletteColorsChanged;
            this.canvas.Palette.EvSurfaceColorChanged += onSurfacePaletteColorChanged;
            this.canvas.Palette.EvSurfaceColorsChanged += onSurfacePaletteColorsChanged;
            this.canvas.Palette.Marquee.EvUpdated += onPaletteMarqueeUpdated;
            this.canvas.Palette.Marquee.EvFloatedUp += onPaletteMarqueeFloatedUp;
            // Layer structure events carry a layer hash and a LayerAddress, and the relays pass
            // both on unchanged.
            this.canvas.Layers.EvInserted += onLayerInserted;
            this.canvas.Layers.EvRemoved += onLayerRemoved;
            this.canvas.Layers.EvMoved += onLayerMoved;
            this.canvas.Layers.EvLayerNameChanged += onLayerNameChanged;
            this.canvas.Layers.EvLayerVisibleChanged += onLayerVisibleChanged;
            this.canvas.Layers.EvLayerAlphaChanged += onLayerAlphaChanged;
            this.canvas.Layers.EvLayerBlendModeChanged += onLayerBlendModeChanged;
            this.canvas.Layers.EvLayerIsClippingChanged += onLayerIsClippingChanged;
            this.canvas.Layers.EvFolderIsOpenChanged += onFolderIsOpenChanged;
            this.canvas.Layers.EvPaperIsTransparentLockedChanged += onPaperIsTransparentLockedChanged;
            // Selection of the current root, current layer and checked layers lives on
            // LayerSelector, a separate object from Layers, so it needs its own hooks.
            this.canvas.LayerSelector.EvCurrentRootChanged += onCurrentRootChanged;
            this.canvas.LayerSelector.EvCurrentLayerInCurrentRootChanged += onCurrentLayerInCurrentRootChanged;
            this.canvas.LayerSelector.EvCheckedLayersInCurrentRootChanged += onCheckedLayersInCurrentRootChanged;
            // Marquee here is the canvas's selection marquee, distinct from the palette marquee
            // hooked above.
            this.canvas.Marquee.EvEnabledChanged += onMarqueeEnabledChanged;
            this.canvas.Marquee.EvBorderUpdated += onMarqueeBorderUpdated;
            this.canvas.Marquee.EvTranslated += onMarqueeTranslated;
            // Frame list changes come from Frames, while current and checked frame changes come
            // from FrameSelector below.
            this.canvas.Frames.EvFrameAdded += onFrameAdded;
            this.canvas.Frames.EvFrameRemoved += onFrameRemoved;
            this.canvas.Frames.EvFrameMoved += onFrameMoved;
            this.canvas.Frames.EvFrameNameChanged += onFrameNameChanged;
            this.canvas.Frames.EvFrameIsLinkedChanged += onFrameIsLinkedChanged;
            // Both FrameSelector events are relayed by handlers that take no parameters, matching
            // the event signatures on that selector.
            this.canvas.FrameSelector.EvCurrentFrameChanged += onCurrentFrameChanged;
            this.canvas.FrameSelector.EvCheckedFramesChanged += onCheckedFramesChanged;
            // Sprite frame events also have parameterless or id-and-index signatures with no
            // canvas argument. The slot's events are raised with ?.Invoke because they have no
            // default handler.
            this.canvas.SpriteFrames.EvFirstSpriteAdded += onFirstSpriteFrameAdded;
            this.canvas.SpriteFrames.EvEmptied += onSpriteFrameEmptied;
            this.canvas.SpriteFrames.EvAdded += onSpriteFrameAdded;
            this.canvas.SpriteFrames.EvRemoved += onSpriteFrameRemoved;
            this.canvas.SpriteFrames.EvRearranged += onSpriteFramesRearranged;
            this.canvas.SpriteFrames.EvThumbnailsRefreshed += onSpriteThumbnailsRefreshed;
            this.canvas.SpriteFrames.EvThumbnailsResized += onSpriteThumbnailsResized;
            // Current and checked sprite changes come from SpriteFrameSelector, which is separate
            // from the SpriteFrames list.
            this.canvas.SpriteFrameSelector.EvCurrentSpriteChanged += onCurrentSpriteChanged;
            this.canvas.SpriteFrameSelector.EvCheckedSpritesChanged += onCheckedSpritesChanged;
            // Preview events are on the canvas itself. Their relays use ?.Invoke.
            this.canvas.EvPreviewPositionChanged += onPreviewPositionChanged;
            this.canvas.EvPreviewScaleChanged += onPreviewScaleChanged;
            this.canvas.EvPreviewLockedChanged += onPreviewLockedChanged;
            // The slot's EvResized comes from Cmd.Basis, not from the canvas, so resizes are
            // reported through the command basis object.
            this.canvas.Cmd.Basis.EvResized += onCmdBasisResized;
            // Command execution, undo and redo events, plus undo and redo list state, all come
            // from Cmd. The typed variants pass on the Type array from the canvas.
            this.canvas.Cmd.EvDoExecutedWithType += onDoExecutedWithType;
            this.canvas.Cmd.EvUndoExecuted += onUndoExecuted;
            this.canvas.Cmd.EvUndoExecutedWithType += onUndoExecutedWithType;
            this.canvas.Cmd.EvRedoExecuted += onRedoExecuted;
            this.canvas.Cmd.EvRedoExecutedWithType += onRedoExecutedWithType;
            this.canvas.Cmd.EvUndoListActivated += onUndoListActivated;
            this.canvas.Cmd.EvUndoListEmptied += onUndoListEmptied;
            this.canvas.Cmd.EvRedoListActivated += onRedoListActivated;
            this.canvas.Cmd.EvRedoListEmptied += onRedoListEmptied;
        }

        // キャンバスオブジェクトへの関連付けを解除するメソッド
        protected void removeCanvas()
        {
            // Handles the empty slot, including the first call to set. It returns before touching
            // any event, and it raises nothing in either case.
            if (canvas is null)
            {
                // No slot events are raised here either way. Callers decide whether to follow with
                // EvChanged or EvEmptied.
                return;
            }

            // Removal uses the same method groups that setCanvas added, so each -= matches the
            // earlier += and the relay stops receiving that event.
            canvas.EvSaved -= onSaved;
            canvas.EvIsModifiedChanged -= onIsModifiedChanged;
            canvas.EvFilePathChanged -= onFilePathChanged;
            canvas.EvViewPositionChanged -= onViewPositionChanged;
            canvas.EvViewScaleChanged -= onViewScaleChanged;
            canvas.EvViewFlipHChanged -= onViewFlipHChanged;
            canvas.EvViewFlipVChanged -= onViewFlipVChanged;
            canvas.EvGridSizeChanged -= onGridSizeChanged;
            canvas.EvGridVisibleChanged -= onGridVisibleChanged;
            canvas.EvFrameAnimationSpeedChanged -= onFrameAnimationSpeedChanged;
            canvas.EvAnimationTypeChanged -= onAnimationTypeChanged;
            canvas.EvSpriteViewScaleChanged -= onSpriteViewScaleChanged;
            canvas.EvRefreshed -= onRefreshed;
            canvas.EvMainRefreshed -= onMainRefreshed;
            // Reads oldTemporaryImage and TemporaryImage again from the canvas. The unhooking
            // reaches the objects that were hooked only if the canvas still returns those same
            // instances.
            canvas.oldTemporaryImage.EvCleared -= onOldTemporaryImageCleared;
            canvas.oldTemporaryImage.EvRendered -= onOldTemporaryImageRendered;
            canvas.TemporaryImage.EvCleared -= onTemporaryImageCleared;
            canvas.TemporaryImage.EvRendered -= onTemporaryImageRendered;
            canvas.Palette.EvMainColorIndexChanged -= onMainColorChanged;
            canvas.Palette.EvSubColorIndexChanged -= onSubColorChanged;
            canvas.Palette.EvRealColorChanged -= onRealPaletteColorChanged;
            canvas.Palette.EvRealColorsChanged -= onRealPaletteColorsChanged;
            canvas.Palette.EvSurfaceColorChanged -= onSurfacePaletteColorChanged;
            canvas.Palette.EvSurfaceColorsChanged -= onSurfacePaletteColorsChanged;
            canvas.Palette.Marquee.EvUpdated -= onPaletteMarqueeUpdated;
            canvas.Palette.Marquee.EvFloatedUp -= onPaletteMarqueeFloatedUp;
            canvas.Layers.EvInserted -= onLayerInserted;
            canvas.Layers.EvRemoved -= onLayerRemoved;
            canvas.Layers.EvMoved -= onLayerMoved;
            canvas.Layers.EvLayerNameChanged -= onLayerNameChanged;
            canvas.Layers.EvLayerVisibleChanged -= onLayerVisibleChanged;
            canvas.Layers.EvLayerAlphaChanged -= onLayerAlphaChanged;
            canvas.Layers.EvLayerBlendModeChanged -= onLayerBlendModeChanged;
            canvas.Layers.EvLayerIsClippingChanged -= onLayerIsClippingChanged;
            canvas.Layers.EvFolderIsOpenChanged -= onFolderIsOpenChanged;
            canvas.Layers.EvPaperIsTransparentLockedChanged -= onPaperIsTransparentLockedChanged;
            canvas.LayerSelector.EvCurrentRootChanged -= onCurrentRootChanged;
            canvas.LayerSelector.EvCurrentLayerInCurrentRootChanged -= onCurrentLayerInCurrentRootChanged;
            canvas.LayerSelector.EvCheckedLayersInCurrentRootChanged -= onCheckedLayersInCurrentRootChanged;
            canvas.Marquee.EvEnabledChanged -= onMarqueeEnabledChanged;
            canvas.Marquee.EvBorderUpdated -= onMarqueeBorderUpdated;
            canvas.Marquee.EvTranslated -= onMarqueeTranslated;
            canvas.Frames.EvFrameAdded -= onFrameAdded;
            canvas.Frames.EvFrameRemoved -= onFrameRemoved;
            canvas.Frames.EvFrameMoved -= onFrameMoved;
            canvas.Frames.EvFrameNameChanged -= onFrameNameChanged;
            canvas.Frames.EvFrameIsLinkedChanged -= onFrameIsLinkedChanged;
            canvas.FrameSelector.EvCurrentFrameChanged -= onCurrentFrameChanged;
            canvas.FrameSelector.EvCheckedFramesChanged -= onCheckedFramesChanged;
            canvas.SpriteFrames.EvFirstSpriteAdded -= onFirstSpriteFrameAdded;
            canvas.SpriteFrames.EvEmptied -= onSpriteFrameEmptied;
            canvas.SpriteFrames.EvAdded -= onSpriteFrameAdded;
            canvas.SpriteFrames.EvRemoved -= onSpriteFrameRemoved;
            canvas.SpriteFrames.EvRearranged -= onSpriteFramesRearranged;
            canvas.SpriteFrames.EvThumbnailsRefreshed -= onSpriteThumbnailsRefreshed;
            canvas.SpriteFrames.EvThumbnailsResized -= onSpriteThumbnailsResized;
            canvas.SpriteFrameSelector.EvCurrentSpriteChanged -= onCurrentSpriteChanged;
            canvas.SpriteFrameSelector.EvCheckedSpritesChanged -= onCheckedSpritesChanged;
            canvas.EvPreviewPositionChanged -= onPreviewPositionChanged;
            canvas.EvPreviewScaleChanged -= onPreviewScaleChanged;
            canvas.EvPreviewLockedChanged -= onPreviewLockedChanged;
            // Unhooks the resize relay from Cmd.Basis, looked up again through Cmd at removal
            // time.
            canvas.Cmd.Basis.EvResized -= onCmdBasisResized;
            canvas.Cmd.EvDoExecutedWithType -= onDoExecutedWithType;
            canvas.Cmd.EvUndoExecuted -= onUndoExecuted;
            canvas.Cmd.EvUndoExecutedWithType -= onUndoExecutedWithType;
            canvas.Cmd.EvRedoExecuted -= onRedoExecuted;
            canvas.Cmd.EvRedoExecutedWithType -= onRedoExecutedWithType;
            canvas.Cmd.EvUndoListActivated -= onUndoListActivated;
            canvas.Cmd.EvUndoListEmptied -= onUndoListEmptied;
            canvas.Cmd.EvRedoListActivated -= onRedoListActivated;
            canvas.Cmd.EvRedoListEmptied -= onRedoListEmptied;

            // Cleared only after every handler is removed, so Canvas, Id and IsEmpty stay on the
            // old canvas for the whole unhook pass.
            canvas = null;
        }
        #endregion

        // ===== キャンバス・CmdList関連のイベントハンドラ ====================
        private void onSaved(ICanvas canvas) => EvSaved();

        /// <summary>
        /// Like most relays here, this one ignores the canvas argument. Only the canvas in the slot
        /// is hooked, so the sender is always that one.
        /// </summary>
        private void onRefreshed(ICanvas canvas) => EvRefreshed();

        /// <summary>
        /// Forwards only the fact of the refresh. Listeners read what changed through Canvas.
        /// </summary>
        private void onMainRefreshed(ICanvas canvas) => EvMainRefreshed();

        /// <summary>
        /// Has no canvas parameter, unlike its rendered counterpart below, because it matches the
        /// signature of oldTemporaryImage.EvCleared.
        /// </summary>
        private void onOldTemporaryImageCleared() => EvOldTemporaryImageCleared();

        /// <summary>
        /// Raised when only the old temporary image needs redrawing, so listeners can repaint that
        /// layer alone.
        /// </summary>
        private void onOldTemporaryImageRendered(ICanvas canvas) => EvOldTemporaryImageRendered();

        private void onTemporaryImageCleared(ICanvas canvas) => EvTemporaryImageCleared();

        private void onTemporaryImageRendered(ICanvas canvas) => EvTemporaryImageRendered();

        /// <summary>
        /// Passes on the Type array and drops the canvas. The slot event has no default handler, so
        /// ?.Invoke skips the call when nobody has subscribed.
        /// </summary>
        private void onDoExecutedWithType(ICanvas canvas, Type[] types) => EvDoExecutedWithType?.Invoke(types);

        private void onUndoExecuted(ICanvas canvas) => EvUndoExecuted();

        private void onUndoExecutedWithType(ICanvas canvas, Type[] types) => EvUndoExecutedWithType?.Invoke(types);

        private void onRedoExecuted(ICanvas canvas) => EvRedoExecuted();

        private void onRedoExecutedWithType(ICanvas canvas, Type[] types) => EvRedoExecutedWithType?.Invoke(types);

        private void onUndoListActivated(ICanvas canvas) => EvUndoListActivated();

        private void onUndoListEmptied(ICanvas canvas) => EvUndoListEmptied();

        private void onRedoListActivated(ICanvas canvas) => EvRedoListActivated();

        private void onRedoListEmptied(ICanvas canvas) => EvRedoListEmptied();

        private void onIsModifiedChanged(ICanvas canvas) => EvIsModifiedChanged();

        private void onFilePathChanged(ICanvas canvas) => EvFilePathChanged();

        private void onViewPositionChanged(ICanvas canvas, NzPointF pos) => EvViewPositionChanged();

        private void onViewScaleChanged(ICanvas canvas, float scale) => EvViewScaleChanged();

        private void onViewFlipHChanged(ICanvas canvas) => EvViewFlipHChanged();

        private void onViewFlipVChanged(ICanvas canvas) => EvViewFlipVChanged();

        private void onGridSizeChanged(ICanvas canvas, NzSize gridSize) => EvGridSizeChanged();

        private void onGridVisibleChanged(ICanvas canvas) => EvGridVisibleChanged();

        private void onFrameAnimationSpeedChanged(ICanvas canvas) => EvFrameAnimationSpeedChanged();

        private void onAnimationTypeChanged(ICanvas canvas) => EvAnimationTypeChanged();

        /// <summary>
        /// This slot event has no initializer and is raised with ?.Invoke, unlike the view events
        /// above that are raised directly.
        /// </summary>
        private void onSpriteViewScaleChanged(ICanvas canvas) => EvSpriteViewScaleChanged?.Invoke();

        private void onMainColorChanged(ICanvas canvas, byte color) => EvMainColorIndexChanged();

        private void onSubColorChanged(ICanvas canvas, byte color) => EvSubColorIndexChanged();

        /// <summary>
        /// Index and color are passed on, so a listener can update one palette entry. The plural
        /// event below carries nothing and signals a bulk change.
        /// </summary>
        private void onRealPaletteColorChanged(ICanvas canvas, int index, NztkColor color) => EvRealPaletteColorChanged(index, color);

        private void onRealPaletteColorsChanged(ICanvas canvas) => EvRealPaletteColorsChanged();

        private void onSurfacePaletteColorChanged(ICanvas canvas, int index, NztkColor color) => EvSurfacePaletteColorChanged(index, color);

        private void onSurfacePaletteColorsChanged(ICanvas canvas) => EvSurfacePaletteColorsChanged();

        private void onPaletteMarqueeUpdated(ICanvas canvas) => EvPaletteMarqueeUpdated();

        private void onPaletteMarqueeFloatedUp(ICanvas canvas) => EvPaletteMarqueeFloatedUp();

        /// <summary>
        /// The root hash is dropped. Listeners read the new current root from Canvas.LayerSelector.
        /// </summary>
        private void onCurrentRootChanged(ICanvas canvas, int rootHash) => EvCurrentRootChanged();

        private void onCurrentLayerInCurrentRootChanged(ICanvas canvas, int layerHash) => EvCurrentLayerInCurrentRootChanged();

        /// <summary>
        /// The set of checked layers is not passed on, so subscribers must ask the canvas for it
        /// again.
        /// </summary>
        private void onCheckedLayersInCurrentRootChanged(ICanvas canvas, IReadOnlySet<int> checkedLayers) => EvCheckedLayersInCurrentRootChanged();

        /// <summary>
        /// Layer hash and address are forwarded in the same order they arrive, so the slot event
        /// matches the Layers event minus the canvas.
        /// </summary>
        private void onLayerInserted(ICanvas canvas, int layerHash, LayerAddress address) => EvLayerInserted(layerHash, address);

        private void onLayerRemoved(ICanvas canvas, int layerHash, LayerAddress address) => EvLayerRemoved(layerHash, address);

        private void onLayerMoved(ICanvas canvas, int layerHash, LayerAddress address) => EvLayerMoved(layerHash, address);

        private void onLayerNameChanged(ICanvas canvas, int layerHash, string name) => EvLayerNameChanged(layerHash, name);

        private void onLayerVisibleChanged(ICanvas canvas, int layerHash, bool visible) => EvLayerVisibleChanged(layerHash, visible);

        private void onLayerAlphaChanged(ICanvas canvas, int layerHash, float alpha) => EvLayerAlphaChanged(layerHash, alpha);

        private void onLayerBlendModeChanged(ICanvas canvas, int layerHash, BlendMode blendMode) => EvLayerBlendModeChanged(layerHash, blendMode);

        private void onLayerIsClippingChanged(ICanvas canvas, int layerHash, bool isClipping) => EvLayerIsClippingChanged(layerHash, isClipping);

        private void onFolderIsOpenChanged(ICanvas canvas, int layerHash, bool isOpen) => EvFolderIsOpenChanged(layerHash, isOpen);

        private void onPaperIsTransparentLockedChanged(ICanvas canvas, int layerHash, bool isTransparentLocked) => EvPaperIsTransparentLockedChanged(layerHash, isTransparentLocked);

        private void onMarqueeEnabledChanged(ICanvas canvas) => EvMarqueeEnabledChanged();

        private void onMarqueeBorderUpdated(ICanvas canvas) => EvMarqueeBorderUpdated();

        private void onMarqueeTranslated(ICanvas canvas) => EvMarqueeTranslated();

        /// <summary>
        /// Only the frame hash is forwarded. The frame's position has to be looked up on the
        /// canvas.
        /// </summary>
        private void onFrameAdded(ICanvas canvas, int frameHash) => EvFrameAdded(frameHash);

        private void onFrameRemoved(ICanvas canvas, int frameHash) => EvFrameRemoved(frameHash);

        private void onFrameMoved(ICanvas canvas, int frameHash) => EvFrameMoved(frameHash);

        private void onFrameNameChanged(ICanvas canvas, int frameHash) => EvFrameNameChanged(frameHash);

        private void onFrameIsLinkedChanged(ICanvas canvas, int frameHash) => EvFrameIsLinkedChanged(frameHash);

        /// <summary>
        /// Parameterless to match FrameSelector's event, and raised directly because
        /// EvCurrentFrameChanged has a default handler.
        /// </summary>
        private void onCurrentFrameChanged() => EvCurrentFrameChanged();

        private void onCheckedFramesChanged() => EvCheckedFramesChanged();

        /// <summary>
        /// Raised with ?.Invoke because the sprite events have no default handler and may be null.
        /// </summary>
        private void onFirstSpriteFrameAdded() => EvFirstSpriteFrameAdded?.Invoke();

        private void onSpriteFrameEmptied() => EvSpriteFrameEmptied?.Invoke();

        private void onSpriteFrameAdded(int id, int index) => EvSpriteFrameAdded?.Invoke(id, index);

        private void onSpriteFrameRemoved(int id, int index) => EvSpriteFrameRemoved?.Invoke(id, index);

        private void onSpriteFramesRearranged() => EvSpriteFrameRearranged?.Invoke();

        private void onSpriteThumbnailsRefreshed() => EvSpriteThumbnailsRefreshed?.Invoke();

        private void onSpriteThumbnailsResized() => EvSpriteThumbnailsResized?.Invoke();

        private void onCurrentSpriteChanged() => EvCurrentSpriteFrameChanged?.Invoke();

        private void onCheckedSpritesChanged() => EvCheckedSpriteFramesChanged?.Invoke();

        /// <summary>
        /// Connects the command basis resize to the slot's EvResized. The canvas argument is not
        /// used.
        /// </summary>
        private void onCmdBasisResized(ICanvas canvas) => EvResized();

        /// <summary>
        /// The new preview position is not passed on. Listeners read it from the canvas.
        /// </summary>
        private void onPreviewPositionChanged(ICanvas canvas) => EvPreviewPositionChanged?.Invoke();

        private void onPreviewScaleChanged(ICanvas canvas) => EvPreviewScaleChanged?.Invoke();

        /// <summary>
        /// Last of the preview relays. All three use ?.Invoke, so none of them needs a subscriber.
        /// </summary>
        private void onPreviewLockedChanged(ICanvas canvas) => EvPreviewLockedChanged?.Invoke();
    }
}
