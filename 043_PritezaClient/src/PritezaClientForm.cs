/*
 * Shows the updates it is given in a details list, one row per item with its name, type, version
 * and size, and closes through a Close button. The list is filled once, in the constructor, so
 * later changes to the passed list do not show.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.CommonInternet.TransferData;
using Priteza.Framework.UI;

namespace Priteza.PritezaClient
{
	/// <summary>
	/// The client's window: the updates that the PriteZa Server has for this installation.
	/// </summary>
	internal class PritezaClientForm : PritezaDialog
	{
		private readonly ListView m_listViewUpdates = new ListView();
		private readonly Button m_buttonClose = new Button();

		public PritezaClientForm(List<UpdateItem> newUpdates)
		{
			Text = "PriteZa Client";
			ClientSize = new System.Drawing.Size(520, 320);
			StartPosition = FormStartPosition.CenterParent;

			m_listViewUpdates.View = System.Windows.Forms.View.Details;
			m_listViewUpdates.FullRowSelect = true;
			m_listViewUpdates.Dock = DockStyle.Fill;
			m_listViewUpdates.Columns.Add("Update", 240);
			m_listViewUpdates.Columns.Add("Type", 120);
			m_listViewUpdates.Columns.Add("Version", 80);
			m_listViewUpdates.Columns.Add("Size", 70);
			foreach (UpdateItem item in newUpdates)
			{
				// A null Version shows as an empty cell. Each row keeps its UpdateItem in Tag, so
				// a selected row leads back to its item.
				m_listViewUpdates.Items.Add(new ListViewItem(new[] { item.Name, item.Type.ToString(), item.Version == null ? string.Empty : item.Version.ToString(), UpdateItem.SizeToString(item.Size) }) { Tag = item });
			}

			m_buttonClose.Text = "Close";
			m_buttonClose.Dock = DockStyle.Bottom;
			// The Cancel result closes the form when it is shown modally, and setting CancelButton
			// makes Escape press this button.
			m_buttonClose.DialogResult = DialogResult.Cancel;
			CancelButton = m_buttonClose;

			// Adding the list before the button lets the fill-docked list take the space the
			// bottom-docked button leaves, because docking is laid out in reverse order of
			// addition.
			Controls.Add(m_listViewUpdates);
			Controls.Add(m_buttonClose);
		}
	}
}
