/*
 * Pairs an image with a name, a number and a user flag. The two-argument constructor sets Number
 * to -1, while the parameterless one leaves it at 0.
 */
using System.Drawing;

namespace Priteza.Datamodel.Document;

public class Logo
{
	public Logo()
	{
	}

	public Logo(Image image, string name)
	{
		Image = image;
		Name = name;
		Number = -1;
		IsUserLogo = false;
	}

	public Logo(Image image, string name, int number)
	{
		Image = image;
		Name = name;
		Number = number;
	}

	public Image Image
	{
		get { return m_image; }
		set { m_image = value; }
	}
	private Image m_image;

	public string Name
	{
		get { return m_name; }
		set { m_name = value; }
	}
	private string m_name;

	public int Number { get; set; }

	public bool IsUserLogo { get; set; }
}
