/*
 * Applies clipboard objects to a canvas through its command interface: marquee contents, layers,
 * palette colors, frames and sprites. Marquee and layer pastes need a current root with a selected
 * layer, where -1 means none. Every paste except sprites refreshes the canvas afterwards.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SpriteEditor.Application;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Tool;

namespace SpriteEditor.Application {
  internal class PasteAppHelper {
    private CurrentTool currentTool;

    public PasteAppHelper(CurrentTool currentTool) {
      this.currentTool = currentTool;
    }

    public void PasteMarquee(ICanvas canvas, LayerCopyObject obj) {
      var info = obj.CreateMarqueeInformation(canvas);
      // Nothing happens when the copy object yields no marquee information or no layer is
      // selected.
      if(info != null && canvas.LayerSelector.CurrentRoot != null && canvas.LayerSelector.CurrentRoot.CurrentLayer != -1) {
        // A per-layer texture map is pasted as it is; a single texture is keyed to the current
        // layer's ID.
        if(info.AttachedTextures != null) {
          canvas.Cmd.Marquee.Paste(info.MarqueeMask, info.MarqueeLocation, info.AttachedTextures);
        } else if(info.AttachedTextureForSingle != null) {
          int lid = canvas.LayerSelector.CurrentRoot.CurrentLayer;
          var dic = new Dictionary<int, IReadOnlyGLTexture8>{{lid, info.AttachedTextureForSingle}};
          canvas.Cmd.Marquee.Paste(info.MarqueeMask, info.MarqueeLocation, dic);
        }
        canvas.Refresh();
        // After pasting, the tool switches to the rectangular marquee unless the current tool can
        // already move the marquee.
        if(!currentTool.IsMarqueeTranslatableTool()) currentTool.Set(Tools.RectangularMarquee);
      }
    }

    public void PasteLayers(ICanvas canvas, LayerCopyObject copyObj) {
      if(canvas.LayerSelector.CurrentRoot != null && canvas.LayerSelector.CurrentRoot.CurrentLayer != -1) {
        // Any active marquee is disabled before the layers are inserted.
        canvas.Cmd.Marquee.Disable();
        var datum = copyObj.CreateLayers(canvas);
        // If the current layer is a folder, the pasted layers go into it at index 0. Otherwise
        // they go into the current layer's parent at the current layer's index.
        if(canvas.Layers.GetLayerInfoLayerType(canvas.LayerSelector.CurrentRoot.CurrentLayer) == LayerType.Folder) {
          canvas.Cmd.Layers.AddLayers(datum, canvas.LayerSelector.CurrentRoot.CurrentLayer, 0, true);
        } else {
          var addr = canvas.Layers.GetLayerInfoAddress(canvas.LayerSelector.CurrentRoot.CurrentLayer);
          canvas.Cmd.Layers.AddLayers(datum, addr.ParentID, addr.Index, true);
        }
        canvas.Refresh();
      }
    }

    public void PasteColors(ICanvas canvas, PaletteCopyObject copyObj) {
      canvas.Cmd.Palette.PasteColors(copyObj.Mask, copyObj.Location, copyObj.Colors);
      canvas.Refresh();
    }

    public void PasteFrames(ICanvas canvas, FrameCopyObject copyObj) {
      var frames = copyObj.CreateFrames(canvas);
      // Frames are inserted right after the current one; the selection moves to the first pasted
      // frame and the rest are checked. For example, with current index 2 and three pasted frames,
      // they are inserted at 3, the current index becomes 3, and indexes 4 and 5 are checked.
      canvas.Cmd.Frames.AddFrames(canvas.FrameSelector.CurrentIndex + 1, frames);
      canvas.Refresh();
      canvas.FrameSelector.SetCurrentFrameIndex(canvas.FrameSelector.CurrentIndex + 1);
      var indexes = Enumerable.Range(canvas.FrameSelector.CurrentIndex + 1, frames.Length - 1).ToArray();
      canvas.FrameSelector.SetCheckedFrameIndexes(indexes);
    }

    public void PasteSprites(ICanvas canvas, SpriteCopyObject copyObj) {
      // Sprites are added with the copied cell size; unlike the other pastes, no refresh follows.
      canvas.Cmd.SpriteFrames.AddSprites(copyObj.Size, copyObj.Sprites);
    }

  }
}
