/*
 * Holds an object type and object ID pair that is fixed at construction; VarObject's internal
 * constructor derives its ObjektID from the ID part.
 */
namespace Priteza.Datamodel.Drametro.Var
{
	public class VarDatabaseObjektTableForignKey
	{
		private string m_objektTyp;
		private string m_objektID;

		public VarDatabaseObjektTableForignKey(string objektTyp,string objektID)
		{
			m_objektID = objektID;
			m_objektTyp = objektTyp;
		}

		public string ObjektTyp
		{
			get
			{
				return m_objektTyp;
			}
		}

		public string ObjektID
		{
			get
			{
				return m_objektID;
			}
		}
	}
}
