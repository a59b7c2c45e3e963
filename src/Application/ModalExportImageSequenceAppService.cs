/*
 * Exports every frame, or every sprite, of the current canvas as a numbered series of PNG files.
 * The constructor fills the dialog's starting values from the canvas and the session settings.
 * Execute adds a trailing separator to the folder, validates the names, asks once before
 * overwriting, writes each image, then stores the separator, padding and start index back into the
 * session. Files are named folder + base name + separator + zero-padded index + ".png".
 */
using System;
using System.Linq;
using System.IO;
using System.Drawing;
using SpriteEditor.Infrastructure;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Dialog;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Resources;

namespace SpriteEditor.Application {
  internal class ModalExportImageSequenceAppService {
    public readonly string InitialDirectoryPath;
    public readonly string InitialFileBaseName;
    public readonly string InitialSeparator;
    public readonly int InitialZeroPadding;
    public readonly int InitialStartIndex;
    public readonly float InitialScale;
    /// <summary>
    /// For sprite canvases this is the size of one sprite cell; otherwise it is the whole canvas
    /// size.
    /// </summary>
    public readonly Size SrcSize;

    private EditorSettings settings;
    private DialogService dialog;
    private IImageStorage storage;
    private ICanvas canvas;

    public ModalExportImageSequenceAppService(EditorSettings settings, CanvasRegistry registry, DialogService dialog, IImageStorage storage) {
      this.settings = settings;
      this.dialog = dialog;
      this.storage = storage;
      canvas = registry.CurrentCanvas;
      InitialDirectoryPath = getInitialDirectoryPath();
      InitialFileBaseName = getInitialFileBaseName();
      InitialSeparator = settings.Session.LastSavedImgSeqSeparator;
      // Stored values are clamped for the dialog: padding 1 to 4, start index 0 or 1, scale 1 to
      // 10. For example, a stored padding of 7 shows as 4 and a scale of 0.5 as 1.
      InitialZeroPadding = Brabenia.Clamp(settings.Session.LastSavedImgSeqZeroPadding, 1, 4);
      InitialStartIndex = Brabenia.Clamp(settings.Session.LastSavedImgSeqStartIndex, 0, 1);
      InitialScale = Brabenia.Clamp(canvas.ExportScale, 1f, 10f);
      if(canvas.AnimationType == CanvasAnimationType.Sprite) SrcSize = canvas.SpriteFrames.Size;
      else SrcSize = canvas.Size;
    }

    /// <summary>
    /// Returns false when validation fails, an overwrite is declined, the animation type is neither
    /// Frame nor Sprite, or any write fails.
    /// </summary>
    public bool Execute(string directoryPath, string fileBaseName, string separator, int zeroPadding, int startIndex, float scale) {
      directoryPath = formatDirectoryPath(directoryPath);
      if(isValidPath(directoryPath, fileBaseName, separator)) {
        string prefix = getPrefix(directoryPath, fileBaseName, separator);
        string suffix = getSuffix();
        if(confirmOverwriting(directoryPath, fileBaseName, separator, zeroPadding, startIndex)) {
          if(save(directoryPath, fileBaseName, separator, zeroPadding, startIndex, scale)) return true;
        }
      }
      return false;
    }



    /// <summary>
    /// Tries the last export folder, then the canvas file's folder, then the last saved folder,
    /// then Documents, taking the first that exists.
    /// </summary>
    private string getInitialDirectoryPath() {
      string directoryPath;
      if(Directory.Exists(canvas.ExportImageSequenceDirectoryPath)) directoryPath = canvas.ExportImageSequenceDirectoryPath;
      else if(Directory.Exists(canvas.FilePath.DirectoryPath)) directoryPath = canvas.FilePath.DirectoryPath;
      else if(Directory.Exists(settings.Session.LastSavedDirectoryPath)) directoryPath = settings.Session.LastSavedDirectoryPath;
      else directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
      return directoryPath;
    }

    private string getInitialFileBaseName() {
      // Only null falls back to the canvas file's base name.
      if(canvas.ExportImageSequenceBaseName != null) return canvas.ExportImageSequenceBaseName;
      return canvas.FilePath.FileBaseName;
    }

    private string formatDirectoryPath(string origin) {
      // The system's separator ("\\" on Windows): Mono takes a backslash as part of a file name.
      if(origin.EndsWith(Path.DirectorySeparatorChar.ToString())) return origin;
      // For example, "C:\out" becomes "C:\out\", while "C:\out\" is returned unchanged.
      return origin + Path.DirectorySeparatorChar;
    }

    private string getPrefix(string directoryPath, string fileBaseName, string separator) {
      return directoryPath + fileBaseName + separator;
    }

    private string getSuffix() {
      return ".png";
    }

