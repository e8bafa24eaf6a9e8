using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Lights.Environment;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Lights
{
	/// <summary>
	/// An environment that can be pinned down and dragged around the room, to achive
	/// any effect that the designer want (see Walker_Art_Center_-_Boiler_Room.jpg).
	/// An implementation of the Everything need for the full circle sky.
	/// </summary>
	[Serializable]
	public class PartialEnvironment : Sky
	{
		/// <summary>
		/// Holds every adjustable value of this sky, and the public properties below only forward
		/// to it, so replacing it through CurrentProperties changes all of them at once.
		/// </summary>
		private PartialEnvironmentProperties m_currentProperties = new PartialEnvironmentProperties();
		private void SetDefaultValues()
		{
			CurrentProperties.SetDefaultValues();
		}

		public PartialEnvironment(string name)
			: base(name)
		{
			SetDefaultValues();
		}


		#region Serialization
		///<summary>Serialization ctor</summary>
		protected PartialEnvironment(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Old files stored the five sky values directly on this object; newer ones store a
			// single m_currentProperties entry, and the branch below rebuilds it from the old
			// layout when that entry is absent.
			var infoEx = new SerializationInfoEx( info );

			m_currentProperties = infoEx.GetValue<PartialEnvironmentProperties>("m_currentProperties", default(PartialEnvironmentProperties));
			if (m_currentProperties == null)
			{
				// The next properties are obsolete. Because of backward compatibility changed object
				// we need to duplicate these properties from m_currentProperties
				//
				m_currentProperties = new PartialEnvironmentProperties();
				// These keys are read without a fallback, so an old file that lacks any of them
				// fails to load; only Brightness goes through the extension reader.
				YawAngle = (float)info.GetValue("YawAngle", typeof(float));
				HorizonHeight = (float)info.GetValue("HorizonHeight", typeof(float));
				Saturation = (float)info.GetValue("Saturation", typeof(float));
				// RedBlueShift is assigned after Brightness, and the old layout never stored
				// UseTransparentSky or Scale, so those keep the defaults set by the new properties
				// object.
				Brightness = infoEx.GetValue<float>("Brightness");
				RedBlueShift = (float)info.GetValue("RedBlueShift", typeof(float));
			}
		}
		#endregion

		#region Public Properties
		public PartialEnvironmentProperties CurrentProperties
		{
			get { return m_currentProperties; }
			set { m_currentProperties = value; }
		}

		public float Brightness
		{
			get { return CurrentProperties.Brightness; }
			set { CurrentProperties.Brightness = value; }
		}

		public bool UseTransparentSky
		{
			get { return CurrentProperties.UseTransparentSky; }
			set { CurrentProperties.UseTransparentSky = value; }
		}

		public float YawAngle
		{
			get { return CurrentProperties.YawAngle; }
			set { CurrentProperties.YawAngle = value; }
		}

		public float HorizonHeight
		{
			get { return CurrentProperties.HorizonHeight; }
			set { CurrentProperties.HorizonHeight = value; }
		}

		public float Saturation
		{
			get { return CurrentProperties.Saturation; }
			set { CurrentProperties.Saturation = value; }
		}

		public float RedBlueShift
		{
			get { return CurrentProperties.RedBlueShift; }
			set { CurrentProperties.RedBlueShift = value; }
		}

		public float Scale
		{
			get { return CurrentProperties.Scale; }
			set { CurrentProperties.Scale = value; }
		}

		#endregion

		/// <summary>
		/// A directory qualifies when it holds any one of these names, compared in lower case, so
		/// "PartialEnvironment.JPG" also matches.
		/// </summary>
		public static String[] PARTIAL_ENVIRONMENT_FILE_NAMES = new String[] {
			"partialenvironment.jpg",
			"partialenvironment.jpeg",
			"partialenvironment.exr",
			"partialenvironment.hdr"
		};

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			// Only the properties object is written here; the obsolete flat keys are never written
			// again, so files saved by this code always take the newer load path.
			info.AddValue("m_currentProperties", m_currentProperties);
		}

		/// <summary>
		/// Returns false for a directory that is missing as well as for one with none of the listed
		/// files; the search does not go into subdirectories.
		/// </summary>
		public static bool CanBeCreated(string directory)
		{
			if (!Directory.Exists(directory))
			{
				return false;
			}

			var files = Directory.GetFiles(directory);
            foreach (string file in files)
            {
                string fileName = Path.GetFileName(file)?.ToLowerInvariant();
                if (fileName != null && PARTIAL_ENVIRONMENT_FILE_NAMES.Contains(fileName))
                {
                    return true;
                }
            }

            return false;
		}

		/// <summary>
		/// Get path to the texture image file.
		/// </summary>
		/// <returns>Path to the texture file.</returns>
		public override String GetPathToTextureImageFile(List<String> searchPathList)
		{
			// This passes the base name without an extension, while CanBeCreated checks the full
			// names with extensions.
			return EnvironmentFileUtilities.GetPathToSingleEnvironmentTextureFile(searchPathList, PARTIAL_ENVIRONMENT_FILE_NAME);
		}

		public const string PARTIAL_ENVIRONMENT_FILE_NAME = "partialenvironment";

		/// <summary>
		/// Assume the 3D world is measured in cm
		/// </summary>
		/// <returns></returns>
		public double GetRealWorldWidth()
		{
			// The width of the Partial Environment
			double currentWidth = DefaultWidth / 100.0 * Scale;
			return currentWidth;
		}

		/// <summary>
		/// A fixed value that is the same for every instance, yet it is still folded into
		/// GetHashCode below.
		/// </summary>
		public static int DistanceToCenterPoint
		{
			get { return 300000; }
		}

		public static double DefaultWidth
		{
			get { return 300000.0; }
		}

		#region Clone support

		///<summary>Copy ctor</summary>
		private PartialEnvironment(PartialEnvironment partialEnvironment, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(partialEnvironment, mapDict)
		{
			// The properties are deep cloned, so changing the clone's sky values leaves the source
			// unchanged.
			m_currentProperties = (PartialEnvironmentProperties)partialEnvironment.m_currentProperties.DeepClone(mapDict);
			Name = partialEnvironment.Name;
		}

		///<summary>The heart of deep clone, must be overriden by every child</summary>
		///<param name="mapDict">The targets of deep copy, can be used further to update references to objects that were cloned earlier</param>
		///<returns>The deep cloned object</returns>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			// Selection updates stay blocked until the parent has been restored; if the copy
			// constructor throws, the flag is not reset and the parent stays detached.
			SelectionChangeUpdator.Blocked = true;
			Document.Document curDoc = Document;

			if (Parent != null)
			{
				// Detaching the parent keeps the clone from touching the document selection while
				// it is built.
				SetParent(null); // not to change document selection during cloning 
			}
			var clone = new PartialEnvironment(this, mapDict);

			if (curDoc != null)
			{
				// The object is reattached to the document it had before; this only happens when
				// that document was not null, whatever Parent held.
				SetParent(curDoc); // Parent must be restored here, because it was set to null to avoid document selection change during deep clone (in this case document listener updator is blocked)
			}
			SelectionChangeUpdator.Blocked = false;

			return clone;
		}
		#endregion

		// Function need to check if this item had been changed from the moment it had been deep-cloned.
		//  The function creates the hash code of all important parameters of the item.
		//  If all this is the same in current class and the cloned one, then the
		//  hash codes will be the same and it means that the two objects are identical.
		//  Any change in the item will change its hash code.
		// NOTE: Two objects can have different hash codes, but have the same content.
		//  Changing the order of calculations or changing variable types to more precise will
		//   all of them result in the change of hash code value, but not the content of the variables.
		// NOTE: The two identical objects might have different hash code, if they have different
		//  amount of values inside.
		// e.g.: class Point has no array of points in it. some child class Polyline has double values and
		//  array of Points. Polyline("string", 12, {new Point(0,0), Point(1,1), Point(3,3)}). In the mean time
		//  some other instance of another class has the same exact values,
		//  other("string", 12, {new Point(0,0), Point(1,1), Point(3,3)}). But because the class is not a child of
		//  Point, the hash codes will be calculated differently.
		// e.g.: Polyline("string", 12, {new Point(0,0), Point(1,1), Point(3,3)}) and
		//  Polyline("string", 12, {new Point(0,0), Point(1,1), Point(3,3), Point(5,5)}) will have different hash codes.
		public override int GetHashCode()
		{

			// Uses the usual multiply-by-23 combination; DefaultWidth and DistanceToCenterPoint
			// are constants, so only the base hash and the properties can change the result.
			return ((((base.GetHashCode() * 23 + CurrentProperties.GetHashCode()) * 23
			           + DefaultWidth.GetHashCode()) * 23
			          + DistanceToCenterPoint.GetHashCode()));
		}

		/// <summary>
		/// Brings back every default, including Scale, UseTransparentSky and RedBlueShift.
		/// </summary>
		public override void ResetPropertiesToDefault()
		{
			CurrentProperties.SetDefaultValues();
		}
	}

	/// <summary>
	/// A plain value holder for the sky, kept as a separate object so that it can be serialized and
	/// cloned on its own.
	/// </summary>
	[Serializable]
	public class PartialEnvironmentProperties : DeepCloneable, ISerializable
	{
		public float Saturation { get; set; }
		public float HorizonHeight { get; set; }
		public float RedBlueShift { get; set; }
		public float YawAngle { get; set; }
		public bool UseTransparentSky { get; set; }
		public float Scale { get; set; }
		public float Brightness { get; set; }
		/// <summary>
		/// A shallow copy; every field is a value type, so it gives the same result as the deep
		/// clone.
		/// </summary>
		public PartialEnvironmentProperties Clone()
		{
			return (PartialEnvironmentProperties) MemberwiseClone();
		}

		#region Constructors

		public PartialEnvironmentProperties()
		{
			SetDefaultValues();
		}
		public void SetDefaultValues()
		{
			UseTransparentSky = false;
			YawAngle = 0;
			RedBlueShift = 0;
			Saturation = 1;

			Brightness = 10;
			// The horizon defaults below zero, and Scale is a percentage where 100 means the full
			// DefaultWidth.
			HorizonHeight = -0.5f;
			Scale = 100f; // % 
		}
		#endregion

		#region Serialization

		/// <summary>
		/// The serializations function
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("UseTransparentSky", UseTransparentSky);
			info.AddValue("YawAngle", YawAngle);
			info.AddValue("RedBlueShift", RedBlueShift);
			info.AddValue("Saturation", Saturation);
			info.AddValue("Brightness", Brightness);
			info.AddValue("HorizonHeight", HorizonHeight);
			info.AddValue("Scale", Scale);
		}

		/// <summary>
		/// The deserialization constructor
		/// </summary>
		protected PartialEnvironmentProperties(SerializationInfo info, StreamingContext context)
		{
			var infoEx = new SerializationInfoEx( info );
			// Only these three keys have fallbacks for files that do not contain them; the other
			// four must be present or loading throws.
			UseTransparentSky = infoEx.GetValue<bool>("UseTransparentSky", false);
			YawAngle = infoEx.GetValue<float>("YawAngle", 0);
			RedBlueShift = info.GetSingle("RedBlueShift");
			Saturation = info.GetSingle("Saturation");
			Brightness = infoEx.GetValue<float>("Brightness", 10);
			HorizonHeight = info.GetSingle("HorizonHeight");
			Scale = info.GetSingle("Scale");
		}

		#endregion

		#region Deep Clone (Copying) functions

		/// <summary>
		/// Deep cloning function, most internal function that must be redefined by all the childrens.
		/// </summary>
		/// <returns>A clone of the item</returns>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new PartialEnvironmentProperties(this, mapDict);
		}

		/// <summary>
		/// Copy constructor. Called only from the deep cloning functions.
		/// Must be protected because copying might result in the forbidden to copy parents.
		/// </summary>
		/// <param name="s">Source for copying</param>
		/// <param name="mapDict">The objects we are cloning. Used to not copy everything twice</param>
		protected PartialEnvironmentProperties(PartialEnvironmentProperties s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			UseTransparentSky = s.UseTransparentSky;
			YawAngle = s.YawAngle;

			RedBlueShift = s.RedBlueShift;
			Saturation = s.Saturation;
			Brightness = s.Brightness;
			HorizonHeight = s.HorizonHeight;
			Scale = s.Scale;

		}

		#endregion

		#region Equality and Comparison (Hash) functions

		// Function need to check if this item had been changed from the moment it had been deep-cloned.
		//  The function creates the hash code of all important parameters of the item.
		//  If all this is the same in current class and the cloned one, then the
		//  hash codes will be the same and it means that the two objects are identical.
		//  Any change in the item will change its hash code.
		// NOTE: Two objects can have different hash codes, but have the same content.
		//  Changing the order of calculations or changing variable types to more precise will
		//   all of them result in the change of hash code value, but not the content of the variables.
		// NOTE: The two identical objects might have different hash code, if they have different
		//  amount of values inside.
		// e.g.: class Point has no array of points in it. some child class Polyline has double values and
		//  array of Points. Polyline("string", 12, {new Point(0,0), Point(1,1), Point(3,3)}). In the mean time
		//  some other instance of another class has the same exact values,
		//  other("string", 12, {new Point(0,0), Point(1,1), Point(3,3)}). But because the class is not a child of 
		//  Point, the hash codes will be calculated differently.
		// e.g.: Polyline("string", 12, {new Point(0,0), Point(1,1), Point(3,3)}) and
		//  Polyline("string", 12, {new Point(0,0), Point(1,1), Point(3,3), Point(5,5)}) will have different hash codes.
		public override int GetHashCode()
		{
			// The field order here has to stay fixed, because changing it changes the hash that is
			// used to spot edits made after a clone.
			return ((((((((base.GetHashCode() * 23 + HorizonHeight.GetHashCode()) * 23
							+ RedBlueShift.GetHashCode()) * 23
						+ Saturation.GetHashCode()) * 23
						+ Brightness.GetHashCode()) * 23
						+ Scale.GetHashCode()) * 23
						+ UseTransparentSky.GetHashCode()) * 23
						+ YawAngle.GetHashCode()));
		}

		#endregion
	}
}
