/*
 * Holds bindable values the window reads for one canvas-edit group: enabled state, whether a
 * sprite is shown, cursor type, scrollbar linking, and the marquee context menu's labels, enabled
 * flags and shortcut texts. Each value has a set method that reads its sources and stores the
 * result through SetValue. The constructor subscribes every set method to its sources' change
 * events. It then calls each one once, so all values are filled before any event fires. Any
 * availability change among the fifteen watched marquee actions rebuilds the whole enabled-flag
 * object.
 */
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class CanvasEditGroupWorkspaceViewModelProperties
    {
        // ============================================================ フィールド

        // MainWindowで使用
        public BindingObject<bool> Enabled = new();
        public BindingObject<bool> IsDisplayingSprite = new();
        public BindingObject<GuiCursorType> CursorType = new();
        public BindingObject<bool> ScrollBarsConnected = new();
        /// <summary>
        /// The strings object also carries Rotate, ModifySelection and ModifyImage, which have no
        /// enabled flag or shortcut.
        /// </summary>
        public BindingObject<CanvasEditGroupMarqueeMenuPropertiesString> MarqueeMenuStrings = new();
        public BindingObject<CanvasEditGroupMarqueeMenuPropertiesEnabled> MarqueeMenuEnabled = new();
        public BindingObject<CanvasEditGroupMarqueeMenuPropertiesShortcutKeyString> MarqueeMenuShortcutKeys = new();

        // 内部
        private EditorSettings settings;
        private EditorSession session;
        private LanguageProvidingService language;
        private ShortcutKeyManager shortcutKeys;

        private UiStateManager uiStateManager;
        private UiStateManagerEditorActionAvailability actAvail;
        private UiStateManagerCanvasEditGroup groupState;

        // ============================================================ コンストラクタ

        public CanvasEditGroupWorkspaceViewModelProperties(int hash, ModelProvider models, ServiceProvider services)
        {
            // ステートマネージャの取得
            uiStateManager = services.UiStateManager;
            // The group is looked up by the hash passed in; the same state object drives Enabled,
            // IsDisplayingSprite and CursorType.
            groupState = uiStateManager.CanvasEdit.GetGroup(hash);

            // ステートマネージャのイベント登録
            groupState.Workspace.EvEnabledChanged += setEnabled;

            session = models.Session;
            // setIsDisplayingSprite combines three sources, so it is subscribed to a change event
            // on each of them.
            session.SpriteAnimation.EvEditorEnabledChanged += setIsDisplayingSprite;
            groupState.EvIsCurrentChanged += setIsDisplayingSprite;
            uiStateManager.SpriteAnimationPlayer.EvIsPlayingChanged += setIsDisplayingSprite;
            groupState.Workspace.EvCursorTypeChanged += setCursorType;

            settings = models.Settings;
            settings.CanvasEdit.EvScrollBarsConnectedChanged += setScrollBarsConnected;

            language = services.Language;
            language.EvChanged += setMarqueeMenuStrings;

            actAvail = uiStateManager.EditorActionAvailability;
            // Every one of these availability events runs the same handler, which re-reads all
            // fifteen flags.
            actAvail.Get(Actions.flip_marquee_h).EvChanged += setMarqueeMenuEnabled;
            actAvail.Get(Actions.flip_marquee_v).EvChanged += setMarqueeMenuEnabled;
            actAvail.Get(Actions.rotate_marquee_90).EvChanged += setMarqueeMenuEnabled;
            actAvail.Get(Actions.rotate_marquee_180).EvChanged += setMarqueeMenuEnabled;
            actAvail.Get(Actions.rotate_marquee_270).EvChanged += setMarqueeMenuEnabled;
            actAvail.Get(Actions.transform_marquee).EvChanged += setMarqueeMenuEnabled;
            actAvail.Get(Actions.cut).EvChanged += setMarqueeMenuEnabled;
            actAvail.Get(Actions.copy).EvChanged += setMarqueeMenuEnabled;
            actAvail.Get(Actions.paste).EvChanged += setMarqueeMenuEnabled;
            actAvail.Get(Actions.paste_new_layer).EvChanged += setMarqueeMenuEnabled;
            actAvail.Get(Actions.delete).EvChanged += setMarqueeMenuEnabled;
            actAvail.Get(Actions.select_all_marquee).EvChanged += setMarqueeMenuEnabled;
            actAvail.Get(Actions.disable_marquee).EvChanged += setMarqueeMenuEnabled;
            actAvail.Get(Actions.inverse_marquee).EvChanged += setMarqueeMenuEnabled;
            actAvail.Get(Actions.shift_color_index).EvChanged += setMarqueeMenuEnabled;

            shortcutKeys = services.ShortcutKeyManager;
            shortcutKeys.EvChanged += setMarqueeMenuShortcutKeys;

            // Initial fill, done after every subscription is in place.
            setEnabled();
            setIsDisplayingSprite();
            setCursorType();
            setScrollBarsConnected();
            setMarqueeMenuStrings();
            setMarqueeMenuEnabled();
            setMarqueeMenuShortcutKeys();
        }

        // ============================================================ ステートマネージャイベントハンドラ

        private void setEnabled()
        {
            Enabled.SetValue(groupState.Workspace.Enabled);
        }
        /// <summary>
        /// True only when this group is current, the session's sprite animation player is not
        /// enabled, and the animation player reports playing.
        /// </summary>
        private void setIsDisplayingSprite()
        {
            // スプライトエディタの開閉、カレントスプライトあるいはカレントキャンバス、アニメーション再生状態の変更
            IsDisplayingSprite.SetValue(groupState.IsCurrent && !session.SpriteAnimation.PlayerEnabled && uiStateManager.SpriteAnimationPlayer.IsAnimationPlaying);
        }
        private void setCursorType()
        {
            CursorType.SetValue(groupState.Workspace.CursorType);
        }

        // ============================================================ 設定イベントハンドラ
        private void setScrollBarsConnected()
        {
            ScrollBarsConnected.SetValue(settings.CanvasEdit.ScrollBarsConnected);
        }

        // ============================================================ 言語イベントハンドラ
        private void setMarqueeMenuStrings()
        {
            // A new object is built on each language change; most labels come from
            // GetActionString, and the rotate and modify entries come from string tables by key.
            MarqueeMenuStrings.SetValue(new()
            {
                FlipH = language.GetActionString(Actions.flip_marquee_h),
                FlipV = language.GetActionString(Actions.flip_marquee_v),
                Rotate = language.MainWindow.HeaderMenu.Select.Get("rotate_marquee"),
                Rotate90 = language.MainWindow.HeaderMenu.Select.Get("rotate_marquee_90"),
                Rotate180 = language.MainWindow.HeaderMenu.Select.Get("rotate_marquee_180"),
                Rotate270 = language.MainWindow.HeaderMenu.Select.Get("rotate_marquee_270"),
                TransformMarquee = language.GetActionString(Actions.transform_marquee),
                Cut = language.GetActionString(Actions.cut),
                Copy = language.GetActionString(Actions.copy),
                Paste = language.GetActionString(Actions.paste),
                PasteNewLayer = language.GetActionString(Actions.paste_new_layer),
                Delete = language.GetActionString(Actions.delete),
                ModifySelection = language.Panels.CanvasEdit.Get("modify_selection"),
                SelectAll = language.GetActionString(Actions.select_all_marquee),
                DisableMarquee = language.GetActionString(Actions.disable_marquee),
                InverseMarquee = language.GetActionString(Actions.inverse_marquee),
                ModifyImage = language.Panels.CanvasEdit.Get("modify_image"),
                ShiftColorIndex = language.GetActionString(Actions.shift_color_index),
            });
        }
        /// <summary>
        /// Each flag is the current Value of that action's availability entry, read fresh on every
        /// rebuild.
        /// </summary>
        private void setMarqueeMenuEnabled()
        {
            MarqueeMenuEnabled.SetValue(new()
            {
                FlipH = actAvail.Get(Actions.flip_marquee_h).Value,
                FlipV = actAvail.Get(Actions.flip_marquee_v).Value,
                Rotate90 = actAvail.Get(Actions.rotate_marquee_90).Value,
                Rotate180 = actAvail.Get(Actions.rotate_marquee_180).Value,
                Rotate270 = actAvail.Get(Actions.rotate_marquee_270).Value,
                TransformMarquee = actAvail.Get(Actions.transform_marquee).Value,
                Cut = actAvail.Get(Actions.cut).Value,
                Copy = actAvail.Get(Actions.copy).Value,
                Paste = actAvail.Get(Actions.paste).Value,
                PasteNewLayer = actAvail.Get(Actions.paste_new_layer).Value,
                Delete = actAvail.Get(Actions.delete).Value,
                SelectAll = actAvail.Get(Actions.select_all_marquee).Value,
                DisableMarquee = actAvail.Get(Actions.disable_marquee).Value,
                InverseMarquee = actAvail.Get(Actions.inverse_marquee).Value,
                ShiftColorIndex = actAvail.Get(Actions.shift_color_index).Value,
            });
        }

        // ============================================================ ショートカットキーイベントハンドラ

        private void setMarqueeMenuShortcutKeys()
        {
            // Rebuilt on any shortcut change, with each text taken from GetKeyCodesString for the
            // matching action.
            MarqueeMenuShortcutKeys.SetValue(new()
            {
                FlipH = shortcutKeys.GetKeyCodesString(Actions.flip_marquee_h),
                FlipV = shortcutKeys.GetKeyCodesString(Actions.flip_marquee_v),
                Rotate90 = shortcutKeys.GetKeyCodesString(Actions.rotate_marquee_90),
                Rotate180 = shortcutKeys.GetKeyCodesString(Actions.rotate_marquee_180),
                Rotate270 = shortcutKeys.GetKeyCodesString(Actions.rotate_marquee_270),
                TransformMarquee = shortcutKeys.GetKeyCodesString(Actions.transform_marquee),
                Cut = shortcutKeys.GetKeyCodesString(Actions.cut),
                Copy = shortcutKeys.GetKeyCodesString(Actions.copy),
                Paste = shortcutKeys.GetKeyCodesString(Actions.paste),
                PasteNewLayer = shortcutKeys.GetKeyCodesString(Actions.paste_new_layer),
                Delete = shortcutKeys.GetKeyCodesString(Actions.delete),
                SelectAll = shortcutKeys.GetKeyCodesString(Actions.select_all_marquee),
                DisableMarquee = shortcutKeys.GetKeyCodesString(Actions.disable_marquee),
                InverseMarquee = shortcutKeys.GetKeyCodesString(Actions.inverse_marquee),
                ShiftColorIndex = shortcutKeys.GetKeyCodesString(Actions.shift_color_index),
            });
        }
    }
}
