/*
 * Edits the ordered list of sprite frames through executor commands. New sprites go right after
 * the current sprite, or at the end when none is current. A root layer ID of -1 on an incoming
 * sprite is replaced by the current root's hash, or stays -1 when there is no root. Position 0
 * uses the first sprite command; every other position uses insertion.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace SpriteEditor {
	internal class CanvasFacadeCommandSpriteFrameCollection {
		private LayerCollection lc;
		private LayerSelector ls;
		private SpriteFrameCollection sfc;
		private SpriteFrameSelector sfs;
		private CanvasCommandExecutor cmdExe;
		private CanvasGeneralCommandProvider cmdProvider;

		public CanvasFacadeCommandSpriteFrameCollection(CanvasModels models, CanvasServices services) {
			this.lc = models.LayerCollection;
			this.ls = models.LayerSelector;
			this.sfc = models.SpriteFrameCollection;
			this.sfs = models.SpriteFrameSelector;
			this.cmdExe = models.CommandExecutor;
			this.cmdProvider = services.CommandProvider;
		}

		public void SetFirstSprite(Size size, CanvasSpriteFrame sprite) {
			if (sprite.RootLayerID == -1) {
				sprite.RootLayerID = ls.CurrentRoot != null ? ls.CurrentRoot.Hash : -1;
			}

			var cmd = new CanvasCommandSetFirstSprite(size, sprite, sfc, sfs);
			cmdExe.Do(cmd);
		}
		public void AddSprite(CanvasSpriteFrame sprite) {
			// Returns without effect on an empty collection. The first sprite is added through
			// SetFirstSprite or AddSprites.
			if (sfc.Sprites.Count == 0) {
				return;
			}

			if (sprite.RootLayerID == -1) {
				sprite.RootLayerID = ls.CurrentRoot != null ? ls.CurrentRoot.Hash : -1;
			}

			int i = sfs.CurrentSpriteIndex != -1 ? sfs.CurrentSpriteIndex + 1 : sfc.Sprites.Count;
			var cmd = new CanvasCommandInsertSprite(i, sprite, sfc, sfs);
			cmdExe.Do(cmd);

			// The new sprite is made current after the command runs.
			sfs.SetCurrentByIndex(i);
		}
		public void AddSprites(Size size, CanvasSpriteFrame[] sprites) {
			if (sprites.Length == 0) {
				return;
			}

			List<ICanvasCommand> cmdList = new List<ICanvasCommand>();
			int index = sfs.CurrentSpriteIndex != -1 ? sfs.CurrentSpriteIndex + 1 : sfc.Sprites.Count;

			for (int i = 0; i < sprites.Length; i++) {
				int j = index + i;
				if (sprites[i].RootLayerID == -1) {
					sprites[i].RootLayerID = ls.CurrentRoot != null ? ls.CurrentRoot.Hash : -1;
				}

				// Only the slot at 0 uses the first sprite command. With an empty collection and
				// no current sprite, sprite 0 goes through SetFirstSprite and the rest are
				// inserted at 1, 2 and so on.
				if (j == 0) {
					cmdList.Add(new CanvasCommandSetFirstSprite(size, sprites[i], sfc, sfs));
				} else {
					cmdList.Add(new CanvasCommandInsertSprite(j, sprites[i], sfc, sfs));
				}
			}

			cmdExe.DoRange(cmdList.ToArray());
		}

		public void DeleteSprite() {
			if (sfs.CurrentSpriteIndex != -1) {
				List<ICanvasCommand> cmdList = new List<ICanvasCommand>();
				// Checked indexes and the current index are sorted from high to low, so each
				// removal leaves the lower indexes valid. For example, checked [1, 4, 2] with
				// current 3 gives 4, 3, 2, 1.
				int[] indexes = sfs.CheckedSpriteIndexes.Concat(new int[] { sfs.CurrentSpriteIndex }).OrderByDescending(x => x).ToArray();
				for (int i = 0; i < indexes.Length; i++) {
					// Each remove command is given the sprite object, looked up before any removal
					// runs.
					cmdList.Add(new CanvasCommandRemoveSprite(sfc.Sprites[indexes[i]], sfc, sfs));
				}
				cmdExe.DoRange(cmdList.ToArray());
			}
		}

		public void MoveSprites(int index) {
			CanvasCommandMoveSprites cmd = new CanvasCommandMoveSprites(index, sfc, sfs);
			cmdExe.Do(cmd);
		}
	}
}
