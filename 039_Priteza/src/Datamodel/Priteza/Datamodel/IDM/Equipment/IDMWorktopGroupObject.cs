/*
 * Combines several IDMObjects into one worktop proxy with no parent. Its height is the worktop
 * height that IDMDbBuilder computes for the group. Its mounting height is the top of the first
 * grouped object.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Connectors;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment
{
	[Serializable]
	public class IDMWorktopGroupObject : IDMEquipmentProxy
	{
		public List<IDMObject> WorktopGroupObjects { get; set; }

		/// <summary>
		/// Passing a null parent keeps the group out of every Children list. It also gives the
		/// group a database ID of "NONE_" followed by the full type name.
		/// </summary>
		public IDMWorktopGroupObject(List<IDMObject> idmObjectsToGroup, IDMObject originalIDMObject) : base(null)
		{
			WorktopGroupObjects =  idmObjectsToGroup;
			BasicProfile = new IDMBasicProfile(0);
			ID = "PriteZaWorktopGroup";
			string s = "PriteZa Worktop Group";
			OrderNumber = "PriteZa Worktop Group";
			ItemText = new IDMItemText(s, s);
			TypeKey = new IDMTypeKey() {TK_TYPE = 17u};
			OriginalIDMObject = originalIDMObject;
		}

		/// <summary>
		/// The list must hold at least one object, because firstObject is used without a null
		/// check. For example, a first object mounted at 100 with height 720 gives 820.
		/// </summary>
		public override double GetMountingHeight()
		{
			var firstObject = WorktopGroupObjects.FirstOrDefault();
			return firstObject.GetMountingHeight() + firstObject.Height;
		}

		public override double Height => IDMDbBuilder.GetHeightOfWorktop(this);
	}
}
