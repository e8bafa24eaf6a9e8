/*
 * Builds a transformation matrix from whichever of ITranslation, IRotation and ISkalierung the
 * concrete subclass implements, skipping any it lacks.
 */
using Priteza.Geom3D;

namespace Priteza.Datamodel.Drametro.Geo
{
	/// <summary>
	/// Summary description for TransformationMaker.
	/// </summary>
	public abstract class TransformationMaker
	{
		protected TransformationMaker()
		{
		}

		/// <summary>
		/// Generiert die Matrix der Transformation des Objektes 
		/// </summary>
		public Matrix4D BuildMatrix()
		{
			Matrix4D matrix = new Matrix4D();

			ITranslation translation = this as ITranslation;
			if (translation != null)
			{
				// The steps run in a fixed order: translation, then rotation about X, Y and Z with
				// negated angles, then scaling. Changing the order changes the resulting matrix.
				matrix.Translate(translation.Translation.X, translation.Translation.Y, translation.Translation.Z);
			}

			IRotation rotation = this as IRotation;
			if (rotation != null)
			{
				matrix.RotateX(-rotation.Rotation.X);
				matrix.RotateY(-rotation.Rotation.Y);
				matrix.RotateZ(-rotation.Rotation.Z);
			}

			ISkalierung skalierung = this as ISkalierung;
			if (skalierung != null)
			{
				matrix.Scale(skalierung.Skalierung.X, skalierung.Skalierung.Y, skalierung.Skalierung.Z);
			}

			return matrix;
		}

	}
}
