/*
 * Forwards layout queries and changes to LayoutAppHelper. It re-raises the helper's
 * structure-updated and refreshed events as its own.
 */
using System;
using System.Drawing;

namespace SpriteEditor.Application
{
  internal class LayoutAppService
  {

    //---------------------------------
    // Private members
    //---------------------------------

    private LayoutAppHelper helper;






    //---------------------------------
    // Public events
    //---------------------------------

    /// <summary>
    /// パネル配置構造が変更されたとき発生
    /// Window上にパネルを追加/削除/移動したとき
    /// </summary>
    public event Action EvStructureUpdated;

    /// <summary>
    /// パネルを表示切替したとき発生
    /// </summary>
    public event Action EvRefreshed;





    //---------------------------------
    // Public properties
    //---------------------------------

    public EditorLayoutPanelDataSet PanelDataSet => helper.PanelDataSet;

    public EditorLayoutStructureData StructureData => helper.StructureData;






    //---------------------------------
    // Constructor/destructor
    //---------------------------------

    public LayoutAppService(LayoutAppHelper helper)
    {
      this.helper = helper;

      // The lambdas read this service's events when the helper raises, so subscribers added later
      // are also notified.
      helper.EvStructureUpdated += () => EvStructureUpdated?.Invoke();
      helper.EvRefreshed += () => EvRefreshed?.Invoke();
    }

    //---------------------------------
    // Public methods
    //---------------------------------

    public void SetMainPanelService(IMainPanelService mainPanels)
      => helper.SetMainPanelService(mainPanels);

    /// <summary>
    /// Passes the panel and its bounds unchanged to the helper.
    /// </summary>
    public void RecordPanelBounds(EditorPanelType panel, Rectangle bounds)
      => helper.RecordPanelBounds(panel, bounds);

    /// <summary>
    /// Toggles through the helper; GetPreviewVisible reads the same helper state afterwards.
    /// </summary>
    public void TogglePreviewVisible()
      => helper.TogglePreviewVisible();

    public bool GetPreviewVisible() => helper.GetPreviewVisible();
  }


}
