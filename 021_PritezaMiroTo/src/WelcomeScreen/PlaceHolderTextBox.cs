/*
 * Shows a grey italic hint in an empty WinForms text box and clears it when the box gains focus.
 * Setting PlaceHolderText or losing focus writes the hint in. The isPlaceHolder flag makes focus
 * clear only the hint and never text the user typed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.MiroTo.WelcomeScreen;

public class PlaceHolderTextBox : TextBox
{
    /// <summary>
    /// Starts out false; it becomes true only once a hint has actually been written into the box.
    /// </summary>
    private bool isPlaceHolder = false;

    private string _placeHolderText;

    public string PlaceHolderText
    {
        get { return _placeHolderText; }
        set
        {
            _placeHolderText = value;
            // Applies the hint at once if the box is empty. The hint does not wait for the next
            // loss of focus.
            setPlaceholder();
        }
    }

    public PlaceHolderTextBox()
    {
        GotFocus += removePlaceHolder;
        LostFocus += setPlaceholder;
    }

    private void setPlaceholder(object sender, System.EventArgs e)
    {
        setPlaceholder();
    }

    private void removePlaceHolder(object sender, System.EventArgs e)
    {
        removePlaceHolder();
    }

    private void setPlaceholder()
    {
        // A box that already holds text is left unchanged. Only an empty box gets the hint and its
        // styling.
        if (string.IsNullOrEmpty(Text))
        {
            Text = PlaceHolderText;
            ForeColor = Color.Gray;
            // Derives the italic font from the current font, so family and size stay the same.
            Font = new Font(Font, FontStyle.Italic);

            isPlaceHolder = true;
        }
    }
    private void removePlaceHolder()
    {
        if (isPlaceHolder)
        {
            Text = "";
            ForeColor = SystemColors.WindowText;
            // Restores normal styling only when the hint was showing, so text the user typed keeps
            // its font and colour.
            Font = new Font(Font, FontStyle.Regular);

            isPlaceHolder = false;
        }
    }
}
