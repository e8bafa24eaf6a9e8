/*
 * Holds one geometric variation: a position, a rotation axis, a shift vector, a rule code, factors
 * and a Sign. TransformationType maps the rule code to a transformation kind. ApplyTransform,
 * Stretch and Flip change the position and vectors in place, and Clone copies everything through
 * the copy constructor.
 */
using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.drametro.Geo
{
	[Serializable]
	public class GeoVariation
	{
		public string m_transformation_Vorschrift = string.Empty;

		/// <summary>
		/// Sign starts at 1. The copy constructor does not copy it, so a clone always starts at 1
		/// again.
		/// </summary>
		public int Sign { get; private set; } = 1;

		/// <summary>
		/// ShiftVector is built from the position only here and in UpdateShiftVector. Later changes
		/// to PosX, PosY and PosZ do not update it. rotWinkelZeit is stored as Angle, and Zeit,
		/// VarVersion, VarSumme and KonstSumme keep their defaults.
		/// </summary>
		public GeoVariation(uint variation_ID, string bezeichnung, string variationTyp, string varAuswahl, string vorshrift, double wertX, double wertY, double wertZ, double rotvektorX, double rotvektorY, double rotvektorZ, double rotWinkelZeit, double corFactor)
		{
			Variation_ID = variation_ID;
			Description = bezeichnung;
			Type = variationTyp;
			VarAuswahl = varAuswahl;
			m_transformation_Vorschrift = vorshrift;
			PosX = wertX;
			PosY = wertY;
			PosZ = wertZ;
			RotVector = new Vector3D(rotvektorX, rotvektorY, rotvektorZ);
			ShiftVector = new Vector3D(PosX, PosY, PosZ);
			CorFactor = corFactor;
			Angle = rotWinkelZeit;
		}

		/// <summary>
		/// This constructor copies every value, including the four that the main constructor leaves
		/// at their defaults, and creates new vectors for RotVector and ShiftVector. Only Sign is
		/// left at its default.
		/// </summary>
		public GeoVariation(uint variation_ID, GeoVariation geoVariation)
		{
			Variation_ID = variation_ID;
			Description = geoVariation.Description;
			Type = geoVariation.Type;
			VarAuswahl = geoVariation.VarAuswahl;
			m_transformation_Vorschrift = geoVariation.m_transformation_Vorschrift;
			PosX = geoVariation.PosX;
			PosY = geoVariation.PosY;
			PosZ = geoVariation.PosZ;
			RotVector = new Vector3D(geoVariation.RotVector.X, geoVariation.RotVector.Y, geoVariation.RotVector.Z);
			ShiftVector = new Vector3D(geoVariation.ShiftVector);
			CorFactor = geoVariation.CorFactor;
			Angle = geoVariation.Angle;
			VarVersion = geoVariation.VarVersion;
			Zeit = geoVariation.Zeit;
			VarSumme = geoVariation.VarSumme;
			KonstSumme = geoVariation.KonstSumme;
		}

		public uint Variation_ID { get; set; }

		public string Description { get; set; }

		public string Type { get; set; }

		public string VarVersion { get; set; }

		public string VarAuswahl { get; set; }

		public TransformationTypes TransformationType
		{
			get
			{
				// The match is exact and case-sensitive. For example, "A" gives
				// StretchInDirectionOfPositive_X_axis, while "a", an empty string or "10" gives
				// None.
				switch (m_transformation_Vorschrift)
				{
				case "1":
					return TransformationTypes.TranslationInXDirection;
				case "2":
					return TransformationTypes.TranslationInYDirection;
				case "3":
					return TransformationTypes.TranslationInZDirection;
				case "4":
					return TransformationTypes.ScalingInXDirection;
				case "5":
					return TransformationTypes.ScalingInYDirection;
				case "6":
					return TransformationTypes.ScalingInZDirection;
				case "7":
					return TransformationTypes.Translation;
				case "8":
					return TransformationTypes.Scaling;
				case "9":
					return TransformationTypes.Rotation;
				case "A":
					return TransformationTypes.StretchInDirectionOfPositive_X_axis;
				case "B":
					return TransformationTypes.StretchInDirectionOfPositive_Y_axis;
				case "C":
					return TransformationTypes.StretchInDirectionOfPositive_Z_axis;
				case "D":
					return TransformationTypes.StretchInDirectionOfNegative_X_axis;
				case "E":
					return TransformationTypes.StretchInDirectionOfNegative_Y_axis;
				case "F":
					return TransformationTypes.StretchInDirectionOfNegative_Z_axis;
				default:
					return TransformationTypes.None;
				}
			}
		}

		public double PosX { get; set; }

		public double PosY { get; set; }

		public double PosZ { get; set; }

		public Vector3D RotVector { get; set; }

		public Vector3D ShiftVector { get; set; }

		public double CorFactor { get; set; }

		public double Angle { get; set; }

		public double Zeit { get; set; }

		public double VarSumme { get; set; }

		public double KonstSumme { get; set; }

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

		public Point3D GetPosition()
		{
			return new Point3D(PosX, PosY, PosZ);
		}

		public void SetPosition(Point3D position)
		{
			SetPositionInternal(position);
		}

		private void SetPositionInternal(Point3D position)
		{
			PosX = position.X;
			PosY = position.Y;
			PosZ = position.Z;
		}

		public void SetRotVector(Vector3D vector3D)
		{
			RotVector = vector3D;
		}

		/// <summary>
		/// Call this after changing the position through the setters, SetPosition, Stretch or
		/// SetPosX to SetPosZ whenever ShiftVector should follow the new position.
		/// </summary>
		public void UpdateShiftVector()
		{
			ShiftVector = new Vector3D(PosX, PosY, PosZ);
		}

		public void ApplyTransform(ITransform3D transform)
		{
			// The position is transformed as a point, and RotVector and ShiftVector through the
			// vector overload, so the two paths may treat the transform differently.
			Point3D point3D = GetPosition();
			point3D = transform.Transform(point3D);
			SetPositionInternal(point3D);
			RotVector = transform.Transform(RotVector);
			ShiftVector = transform.Transform(ShiftVector);
			Matrix4D matrix4D = transform.BuildMatrix();
			// Sign flips each time a transform whose 3x3 part has a negative determinant is
			// applied, e.g. a mirror in X gives -1. A singular transform makes Sign 0
			// for good.
			Sign *= System.Math.Sign(matrix4D.Determinant);
		}

		/// <summary>
		/// Methode Ziehen. (Wenn der Punkt im Sinne der Normalen gegenüber dem Stretchpunkt hinter (Plane) der Normale liegt, so
		/// wird der Punkt in Normalenrichtung mit dem Stretchwert (magnitude) verschoben. )
		/// </summary>
		/// <param name="planePoint">Ziehpunkt (Stretchpunkt)</param>
		/// <param name="planeNormal">Normale (Durchzug)</param>
		/// <param name="magnitude">Ziehwert (Stretchwert)</param>
		public void Stretch(Point3DF planePoint, Vector3DF planeNormal, float magnitude)
		{
			// The position is converted to float for the stretch and back to double, so it keeps
			// only float precision afterwards.
			Point3DF targetPoint = new Point3DF(GetPosition());
			targetPoint = StretchPoint3D(planePoint, planeNormal, magnitude, targetPoint);
			SetPositionInternal(new Point3D(targetPoint));
		}

		/// <summary>
		/// Verschiebt den Zielpunkt in Normalenrichtung um den Ziehwert, wenn er in Normalenrichtung vor dem Ziehpunkt liegt.
		/// </summary>
		/// <param name="planePoint">Ziehpunkt (Stretchpunkt)</param>
		/// <param name="planeNormal">Normale (Durchzug)</param>
		/// <param name="magnitude">Ziehwert (Stretchwert)</param>
		/// <param name="targetPoint">Zu verschiebender Punkt</param>
		/// <param name="epsilon">Vergleichswert für den Abstand</param>
		/// <returns>Geänderte Punkt</returns>
		public static Point3DF StretchPoint3D(Point3DF planePoint, Vector3DF planeNormal, float magnitude, Point3DF targetPoint, float epsilon = 1E-06f)
		{
			Vector3DF vector3DF = new Vector3DF(planeNormal);
			// The normal is normalized on a copy, so the caller's vector is left unchanged. If
			// Normalize reports failure, an ArgumentException is thrown.
			if (!vector3DF.Normalize())
			{
				throw new ArgumentException("Invalid normal vector");
			}
			Point3DF point3DF = targetPoint;
			// This is the distance along the unit normal. For example, plane point (0,0,0), normal
			// (2,0,0) and target (5,1,0) give 5.
			double signedDistance = new Vector3DF(point3DF - planePoint) * vector3DF;
			// Only points more than epsilon in front of the plane move. With magnitude 3, (5,1,0)
			// becomes (8,1,0), while (-1,0,0) and points within 1E-06 of the plane are returned
			// unchanged.
			if (signedDistance > (double)epsilon)
			{
				targetPoint = point3DF + vector3DF * magnitude;
			}
			return targetPoint;
		}
		public void Normalize()
		{
			RotVector.Normalize();
		}

		/// <summary>
		/// Mirrors in X by negating PosX and the X parts of RotVector and ShiftVector; for example,
		/// PosX 4 becomes -4. Unlike ApplyTransform with a mirror matrix, this leaves Sign
		/// unchanged.
		/// </summary>
		public void Flip()
		{
			PosX = -PosX;
			RotVector = new Vector3D(-RotVector.X, RotVector.Y, RotVector.Z);
			ShiftVector = new Vector3D(-ShiftVector.X, ShiftVector.Y, ShiftVector.Z);
		}

		/// <summary>
		/// The copy keeps this Variation_ID and gets its own vectors, but its Sign is reset to 1.
		/// </summary>
		public GeoVariation Clone()
		{
			return new GeoVariation(Variation_ID, this);
		}
	}
}
