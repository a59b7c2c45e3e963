/*
 * Writes a canvas to disk either as a flat image or in the canvas format, chosen by whether the
 * image storage accepts the path. Save reuses the canvas's own path once it has been saved;
 * otherwise it falls back to SaveAs and its dialog. Both end in save, which prepares the canvas,
 * warns before an image format would drop content, writes the file, then finalizes the canvas with
 * the path and records the folder and the recent file.
 */
using SpriteEditor.Infrastructure;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Dialog;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Resources;

namespace SpriteEditor.Application {
  internal class CanvasSaveAppHelper {
    private EditorSettings settings;
    private DialogService dialog;
    private RecentFilesService recentFiles;
    private IImageStorage imageStorage;
    private ICanvasStorage canvasStorage;

    public CanvasSaveAppHelper(EditorSettings settings, DialogService dialog, RecentFilesService recentFiles, IImageStorage imageStorage, ICanvasStorage canvasStorage) {
      this.settings = settings;
      this.dialog = dialog;
      this.recentFiles = recentFiles;
      this.imageStorage = imageStorage;
      this.canvasStorage = canvasStorage;
    }

    public bool Save(ICanvas canvas) {
      if(canvas.HasBeenSaved) return save(canvas, canvas.FilePath);
      return SaveAs(canvas);
    }

    public bool SaveAs(ICanvas canvas) {
      var res = dialog.ShowSave(SqFileType.Canvas, canvas.FilePath);
      if(res.IsOK && save(canvas, res.FilePath)) return true;
      return false;
    }

    /// <summary>
    /// SetupSaveProcess runs before any check, including for saves that are later declined or fail.
    /// FinalizeSaveProcess and the session and recent-file updates run only after a successful
    /// write.
    /// </summary>
    private bool save(ICanvas canvas, FilePath filePath) {
      canvas.SetupSaveProcess();
      if(imageStorage.IsSupported(filePath)) {
        if(!canSafelySaveAsImage(canvas)) {
          var msg = getConfirmationTextAboutLossyContent(canvas, filePath);
          // Any answer other than Yes cancels the save before anything is written.
          if(dialog.Show(SqDialogButtonType.YesNo, msg) != SqDialogResult.Yes) return false;
        }
        try {
          imageStorage.Save(canvas.ViewTexture, filePath);
        } catch {
          dialog.ShowError(SqDialogButtonType.OK, Text.Error_FileSaveFailed);
          return false;
        }
      } else {
        // A path neither storage accepts gets the "spcv" extension and is then written with the
        // canvas storage.
        if(!canvasStorage.IsSupported(filePath)) filePath.SetExtension("spcv");
        try {
          canvasStorage.Save(canvas, filePath);
        } catch {
          dialog.ShowError(SqDialogButtonType.OK, Text.Error_FileSaveFailed);
          return false;
        }
      }
      canvas.FinalizeSaveProcess(filePath);
      settings.Session.LastSavedDirectoryPath = filePath.DirectoryPath;
      recentFiles.Add(filePath);
      return true;
    }


    // 複数のレイヤーやフレームを持つ描画データを画像形式で保存する場合は確認メッセージを出す
    private bool canSafelySaveAsImage(ICanvas canvas) => !hasMultiLayers(canvas) && !hasMultiFrames(canvas) && !hasSprites(canvas);
    /// <summary>
    /// Only more than two layer hashes count as multiple layers, so a canvas with exactly two
    /// passes this check.
    /// </summary>
    private bool hasMultiLayers(ICanvas canvas) => canvas.Layers.GetAllLayerHashes().Length > 2;
    private bool hasMultiFrames(ICanvas canvas) => canvas.AnimationType == CanvasAnimationType.Frame && canvas.Frames.GetFrameHashes().Length > 1;
    private bool hasSprites(ICanvas canvas) => canvas.AnimationType == CanvasAnimationType.Sprite && canvas.SpriteFrames.Count > 0;

    /// <summary>
    /// Multiple frames are checked first, then sprites, and otherwise the layers-only text is used.
    /// The extension is upper-cased and filled into both placeholders, so "png" appears as "PNG".
    /// </summary>
    private string getConfirmationTextAboutLossyContent(ICanvas canvas, FilePath filePath) {
      string msg;
      if(hasMultiFrames(canvas)) { msg = Text.Alert_FileSaveLossyLayersAndFrames;
      } else if(hasSprites(canvas)) { msg = Text.Alert_FileSaveLossyLayersAndSprites;
      } else { msg = Text.Alert_FileSaveLossyLayers;
      }
      string ext = filePath.Extension.ToUpper();
      return string.Format(msg, ext, ext);
    }
  }
}
