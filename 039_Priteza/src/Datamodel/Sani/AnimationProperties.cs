/*
 * Holds one animation setting: an ID, a parent ID, a type, a position, a rotation axis and a pair
 * of angle limits. The constructor fills the values, the Set methods and setters change them
 * later, and Clone builds a separate copy from the current values.
 */
using Priteza.Geom3D;

namespace Priteza.Datamodel.Sani
{
	public class AnimationProperties
	{
		private uint m_animationPropertiesID;

		private uint m_paretntAnimationPropertiesID;

		private AnimationTypes m_type = AnimationTypes.None;

		/// <summary>
		/// maxAngle comes before minAngle in this parameter list, and the three rotvektor values
		/// are packed into the single RotVector. Clone relies on this same parameter order when it
		/// rebuilds an instance.
		/// </summary>
		public AnimationProperties(uint propertiesID, double wertX, double wertY, double wertZ, double rotvektorX, double rotvektorY, double rotvektorZ, AnimationTypes type, double maxAngle, double minAngle)
		{
			m_animationPropertiesID = propertiesID;
			Type = type;
			PosX = wertX;
			PosY = wertY;
			PosZ = wertZ;
			RotVector = new Vector3D(rotvektorX, rotvektorY, rotvektorZ);
			MinAngle = minAngle;
			MaxAngle = maxAngle;
		}

		public uint AnimationPropertiesID
		{
			get { return m_animationPropertiesID; }
		}

		public uint ParetntAnimationPropertiesID
		{
			get { return m_paretntAnimationPropertiesID; }
			set { m_paretntAnimationPropertiesID = value; }
		}

		public void SetID(uint value)
		{
			m_animationPropertiesID = value;
		}

		public string Description { get; private set; }
		public double PosX { get; private set; }
		public double PosY { get; private set; }
		public double PosZ { get; private set; }
		public void SetPosX(double posX)
		{
			PosX = posX;
		}
		public void SetPosY(double posY)
		{
			PosY = posY;
		}
		public void SetPosZ(double posZ)
		{
			PosZ = posZ;
		}
		public Vector3D RotVector { get; private set; }
		public void SetRotVector(Vector3D rotVector)
		{
			RotVector = rotVector;
		}
		public double MaxAngle { get; private set; }

		public void SetMaxAngle(double maxAngle)
		{
			MaxAngle = maxAngle;
		}
		public double MinAngle { get; private set; }

		public void SetMinAngle(double minAngle)
		{
			MinAngle = minAngle;
		}
		public AnimationTypes Type
		{
			get { return m_type; }
			set { m_type = value; }
		}

		public AnimationProperties Clone()
		{
			// Clone goes through the public constructor, so only its parameters carry over.
			// ParetntAnimationPropertiesID stays 0 and Description stays null in the copy.
			return new AnimationProperties(AnimationPropertiesID, PosX, PosY, PosZ, RotVector.X, RotVector.Y, RotVector.Z, Type, MaxAngle, MinAngle);
		}

	}
}
