/*
 * Builds a debugging drop-down whose captions are set once and are not tied to the language
 * binding. Each item's click forwards to one method of the debug view model.
 */
using System.Windows.Forms;
using SpriteEditor.ViewModel;

namespace SpriteEditor {
	internal class MainMenuDebug : ToolStripMenuItem {
		private ToolStripMenuItem itemUndoList = new ToolStripMenuItem();
		private ToolStripMenuItem itemRedoList = new ToolStripMenuItem();
		private ToolStripMenuItem itemFocusCheck = new ToolStripMenuItem();
		private ToolStripMenuItem itemAnalyzeDrawnRect = new ToolStripMenuItem();
		private ToolStripMenuItem itemActiveTexture = new ToolStripMenuItem();
		private ToolStripMenuItem itemResetShortcutKeys = new ToolStripMenuItem();
		private ToolStripMenuItem itemGeneral = new ToolStripMenuItem();

		public MainMenuDebug(MainMenuDebugViewModel vm) {
			// The captions are literal strings, so a language change leaves this menu unchanged.
			this.Text = "デバッグ";

			this.itemUndoList.Text = "Undoリスト表示";
			this.itemUndoList.Click += (x, y) => { vm.ShowUndoList(); };

			this.itemRedoList.Text = "Redoリスト表示";
			this.itemRedoList.Click += (x, y) => { vm.ShowRedoList(); };

			this.itemFocusCheck.Text = "フォーカス表示";
			this.itemFocusCheck.Click += (x, y) => { };

			this.itemAnalyzeDrawnRect.Text = "描画範囲";
			this.itemAnalyzeDrawnRect.Click += (x, y) => { vm.AnalyzeDrawnRect(); };

			this.itemActiveTexture.Text = "アクティブテクスチャ一覧";
			this.itemActiveTexture.Click += (x, y) => { vm.ShowActiveTextures(); };


			this.itemResetShortcutKeys.Text = "ショートカットキーのリセット";
			this.itemResetShortcutKeys.Click += (x, y) => { vm.ResetShortcutKeySettings(); };

			this.itemGeneral.Text = "色々";
			this.itemGeneral.Click += (x, y) => { vm.General(); };

			// The order of Add calls is the display order from top to bottom.
			this.DropDownItems.Add(this.itemUndoList);
			this.DropDownItems.Add(this.itemRedoList);
			this.DropDownItems.Add(this.itemFocusCheck);
			this.DropDownItems.Add(this.itemAnalyzeDrawnRect);
			this.DropDownItems.Add(this.itemActiveTexture);
			this.DropDownItems.Add(this.itemResetShortcutKeys);
			this.DropDownItems.Add(this.itemGeneral);
		}
	}
}
