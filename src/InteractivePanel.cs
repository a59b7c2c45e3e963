/*
 * Sorts key presses on a panel into three groups: modifier keys (Shift, Ctrl, Alt), navigation
 * keys (Enter, Space, arrows) and all other keys, which are treated as shortcuts. Each down or up
 * event first calls a virtual hook for subclasses, then raises the matching public event. A set of
 * held keys marks auto-repeated key downs. Modifier key downs therefore fire once per press, while
 * navigation and shortcut downs fire on each repeat.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace SpriteEditor
{
    internal class InteractivePanel : AdvancedPanel
    {
        #region アクションのイベント登録
        /// <summary>
        /// Initialised with empty handlers so the events can be raised without a null check.
        /// </summary>
        public event Action<EditorKeyEventArgs> EvModifierKeyDown = (a) => { };
        public event Action<EditorKeyEventArgs> EvModifierKeyUp = (a) => { };
        public event Action<EditorKeyEventArgs> EvNavigationKeyDown = (a) => { };
        public event Action<EditorKeyEventArgs> EvNavigationKeyUp = (a) => { };
        public event Action<EditorKeyEventArgs> EvShortcutKeyDown = (a) => { };
        public event Action<EditorKeyEventArgs> EvShortcutKeyUp = (a) => { };
        #endregion
        #region キー情報の保持
        private Keys[] modifierKeys = new Keys[] { Keys.ShiftKey, Keys.ControlKey, Keys.Menu, };
        private Keys[] navigationKeys = new Keys[] { Keys.Enter, Keys.Space, Keys.Left, Keys.Right, Keys.Up, Keys.Down, };
        private HashSet<Keys> downKeys = new();
        #endregion
        /// <summary>
        /// Returning true routes these keys to OnKeyDown instead of letting the form use them to
        /// move focus or click buttons. keyData includes modifiers, so Shift+Left matches none of
        /// these checks and falls to the base rule.
        /// </summary>
        protected override bool IsInputKey (Keys keyData)
        {
            // 特殊キーをオーバーライド時への登録
            if (keyData == Keys.Enter) { return true; }
            if (keyData == Keys.Space) { return true; }
            if (keyData == Keys.Left) { return true; }
            if (keyData == Keys.Right) { return true; }
            if (keyData == Keys.Up) { return true; }
            if (keyData == Keys.Down) { return true; }
            // 標準のオーバーライド
            return base.IsInputKey(keyData);
        }
        protected override void OnKeyDown (KeyEventArgs e)
        {      
            // 元イベント
            base.OnKeyDown(e);

            // キーイベント発行
            EditorKeyEventArgs keyArgs = new EditorKeyEventArgs(
                e.KeyCode, 
                e.KeyData, 
                e.KeyValue, 
                e.Modifiers, 
                e.Alt, 
                e.Control, 
                e.Shift, 
                downKeys.Contains(e.KeyCode));
            // KeyRepeat was read before this add. The first down finds the key absent (false);
            // auto-repeat downs find it present (true).
            if (!downKeys.Contains(e.KeyCode)) { downKeys.Add(e.KeyCode); }
            if (modifierKeys.Contains(e.KeyCode)) {
                if (!keyArgs.KeyRepeat) {
                    OnModifierKeyDown(keyArgs);
                    EvModifierKeyDown(keyArgs);
                }
                // Handled is set on every modifier key down, repeats included.
                e.Handled = true;
                return;
            }
            if (navigationKeys.Contains(e.KeyCode)) { 
                OnNavigationKeyDown(keyArgs); 
                EvNavigationKeyDown(keyArgs);
                return;
            }
            OnShortcutKeyDown(keyArgs); 
            EvShortcutKeyDown(keyArgs);
        }
        protected override void OnKeyUp (KeyEventArgs e)
        {
            // 元イベント
            base.OnKeyUp(e);

            // キーイベント(アップ)
            EditorKeyEventArgs keyArgs = new EditorKeyEventArgs(
                e.KeyCode, 
                e.KeyData, 
                e.KeyValue, 
                e.Modifiers, 
                e.Alt, 
                e.Control, 
                e.Shift, 
                false);
            // Up events always report KeyRepeat false. Removing the key lets its next down count
            // as a fresh press.
            if (downKeys.Contains(e.KeyCode)) { downKeys.Remove(e.KeyCode); }
            if (modifierKeys.Contains(e.KeyCode)) { 
                OnModifierKeyUp(keyArgs); 
                EvModifierKeyUp(keyArgs);
                e.Handled = true;
                return;
            }
            if (navigationKeys.Contains(e.KeyCode)) { 
                OnNavigationKeyUp(keyArgs); 
                EvNavigationKeyUp(keyArgs);
                return;
            }
            OnShortcutKeyUp(keyArgs);
            EvShortcutKeyUp(keyArgs);
        }

        protected virtual void OnModifierKeyDown (EditorKeyEventArgs e) { }
        protected virtual void OnModifierKeyUp (EditorKeyEventArgs e) { }
        protected virtual void OnNavigationKeyDown (EditorKeyEventArgs e) { }
        protected virtual void OnNavigationKeyUp (EditorKeyEventArgs e) { }
        protected virtual void OnShortcutKeyDown (EditorKeyEventArgs e) { }
        protected virtual void OnShortcutKeyUp (EditorKeyEventArgs e) { }
    }
}
