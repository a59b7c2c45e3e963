/*
 * Wraps CurrentTool: it reads the active tool type, sets it, and re-raises the domain's change
 * event as its own.
 */
using SpriteEditor.Domain.Tool;
using System;

namespace SpriteEditor.Application
{
  internal class CurrentToolAppService
  {

    //---------------------------------
    // Private members
    //---------------------------------

    private CurrentTool currentTool;






    //---------------------------------
    // Public events
    //---------------------------------

    public event Action EvChanged;





    //---------------------------------
    // Public properties
    //---------------------------------

    public Tools Current => currentTool.Type;



    //---------------------------------
    // Constructor/destructor
    //---------------------------------

    public CurrentToolAppService(CurrentTool currentTool)
    {
      this.currentTool = currentTool;
      // The lambda reads EvChanged when the domain raises, so it reaches subscribers added later;
      // SetCurrent notifies only if CurrentTool.Set raises its event.
      currentTool.EvChanged += () => EvChanged?.Invoke();
    }




    //---------------------------------
    // Public methods
    //---------------------------------

    public void SetCurrent(Tools tool) => currentTool.Set(tool);

  }
}
