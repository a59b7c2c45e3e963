/*
 * Opens a file from disk as a new canvas in the registry. Open first rejects a missing file or one
 * already open, then loads the file into intermediate data with the image storage or the canvas
 * storage. If the data has a newer format version it asks before continuing, then generates the
 * canvas, gives it the path, registers it and records it in the recent files. Each failure shows
 * one error dialog and returns false. OpenWithDialog asks for the path first.
 */
using System.IO;
using SpriteEditor.Infrastructure;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Dialog;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Resources;

namespace SpriteEditor.Application {
  internal class CanvasOpenAppHelper {
    private CanvasRegistry registry;
    private CanvasGenerator generator;
    private RecentFilesService recentFiles;
    private DialogService dialog;
    private IImageStorage imageStorage;
    private ICanvasStorage canvasStorage;

    public CanvasOpenAppHelper(CanvasRegistry registry, CanvasGenerator generator, RecentFilesService recentFiles, DialogService dialog, IImageStorage imageStorage, ICanvasStorage canvasStorage) {
      this.registry = registry;
      this.generator = generator;
      this.recentFiles = recentFiles;
      this.dialog = dialog;
      this.imageStorage = imageStorage;
      this.canvasStorage = canvasStorage;
    }

    /// <summary>
    /// A cancelled dialog returns false without calling Open, the same as a failed open.
    /// </summary>
    public bool OpenWithDialog() {
      var res = dialog.ShowOpen(SqFileType.Canvas);
      if(res.IsOK && Open(res.FilePath)) return true;
      return false;
    }

    public bool Open(FilePath filePath) {
      // A missing file also refreshes the recent files list, through showError_FileOpenNotFound.
      if(!File.Exists(filePath.FullPath)) {
        showError_FileOpenNotFound();
      } else if(registry.IsCanvasOpen(filePath)) {
        showError_FileOpenAlreadyOpen();
      } else {
        var med = load(filePath);
        if(med != null) {
          // Declining the newer-version prompt returns false without showing an error.
          if(isNewerVersion(med) && !confirmWhetherToLoadNewerVersion(med)) return false;
          var canvas = generator.Generate(med);
          if(canvas != null) {
            // The path is set before AddCanvas, so the canvas already carries it when it is
            // registered.
            canvas.FilePath = filePath;
            registry.AddCanvas(canvas);
            recentFiles.Add(filePath);
            return true;
          } else showError_FileOpenCorrupted();
        } else showError_FileOpenInvalidFormat();
      }
      return false;
    }

    /// <summary>
    /// The image storage is asked first, so a path both storages accept is loaded as an image. A
    /// null result from here leads to the invalid-format error.
    /// </summary>
    private IntermediateData load(FilePath filePath) {
      if(imageStorage.IsSupported(filePath)) return loadImage(filePath);
      if(canvasStorage.IsSupported(filePath)) return loadCanvas(filePath);
      return null;
    }


    /// <summary>
    /// Any exception becomes null, so a broken image is reported as an invalid format, not as
    /// corrupted. The corrupted error comes only from a null canvas from the generator.
    /// </summary>
    private IntermediateData loadImage(FilePath filePath) {
      try {
        return IntermediateDataGenerator.Generate_FromImage(imageStorage.LoadAsImage(filePath));
      } catch {
        return null;
      }
    }

    /// <summary>
    /// As with images, any load exception is turned into null and reported as an invalid format.
    /// </summary>
    private IntermediateData loadCanvas(FilePath filePath) {
      try {
        return canvasStorage.Load(filePath);
      } catch {
        return null;
      }
    }


    /// <summary>
    /// Compares integer forms only: a file version of 3 against a current version of 2 counts as
    /// newer. Equal or older versions load without asking.
    /// </summary>
    private bool isNewerVersion(IntermediateData med) {
      return med.FormatVersion.ToInt() > Formats.CanvasFormatVersion.ToInt();
    }


    /// <summary>
    /// The message is filled with the file's editor version, then the running editor version. Only
    /// Yes lets the load continue.
    /// </summary>
    private bool confirmWhetherToLoadNewerVersion(IntermediateData med) {
      var msg = string.Format(Text.Alert_FileOpenNewerVersion, med.EditorVersion.ToString(), Formats.EditorVersion.ToString());
      return dialog.Show(SqDialogButtonType.YesNo, msg) == SqDialogResult.Yes;
    }




    private void showError_FileOpenNotFound() {
      dialog.ShowError(SqDialogButtonType.OK, Text.Error_FileOpenNotFound);
      recentFiles.Refresh();
    }

    private void showError_FileOpenAlreadyOpen() {
      dialog.ShowError(SqDialogButtonType.OK, Text.Error_FileOpenAlreadyOpen);
    }

    private void showError_FileOpenInvalidFormat() {
      dialog.ShowError(SqDialogButtonType.OK, Text.Error_FileOpenInvalidFormat);
    }

    private void showError_FileOpenCorrupted() {
      dialog.ShowError(SqDialogButtonType.OK, Text.Error_FileOpenCorrupted);
    }
  }
}
