using System;
using System.CodeDom.Compiler;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Skin;

namespace ApertureCommands
{
    /// <summary>
    /// Arguments for select error.
    /// </summary>
    public class ErrorSelectedEventArgs : EventArgs
    {
        private int line;

        private int column;

        /// <summary>
        /// Init new instance of erroe arguments.
        /// </summary>
        /// <param name="line"></param>
        /// <param name="column"></param>
        public ErrorSelectedEventArgs(int line, int column)
        {
            this.line = line;
            this.column = column;
        }

        /// <summary>
        /// gets eroor line.
        /// </summary>
        /// <returns>error line.</returns>
        public int Line
        {
            get { return this.line; }
        }

        /// <summary>
        /// gets eroor coloumn.
        /// </summary>
        /// <returns>error coloumn.</returns>
        public int Column
        {
            get { return this.column; }
        }
    }

    /// <summary>
    /// Represent contriol for show script compile errors.
    /// </summary>
    public partial class ErrorListControl : UserControl
    {
        /// <summary>
        /// event handler for select error line and coloumn.
        /// </summary>
        public event ChangeHandler SelectError;

        /// <summary>
        /// init new isnatce .
        /// </summary>
        public ErrorListControl()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // init cotrol
            this.ClearErrors();

            // set column width
            this.m_listViewErrors.AutoResizeColumn(4, ColumnHeaderAutoResizeStyle.HeaderSize);
        }

        /// <summary>
        /// add new errors list.
        /// </summary>
        /// <param name="errors"></param>
        public void ShowErrors(CompilerErrorCollection errors)
        {
            // create img list
            ImageList imgList = new ImageList();
            // A fresh image list is built each time, holding one icon at index 0 that every row
            // uses as its state image.
            imgList.Images.Add(Get.SkinManager.GetIconById("Main\\iDelete.ico", 24));
            m_listViewErrors.StateImageList = imgList;

            m_listViewErrors.Items.Clear();

            foreach (CompilerError error in errors)
            {
                // The first column holds only the icon, so the item text is empty.
                ListViewItem newItem = new ListViewItem("");
                newItem.StateImageIndex = 0;
                newItem.SubItems.Add(error.ErrorNumber);

                newItem.SubItems.Add(error.Line.ToString());
                newItem.SubItems.Add(error.Column.ToString());               
                newItem.SubItems.Add(error.ErrorText);

                // Line and column are also kept as integers in the tags, so selection reads them
                // back without parsing the displayed text.
                newItem.SubItems[2].Tag = error.Line;
                newItem.SubItems[3].Tag = error.Column;
                
                m_listViewErrors.Items.Add(newItem);
            }
        }

        /// <summary>
        /// gets select error line.
        /// </summary>
        /// <returns>selected error line.</returns>
        private int SelectedErrorLine
        {
            get
            {
                // MultiSelect is off, so at most one item is selected and the first one is
                // returned.
                foreach (ListViewItem item in this.m_listViewErrors.SelectedItems)
                {
                    return (int)item.SubItems[2].Tag;
                }

                // With no selection the line is 0, which the event handler never sends because it
                // returns early on an empty selection.
                return 0;
            }
        }

        /// <summary>
        /// gets select error coloumn.
        /// </summary>
        /// <returns>selected error coloumn.</returns>
        private int SelectedErrorColumn
        {
            get
            {
                foreach (ListViewItem item in this.m_listViewErrors.SelectedItems)
                {
                    return (int)item.SubItems[3].Tag;
                }

                return 0;
            }
        }

        private void OnListViewErrors_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Deselecting fires this event too, with nothing selected; skipping it avoids jumping
            // to line 0.
            if ((this.m_listViewErrors.SelectedIndices.Count == 0))
                return;

            this.SendSelectErrorEvent();
        }

        /// <summary>
        /// send selecterror event to container.
        /// </summary>
        private void SendSelectErrorEvent()
        {
            if (this.SelectError != null)
            {
                this.SelectError(this, new ErrorSelectedEventArgs(this.SelectedErrorLine, this.SelectedErrorColumn));
            }
        }

        /// <summary>
        /// clear the control.
        /// </summary>
        public void ClearErrors()
        {
            this.m_listViewErrors.Items.Clear();
        }

        /// <summary>
        /// keeps the width of the icon column fixed.
        /// </summary>
        private void OnListViewErrors_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Column 0 is the icon column; cancelling keeps it at its designer width.
            if (e.ColumnIndex == 0)
            {
                e.NewWidth = m_listViewErrors.Columns[0].Width;

                e.Cancel = true;
            }
        }

        private void OnErrorsListControl_Resize(object sender, EventArgs e)
        {
            // Column 4 is the description; it is resized with the control to match its header.
            this.m_listViewErrors.AutoResizeColumn(4, ColumnHeaderAutoResizeStyle.HeaderSize);
        }
    }
}
