/*
 * Holds the palette panel's bindable state and keeps each value in step with the services it comes
 * from. The constructor wires each source event to a setter, then calls the setters once so the
 * bindings hold current values before any event fires; Focused is first set when the focused panel
 * changes. Each setter rebuilds its whole value object and hands it to SetValue, so a change in
 * one source refreshes every field of that object. Enabled mixes the editor mode, the palette's
 * enabled flag and per-action availability. MarqueeEnabled follows the current canvas's palette
 * marquee.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SpriteEditor
{
    internal class PaletteViewModelProperties
    {
        #region フィールド

        /// <summary>
        /// Public bindings the view reads; each is replaced as a whole by one of the private
        /// setters.
        /// </summary>
        public readonly BindingObject<bool> Focused = new();
        public readonly BindingObject<PalettePropertiesEnabled> Enabled = new();
        public readonly BindingObject<PalettePropertiesString> Strings = new();
        public readonly BindingObject<PalettePropertiesShortcutKeyString> ShortcutKeyStrings = new();
        public readonly BindingObject<UiStatePaletteToolType> CurrentTool = new();
        public readonly BindingObject<Size> ChipSize = new();
        public readonly BindingObject<EditorDuoColorStyle> TransparentPattern = new();
        public readonly BindingObject<bool> MarqueeEnabled = new();

        /// <summary>
        /// References kept so the setters can re-read state whenever their events fire.
        /// </summary>
        private EditorSettings settings;

        private LanguageProvidingService language;

        private ShortcutKeyManager shortcutKeys;

        private UiStateManager uiStateManager;

        private UiStateManagerEditorActionAvailability actAvail;

        private ReadOnlyCanvasSlot current;

        #endregion




        #region コンストラクタ

        public PaletteViewModelProperties(
            ModelProvider models,
            ServiceProvider services
        )
        {
            this.uiStateManager = services.UiStateManager;

            // Focused is true only while the main window reports the palette panel as focused.
            uiStateManager.MainWindow.EvFocusedPanelChanged += setFocused;

            // Mode and the palette's enabled flag both feed setEnabled; either change recomputes
            // every flag in Enabled.
            uiStateManager.EvModeChanged +=
                this.setEnabled;
            uiStateManager.Palette.EvEnabledChanged +=
                this.setEnabled;
            this.actAvail =
                uiStateManager.EditorActionAvailability
            ;
            // setEnabled reads these availability values, so a change in any of the four
            // recomputes the whole Enabled object.
            this.actAvail.Get(Actions.cut_colors).EvChanged +=
            setEnabled;
            this.actAvail.Get(Actions.copy_colors).EvChanged +=
            setEnabled;
            this.actAvail.Get(Actions.paste_colors).EvChanged +=
            setEnabled;
            this.actAvail.Get(Actions.delete_colors).EvChanged +=
            setEnabled;

            this.language = services.Language;
            this.language.EvChanged +=
                this.setStrings;

            this.shortcutKeys = services.ShortcutKeyManager;
            this.shortcutKeys.EvChanged +=
                this.setShortcutKeyStrings
            ;

            this.settings = models.Settings;
            this.settings.Palette.EvChipSizeChanged +=
                this.setChipSize;
            this.settings.Palette.EvTransparentPatternChanged +=
                this.setTransparentPattern;

            this.uiStateManager.Palette.EvCurrentToolChanged +=
                this.setCurrentTool;

            // Marquee state depends on the canvas in the slot, so a canvas change, emptying or a
            // marquee update all make setMarqueeEnabled re-read it.
            this.current = services
                .UiStateManager.CurrentCanvas.Slot;
            current.EvChanged += this.setMarqueeEnabled;
            current.EvEmptied += this.setMarqueeEnabled;
            current.EvPaletteMarqueeUpdated += setMarqueeEnabled;

            // Initial pass, run after all subscriptions, so the bindings match the services at
            // construction.
            this.setEnabled();
            this.setStrings();
            this.setShortcutKeyStrings();
            this.setCurrentTool();
            this.setChipSize();
            this.setTransparentPattern();
            this.setMarqueeEnabled();
        }


        #endregion




        #region メソッド

        private void setFocused()
            => Focused.SetValue(
                uiStateManager.MainWindow.FocusedPanel
                    == FocusedPanelType.Palette
            );


        /// <summary>
        /// Cursor, both marquee tools and both settings entries share one flag that is true only in
        /// Normal mode. List copies the palette's own enabled flag. The colour and select-colour
        /// entries copy their action availability values, which are not combined with the mode
        /// here.
        /// </summary>
        private void setEnabled()
        {
            var editEnabled =
                uiStateManager.Mode == UiStateEditorModeType.Normal;

            Enabled.SetValue(new()
            {
                List = uiStateManager.Palette.Enabled ,
                Cursor
                    = editEnabled ,
                MarqueeSlide
                    = editEnabled ,
                MarqueeFloat
                    = editEnabled ,
                DuplicateColors
                    = actAvail.Get(Actions.duplicate_colors).Value,
                CutColors
                    = actAvail.Get(Actions.cut_colors).Value,
                CopyColors
                    = actAvail.Get(Actions.copy_colors).Value,
                PasteColors
                    = actAvail.Get(Actions.paste_colors).Value,
                DeleteColors
                    = actAvail.Get(Actions.delete_colors).Value
                ,
                EditorSettings
                    = editEnabled ,
                LayoutSettings
                    = editEnabled
                ,
                SelectColorUp
                    = actAvail.Get(Actions.select_color_up).Value,
                SelectColorLeft
                    = actAvail.Get(Actions.select_color_left).Value,
                SelectColorDown
                    = actAvail.Get(Actions.select_color_down).Value,
                SelectColorRight
                    = actAvail.Get(Actions.select_color_right).Value
            });
        }


        /// <summary>
        /// Copies the palette tool from the UI state each time that tool changes.
        /// </summary>
        private void setCurrentTool()
            => CurrentTool.SetValue(
                uiStateManager.Palette.CurrentTool
            );
            

        /// <summary>
        /// Chip size and transparent pattern are plain copies of the palette settings.
        /// </summary>
        private void setChipSize()
            => ChipSize.SetValue(
                settings.Palette.ChipSize
            );


        private void setTransparentPattern()
            => TransparentPattern.SetValue(
                settings.Palette.TransparentPattern
            );


        /// <summary>
        /// Tool and menu labels are looked up by key in the palette panel's string table; action
        /// labels are looked up by action id through GetActionString.
        /// </summary>
        private void setStrings()
        {
            this.Strings.SetValue(new()
            {
                Cursor
                    = language.Panels.Palette.Get("tool_cursor") ,
                MarqueeSlide
                    = language.Panels.Palette.Get("tool_marquee_slide") ,
                MarqueeFloat
                    = language.Panels.Palette.Get("tool_marquee_float") ,
                DuplicateColors
                    = language.GetActionString(Actions.duplicate_colors),
                CutColors
                    = language.GetActionString(Actions.cut        ),
                CopyColors
                    = language.GetActionString(Actions.copy       ),
                PasteColors
                    = language.GetActionString(Actions.paste      ),
                DeleteColors
                    = language.GetActionString(Actions.delete     ),
                EditorSettings
                    = language.Panels.Palette.Get("editor_settings"),
                LayoutSettings
                    = language.Panels.Palette.Get("layout_settings"),
                SelectColorActions
                    = language.Panels.Palette.Get("select_color_actions"),
                SelectColorUp
                    = language.GetActionString(Actions.select_color_up),
                SelectColorLeft
                    = language.GetActionString(Actions.select_color_left),
                SelectColorDown
                    = language.GetActionString(Actions.select_color_down),
                SelectColorRight
                    = language.GetActionString(Actions.select_color_right)
            });
        }


        /// <summary>
        /// Only the four select-colour directions get shortcut text; the other members of the new
        /// object keep their default values.
        /// </summary>
        private void setShortcutKeyStrings()
            => this.ShortcutKeyStrings.SetValue(new()
            {
                SelectColorUp
                    = shortcutKeys.GetKeyCodesString(
                        Actions.select_color_up
                    ),
                SelectColorLeft
                    = shortcutKeys.GetKeyCodesString(
                        Actions.select_color_left
                    ),
                SelectColorDown
                    = shortcutKeys.GetKeyCodesString(
                        Actions.select_color_down
                    ),
                SelectColorRight
                    = shortcutKeys.GetKeyCodesString(
                        Actions.select_color_right
                    )
            });


        /// <summary>
        /// With no canvas the marquee is reported off; otherwise it mirrors Palette.Marquee.Enabled
        /// of the current canvas.
        /// </summary>
        private void setMarqueeEnabled()
        {
            if (current.Canvas == null)
            { MarqueeEnabled.SetValue(false); return; }

            MarqueeEnabled.SetValue(
                current.Canvas.Palette.Marquee.Enabled
            );
        }

        #endregion
    }
}
