/*
 * Turns a pressed key into either an editor action or a tool switch using the shortcut settings,
 * and formats assigned keys as readable text such as Ctrl+Shift+S.
 */
using System;
using System.Windows.Forms;

namespace SpriteEditor
{
	class ShortcutKeyManager
	{
		private EditorSettingsShortcutKeys shortcutKeys;
		private UiStateManager uiStateManager;
		private EditorActionProvider editorActions;

		public event Action EvChanged = () => {};

		public ShortcutKeyManager(ModelProvider models, UiStateManager uiStateManager, EditorActionProvider editorActions)
		{
			this.shortcutKeys = models.Settings.ShortcutKeys;
			this.uiStateManager = uiStateManager;
			this.editorActions = editorActions;
		}

		public void DoShortcut(Keys key)
		{
			// A key bound to an action takes priority; tool bindings are checked only when no
			// action matches.
			if (this.shortcutKeys.HasAction(key))
			{
				Actions action = this.shortcutKeys.GetAction(key);
				this.editorActions.Do(action);
			}
			else if (this.shortcutKeys.HasTool(key))
			{
				Tools[] tools = this.shortcutKeys.GetTools(key);
				if (tools.Length > 0)
				{
					//実行できなかったら切り替えは行わない。
					if (this.uiStateManager.EditorActionAvailability.EditorActionExecuting)
					{
						// Repeated presses cycle through the tools bound to one key: with tools
						// [A, B] and B current, index 1 wraps to 0 and A is chosen. A current tool
						// not in the list gives index -1, which selects the first tool.
						int currentToolIndex = Array.IndexOf(tools, this.uiStateManager.ToolMenu.CurrentTool);
						this.uiStateManager.ToolMenu.SetCurrentTool(tools[(currentToolIndex + 1) % tools.Length]);
					}
				}
			}
		}

		public string? GetKeyCodesString(Actions action)
		{
			return this.getKeyCodesString(this.shortcutKeys.GetKeyCodes(action));
		}
		public string? GetKeyCodesString(Tools tool)
		{
			Keys? key = this.shortcutKeys.GetKeyCode(tool);
			if(key == null) { return null; }
			return this.getKeyCodeString(key.Value);
		}

		/// <summary>
		/// Returns null when there are no keys; otherwise it joins each key's text with commas, for
		/// example Ctrl+C, Ctrl+Insert.
		/// </summary>
		private string? getKeyCodesString(Keys[] keys)
		{
			if (keys.Length == 0) { return null; }
			string text = "";
			for (int i = 0; i < keys.Length; i++)
			{
				if (i > 0) { text += ", "; }
				text += this.getKeyCodeString(keys[i]);
			}
			return text;
		}

		private string getKeyCodeString(Keys key)
		{
			string text = "";
			// Each modifier is written as a prefix and then cleared from the value, so ToString
			// sees only the base key; the prefixes always come in Ctrl, Shift, Alt order.
			if ((key & Keys.Control) == Keys.Control)
			{
				text += "Ctrl+";
				key &= ~Keys.Control;
			}
			if ((key & Keys.Shift) == Keys.Shift)
			{
				text += "Shift+";
				key &= ~Keys.Shift;
			}
			if ((key & Keys.Alt) == Keys.Alt)
			{
				text += "Alt+";
				key &= ~Keys.Alt;
			}
			return text + key.ToString();
		}
	}
}
