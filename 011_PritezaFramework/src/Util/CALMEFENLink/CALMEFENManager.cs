using System.Collections.Generic;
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

		// The link's own side, which the sanitary browser module registers under "CALMEFENLink::".
		// Stand-in: the CALMEFEN system itself (the outside product and order service that the
		// link reads) is not in the commit, so the link lists no brand, series or object and finds
		// no order record.

		public List<string> GetBrandIDs()
		{
			return new List<string>();
		}

		public List<string> GetSeriesIDs(string brandID)
		{
			return new List<string>();
		}

		public List<string> GetObjectIDs(string seriesID)
		{
			return new List<string>();
		}

		public CALMEFENInfo FindCALMEFENInfo(string brandID, string objectID)
		{
			return null;
		}
	}
}
