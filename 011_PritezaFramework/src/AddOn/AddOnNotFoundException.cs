/*
 * An add-on exception that also records the numeric ID of the add-on concerned.
 */
namespace Priteza.Framework.AddOn
{    
	public class AddOnNotFoundException : AddOnGeneralException
	{
		uint addonID;
		public AddOnNotFoundException(uint ID, string message) : base(message)
		{
			addonID = ID;
		}

		public uint ID
		{
			get
			{
				return addonID;
			}
		}
	}
}
