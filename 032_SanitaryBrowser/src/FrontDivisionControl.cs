/*
 * Shows an object's front divisions as rows of cell controls and lets the user rebuild them from
 * templates, a copied set or a default pattern, or edit them cell by cell. LoadDivisions parses
 * the object's division definition and, through AddDivisionCell, turns each division into a row
 * whose cells are registered in DivisionCache. DivisionCache also hands out new cell numbers and
 * builds the divisions returned by GetFrontDivisions, so it must match the rows on screen.
 * Handlers that replace the whole set store the new set on the object, clear
 * DivisionCache.RowCells, reload, and raise DivisionChanged with 0.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{

    public partial class FrontDivisionControl : UserControl
    {
        /// <summary>
        /// Static, so it holds the BackColor of whichever instance ran LoadDivisions last, not of
        /// each control.
        /// </summary>
        public static Color FrontDivisionCellControlBackColor { get; set; }
        /// <summary>
        /// Set to the definition string each time a definition is loaded; left unchanged when the
        /// object has none.
        /// </summary>
        private string liveParameterString = "";
        /// <summary>
        /// The argument is the number of the cell that changed or was added, or 0 after a full
        /// reload, a deletion or an added sub cell.
        /// </summary>
        public event EventHandler<UInt32> DivisionChanged;
        /// <summary>
        /// Set only by LoadDivisions; every button and menu handler dereferences it, so
        /// LoadDivisions must run before the user can act.
        /// </summary>
        private IDMObject IDMObject { get; set; }

        public FrontDivisionControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Iterates a ToList snapshot because disposing a child changes the panel's Controls
        /// collection during the loop. Does not touch DivisionCache; callers that replace the whole
        /// set clear it themselves.
        /// </summary>
        private void ClearDivisionRows()
        {
            foreach (DivisionRowControl c in m_panelRowCellsControls.Controls.Cast<DivisionRowControl>().ToList())
            {
                c.ControlClick -= OnControlClick;
                c.Dispose();
            }
            m_panelRowCellsControls.Controls.Clear();
        }

        public void LoadDivisions(IDMObject idmObject)
        {
            IDMObject = idmObject;

            // Icons are fetched again on every load, each at size 32.
            this.m_buttonAddFrontDivisionCell.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\AddTemplate.ico", 32);
            this.m_buttonTemplates.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\TileReferenceImages.ico", 32);
            this.m_buttonSaveToTemplates.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\Save.ico", 32);
            this.m_buttonCreateDefaultDivisions.Icon = Priteza.Framework.Get.SkinManager.GetIconById("RoomEditor\\FrontDivisions_24.ico", 32); 
            this.m_buttonPasteDivisionToObjects.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\Copy_24.ico", 32);
            this.m_MenuItemPasteFrontDivision.Image = Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\paste.ico", 32).ToBitmap();
            this.m_MenuItemCopyFrontDivision.Image = Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\copy.ico", 32).ToBitmap();

            FrontDivisionCellControlBackColor = BackColor;
            m_panelRowCellsControls.BackColor = Color.LightGray;
            // Existing rows are removed before new ones are built, so calling LoadDivisions twice
            // does not stack rows.
            this.ClearDivisionRows();
            // Only the first front group and its first division are read; a null anywhere in the
            // chain leaves the panel empty.
            var divDef = idmObject.FrontDivisions?.FRONT_GROUP?.FirstOrDefault()?.FRONT_DIVISION?.FirstOrDefault();

            if (divDef != null)
            {
                liveParameterString = divDef.FRONT_DIVISION_DEF;
                var divisions = IDMCarcaseBasicShape.ParseFrontDivisions(divDef.FRONT_DIVISION_DEF, 'Z');
                // Indexes the cell records by FRONT_CELL_NO so each parsed division can find its
                // type, handle and parameter values.
                var cellsByNumber = divDef.FRONT_CELL.ToDictionary(a => a.FRONT_CELL_NO);

                foreach (var item in divisions)
                {   
                    DivisionRowControl r = null;
                    // A division with sub divisions becomes one row: r is passed back to
                    // AddDivisionCell so every later cell joins the row the first one created.
                    if (item.SubDivisions != null)
                    {
                        foreach (var subDivision in item.SubDivisions)
                        {
                            var cn = 0u;
                            // A cell number that does not parse leaves cn at 0.
                            uint.TryParse(subDivision.CellNumber, out cn);
                            var frontCell = cellsByNumber[cn];
                            // The division length becomes the row length and each sub division
                            // length becomes the cell's own length.
                            r = this.AddDivisionCell(frontCell.FRONT_CELL_NO, (uint)item.Length, (uint)subDivision.Length, frontCell.FrontCellType, frontCell.FRONT_TYPE, frontCell.HANDLE_ORIENTATION_1, frontCell.HANDLE_POSITION_1, frontCell.PARAMETER_1, r, IDMObject.Height);
                        }
                    }
                    else
                    {
                        var cn = 0u;
                        uint.TryParse(item.CellNumber, out cn);
                        // A plain division whose number has no matching cell record is skipped and
                        // produces no row.
                        if (cellsByNumber.ContainsKey(cn))
                        {
                            var frontCell = cellsByNumber[cn];
                            // Plain divisions have no sub length, so 500 is passed as the third
                            // value.
                            r = this.AddDivisionCell(frontCell.FRONT_CELL_NO, (uint)item.Length, 500, frontCell.FrontCellType, frontCell.FRONT_TYPE, frontCell.HANDLE_ORIENTATION_1, frontCell.HANDLE_POSITION_1, frontCell.PARAMETER_1, r, IDMObject.Height);
                        }
                    }
                    // r stays null when no cell was added for this division.
                    if (r != null)
                        r.ControlClick += OnControlClick;
                }
            }
        }

        private void OnControlClick(object sender, EventArgs e)
        {
            this.ControlClicked(sender);
        }

        /// <summary>
        /// Highlights the sender row with the active colour at alpha 40 and resets every other row
        /// to WhiteSmoke; the cast assumes the panel holds only rows.
        /// </summary>
        private void ControlClicked(object sender)
        {
            foreach (DivisionRowControl c in this.m_panelRowCellsControls.Controls)
            {
                if (c == sender)
                    c.BackColor = Color.FromArgb(40, ColorSchema.ActiveControlColor);
                else
                    c.BackColor = Color.WhiteSmoke;
            }
        }

        /// <summary>
        /// From its callers: a is the cell number, b the division length, c the sub length, then
        /// cell type, front type, handle orientation, handle position, parameter, the row to join
        /// (null starts a new row) and the object height. Returns the row so callers can add
        /// further cells to it.
        /// </summary>
        private DivisionRowControl AddDivisionCell(uint a = 0u, uint b = 250u, uint c = 500u, IDMFrontCellTypes e = IDMFrontCellTypes.HalfSizeHalfShelf, int f = 101, int g = 1, int h = 2, int i = 0, DivisionRowControl l = null, double k = 0)
        {
            DivisionCellControl n = new DivisionCellControl();
            n.BackColor = this.BackColor;
            n.Margin = new Padding(5);
            n.SetCellData(a, b, c, e, f, g, h, i, k);

            // A new row is docked to the top of the scrolling panel and wired for sub item and
            // click events before the cell is prepended.
            if (l == null)
            {
                l = new DivisionRowControl();
                l.Dock = DockStyle.Top;
                l.Padding = new Padding(3);
                l.BackColor = Color.WhiteSmoke;
                m_panelRowCellsControls.Controls.Add(l);
                l.AddedSubItem += OnAddedSubItem;
                l.ControlClick += OnControlClick;
            }
            l.PrependCell(n);
            n.DivisionCellItemChanged += OnDivisionCellItemChanged;
            n.DeletedDivisionCellItem += OnDeletedDivisionCellItem;
            // Registering in the cache is what makes the cell part of GetFrontDivisions; a cell
            // only shown in a row would not be saved.
            DivisionCache.AddCell(l, n);

            return l;
        }

        /// <summary>
        /// Raised by a row when the user adds a cell to it; the cell is prepended, cached and wired
        /// like those from AddDivisionCell.
        /// </summary>
        private void OnAddedSubItem(object sender, DivisionCellControl cell)
        {
            (sender as DivisionRowControl).PrependCell(cell);
            DivisionCache.AddCell(sender as DivisionRowControl, cell);

            var items = (sender as DivisionRowControl).GetCells();
            // The row's cells are resized to equal shares of the object width, for example a width
            // of 600 with 3 cells gives 200 each. Count is at least 1 because cell was just added.
            var width = this.IDMObject.Width / items.Count;
            foreach (var item in items)
            {
                // With a width of 500 and 3 cells, each cell gets 166, because the uint cast drops
                // the fraction.
                item.SetCellWidth((uint)width);
            }

            cell.DivisionCellItemChanged += this.OnDivisionCellItemChanged;
            cell.DeletedDivisionCellItem += this.OnDeletedDivisionCellItem;
            DivisionChanged?.Invoke(this, 0);
        }

        private void OnDeletedDivisionCellItem(object sender, EventArgs e)
        {
            DivisionCellControl cell = sender as DivisionCellControl;
            // The cache returns the row that held the cell, or null if the cell was not
            // registered.
            DivisionRowControl row = DivisionCache.RemoveCell(cell);
            if (row != null)
            {
                row.DetachCell(cell);
                // A row left with no cells is removed from the panel so no empty row stays
                // visible.
                if (row.GetCells().Count == 0)
                    this.m_panelRowCellsControls.Controls.Remove(row);
            }
            DivisionChanged?.Invoke(this, 0);
        }

        public IDMFrontDivisions GetFrontDivisions()
        {
            // Built from the cache, not from IDMObject.FrontDivisions, so it reflects edits made
            // since the last load.
            return DivisionCache.BuildDivisions();
        }

        private void OnDivisionCellItemChanged(object sender, UInt32 cellNumber)
        {
            DivisionChanged?.Invoke(this, cellNumber);
        }

        private void m_buttonAddFrontDivisionCell_Click(object sender, EventArgs e)
        {
            // The cache supplies the number so the new cell does not reuse one already in the
            // rows.
            uint cellNumber = DivisionCache.NextCellNumber();
            // Starts a new row with default values: length 250, sub length 500, HalfSizeHalfShelf,
            // front type 101.
            DivisionRowControl row = this.AddDivisionCell(cellNumber, 250, 500, IDMFrontCellTypes.HalfSizeHalfShelf, 101, 1, 2, 0, null, IDMObject.Height);
            this.ControlClicked(row);
            DivisionChanged?.Invoke(this, cellNumber);
        }

        private void m_buttonTemplates_Click(object sender, EventArgs e)
        {
            TemplatesDialog templatesDialog = new TemplatesDialog();
            if (templatesDialog.ShowDialog(this) == DialogResult.OK)
            {
                var idmFrontDivisions = templatesDialog.GetSelectedFrontDivisions();
                // The chosen set replaces the object's divisions before reloading, so the reload
                // shows it.
                IDMObject.FrontDivisions = idmFrontDivisions;
                using (new WaitCursor())
                {
                    // Cleared before reloading because LoadDivisions registers every cell again;
                    // old entries would otherwise stay in GetFrontDivisions.
                    DivisionCache.RowCells.Clear();
                    this.LoadDivisions(IDMObject);
                    DivisionChanged?.Invoke(this, 0);
                }
            }
        }

        private void m_MenuItemPasteFrontDivision_Click(object sender, EventArgs e)
        {
            // Works on a clone so the recalculation below does not change the shared copied set
            // that other pastes reuse.
            var data = IdmObjectsControl.CachedFrontDivisions.Clone();

            // Rescales the copied sub division widths to this object's width, truncated to int.
            data = IDMFrontDivisionParser.RecalculateSubDivisionWidth(data, (int)IDMObject.Width);
            IDMObject.FrontDivisions = data;
            using (new WaitCursor())
            {
                DivisionCache.RowCells.Clear();
                this.LoadDivisions(IDMObject);
                DivisionChanged?.Invoke(this, 0);
            }
        }

        private void m_MenuItemCopyFrontDivision_Click(object sender, EventArgs e)
        {
            // Stored in a static shared by every control, so another object's control can paste
            // it.
            IdmObjectsControl.CachedFrontDivisions = this.GetFrontDivisions();
        }

        private void m_menuItemClearFrontDivisons_Click(object sender, EventArgs e)
        {
            // With no divisions the reload finds no definition and leaves the panel empty.
            IDMObject.FrontDivisions = null;
            using (new WaitCursor())
            {
                DivisionCache.RowCells.Clear();
                this.LoadDivisions(IDMObject);
                DivisionChanged?.Invoke(this, 0);
            }
        }

        private void m_contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Paste items are enabled only when something has been copied, so the paste handlers
            // can read the caches without a null check.
            m_MenuItemPasteFrontDivision.Enabled = IdmObjectsControl.CachedFrontDivisions != null;
            m_MenuItemPasteFrontCell.Enabled = DivisionCellControl.CopyFrontCell != null;
        }

        private void m_MenuItemPasteFrontCell_Click(object sender, EventArgs e)
        {
            uint a = DivisionCache.NextCellNumber();
            var frontCell = DivisionCellControl.CopyFrontCell.FrontCell;
            // The pasted cell keeps the copied cell's length, width and front settings, but gets a
            // fresh number and its own new row.
            DivisionRowControl o = this.AddDivisionCell(a, (uint)DivisionCellControl.CopyFrontCell.Length, (uint)DivisionCellControl.CopyFrontCell.Width, frontCell.FrontCellType, frontCell.FRONT_TYPE, frontCell.HANDLE_ORIENTATION_1, frontCell.HANDLE_POSITION_1, frontCell.PARAMETER_1, null, IDMObject.Height);
            this.ControlClicked(o);
            DivisionChanged?.Invoke(this, a);
        }

        /// <summary>
        /// Saves the divisions shown as a template under the name given in the template dialog,
        /// in the template folder that the templates dialog lists.
        /// </summary>
        private void m_buttonSaveToTemplates_Click(object sender, EventArgs e)
        {
            using (FrontDivisionTemplateDialog dialog = new FrontDivisionTemplateDialog())
            {
                dialog.PrepareNewTemplate(IDMObject);
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                // The file name is the dialog's template name plus the manager's extension, inside
                // the manager's template directory.
                string file = System.IO.Path.Combine(FrontDivisionTemplateManager.Instance.TemplateDirectory, dialog.TemplateName + FrontDivisionTemplateManager.TemplateExtension);
                // Saves the divisions as built from the cache together with the preview from the
                // dialog.
                FrontDivisionTemplateManager.Instance.SaveTemplate(this.GetFrontDivisions(), file, dialog.Preview);
            }
        }

        /// <summary>
        /// Offers the divisions shown for pasting onto other objects of the object's database.
        /// </summary>
        private void m_buttonPasteDivisionToObjects_Click(object sender, EventArgs e)
        {
            using (ApplyFrontDivisionsForm form = new ApplyFrontDivisionsForm())
            {
                form.LoadPasteSource(IDMObject.DatabaseInfo, this.GetFrontDivisions(), null);
                // The dialog's result is not checked here.
                form.ShowDialog(this);
            }
        }

        private void m_buttonCreateDefaultDivisions_Click(object sender, EventArgs e)
        {
            // The default pattern is built from the object's width and height and replaces any
            // existing divisions.
            IDMObject.FrontDivisions = IDMCarcaseBasicShape.BuildFrontDivisionPattern(this.IDMObject, this.IDMObject.Width, this.IDMObject.Height);
            using (new WaitCursor())
            {
                // The cache is cleared before reloading, as in the other handlers that replace the
                // whole set.
                DivisionCache.RowCells.Clear();
                this.LoadDivisions(IDMObject);
                DivisionChanged?.Invoke(this, 0);
            }
        }
    }
}
