/*
 * A dialog that edits a basket name, capped at 32 characters by its text box, and rejects names
 * that fail folder-name validation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.MiroTo.ProjectBrowser;
using Strings = Priteza.MiroTo.ControlsStrings;
namespace Priteza.MiroTo.SelectionBasket;

public class RenameBasketForm : StandardDialog
{
	private IContainer m__components;

	private AdvancedTextBox m__textBoxName;

	private AdvancedLabel m__labelCaption;

	/// <summary>
	/// Reads and writes the text box directly, so a value set before showing pre-fills the field.
	/// </summary>
	public string BasketName
	{
		get
		{
			return m__textBoxName.Text;
		}
		set
		{
			m__textBoxName.Text = value;
		}
	}

	public RenameBasketForm()
	{
		InitializeComponent();
	}

	protected override bool CheckValidInputDataEx()
	{
		// With throwException false, an invalid name comes back as false, so the error box is
		// shown here and false is returned.
		if (!TextValidator.IsValidFolderName(BasketName, throwException: false))
		{
			PritezaMessageBox.Show(Strings.INCORRECT_BASKET_NAME, PritezaMessageBoxTypes.ERROR);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Selects the whole name each time the form becomes visible, so typing replaces it.
	/// </summary>
	private void RenameBasketForm_VisibleChanged(object sender, EventArgs e)
	{
		if (base.Visible)
		{
			m__textBoxName.SelectAll();
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && m__components != null)
		{
			m__components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.m__textBoxName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
		this.m__labelCaption = new Priteza.Framework.Skin.Controls.AdvancedLabel();
		base.SuspendLayout();
		this.m__textBoxName.Location = new System.Drawing.Point(29, 37);
		this.m__textBoxName.MaxLength = 32;
		this.m__textBoxName.Name = "m_textBoxName";
		this.m__textBoxName.Size = new System.Drawing.Size(324, 20);
		this.m__textBoxName.TabIndex = 1;
		this.m__labelCaption.Location = new System.Drawing.Point(26, 21);
		this.m__labelCaption.Name = "m_labelCaption";
		this.m__labelCaption.Size = new System.Drawing.Size(307, 13);
		this.m__labelCaption.TabIndex = 0;
		this.m__labelCaption.Text = "Please enter new name";
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(380, 162);
		base.Controls.Add(this.m__labelCaption);
		base.Controls.Add(this.m__textBoxName);
		base.Name = "RenameBasketForm";
		this.Text = "Basket Name";
		this.VisibleChanged += new System.EventHandler(RenameBasketForm_VisibleChanged);
		base.Controls.SetChildIndex(this.m__textBoxName, 0);
		base.Controls.SetChildIndex(this.m__labelCaption, 0);
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
