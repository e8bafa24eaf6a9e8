/*
 * Ties a material and geometry to an ObjectLight so the light follows the object. ApplyTransform
 * moves the light's location, direction and roll and rescales a rectangular light's sides.
 * RemoveEmissive and RestoreEmissive turn the material's emissive value off and back on. The saved
 * value is serialized and copied by Clone, and a near-zero saved value becomes
 * DEFAULT_EMISSIVE_VALUE on load.
 */
using System;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Priteza.Datamodel.Document;
using Priteza.Datamodel.Util;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace Priteza.Geom3D.Objects3d
{
	/// <summary>
	/// Object containing light information.
	/// </summary>
	[Serializable]
	public class LightMaterialObject3D : MaterialObejct3D
	{
		public const float DEFAULT_EMISSIVE_VALUE = 0.1f;

		/// <summary>
		/// Ctor
		/// </summary>
		public LightMaterialObject3D()
		{
		}

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="material"></param>
		/// <param name="geometry"></param>
		/// <param name="lightObject"></param>
		public LightMaterialObject3D( Priteza.Datamodel.Materials.Material material , Geometry3D geometry , ObjectLight lightObject )
			: base( material , geometry )
		{
			if ( lightObject == null )
				throw new ArgumentException( "ObjectLight == null" );
			// ObjectLight has no setter, so the constructors are the only places it is assigned.
			ObjectLight = lightObject;
		}

		/// <summary>
		/// Gets the object light
		/// </summary>
		public ObjectLight ObjectLight
		{
			get;
		}

		/// <summary>
		/// Gets or sets the original emissive value
		/// </summary>
		public float OriginalEmissiveValue
		{
			get;
			set;
		}

		protected override void ApplyTransform( ITransform3D transform )
		{
			base.ApplyTransform( transform );
			if ( ObjectLight.PrimitiveType == PrimitiveType.Rectangular )
			{
				// Sizes are measured before Location is transformed, because the sample points are
				// built around the untransformed location.
				CalculateSizeForRectangularLight( ObjectLight.Direction , transform , ObjectLight.Location , out double l , out double w );
				// The edge measured along X from Width comes back as l, and the one from Length as
				// w, so this crossed assignment puts each back on its own property. For example,
				// Width 2 and Length 3 under a uniform scale of 2 become Width 4 and Length 6.
				ObjectLight.Length = w;
				ObjectLight.Width = l;
			}
			ObjectLight.Location = transform.Transform( ObjectLight.Location );
			ObjectLight.Direction = transform.Transform( ObjectLight.Direction );
			ObjectLight.Roll = transform.Transform( ObjectLight.Roll );
		}

		private void CalculateSizeForRectangularLight( Vector3D direction , ITransform3D transform , Point3D baseLocation , out double calculatedLenght , out double calculatedWidth )
		{
			Point3D p1 = baseLocation;
			Point3D p2 = p1 + Vector3D.OrtX * ObjectLight.Width;
			Point3D p3;
            var v1 = new Priteza.Geom3D.Vector3D(0, 1, 0);

            // Only a direction exactly equal to (0,1,0) lays the Length edge along Z; any other
            // direction uses Y, and the Width edge is always along X.
            if (direction == v1)
				p3 = p1 + Vector3D.OrtZ * ObjectLight.Length;
			else
				p3 = p1 + Vector3D.OrtY * ObjectLight.Length;

			p1 = transform.Transform( p1 );
			p2 = transform.Transform( p2 );
			p3 = transform.Transform( p3 );
			calculatedLenght = Math.Abs( p1.Distance( p2 ) );
			calculatedWidth = Math.Abs( p1.Distance( p3 ) );
		}

		public override List<LightMaterialObject3D> GetLightMaterialObject3Ds()
		{
			return new List<LightMaterialObject3D> { this };
		}

		public void RestoreEmissive()
		{
			// This writes back the value saved by RemoveEmissive, so RemoveEmissive should run
			// first; otherwise whatever OriginalEmissiveValue already holds is applied.
			Material.Emissive = OriginalEmissiveValue;
		}

		public void RemoveEmissive()
		{
			OriginalEmissiveValue = Material.Emissive;
			Material.Emissive = 0.0f;
		}

		public void SetDefaultEmissiveIfNecessary()
		{
		}

		#region Serialize\Deserialize

		protected LightMaterialObject3D( SerializationInfo info , StreamingContext context )
			: base( info , context )
		{
			SerializationInfoEx serializationInfoEx = new SerializationInfoEx( info );

			ObjectLight = serializationInfoEx.GetValue<ObjectLight>( "m_objectLight" );
			OriginalEmissiveValue = serializationInfoEx.GetValue( "OriginalEmissiveValue" , 0.0f );

			// A missing key reads as 0, and a stored zero lands here too, so after loading both
			// become 0.1.
			if ( Math.Abs( OriginalEmissiveValue ) < 1e-5 )
			{
				OriginalEmissiveValue = DEFAULT_EMISSIVE_VALUE;
			}
		}

		public override void GetObjectData( SerializationInfo info , StreamingContext context )
		{
			base.GetObjectData( info , context );
			// These key names must match the ones read in the deserializing constructor.
			info.AddValue( "m_objectLight" , ObjectLight );
			info.AddValue( "OriginalEmissiveValue" , OriginalEmissiveValue );
		}

		#endregion

		public override Object3D Clone()
		{
			var mat = Material.Copy();
			var geo = Geometry.Clone();
			var lgt = SerializationCloner.SerializationClone( ObjectLight as ObjectLight );
			var ret = new LightMaterialObject3D( mat , geo , lgt )
			{
				AllowDoubleSide = AllowDoubleSide
			};
			CloneBase( ret , this );
			// The constructor does not set OriginalEmissiveValue, so it is copied here.
			ret.OriginalEmissiveValue = OriginalEmissiveValue;
			return ret;
		}
	}
}
