/*
 * Turns layer edits into canvas commands and runs them through the shared command executor. Most
 * edits first ask the command provider for the steps that land a floating selection, put those
 * steps ahead of their own command, and run them together in one DoRange call, so pixels lifted by
 * the marquee are committed before the layer tree changes. Where a new layer or folder goes
 * depends on the selector's current root and its current layer, where -1 means no layer is
 * current. The property setters send a command only when the new value differs from the stored
 * one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;

namespace SpriteEditor {
	internal class CanvasFacadeCommandLayerCollection {
		CanvasModels models;
		CanvasServices services;
		CanvasBaseState status;
		ILayerCollection lc;
		LayerSelector ls;
		CanvasMarquee marquee;
		ICanvasCommandExecutor cmdExe;
		CanvasTemporaryImage tempImg;
		CanvasGeneralCommandProvider cmdProvider;
		CanvasGeneralMethodProvider methods;

		/// <summary>
		/// Caches the models and services once, so every method works on the same layer collection,
		/// selector and executor instances.
		/// </summary>
		public CanvasFacadeCommandLayerCollection(CanvasModels models, CanvasServices services) {
			this.models = models;
			this.services = services;
			this.status = models.State;
			this.lc = models.LayerCollection;
			this.ls = models.LayerSelector;
			this.marquee = models.Marquee;
			this.tempImg = models.TemporaryImage;
			this.cmdExe = models.CommandExecutor;
			this.cmdProvider = services.CommandProvider;
			this.methods = services.MethodProvider;
		}


		public int CreateNewPaperLayer() {
			// Falls back to the root's own hash when no layer is current (-1), so the lookups
			// below act on the root itself.
			int id = ls.CurrentRoot.CurrentLayer != -1 ? ls.CurrentRoot.CurrentLayer : ls.CurrentRoot.Hash;
			var p = lc.GetLayerInfoAddress(id);
			ICanvasLayer current = lc.GetLayer(id);

			// A current paper hands the new layer its own slot in its parent. A current folder or
			// the root receives the new layer as its first child, at index 0.
			if (current.LayerType == LayerType.Paper) {
				return createNewPaperLayer(p.ParentID, p.Index);
			} else {
				return createNewPaperLayer(id, 0);
			}
		}
		private int createNewPaperLayer(int parentHash, int index) {
			// Builds a blank paper the size of the canvas at the origin, names it from the current
			// root, and returns its ID to the caller.
			string name = methods.GeneratePaperName(ls.CurrentRoot.Hash);
			CanvasLayerPaper l = new CanvasLayerPaper(status.Size, new GLTexture8(status.Size), Point.Empty);
			l.ActualState.Name = name;

			var cmd1 = cmdProvider.FinishMarqueeFloating_Land();
			var cmd2 = new CanvasCommandCreateLayer(models, l, parentHash, index);

			// The landing steps run before the create command in the same batch.
			cmdExe.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2 }).ToArray());

			return l.ID;
		}


		public int CreateNewFolderLayer() {
			int id = ls.CurrentRoot.CurrentLayer != -1 ? ls.CurrentRoot.CurrentLayer : ls.CurrentRoot.Hash;
			// With no current layer, the new folder goes inside the root as its first child.
			if (ls.CurrentRoot.CurrentLayer == -1) {
				return createNewFolderLayer(id, 0);
			}
			// Unlike paper creation, a current folder does not get the new folder inside it. The
			// new folder takes the current layer's slot in that layer's parent.
			var p = lc.GetLayerInfoAddress(id);

			return createNewFolderLayer(p.ParentID, p.Index);
		}

		private int createNewFolderLayer(int parentHash, int index) {
			string name = methods.GenerateFolderName(ls.CurrentRoot.Hash);
			CanvasLayerFolder l = new CanvasLayerFolder(status.Size);
			l.ActualState.Name = name;

			var cmd1 = cmdProvider.FinishMarqueeFloating_Land();
			var cmd2 = new CanvasCommandCreateLayer(models, l, parentHash, index);

			cmdExe.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2 }).ToArray());

			return l.ID;
		}


		/// <summary>
		/// Nothing happens when there is no root, no current layer, or an empty array.
		/// </summary>
		public void AddLayers(ICanvasLayerActual[] layers, int parentID, int index, bool selectLayers) {
			if (ls.CurrentRoot == null) {
				return;
			}
			if (ls.CurrentRoot.CurrentLayer == -1) {
				return;
			}
			if (layers.Length == 0) {
				return;
			}

			var cmd1 = cmdProvider.FinishMarqueeFloating_Land();

			List<ICanvasCommand> cmd2 = new List<ICanvasCommand>();
			int ii = 0;
			foreach (ICanvasLayerActual i in layers) {
				// The layers keep their array order from the given index. With index 2 and three
				// layers, they land at indexes 2, 3 and 4 under parentID.
				cmd2.Add(new CanvasCommandAddLayer(lc, ls, i, parentID, index + ii));
				ii++;
			}

			cmdExe.DoRange(cmd1.Concat(cmd2).ToArray());

			// Selection is applied after the commands run: the first added layer becomes current
			// and the rest become checked.
			if (selectLayers) {
				ls.CurrentRoot.SetCurrentLayer(layers[0].ID);
				ls.CurrentRoot.SetCheckedLayers(layers.Skip(1).Select(x => x.ID).ToArray());
			}
		}



		public void Delete() {
			if (!CanDelete()) {
				return;
			}

			var cmd1 = cmdProvider.FinishMarqueeFloating_Land();
			var cmd2 = new CanvasCommandDeleteLayers(models);

			cmdExe.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2 }).ToArray());
		}
		public bool CanDelete() {
			if (ls.CurrentRoot == null) {
				return false;
			}

			return methods.CanDelete(ls.CurrentRoot.Hash);
		}

		/// <summary>
		/// Runs as a single command, with no landing step before it.
		/// </summary>
		public void MoveLayers(int moveToParentHash, int moveToIndex) {
			cmdExe.Do(new CanvasCommandMoveLayers(models, moveToParentHash, moveToIndex));
		}

		public void MergeDown() {
			if (!CanMergeDown()) {
				return;
			}

			// The current layer and the next entry in the root's ID list are merged. With ids [5,
			// 8, 3] and current 8, index is 1, layer 8 is copied onto layer 3, and the same delete
			// command that Delete uses follows.
			int[] ids = lc.GetLayerIDs(ls.CurrentRoot.Hash);
			int index = Array.IndexOf(ids, ls.CurrentRoot.CurrentLayer);
			ICanvasLayerPaper l1 = lc.GetPaperLayer(ids[index]);
			ICanvasLayerPaper l2 = lc.GetPaperLayer(ids[index + 1]);

			var baseTexArgs = l1.BaseImage.GetOriginalTexture();

			// Unlike most edits here, the marquee is landed and also disabled before the merge.
			var cmd1 = cmdProvider.FinishMarqueeFloating_LandAndDisable();
			// The source texture is also its own mask. It is drawn at its original location over
			// its full rectangle into the lower paper's base image.
			var cmd2 = new CanvasCommandCopyTextureWithMaskToBase(models, l2.ID, baseTexArgs.Texture, baseTexArgs.Texture, baseTexArgs.Location, new Rectangle(Point.Empty, baseTexArgs.Texture.Size));
			var cmd3 = new CanvasCommandDeleteLayers(models);

			cmdExe.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2, cmd3 })
				.ToArray()
			);
		}
		/// <summary>
		/// A merge is allowed only with a root, no checked layers, a current layer present and not
		/// last in the list, both layers paper, and both at the same depth.
		/// </summary>
		public bool CanMergeDown() {
			if (ls.CurrentRoot == null) {
				return false;
			}

			if (ls.CurrentRoot.CheckedLayers.Count > 0) {
				return false;
			}

			int[] ids = lc.GetLayerIDs(ls.CurrentRoot.Hash);

			int index = Array.IndexOf(ids, ls.CurrentRoot.CurrentLayer);
			if (index == -1) {
				return false;
			}
			// Blocks the last entry, which has nothing below it. With three IDs, index 2 equals
			// Length - 1 and the result is false.
			if (index >= ids.Length - 1) {
				return false;
			}

			if (lc.GetLayer(ids[index]).LayerType != LayerType.Paper) {
				return false;
			}
			if (lc.GetLayer(ids[index+1]).LayerType != LayerType.Paper) {
				return false;
			}
			int d1 = methods.GetLayerInfoDepth(ids[index]);
			int d2 = methods.GetLayerInfoDepth(ids[index+1]);

			return d1 == d2;
		}


		/// <summary>
		/// Each setter compares against the stored state first, so an unchanged value sends no
		/// command to the executor.
		/// </summary>
		public void SetLayerInfoName(int layerHash, string name) {
			ICanvasLayerActual layer = lc.GetActualLayer(layerHash);

			if (name != layer.ActualState.Name) {
				cmdExe.Do(new CanvasCommandSetLayerName(models, layer, name));
			}
		}
		public void SetLayerInfoAlpha(int layerHash, float alpha) {
			ICanvasLayerActual layer = lc.GetActualLayer(layerHash);

			if (alpha != layer.ActualState.Alpha) {
				cmdExe.Do(new CanvasCommandSetLayerAlpha(models, layer, alpha));
			}
		}
		public void SetLayerInfoBlendMode(int layerHash, BlendMode blendMode) {
			ICanvasLayerActual layer = lc.GetActualLayer(layerHash);

			if (blendMode != layer.ActualState.BlendMode) {
				cmdExe.Do(new CanvasCommandSetLayerBlendMode(models, layer, blendMode));
			}
		}
		public void SetLayerInfoIsTransparentLocked(int layerHash, bool isTransparentLocked) {
			// Transparent locking is read from a paper layer's state, not from the general layer
			// state the other setters use.
			ICanvasLayerPaper layer = lc.GetPaperLayer(layerHash);

			if (isTransparentLocked != layer.PaperState.IsTransparentLocked) {
				cmdExe.Do(new CanvasCommandSetLayerIsTransparentLocked(models, layer, isTransparentLocked));
			}
		}
		public void SetLayerInfoIsClipping(int layerHash, bool isClipping) {
			ICanvasLayerActual layer = lc.GetActualLayer(layerHash);

			if (isClipping != layer.ActualState.IsClipping) {
				cmdExe.Do(new CanvasCommandSetLayerIsClipping(models, layer, isClipping));
			}
		}



		public void TranslateBaseTexture(Point movement, string id) {
			// Moving base textures is refused while the marquee holds an attached layer.
			if (ls.CurrentRoot.HasMarqueeAttachedLayer()) {
				return;
			}

			cmdExe.Do(new CanvasCommandTranslatePapers(models, movement, id));
		}
		/// <summary>
		/// Returns without effect unless the hash names a paper layer. The rectangle is clamped to
		/// the canvas, and the temporary mask is filled into that layer's base image with the given
		/// color at the clamped location.
		/// </summary>
		public void CopyTextureFromTemporaryToMain(int layerHash, Rectangle rect, byte color) {
			if (!lc.ContainsPaperLayer(layerHash)) {
				return;
			}

			rect = Nztk.Clamp(rect, new Rectangle(Point.Empty, status.Size));
			CanvasCommandFillMaskToBase command = new CanvasCommandFillMaskToBase(models, layerHash, tempImg.Mask, rect.Location, rect, color);
			cmdExe.Do(command);
		}

	}
}
