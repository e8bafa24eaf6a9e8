/*
 * A colour is held either as a fixed System.Drawing.Color or as a PritezaColorEnum name that
 * GraphicsResourceManager resolves at each read. The enum value chooses the mode: with Fixed the
 * stored colour is returned, and with any other value the stored colour is ignored and the table
 * is asked. The Editor attribute ties the class to a drop-down editor in property grids, which
 * shows a picker control and takes the colour chosen in it.
 */
using System;

namespace Priteza.Framework.Module.Resource
{
	[System.ComponentModel.Editor(typeof(PritezaColorValueEditor),typeof(System.Drawing.Design.UITypeEditor))]
	public class PritezaColor
	{
		private System.Drawing.Color color ;
		private PritezaColorEnum enumColor ;

		public PritezaColor()
		{
			color = System.Drawing.Color.Empty ;
			enumColor = PritezaColorEnum.ControlDefault ;
		}
		public PritezaColor(System.Drawing.Color color)
		{
			this.color = color ;
			enumColor = PritezaColorEnum.Fixed;
		}
		public PritezaColor(PritezaColorEnum color)
		{
			this.color = System.Drawing.Color.Empty ;
			enumColor = color;
		}

		public System.Drawing.Color Color
		{
			get
			{
				if (enumColor != PritezaColorEnum.Fixed)
					return GraphicsResourceManager.Instance.GetColor(enumColor);
				else
					return color;
			}
			set
			{
				color = value;
				// Setting Color.Empty stores it but keeps the current enum, so a named colour
				// still reads from the table; for example, Main with Empty set still returns Gray.
				if (value != System.Drawing.Color.Empty)
					enumColor = PritezaColorEnum.Fixed;
			}
		}

		public PritezaColorEnum PritezaColorEnum
		{
			get
			{
				return enumColor;
			}
			set
			{
				// Setting Fixed here makes Color return the stored field, which is Color.Empty
				// after the default or enum constructor.
				enumColor = value;
			}
		}

		public override string ToString()
		{
			return Enum.GetName(this.PritezaColorEnum.GetType(),this.PritezaColorEnum)+
				" as " + Color.Name;
		}
	}

	/// <summary>
	/// Property grid editor of a PritezaColor: drops down the tabbed colour picker and takes the
	/// colour chosen in it.
	/// </summary>
	public class PritezaColorValueEditor : System.Drawing.Design.UITypeEditor
	{
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (provider == null)
				return value;
			System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
			if (edSvc == null)
				return value;
			// A choice in the picker closes the drop-down; closing it without a choice keeps the
			// value.
			using (PritezaControlValueEditor editor = new PritezaControlValueEditor(delegate { edSvc.CloseDropDown(); }))
			{
				if (value is PritezaColor)
					editor.SelectedColor = (PritezaColor)value;
				edSvc.DropDownControl(editor);
				return editor.SelectedColor ?? value;
			}
		}

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
		}
	}
}
