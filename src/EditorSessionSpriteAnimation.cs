/*
 * Holds the sprite animation session state: a single player-enabled flag whose setter raises
 * EvEditorEnabledChanged only when the value actually changes.
 */
using System;
// v0.3.0 スプライトアニメーション
namespace SpriteEditor {
    internal class EditorSessionSpriteAnimation {
        [System.Text.Json.Serialization.JsonInclude]
        private bool player_enabled { get; set; } = false;

        [System.Text.Json.Serialization.JsonIgnore]
        public bool PlayerEnabled {
            get {
                return player_enabled;
            }
            set {
                if (value != player_enabled) {
                    player_enabled = value;
                    EvEditorEnabledChanged();
                }
            }
        }
        /// <summary>
        /// Starts as an empty delegate, so the setter can raise it with no subscribers and never
        /// hit null.
        /// </summary>
        public event Action EvEditorEnabledChanged = delegate { };
    }
}
