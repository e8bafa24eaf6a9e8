/*
 * Grid column that is made read-only on construction and that rejects any cell template whose type
 * is neither the constructor cell's type nor one of its base types.
 */
using System;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
	public class CustomGridViewColumn : DataGridViewColumn
	{
		private Type cellType;

		public CustomGridViewColumn(DataGridViewCell cell) : base(cell)
		{
			this.cellType = cell.GetType();
			this.ReadOnly = true;
		}

		public bool ShowActionButton { get; set; }

		public override DataGridViewCell CellTemplate
		{
			get
			{
				return base.CellTemplate;
			}
			set
			{
				// A null template passes the check, so clearing the template is allowed.
				if (value != null && !value.GetType().IsAssignableFrom(this.cellType))
				{
					throw new InvalidCastException("Must be a IDMGridViewCell");
				}
				base.CellTemplate = value;
			}
		}
	}
}
