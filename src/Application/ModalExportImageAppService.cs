using System;
using System.Linq;
using System.IO;
using System.Drawing;
using SpriteEditor.Infrastructure;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Domain.Dialog;
using SpriteEditor.Resources;

namespace SpriteEditor.Application {
  /// <summary>
  /// Prepares the single-image export dialog, giving it an initial path, scale and canvas size
  /// taken from the current canvas.
  /// </summary>
  internal class ModalExportImageAppService {
    public readonly FilePath InitialFilePath;
    public readonly float InitialScale;
    public readonly Size CanvasSize;

    private EditorSettings settings;
    private DialogService dialog;
    private IImageStorage storage;
    private ICanvas canvas;
    private FilePath overwritePermissionFilePath = new FilePath();

    public ModalExportImageAppService(EditorSettings settings, CanvasRegistry registry, DialogService dialog, IImageStorage storage) {
      this.settings = settings;
      this.dialog = dialog;
      this.storage = storage;
      canvas = registry.CurrentCanvas;
      InitialFilePath = getInitialPath();
      InitialScale = canvas.ExportScale;
      CanvasSize = canvas.Size;
    }

    /// <summary>
    /// Returns null when the dialog is cancelled and keeps the chosen path as the one allowed to be
    /// overwritten.
    /// </summary>
    public FilePath? ShowPathDialog(FilePath filePath) {
      var res = dialog.ShowSave(SqFileType.ImageOnly, filePath);
      if(res.IsOK) {
        overwritePermissionFilePath = res.FilePath;
        return res.FilePath;
      }
      return null;
    }

    /// <summary>
    /// Writes the current frame's image at the given scale. Returns false, after telling the user
    /// why, when the path is invalid, its folder is missing, an overwrite is declined or the write
    /// fails. A file chosen in the path dialog was already confirmed there and is overwritten
    /// without asking again.
    /// </summary>
    public bool Execute(FilePath filePath, float scale) {
      if(!Brabenia.IsValidFilePath(filePath.FullPath)) {
        dialog.ShowError(SqDialogButtonType.OK, Text.Error_FileSaveInvalidFilePath);
        return false;
      }
      if(!Directory.Exists(filePath.DirectoryPath)) {
        dialog.ShowError(SqDialogButtonType.OK, Text.Error_ExportDstNotFound);
        return false;
      }
      if(File.Exists(filePath.FullPath) && filePath.FullPath != overwritePermissionFilePath.FullPath) {
        if(dialog.Show(SqDialogButtonType.OKCancel, Text.Alert_FileSaveOverwrite) != SqDialogResult.Yes) return false;
      }

      canvas.SetupExportImageProcess();
      var tex = canvas.ViewTexture;
      try {
        // At scale 1 the view texture is saved directly, without a copy.
        if(scale == 1f) {
          storage.Save(tex, filePath);
        } else {
          // Destination sizes are at least 1 pixel, e.g. a width of 3 at scale 0.2 gives 1.
          int dstw = Brabenia.Max(1, Brabenia.RoundI(tex.Width * scale));
          int dsth = Brabenia.Max(1, Brabenia.RoundI(tex.Height * scale));
          using(var dst = new GLTexture32(new Size(dstw, dsth))) {
            GLPaint.SetTarget32(dst);
            GLPaint.CopyTexture32To32(tex, new Rectangle(0, 0, dstw, dsth), new Rectangle(0, 0, tex.Width, tex.Height));
            storage.Save(dst, filePath);
          }
        }
      } catch {
        dialog.ShowError(SqDialogButtonType.OK, Text.Error_FileSaveFailed);
        return false;
      }
      canvas.FinalizeExportImageProcess(filePath, scale);
      return true;
    }

    private FilePath getInitialPath() {
      // The last export path is preferred over the canvas file path.
      FilePath filePath = canvas.ExportImagePath ?? canvas.FilePath;
      // A non-image extension is replaced with png, so a native file name becomes the same name
      // ending in png.
      if(!Formats.LoadableImageExtensions.Contains(filePath.Extension.ToLower())) filePath.SetExtension("png");
      // Directory fallback order: the canvas file's folder, then the last saved folder, then
      // Documents.
      if(!Directory.Exists(filePath.DirectoryPath)) {
        if(Directory.Exists(canvas.FilePath.DirectoryPath)) filePath.SetDirectoryPath(canvas.FilePath.DirectoryPath);
        else if(Directory.Exists(settings.Session.LastSavedDirectoryPath)) filePath.SetDirectoryPath(settings.Session.LastSavedDirectoryPath);
        else filePath.SetDirectoryPath(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
      }
      return filePath;
    }
  }
}
