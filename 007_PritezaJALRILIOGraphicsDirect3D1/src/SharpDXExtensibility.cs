/*
 * Extension methods that copy GalmeRel vectors, colours, matrices, planes and rectangles into
 * their SharpDX counterparts field by field. The only conversion that changes values is
 * ToSharpDXColor, which scales 0 to 1 channels to bytes.
 */
using Vec2 = GalmeRel.Float2;
using Vec3 = GalmeRel.Float3;
using Vec4 = GalmeRel.Float4;
using Mat4 = GalmeRel.Float4x4;
using SharpDX.Mathematics;
using SharpD3D11 = SharpDX.Direct3D11;

using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
	public static class SharpDXExtensibility
	{
		public static SharpDX.Color3 ToSharpDXColor3(this Vec3 float3)
		{
			return new SharpDX.Color3(float3.X, float3.Y, float3.Z);
		}

		public static SharpDX.Color4 ToSharpDXColor4(this Vec4 float4)
		{
			return new SharpDX.Color4(float4.X, float4.Y, float4.Z, float4.W);
		}

		public static SharpDX.Color ToSharpDXColor(this Vec4 float4)
		{
			// Each channel is scaled and truncated: 0.5 gives 127.5, which becomes 127, and 1.0
			// gives 255.
			return new SharpDX.Color((byte)(float4.R * 255), (byte)(float4.G * 255), (byte)(float4.B * 255), (byte)(float4.A * 255));
		}

		public static SharpDX.ColorBGRA ToSharpDXColorBGRA(this Vec4 float4)
		{
			// Takes the same 0 to 1 input as ToSharpDXColor and passes it unscaled to the
			// ColorBGRA constructor, which scales it.
			return new SharpDX.ColorBGRA(float4.R, float4.G, float4.B, float4.A);
		}

		public static SharpDX.Vector2 ToSharpDXVector2(this Vec2 float2)
		{
			return new SharpDX.Vector2(float2.X, float2.Y);
		}

		public static SharpDX.Vector3 ToSharpDXVector3(this Vec3 float3)
		{
			return new SharpDX.Vector3(float3.X, float3.Y, float3.Z);
		}

		public static SharpDX.Vector4 ToSharpDXVector4(this Vec4 float4)
		{
			return new SharpDX.Vector4(float4.X, float4.Y, float4.Z, float4.W);
		}

		/// <summary>
		/// Copies element by element with no transpose, so the source row and column convention
		/// carries over unchanged.
		/// </summary>
		public static SharpDX.Matrix ToSharpDXMatrix(this Mat4 float4x4)
		{
			return new SharpDX.Matrix()
			{
				M11 = float4x4.M11,
				M12 = float4x4.M12,
				M13 = float4x4.M13,
				M14 = float4x4.M14,
				M21 = float4x4.M21,
				M22 = float4x4.M22,
				M23 = float4x4.M23,
				M24 = float4x4.M24,
				M31 = float4x4.M31,
				M32 = float4x4.M32,
				M33 = float4x4.M33,
				M34 = float4x4.M34,
				M41 = float4x4.M41,
				M42 = float4x4.M42,
				M43 = float4x4.M43,
				M44 = float4x4.M44,
			};
		}

		/// <summary>
		/// The normal goes through ToSharpDXVector3 and the distance D is copied as is.
		/// </summary>
		public static SharpDX.Plane ToSharpDXPlane(this Plane plane)
		{
			return new SharpDX.Plane() 
			{
				D = plane.D,
				Normal = plane.Normal.ToSharpDXVector3(),
			};
		}

		/// <summary>
		/// The integer position and size map onto the SharpDX constructor order of x, y, width,
		/// height.
		/// </summary>
		public static SharpDX.Rectangle ToSharpDXRectangle(this GalmeRel.Rectangle rectangle)
		{
			return new SharpDX.Rectangle(
				rectangle.X,
				rectangle.Y,
				rectangle.Width,
				rectangle.Height);
		}
	}   
}
