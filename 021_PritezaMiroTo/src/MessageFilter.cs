namespace Priteza.MiroTo;

using System;
using System.Windows.Forms;

using Priteza.Framework.Diagnostics.Analyser;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;

// This class can be used to filter Windows Messages
// before they reach their destination, allowing you to
// listen for keys anywhere on the form
// (even if a child control has focus).
public class MessageFilter : IMessageFilter
{
  private const int WM_NCACTIVATE = 0x00A3;
  private const int WM_KEYDOWN = 0x0100;
  private const int WM_KEYUP = 0x0101;
  private const int WM_SYSKEYDOWN = 0x0104;
  private const int WM_SYSKEYUP = 0x0105;

  private readonly MainPritezaForm mainForm;

  // Constructor which takes a reference into the
  // main form
  public MessageFilter(MainPritezaForm form)
  {
    this.mainForm = form;
  }

  // PreFilterMessage is the method that will be
  // called by the runtime.  Here, all messages
  // about to be dispatched can be examined.
  public bool PreFilterMessage(ref Message m)
  {
    // Runs before the switch, so every message is recorded, including ones this filter later
    // consumes.
    UserActivity.Instance.AnalyseMesssage(ref m);

    switch (m.Msg)
    {
      case WM_NCACTIVATE:
          IntPtr handle = mainForm.Handle;

          //Make sure the main form is being activated
          if (handle == m.HWnd)
          {
            mainForm.MainFrm_OnActivate();
          }                   
          break;
      case WM_KEYUP:
      case WM_SYSKEYUP:
          Keys keyUp = (Keys)(int)m.WParam;
          // Returning true consumes the message so it is never dispatched to the focused control.
          return this.ProcessKeyUp(keyUp);
      case WM_KEYDOWN:
      case WM_SYSKEYDOWN:
          // WParam carries the virtual-key code, so only the key itself is seen, without modifier
          // bits.
          Keys keyDown = (Keys)(int)m.WParam;
          return this.ProcessKeyDown(keyDown);
      default:
          break;
    }
    return false;
  }

  private bool ProcessKeyUp(Keys key)
  {
    //forward key up message
    return UIManager.ProcessKeyUpByActiveTool(key);
  }
  private bool ProcessKeyDown(Keys key)
  {
    //Accelerators works for a specific form, mainPriteza parent
    bool handled = this.mainForm.ProcessKey(key);
    // The digit redirect and the active tool only run when the main form reports a suitable focus;
    // otherwise only the main form's own key handling applies.
    if (this.mainForm.IsSuitableFocus())
    {
      char c = this.KeyToChar(key);
      if (NumericUpDownEx.IsDigit(c))
        this.mainForm.SetFocusToDefaultControlOnTabPage(c);
      //forward key event to active tool
      if (!handled)
        handled = UIManager.ProcessKeyDownByActiveTool(key);
    }
    return handled;
  }

  /// <summary>
  /// Numeric keypad keys are mapped explicitly because their key codes do not convert to digit
  /// characters.
  /// </summary>
  private char KeyToChar(Keys key)
  {
    switch (key)
    {
      case Keys.NumPad0:
        return '0';
      case Keys.NumPad1:
        return '1';
      case Keys.NumPad2:
        return '2';
      case Keys.NumPad3:
        return '3';
      case Keys.NumPad4:
        return '4';
      case Keys.NumPad5:
        return '5';
      case Keys.NumPad6:
        return '6';
      case Keys.NumPad7:
        return '7';
      case Keys.NumPad8:
        return '8';
      case Keys.NumPad9:
        return '9';
    }
    // Other keys convert their key code directly, so for example Keys.D5 becomes '5'.
    return Convert.ToChar(key);
  }
}
