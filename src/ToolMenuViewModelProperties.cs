
/*
 * Keeps the tool menu's bindings for enablement, selected tool, tool names and shortcut text in
 * step with the UI state, language and shortcut services. Each source event is wired to one
 * setter, and all four setters run once at the end of the constructor so the menu starts with
 * current values. Names are looked up by string key in the language's tool name table, and
 * shortcut text by Tools value. Each object has one entry per menu tool, fifteen in both.
 */
namespace SpriteEditor
{
    internal class ToolMenuViewModelProperties
    {
        #region フィールド

        /// <summary>
        /// One flag for the whole menu, copied from ToolMenu.Enabled.
        /// </summary>
        public readonly BindingObject<bool>
            Enabled = new();

        /// <summary>
        /// The selected tool as reported by the tool menu state.
        /// </summary>
        public readonly BindingObject<Tools>
            CurrentTool = new();

        public readonly BindingObject<ToolMenuPropertiesToolNameString>
            ToolNames = new();

        public readonly BindingObject<ToolMenuPropertiesToolShortcutKeyString>
            ToolShortcuts = new();

        private LanguageProvidingService language;

        private UiStateManager uiStateManager;

        private ShortcutKeyManager shortcuts;

        #endregion

        /// <summary>
        /// Each service is stored in its field before its event is hooked, so a setter that runs on
        /// that event finds the field set.
        /// </summary>
        public ToolMenuViewModelProperties(
            ModelProvider models,
            ServiceProvider services
        )
        {
            this.language       = services.Language;
            this.language.EvChanged +=
                this.setStrings;

            this.uiStateManager = services.UiStateManager;
            // Enabled and the current tool come from two separate tool-menu events, so a tool
            // change does not recompute Enabled.
            this.uiStateManager.ToolMenu.EvEnabledChanged +=
                this.setEnabled;
            this.uiStateManager.ToolMenu.EvCurrentToolChanged +=
                this.setCurrentTool;
            this.shortcuts      = services.ShortcutKeyManager;
            // Any shortcut change rebuilds the shortcut strings for all tools at once.
            this.shortcuts.EvChanged +=
                this.setToolShortcuts;

            // Initial pass so all four bindings hold values before the first event.
            this.setEnabled();
            this.setCurrentTool();
            this.setStrings();
            this.setToolShortcuts();
        }


        #region メソッド

        private void setEnabled()
            => this.Enabled.SetValue(
                uiStateManager.ToolMenu.Enabled
            );
            

        private void setCurrentTool()
            => this.CurrentTool.SetValue(
                uiStateManager.ToolMenu.CurrentTool
            );
            

        /// <summary>
        /// Each property gets the string stored under its key; for example, DrawRectangle reads
        /// "draw_rectangle" and MarqueePen reads "marquee_pen".
        /// </summary>
        private void setStrings()
            => this.ToolNames.SetValue(new()
            {
                Pen                  = language.Tools.Names.Get( "pen"                        ),
                Eraser               = language.Tools.Names.Get( "eraser"                     ),
                Line                 = language.Tools.Names.Get( "line"                       ),
                DrawRectangle        = language.Tools.Names.Get( "draw_rectangle"             ),
                FillRectangle        = language.Tools.Names.Get( "fill_rectangle"             ),
                DrawEllipse          = language.Tools.Names.Get( "draw_ellipse"               ),
                FillEllipse          = language.Tools.Names.Get( "fill_ellipse"               ),
                Bucket               = language.Tools.Names.Get( "bucket"                     ),
                Eyedropper           = language.Tools.Names.Get( "eyedropper"                 ),
                Move                 = language.Tools.Names.Get( "move"                       ),
                RectangularMarquee   = language.Tools.Names.Get( "rectangular_marquee"        ),
                Hand
                    = language.Tools.Names.Get("hand"),
                Zoom                 = language.Tools.Names.Get( "zoom"                       ),
                MagicWand            = language.Tools.Names.Get( "magic_wand"                 ),
                MarqueePen           = language.Tools.Names.Get( "marquee_pen"                )
            });


        /// <summary>
        /// Passes a Tools value to GetKeyCodesString, where the other panels pass action ids.
        /// </summary>
        private void setToolShortcuts()
            => this.ToolShortcuts.SetValue(new()
            {
                Pen                  = shortcuts.GetKeyCodesString(Tools.Pen                        ),
                Eraser               = shortcuts.GetKeyCodesString(Tools.Eraser                     ),
                Line                 = shortcuts.GetKeyCodesString(Tools.Line                       ),
                DrawRectangle        = shortcuts.GetKeyCodesString(Tools.DrawRectangle             ),
                FillRectangle        = shortcuts.GetKeyCodesString(Tools.FillRectangle             ),
                DrawEllipse          = shortcuts.GetKeyCodesString(Tools.DrawEllipse               ),
                FillEllipse          = shortcuts.GetKeyCodesString(Tools.FillEllipse               ),
                Bucket               = shortcuts.GetKeyCodesString(Tools.Bucket                     ),
                Eyedropper           = shortcuts.GetKeyCodesString(Tools.Eyedropper                 ),
                Move                 = shortcuts.GetKeyCodesString(Tools.Move                       ),
                Hand                 = shortcuts.GetKeyCodesString(Tools.Hand                       ),
                Zoom                 = shortcuts.GetKeyCodesString(Tools.Zoom                       ),
                RectangularMarquee   = shortcuts.GetKeyCodesString(Tools.RectangularMarquee        ),
                MagicWand            = shortcuts.GetKeyCodesString(Tools.MagicWand                 ),
                MarqueePen           = shortcuts.GetKeyCodesString(Tools.MarqueePen                )
            });

        #endregion
    }
}
