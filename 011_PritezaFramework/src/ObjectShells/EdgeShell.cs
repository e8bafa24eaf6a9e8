/*
 * Wraps an Edge for the change-update framework and holds static edge helpers. These build
 * readable names from the two surfaces an edge joins, price an edge object by length, and choose
 * the dominant edge object among several. Update releases the edge on Remove and refreshes it on
 * aspects after UpdateTerminators. CornerEdgeShell also calls FindMainEdgeObject.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Details;
using Priteza.Framework.ModuleCommunications;
using System.Collections;

namespace Priteza.Framework.ObjectShells
{
	/// <summary>
	/// Summary description for EdgeShell.
	/// </summary>
	public class EdgeShell : ObjectShell
	{
		private Priteza.Datamodel.Architect.Edges.Edge myEdge;
		public EdgeShell(Priteza.Datamodel.Architect.Edges.Edge edge)
		{
			if(edge==null)
				throw new ArgumentNullException("edge");
			myEdge=edge;
		}
		public Priteza.Datamodel.Architect.Edges.Edge Edge
		{
			get{return myEdge;}
		}
		#region IShell
		public override void Update(ChangeAspect aspect)
		{
			if(aspect==ChangeAspect.Remove)
				Edge.Release();
			else
				if(aspect>Priteza.Framework.ModuleCommunications.ChangeAspect.UpdateTerminators)
				{
					Edge.Update();
				}
		}

		internal override Priteza.Framework.ModuleCommunications.ChangedObjectList GetSimilarObjects(Priteza.Framework.ModuleCommunications.ChangeAspect a)
		{
			return null;
		}
		internal override Priteza.Datamodel.Architect.RoomCollection GetSimilarRoomsCore(Priteza.Framework.ModuleCommunications.ChangeAspect a)
		{
			return null;
		}

		public override int GetUpdatePriority()
		{
			return 10;
		}
		public override string GetName()
		{
			// The name gives the right surface and then the left one, so a wall with ID 12 meeting
			// a floor gives "W-12 / F".
			if(Edge.Right==null || Edge.Left==null)
				return "Invalid edge";
			string right=GetName(Edge.Right);
			string left=GetName(Edge.Left);
			return right+" / "+left;
		}
        public override Priteza.Datamodel.Document.Document Document
		{
			get{return Edge.Document;}
		}
		#endregion

		public override EdgeCollection GetDependEdges(ChangeAspect aspect)
		{
			return new EdgeCollection();
		}

		/// <summary>
		/// Codes the construction type, and floors and ceilings omit the ID. A mural face gets its
		/// 1-based index: the second face of mural 7 gives "M2-7" and its top face gives "MT-7".
		/// Construction types not listed yield only "-" plus the ID.
		/// </summary>
		private static string GetName(PlaneSurface surface)
		{
			string part="";
			bool id = true;
			Construction construction = surface.Construction;
			if (construction == null) return "";

			if(construction is Wall)
				part="W";
			else if(construction is Datamodel.Architect.RoofBevel)
				part="RB";
			else if(construction is Priteza.Datamodel.Architect.Murals.Mural)
			{
				part="M";
				Priteza.Datamodel.Architect.Murals.Mural mural=construction as Priteza.Datamodel.Architect.Murals.Mural;
				if(surface.Face==mural.TopFace)
					part="MT";
				else if(surface.Face==mural.BottomFace)
					part="MB";
				else if(mural.Faces.Contains(surface.Face))
					part+=(mural.Faces.IndexOf(surface.Face)+1).ToString();
			}
			else if(construction is RoomFloor)
			{
				part="F";
				id = false;
			}
			else if(construction is RoomCeil)
			{
				part="C";
				id = false;
			}
			else if(construction is Datamodel.Architect.Apertures.HalfAperture)
			{
				switch((construction as Datamodel.Architect.Apertures.HalfAperture).Aperture.OpeningType)
				{
					case Datamodel.Architect.Apertures.OpeningType.Door:
						part="DR";
						break;
					case Datamodel.Architect.Apertures.OpeningType.Window:
						part="WIN";
						break;
					case Datamodel.Architect.Apertures.OpeningType.Hole:
					case Datamodel.Architect.Apertures.OpeningType.NoOpening:
						part="HL";
						break;
				}
			}
			
			return part + (id ? ("-"+construction.ID) : "");
		}
		public static Price GetEdgeObjectPrice(EdgeObject edgeObject,double length)
		{
			EdgePrice edgePrice=Get.EdgeDBManager.GetEdgeObjectPrice(edgeObject,length);
			double price=0;
			// Linear-meter prices scale with length, so 5 per meter over 2.4 gives 12, while piece
			// prices ignore length. Any other unit yields 0 in the returned currency.
			if(edgePrice.PriceUnit==PriceUnits.LinMeter)
				price=edgePrice.Price*length;
			else if(edgePrice.PriceUnit==PriceUnits.Piece)
				price=edgePrice.Price;
			return new Price(price,edgePrice.Currency);
		}
		public static EdgeObject FindMainEdgeObject(EdgeObjectCollection edgeObjects)
		{
			// Counts how often each object occurs using ==. An object that occurs n times is
			// counted n×n, so [A, A, B] gives A 4 and B 1.
			Hashtable hashtable = new Hashtable();
			
			foreach(EdgeObject parent in edgeObjects)
			{
				foreach(EdgeObject child in edgeObjects)
				{
					if (parent == child)
					{
						if(hashtable.Contains(parent))
						{
							int integer = (int)hashtable[parent];
							integer++;
							hashtable[parent] = integer;
						}
						else
							hashtable.Add(parent, 1);
					}
				}
			}
			
			bool similar = false;
			foreach (EdgeObject parent in edgeObjects)
			{
				if ((int)hashtable[parent] >= 2)
				{
					similar = true;
					break;
				}
			}
			
			// The count is redone with Similar only when no object repeats, so exact duplicates
			// take precedence over similarity.
			if (!similar)
			{
				hashtable.Clear();
				
				foreach(EdgeObject parent in edgeObjects)
				{
					foreach(EdgeObject child in edgeObjects)
					{
						if (parent.Similar(child))
						{
							if(hashtable.Contains(parent))
							{
								int integer = (int)hashtable[parent];
								integer++;
								hashtable[parent] = integer;
							}
							else
								hashtable.Add(parent, 1);
						}
					}
				}
			}
			
			EdgeObject maxEdgeObject = null;
			// Starting at 2 means a winner needs at least two matches, otherwise null is returned.
			// Because the test is >=, a later hashtable entry wins ties, and Hashtable enumeration
			// order is not defined.
			int maxCount = 2;
			
			foreach (DictionaryEntry entry in hashtable)
			{
				int value = (int)entry.Value;
				EdgeObject edgeObject = (EdgeObject)entry.Key;
				
				if (value >= maxCount)
				{
					maxEdgeObject = edgeObject;
					maxCount = value;
				}
			}

			return maxEdgeObject;
		}	
	}
}
