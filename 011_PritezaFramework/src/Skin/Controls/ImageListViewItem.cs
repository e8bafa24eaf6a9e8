using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{

/// <summary>
/// List item that carries an image file name and can load its image on demand; an image passed in
/// or set is held until Dispose.
/// </summary>
public class ImageListViewItem : ListViewItem, IDisposable
{
    //******************************************FIELDS
	//variables
	protected Image m_image = null;
    protected String m_imageFileName = null;
    protected String m_name = null;
    public object m_tag2 = null;//new field for more info
    private bool m_canReadCodedImages = true;
    private DataGridViewRow m_dataGridViewRow;
    private System.Windows.Forms.ListViewItem m_refListViewItem;

    public String ImageFileName
    {
        get { return m_imageFileName; }
    }

    /// <summary>
    /// Disposes only the held image; an image returned by GetImage after a lazy load is never
    /// stored here, so the caller owns it.
    /// </summary>
    public void Dispose()
    {
        if (m_image != null)
            m_image.Dispose();
    }


    public void SetImageFileName(String imageFileName)
    {
        m_imageFileName = imageFileName;
    }


    public String Name
    {
        get { return m_name; }
    }

	public ImageListViewItem() {}
	public ImageListViewItem(String text, Image img, String fileName) : base()
	{
		this.Text = text;
        m_image = img;
        m_imageFileName = fileName;
    }

	public ImageListViewItem(String text, String fileName) : base()
	{
		this.Text = text;
        m_imageFileName = fileName;
	}

    public ImageListViewItem(String text, String name, String fileName)
        : this(text, name, fileName, null)
    {
    }


    public ImageListViewItem(String text, String name, String fileName, object tag2)
        : base()
	{
		this.Text = text;
        m_imageFileName = fileName;
        m_name = name;
        m_tag2 = tag2;
	}

    public Object Tag2
    {
        get { return m_tag2; }
    }

	/// <summary>
	/// Returns the text cut to at most length characters plus "...", counting newlines as
	/// characters. Example: "abcdef\nxy" with length 10 gives index 6, 12 &gt; 10 and 6 &lt; 10, so
	/// length becomes 6 and the result is "abcdef...".
	/// </summary>
	public String GetText(int length)
	{
		//if text is larger than set number then we use wrapping and draw text on next few lines
		// gets the index of first new line char (end of first text line and set text to display max 2 lines)
		int index = this.Text.IndexOf("\n");
		if (index != -1)
        {//wraping used
// ReSharper disable ConditionIsAlwaysTrueOrFalse
            if (index*2 > length && index < length)
// ReSharper restore ConditionIsAlwaysTrueOrFalse
            {
                // because two lines of text will be to long to fit in space under the item image
				length = index;
				//Size of space for text is smaller then size of maximum two lines of text
			}
			else
			{
				//Size of space for text is larger then size of maximum two lines of text
                //draw 2 lines
                //we have to get end of second line if thare are more then 2 lines so we can use only 2 lines

				//second end of line character
				//get 2nd new line char index
                index = this.Text.IndexOf("\n", index + 1);
				//get 3rd new line char index
				if (index != -1)
                    index = this.Text.IndexOf("\n", index + 1);

                // Only when a third newline exists inside the limit is the text cut there, keeping
                // at most two full lines.
                if (index != -1 && length > index)
				{//we have more then 2 lines and we save only 2 (truncate, if more than that)
                    length = index;
				}
			}
		}
        // A text no longer than the limit is returned unchanged, with no ellipsis.
        if (this.Text.Length > length)
            return this.Text.Substring(0, length) + "...";
        else
            return this.Text;
    }

    //***************** SET AND GET
    public void SetImage(Image image)
    {
        m_image = image;
    }

    /// <summary>
    /// Loads a fresh image on every call while no image is held; the result is not cached.
    /// </summary>
    public virtual Image GetImage()
    {
        if (m_image != null) { return m_image; }

        try
        {
            Image img;

            // With coded reading on, the file goes to the encoded decoder without a File.Exists
            // check, so a missing file surfaces through the exception handlers below.
            if (CanReadCodedImages)
            {
                img = ImageUtil.DecodeVsJpeg(m_imageFileName, true);
            }
            else if (File.Exists(m_imageFileName) && (ImageUtil.TryReadImageFromFile(m_imageFileName, out img, true)))
            {

            }
            else
            {
                return null;
            }

            return img;
        }
        catch (FileNotFoundException ex)
        {
            // The rethrow keeps the exception type but not the inner exception or file name.
            throw new FileNotFoundException("Error getting image from ImageListViewItem");
        }
        catch (ImageUtil.ImageDecoderException ex)
        {
            throw new ImageUtil.ImageDecoderException("Error decoding image of ImageListViewItem");
        }
        catch (System.Exception ex)
        {
            // Any other failure yields null, the same as a missing plain file.
            return null;
        }

    }

    public bool CanReadCodedImages
    {
        get { return m_canReadCodedImages; }
        set { m_canReadCodedImages = value; }
    }

    public System.Windows.Forms.DataGridViewRow DataGridViewRow
    {
        get { return m_dataGridViewRow; }
        set { m_dataGridViewRow = value; }
    }

    public System.Windows.Forms.ListViewItem RefListViewItem
    {
        get { return m_refListViewItem; }
        set { m_refListViewItem = value; }
    }

}
}