    /// <summary>
    /// Runs the checks in order: base name plus separator as a file name, then the whole prefix as
    /// a path, then the folder's existence. The first failure shows its error and stops.
    /// </summary>
    private bool isValidPath(string directoryPath, string fileBaseName, string separator) {
      if(!Brabenia.IsValidFileName(fileBaseName + separator)) {
        dialog.ShowError(SqDialogButtonType.OK, Text.Error_FileSaveInvalidFilePath);
        return false;
      }
      if(!Brabenia.IsValidFilePath(getPrefix(directoryPath, fileBaseName, separator))) {
        dialog.ShowError(SqDialogButtonType.OK, Text.Error_FileSaveInvalidFilePath);
        return false;
      }
      if(!Directory.Exists(directoryPath)) {
        dialog.ShowError(SqDialogButtonType.OK, Text.Error_ExportDstNotFound);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Builds the same names that save will write and asks once, at the first one that already
    /// exists. With padding 3, start 1 and prefix "C:\out\walk_", the first name is
    /// "C:\out\walk_001.png". If no file exists it returns true without asking.
    /// </summary>
    private bool confirmOverwriting(string directoryPath, string fileBaseName, string separator, int zeroPadding, int startIndex) {
      string prefix = getPrefix(directoryPath, fileBaseName, separator);
      string suffix = getSuffix();
      string format = "D" + zeroPadding.ToString();
      int count;
      if(canvas.AnimationType == CanvasAnimationType.Frame) {
        count = canvas.Frames.Count;
      } else if(canvas.AnimationType == CanvasAnimationType.Sprite) {
        count = canvas.SpriteFrames.Count;
      } else return false;
      for(int i = 0; i < count; i++) {
        if(File.Exists(prefix + (i + startIndex).ToString(format) + suffix)) {
          if(dialog.Show(SqDialogButtonType.OKCancel, Text.Alert_FileSaveOverwrite) == SqDialogResult.Yes) return true;
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// The canvas finalize step and the session updates run only after every image has been
    /// written.
    /// </summary>
    private bool save(string directoryPath, string fileBaseName, string separator, int zeroPadding, int startIndex, float scale) {
      canvas.SetupExportImageSequenceProcess();
      string prefix = getPrefix(directoryPath, fileBaseName, separator);
      string suffix = getSuffix();
      if(canvas.AnimationType == CanvasAnimationType.Frame) {
        if(!saveFrames(prefix, suffix, zeroPadding, startIndex, scale)) return false;
      } else if(canvas.AnimationType == CanvasAnimationType.Sprite) {
        if(!saveSprites(prefix, suffix, zeroPadding, startIndex, scale)) return false;
      } else return false;
      canvas.FinalizeExportImageSequenceProcess(directoryPath, fileBaseName, scale);
      settings.Session.LastSavedImgSeqSeparator = separator;
      settings.Session.LastSavedImgSeqZeroPadding = zeroPadding;
      settings.Session.LastSavedImgSeqStartIndex = startIndex;
      return true;
    }

    /// <summary>
    /// Each frame's image is the view texture of that frame's root layer. At scale 1 it is saved
    /// directly. Otherwise it is scaled into a temporary texture whose size comes from the canvas
    /// view texture and is at least 1 pixel, e.g. 100x60 at 2.5 gives 250x150.
    /// </summary>
    private bool saveFrames(string prefix, string suffix, int zeroPadding, int startIndex, float scale) {
      var hashes = canvas.Frames.GetFrameHashes();
      for(int i = 0; i < hashes.Length; i++) {
        string path = prefix + (i + startIndex).ToString("D" + zeroPadding.ToString()) + suffix;
        int rid = canvas.Frames.GetFrameInfoRootLayerID(hashes[i]);
        var tex = canvas.Layers.GetViewTexture(rid);
        if(scale == 1f) {
          try {
            storage.Save(tex, new FilePath(path));
          } catch {
            dialog.ShowError(SqDialogButtonType.OK, Text.Error_FileSaveFailed);
            return false;
          }
        } else {
          int srcw = canvas.ViewTexture.Width;
          int srch = canvas.ViewTexture.Height;
          int dstw = Brabenia.Max(1, Brabenia.RoundI(srcw * scale));
          int dsth = Brabenia.Max(1, Brabenia.RoundI(srch * scale));
          using(var dst = new GLTexture32(new Size(dstw, dsth))) {
            GLPaint.SetTarget32(dst);
            GLPaint.CopyTexture32To32(tex, new Rectangle(0, 0, dstw, dsth), new Rectangle(0, 0, srcw, srch));
            try {
              storage.Save(dst, new FilePath(path));
            } catch {
              dialog.ShowError(SqDialogButtonType.OK, Text.Error_FileSaveFailed);
              return false;
            }
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Each sprite is cut from the canvas view texture at its rectangle by index and scaled to the
    /// sprite size times scale, e.g. 16x16 at scale 3 gives 48x48. The ID array is used only for
    /// its length, so names are numbered by position from startIndex.
    /// </summary>
    private bool saveSprites(string prefix, string suffix, int zeroPadding, int startIndex, float scale) {
      var ids = canvas.SpriteFrames.GetSpriteIDs();
      var tex = canvas.ViewTexture;
      var size = new Size(Brabenia.RoundI(canvas.SpriteFrames.Size.Width * scale), Brabenia.RoundI(canvas.SpriteFrames.Size.Height * scale));
      for(int i = 0; i < ids.Length; i++) {
        string path = prefix + (i + startIndex).ToString("D" + zeroPadding.ToString()) + suffix;
        using(var dst = new GLTexture32(size)) {
          GLPaint.SetTarget32(dst);
          GLPaint.CopyTexture32To32(tex, new Rectangle(Point.Empty, size), canvas.SpriteFrames.GetSpriteRectByIndex(i));
          try {
            storage.Save(dst, new FilePath(path));
          } catch {
            dialog.ShowError(SqDialogButtonType.OK, Text.Error_FileSaveFailed);
            return false;
          }
        }
      }
      return true;
    }
  }
}
