using Priteza.Datamodel.Additional.CALMEFEN;
using Priteza.Datamodel.Architect.SanitaryObjects;
using static Priteza.Framework.Get;

namespace Priteza.Framework.Util.CALMEFENLink
{
	public class CALMEFENManager
	{
		/// <summary>
		/// The constructor is private, so an instance is only obtained through Instance, which
		/// creates it on first access.
		/// </summary>
		private static CALMEFENManager curInstance;

		private CALMEFENManager()
		{
		}

		public static CALMEFENManager Instance
		{
			get
			{
				if (curInstance == null)
				{
					curInstance = new CALMEFENManager();
				}
				return curInstance;
			}
		}

		public CALMEFENInfo GetCALMEFENInfo(ISanitary sanitaryObject)
		{
			return GetCALMEFENInfo(sanitaryObject.BrandID, sanitaryObject.ObjectID);
		}

		public CALMEFENInfo GetCALMEFENInfo(string brandID, string objectID)
		{
			// Because of "as", the result is null whenever the operation returns something other
			// than an CALMEFENInfo.
			return OperationManager.Execute("void CALMEFENLink::GetCALMEFENInfo(BrandID, ObjectID)", new object[] { brandID, objectID }) as CALMEFENInfo;
		}

		public uint GetNextOfferNumber()
		{
			return 0;
		}
	}
}
