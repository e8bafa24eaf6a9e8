/*
 * Abstract base for the objects that define a dormer's profile and default aperture, each paired
 * with the RoofDormer it builds. RoofDormer's constructor calls GetShape for the profile, then
 * SetRoofDormer and AddAdvancedSurfaces, and RoofDormer.Update calls UpdateRoofDormer at its end.
 * The base hooks do nothing. The back-reference is serialized and deep-copied along with the
 * constructor.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect.RoofDormers
{
	// ------------------------
	[Serializable]
	public abstract class RoofDormerConstructor : DeepCloneable
	{
		/// <summary>
		/// Back-reference set by SetRoofDormer. It is still null while GetShape runs inside
		/// RoofDormer's base constructor call, so GetShape cannot use it.
		/// </summary>
		RoofDormer m_roofDormer;

		// ------------------------
		public abstract Area GetShape();

        public abstract ApertureTypes DefaultApertureType { get; }
		public abstract Rectangle2D GetDefaultApertureSpace();

		// ------------------------
		protected RoofDormerConstructor()
		{
		}

        // ------------------------
        public RoofDormer RoofDormer { get { return m_roofDormer; } }

		// ------------------------
		internal void SetRoofDormer(RoofDormer roofDormer)
		{
			m_roofDormer = roofDormer;
		}
       
		// ------------------------
		public virtual void UpdateRoofDormer()
        {
		}

		// ------------------------
		#region serialization
		// ------------------------
		protected RoofDormerConstructor(SerializationInfo info, StreamingContext context)
		{
			m_roofDormer = (RoofDormer)info.GetValue("m_roofDormer", typeof(RoofDormer));			
		}

		// ------------------------
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_roofDormer", m_roofDormer);			
		}
		#endregion

		// ------------------------
		public virtual void AddAdvancedSurfaces()
        {
        }

		#region deep cloneable
		// ------------------------
		protected RoofDormerConstructor(RoofDormerConstructor s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			m_roofDormer = CopyIfNotNull(s.m_roofDormer, mapDict);
			
		}
		#endregion
	}
}
