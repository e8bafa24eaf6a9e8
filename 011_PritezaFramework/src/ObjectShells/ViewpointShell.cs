/*
 * Wraps a Viewpoint for the change handling framework without reacting to changes: Update is
 * empty, similar objects and rooms are null, and dependent edges are an empty collection. A static
 * overload builds numbered names for custom views.
 */
using System;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.ObjectShells
{
	public class ViewpointShell:ObjectShell
	{
		readonly Viewpoint _viewpoint;

		#region Constructors

		public ViewpointShell(Viewpoint viewpoint)
		{
			if (viewpoint == null)
			{
				throw new ArgumentNullException("viewpoint");
			}

			_viewpoint = viewpoint;
		}

		#endregion

		#region Properties

		public Viewpoint Viewpoint
		{
			get { return _viewpoint; }
		}

		#endregion

		#region Overrode Methods

		/// <summary>
		/// The instance name is empty; numbered view names come from the static overload below.
		/// </summary>
		public override string GetName()
		{
			return string.Empty;
		}

		/// <summary>
		/// An index of -1 is replaced by the current viewpoint count, so the view is numbered one
		/// past the existing ones. The result is the custom view label plus index + 1, e.g. with 3
		/// viewpoints, -1 gives the label followed by " 4", and 0 gives the label followed by " 1".
		/// </summary>
		public static string GetName(int index)
		{
			if (index == -1)
			{
				index = Get.Document.Viewpoints.Count;
			}

			return string.Format("{0} {1}", FrameworkStrings.CUSTOM_VIEW, (index + 1));
		}

		public override void Update(ChangeAspect aspect)
		{
		}

		internal override ChangedObjectList GetSimilarObjects(ChangeAspect a)
		{
			return null;
		}

		internal override Priteza.Datamodel.Architect.RoomCollection GetSimilarRoomsCore(ChangeAspect a)
		{
			return null;
		}

		public override int GetUpdatePriority()
		{
			return 5;
		}

		public override Priteza.Datamodel.Document.Document Document
		{
			get { return Get.Document; }
		}

		public override EdgeCollection GetDependEdges(ChangeAspect aspect)
		{
			return new EdgeCollection();
		}

		#endregion
	}
}
