/*
 * Saves window geometry as a pipe-separated string, "X|Y|Width|Height|WindowState|factor", and
 * restores it onto WinForms forms or WPF windows. The sixth field is the DPI factor from
 * DpiCompensateHelper, rounded to four decimals. When a string is read back, a stored factor that
 * differs from the current one makes the saved geometry unusable, and a default size and position
 * is applied instead. Five-field strings carry no factor, so their values are scaled by the
 * current DPI factor. ContainsSettings uses the same rules, so callers can test a string before
 * applying it.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Util;

namespace Priteza.Framework.UI
{
  public static class FormPositionSettings
  {
    /// <summary>
    /// Applies the form settings from given string.
    /// </summary>
    /// <param name="thisWindowGeometry">The this window geometry.</param>
    /// <param name="form">The form.</param>
    public static void ApplyFormSettings(string thisWindowGeometry, Form form)
    {
      // With nothing stored, the form is centered on its parent in normal state.
      if (string.IsNullOrEmpty(thisWindowGeometry))
      {
        form.StartPosition = FormStartPosition.CenterParent;
        form.WindowState = FormWindowState.Normal;
        return;
      }
      string[] windowSettings = thisWindowGeometry.Split('|');
      // For example, a stored "1.25" read while the current factor is 1.0 counts as disturbed, so
      // the saved geometry is ignored and the form is fitted to the screen.
      if (windowSettings.Length > 5 && IsDisturbedSettings(windowSettings[5]))
      {
        UIManager.ResizeFormToScreen(form);

        form.StartPosition = FormStartPosition.CenterParent;
        form.WindowState = FormWindowState.Normal;

        return;
      }

      // if no compensation was stored, we have to compensate the dpi
      bool compensateDpi = windowSettings.Length <= 5;

      var nextPosition = new Point(int.Parse(windowSettings[0]), int.Parse(windowSettings[1]));
      // If the saved point lies on a secondary screen, the form is first set to that screen's full
      // bounds, then Location and Size overwrite them.
      var nextScreen = Screen.FromPoint(nextPosition);
      if (!nextScreen.Primary)
        form.SetBounds(nextScreen.Bounds.X, nextScreen.Bounds.Y, nextScreen.Bounds.Width, nextScreen.Bounds.Height);

      form.Location = compensateDpi ? DpiCompensateHelper.CompensateDpi(nextPosition) : nextPosition;

      Size nextSize = new Size(int.Parse(windowSettings[2]), int.Parse(windowSettings[3]));
      form.Size = compensateDpi ? DpiCompensateHelper.CompensateDpi(nextSize) : nextSize;

      form.StartPosition = FormStartPosition.Manual;
      // Values other than "Maximized" and "Normal", such as "Minimized", leave WindowState
      // unchanged.
      switch (windowSettings[4])
      {
        case "Maximized":
          form.WindowState = FormWindowState.Maximized;
          break;
        case "Normal":
          form.WindowState = FormWindowState.Normal;
          break;
      }
    }

    /// <summary>
    /// Empty means no factor was stored, which is not treated as disturbed; otherwise a difference
    /// above 0.0001 from the current factor counts.
    /// </summary>
    private static bool IsDisturbedSettings(string compensationString)
    {
      if (string.IsNullOrEmpty(compensationString))
        return false;
      var fittedDpi = Convert.ToDouble(compensationString);
      var currentDpi = DpiCompensateHelper.CompensateDpi(1.0);
      return Math.Abs(fittedDpi - currentDpi) > 0.0001;
    }

    /// <summary>
    /// Returns false for an empty string. A five-field string is usable only when the current
    /// factor is 1.0, because nothing was stored to compare with.
    /// </summary>
    public static bool ContainsSettings(string settings)
    {
      if (string.IsNullOrEmpty(settings))
        return false;
      var windowSettings = settings.Split('|');
      if (windowSettings.Length < 6)
      {
        var currentDpi = DpiCompensateHelper.CompensateDpi(1.0);
        return Math.Abs(1.0 - currentDpi) < 0.0001;
      }

      return !IsDisturbedSettings(windowSettings[5]);
    }

    /// <summary>
    /// Applies the form settings from given string
    /// </summary>
    public static void ApplyFormSettings(string thisWindowGeometry, System.Windows.Window form)
    {
      if (string.IsNullOrEmpty(thisWindowGeometry))
        return;
      //0|0|1167|703|Normal
      string[] windowSettings = thisWindowGeometry.Split('|');
      // Disturbed geometry places the window 10 units inside the working area's corner and sizes
      // it to the screen minus 20; a 1920x1080 screen gives 1900x1060.
      if (windowSettings.Length > 5 && IsDisturbedSettings(windowSettings[5]))
      {
        var screen = UIManager.GetMainFormScreen();
        var resizeBorder = 10;
        form.Left = screen.WorkingArea.Location.X + resizeBorder;
        form.Top = screen.WorkingArea.Location.Y + resizeBorder;
        form.Width = screen.Bounds.Width - 2 * resizeBorder;
        form.Height = screen.Bounds.Height - 2 * resizeBorder;
        return;
      }
      // Only FormatException is caught and reported; the window keeps whatever fields were already
      // set before the failing field.
      try
      {
        // if no compensation was stored, we have to compensate the dpi
        bool compensateDpi = windowSettings.Length <= 5;

        int left = int.Parse(windowSettings[0]);
        form.Left = compensateDpi ? DpiCompensateHelper.CompensateDpi(left) : left;

        int top = int.Parse(windowSettings[1]);
        form.Top = compensateDpi ? DpiCompensateHelper.CompensateDpi(top) : top;

        int width = int.Parse(windowSettings[2]);
        form.Width = compensateDpi ? DpiCompensateHelper.CompensateDpi(width) : width;


        int height = int.Parse(windowSettings[3]);
        form.Height = compensateDpi ? DpiCompensateHelper.CompensateDpi(height) : height;

        form.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;

        // Unlike the WinForms overload, any value other than "Maximized" restores Normal.
        if (windowSettings[4] == "Maximized")
          form.WindowState = System.Windows.WindowState.Maximized;
        else
          form.WindowState = System.Windows.WindowState.Normal;
      }
      catch (FormatException exc)
      {
        ErrorManager.Report("FormPositionSettings::ApplyFormSettings()", exc.Message, true);
      }
    }

    /// <summary>
    /// The factor written last lets the reader detect a DPI change between saving and restoring.
    /// </summary>
    public static string ConvertToString(Form mainForm)
    {
      string returnString = mainForm.Location.X.ToString(CultureInfo.InvariantCulture) + "|" +
                            mainForm.Location.Y.ToString(CultureInfo.InvariantCulture) + "|" +
                            mainForm.Size.Width.ToString(CultureInfo.InvariantCulture) + "|" +
                            mainForm.Size.Height.ToString(CultureInfo.InvariantCulture) + "|" +
                            mainForm.WindowState.ToString() + "|" +
                            Math.Round(DpiCompensateHelper.CompensateDpi(1.0), 4);
      return returnString;
    }

    public static string ConvertToString(System.Windows.Window form)
    {
      // The double coordinates are truncated to int, so 100.7 is stored as 100.
      return ((int)(form.Left)).ToString(CultureInfo.InvariantCulture) + "|" +
              ((int)(form.Top)).ToString(CultureInfo.InvariantCulture) + "|" +
              ((int)(form.Width)).ToString(CultureInfo.InvariantCulture) + "|" +
              ((int)(form.Height)).ToString(CultureInfo.InvariantCulture) + "|" +
              form.WindowState.ToString() + '|' +
              Math.Round(DpiCompensateHelper.CompensateDpi(1.0), 4);
    }
  }
}
