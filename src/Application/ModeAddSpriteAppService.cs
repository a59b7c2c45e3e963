/*
 * Tracks whether the editor is in add-sprite mode and keeps the current canvas board's widgets in
 * step with it. A mode change flips IsAdding, raises EvIsAddingChanged, and creates or disposes
 * the info toast. setWidgets then shows the first-sprite widget while the main canvas has no
 * sprites, and the add widget afterwards. Any executed, undone or redone command other than the
 * four sprite commands ends the mode, and deactivation requests for this mode are accepted.
 */
using System;
using System.Linq;
using SpriteEditor.Domain;
using SpriteEditor.Infrastructure;
using SpriteEditor.Resources;

namespace SpriteEditor.Application {
  internal class ModeAddSpriteAppService {
    public event Action EvIsAddingChanged;

    // プロパティ定義
    public bool IsAdding { get; private set; }

    // フィールド定義
    private EditorContext context;
    private CanvasRegistry registry;
    private ReadOnlyCanvasSlot slot;

    // ウィジェット
    private CanvasWidgetArgs args;
    private CanvasWidgetAddSpriteFirst widgetAddFrist;
    private CanvasWidgetAddSprite widgetAdd;
    private CanvasWidgetInfoToast widgetToast;



    public ModeAddSpriteAppService(EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di) {
      context = domains.Context;
      context.EvModeChanged += onModeChanged;
      context.EvRequestToDeactivateMode += onRequestToDeactivateMode;
      registry = domains.CanvasRegistry;
      slot = domains.CanvasRegistry.GetMainCanvasSlot();
      slot.EvDoExecutedWithType += onCommandExecuted;
      slot.EvUndoExecutedWithType += onCommandExecuted;
      slot.EvRedoExecutedWithType += onCommandExecuted;
      // Adding the first sprite or emptying the sprites re-runs setWidgets to swap the
      // first-sprite widget for the add widget or back.
      slot.EvFirstSpriteFrameAdded += setWidgets;
      slot.EvSpriteFrameEmptied += setWidgets;
      // No widgets are placed here, and widgetToast stays null until onModeChanged enters the
      // mode.
      IsAdding = context.Mode == EditorModeType.AddSprite;

      args = new CanvasWidgetArgs(domains, services, helpers, di);
      widgetAddFrist = new CanvasWidgetAddSpriteFirst(args);
      widgetAdd = new CanvasWidgetAddSprite(args);
    }

    // --- Behaviours ---

    private void setWidgets() {
      // With no current group nothing changes; the board is that of the current group, while the
      // sprite count comes from the main slot's canvas.
      if(!registry.ExistsCurrentGroup()) return;
      var board = registry.GetCurrentCanvasBoard();
      if(IsAdding && slot.Canvas != null) {
        if(slot.Canvas.SpriteFrames.Count == 0) {
          board.AddWidget(widgetToast);
          board.AddWidget(widgetAddFrist);
          board.RemoveWidget(widgetAdd);
        } else {
          board.AddWidget(widgetToast);
          board.RemoveWidget(widgetAddFrist);
          board.AddWidget(widgetAdd);
        }
      } else {
        board.RemoveWidget(widgetToast);
        board.RemoveWidget(widgetAddFrist);
        board.RemoveWidget(widgetAdd);
      }
    }



    // --- Events ---

    private void onModeChanged() {
      bool isAdding = context.Mode == EditorModeType.AddSprite;
      if(isAdding != IsAdding) {
        IsAdding = isAdding;
        if(EvIsAddingChanged != null) EvIsAddingChanged();
        var board = registry.GetCurrentCanvasBoard();
        var canvas = slot.Canvas;
        if(isAdding) {
          var toastArgs = new InfoToastArgs(Text.Info_AddSprite, BrabeniaColor.Black, 0.1f, -1f, 0f);
          widgetToast = new CanvasWidgetInfoToast(args, toastArgs);
          board.AddWidget(widgetToast);
        } else {
          if(widgetToast != null) {
            board.RemoveWidget(widgetToast);
            widgetToast.Dispose();
            widgetToast = null;
          }
        }
        setWidgets();
      }
    }

    /// <summary>
    /// If any type in one execution is outside the four sprite commands, the mode ends. For
    /// example, [CanvasCommandInsertSprite, CanvasCommandMoveSprites] keeps it, while the same list
    /// plus any other command type ends it.
    /// </summary>
    private void onCommandExecuted(Type[] types) {
      if(IsAdding) {
        // 移動とスプライトの追加、削除、移動以外は終了
        if(types.Any(x => x != typeof(CanvasCommandSetFirstSprite) && x != typeof(CanvasCommandInsertSprite) && x != typeof(CanvasCommandRemoveSprite) && x != typeof(CanvasCommandMoveSprites))) {
          context.DeactivateMode();
        }
      }
    }

    /// <summary>
    /// Only requests for the AddSprite mode are accepted; others are left untouched.
    /// </summary>
    private void onRequestToDeactivateMode(EditorContextDeactivationRequestArgs args) {
      if(args.Mode == EditorModeType.AddSprite) args.AcceptRequest();
    }
  }
}
