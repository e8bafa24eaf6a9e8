/*
 * A toolbar entry model holds an image list, image index, text, hint and popup menu, and raises
 * events so a toolbar can react. ImageList and ImageIndex raise their changed events only when the
 * new value differs. Text and Hint reject null and start as empty strings, and InvokeOnClick
 * raises Click for subscribers.
 */
using System;
using System.Windows.Forms;

namespace Priteza.Framework.Module.Resource
{
	public class PritezaToolbarItem
	{

		// - Properties -

		private ImageList imageList ;
		public ImageList ImageList
		{
			get
			{
				return imageList ;
			}
			set
			{
				// This compares references, so assigning the same ImageList again raises no event.
				if (imageList != value)
				{
					imageList = value ;
					if (ImageListChanged != null)
						ImageListChanged(this,EventArgs.Empty);
				}
			}
		}

		private int imageIndex = 0 ;
		public int ImageIndex
		{
			get
			{
				return imageIndex ;
			}
			set
			{
				if (imageIndex != value)
				{
					imageIndex = value ;
					if (ImageIndexChanged != null)
						ImageIndexChanged(this,EventArgs.Empty);
				}
			}
		}

		private string strText = "" ;
		public string Text
		{
			get
			{
				return strText ;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException();
				strText = value ;
			}
		}

		private string strHint = "" ;
		public string Hint
		{
			get
			{
				return strHint ;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException();
				strHint = value ;
			}
		}

		private ContextMenu pritezaPopupMenu = null ;
		public ContextMenu PopupMenu
		{
			get
			{
				return pritezaPopupMenu ;
			}
			set
			{
				pritezaPopupMenu = value ;
			}
		}

		// - Constructor -

		public PritezaToolbarItem()
		{
		}

		// -

		public event EventHandler ImageIndexChanged ;
		public event EventHandler ImageListChanged ;
		public event EventHandler Click ;
		public void InvokeOnClick ()
		{
			// With no subscribers the click does nothing.
			if (Click != null)
				Click(this,EventArgs.Empty);
		}

	}
}
