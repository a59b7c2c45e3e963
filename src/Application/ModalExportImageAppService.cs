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
