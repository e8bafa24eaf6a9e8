/*
 * Holds one tessellator input vertex: a position and an untyped user data object.
 */
namespace LibTessDotNet
{
	public struct ContourVertex
	{
		public Vec3 Position;
		public object Data;

		public override string ToString()
		{
			return string.Format("{0}, {1}", this.Position,this.Data);
		}
	}
}
