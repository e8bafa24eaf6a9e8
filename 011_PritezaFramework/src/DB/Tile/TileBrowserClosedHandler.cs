/*
 * Declares a void callback type that receives a Windows Forms DialogResult.
 */
using System.Windows.Forms;

namespace Priteza.Framework.DB.Tile
{
	public delegate void TileBrowserClosedHandler(DialogResult result);
}
