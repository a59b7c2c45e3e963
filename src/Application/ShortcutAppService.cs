/*
 * Turns the shortcut keys bound to a command or a tool into display text, resets the bindings to
 * their defaults, and re-raises the shortcut service's change event.
 */
using SpriteEditor.Domain.Command;
using System;
using System.Windows.Forms;

namespace SpriteEditor.Application
{
  internal class ShortcutAppService
  {


    //---------------------------------
    // Private members
    //---------------------------------

    private ShortcutService shortcut;






    //---------------------------------
    // Public events
    //---------------------------------

    public event Action EvChanged;





    //---------------------------------
    // Constructor/destructor
    //---------------------------------

    public ShortcutAppService(ShortcutService shortcut)
    {
      this.shortcut = shortcut;
      shortcut.EvChanged += () => EvChanged?.Invoke();
    }




    //---------------------------------
    // Public methods
    //---------------------------------

    public void Reset()
      => shortcut.SetDefault();

    public string GetKeyString(CmdName cmd)
      => getKeyCodesString(shortcut.GetKeys(cmd));

    public string GetKeyString(Tools tool)
      => getKeyCodesString(shortcut.GetKeys(tool));

    private string getKeyCodesString(Keys[] keys)
    {
      // No bindings gives null, not an empty string; several bindings are joined with ", ".
      if (keys.Length == 0)
        return null;

      string s = "";
      for (int i = 0; i < keys.Length; i++)
      {
        if (i > 0)
          s += ", ";
        s += getKeyCodeString(keys[i]);
      }
      return s;
    }

    /// <summary>
    /// Strips each modifier as it is written, always in the order Ctrl, Shift, Alt, so only the
    /// base key is left for ToString. For example, Control|Shift|S becomes "Ctrl+Shift+S".
    /// </summary>
    private string getKeyCodeString(Keys key)
    {
      string s = "";

      if ((key & Keys.Control) == Keys.Control)
      {
        s += "Ctrl+";
        key &= ~Keys.Control;
      }

      if ((key & Keys.Shift) == Keys.Shift)
      {
        s += "Shift+";
        key &= ~Keys.Shift;
      }

      if ((key & Keys.Alt) == Keys.Alt)
      {
        s += "Alt+";
        key &= ~Keys.Alt;
      }

      return s + key.ToString();
    }

  }
}
