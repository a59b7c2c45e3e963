/*
 * Closes a single canvas on behalf of the close service and of editor termination. If the canvas
 * has unsaved changes, it first offers to save it. The canvas is removed from the registry and
 * disposed only when the close goes ahead.
 */
using SpriteEditor.Domain.Dialog;
using SpriteEditor.Resources;

namespace SpriteEditor.Application
{
  internal class CanvasCloseAppHelper
  {

    //---------------------------------
    // Private members
    //---------------------------------

    private CanvasRegistry registry;
    private DialogService dialog;
    private CanvasSaveAppHelper saveHelper;





    //---------------------------------
    // Constructor/destructor
    //---------------------------------

    public CanvasCloseAppHelper(CanvasRegistry registry, DialogService dialog, CanvasSaveAppHelper saveHelper)
    {
      this.registry = registry;
      this.dialog = dialog;
      this.saveHelper = saveHelper;
    }

    //---------------------------------
    // Public methods
    //---------------------------------

    public bool Close(ICanvas canvas)
    {
      // Makes this canvas current before any prompt; this also happens when the close is later
      // cancelled or the save fails.
      registry.SetCurrentCanvas(canvas.Id);

      bool isClosed = true;

      // 未保存なら 
      if (canvas.IsModified)
      {
        // 保存の問合わせ
        var msg = string.Format(Text.Alert_FileSaveChanges, canvas.FilePath.FileName);
        // Three outcomes follow: Yes saves and keeps the canvas open if the save fails, Cancel
        // keeps it open, and any other result closes it without saving.
        var result = dialog.Show(SqDialogButtonType.SaveDontSaveCancel, msg);

        // 保存
        if (result == SqDialogResult.Yes && !saveHelper.Save(canvas))
          isClosed = false; // 保存失敗

        // 閉じる
        else if (result == SqDialogResult.Cancel)
          isClosed = false; // 閉じない
      }

      //---
      // 保存済み or 保存必要なし）なら
      //---
      if (isClosed)
      {
        // Removal comes before Dispose, so the registry never holds a disposed canvas.
        registry.RemoveCanvas(canvas.Id);
        canvas.Dispose();
      }

      // True only when the canvas was removed and disposed; termination stops at the first false.
      return isClosed;
    }

  }
}
