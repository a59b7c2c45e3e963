using SpriteEditor.Domain;
using SpriteEditor.Domain.Dialog;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Infrastructure;
using SpriteEditor.Resources;
using System;
using System.Linq;


namespace SpriteEditor.Application;

/// <summary>
/// Shuts the editor down in stages: leave any non-normal mode, close every canvas with save
/// prompts, let listeners finalise, then save the settings. Execute returns false and stops at the
/// first stage that refuses.
/// </summary>
internal class EditorTerminationAppService
{

  //---------------------------------
  // Private memebers
  //---------------------------------

  private EditorContext context;
  private CanvasRegistry registry;
  private EditorSettings settings;
  private DialogService dialog;
  private IEditorSettingsStorage settingsStorage;
  private CanvasCloseAppHelper closeHelper;







  //---------------------------------
  // Public events
  //---------------------------------

  public event Action EvRequestToFinalizeForSavingSettings;




  //---------------------------------
  // Constructor/destructor
  //---------------------------------

  public EditorTerminationAppService(
    EditorContext context, CanvasRegistry registry, EditorSettings settings,
    DialogService dialog, IEditorSettingsStorage settingsStorage,
    CanvasCloseAppHelper closeHelper)
  {
    this.context = context;
    this.registry = registry;
    this.settings = settings;
    this.dialog = dialog;
    this.settingsStorage = settingsStorage;
    this.closeHelper = closeHelper;
  }




  //---------------------------------
  // Public methods
  //---------------------------------

  public bool Execute()
  {
    if (!canTerminate())
      return false;

    if (!closeCanvases())
      return false;

    // Raised only after every canvas has closed and just before the settings are saved, so
    // handlers can write their state into the settings first.
    EvRequestToFinalizeForSavingSettings?.Invoke();

    saveSettings();

    return true;
  }







  //---------------------------------
  // Private methods
  //---------------------------------
  private bool canTerminate()
  {
    // Asks the context to leave the mode, then re-checks; if the mode is still not Normal,
    // termination is refused.
    if (context.Mode != EditorModeType.Normal)
      context.RequestToDeactivateMode();

    return context.Mode == EditorModeType.Normal;
  }

  private bool closeCanvases()
  {
    // Scores each canvas as 10 if modified plus 1 if current, then closes them highest first: a
    // modified current canvas scores 11, another modified one 10, an unmodified current one 1, and
    // the rest 0. ToArray fixes the sequence before Close starts removing canvases from the
    // registry.
    foreach (var c in registry.GetAllCanvas().OrderByDescending(
        x => ((x == registry.CurrentCanvas) ? 1 : 0) + (x.IsModified ? 10 : 0)).ToArray())
    {
      // A cancelled or failed close stops termination; canvases already closed stay closed.
      if (!closeHelper.Close(c))
        return false;
    }

    return true;
  }

  private void saveSettings()
  {
    // A failure in either step shows an error dialog, and Execute still returns true.
    try {
      settings.PrepareForSave();
      settingsStorage.Save(settings);
    }
    catch {
      dialog.ShowError(SqDialogButtonType.OK, Text.Error_SettingsSaveFailed);
    }
  }

}
