namespace LibTessDotNet
{
	/// <summary>
	/// Position of a tessellator vertex; the tessellator works in the X/Y plane and carries Z
	/// along unchanged.
	/// </summary>
	public struct Vec3
	{
		public float X;
		public float Y;
		public float Z;

		public override string ToString()
		{
			return string.Format("{0}, {1}, {2}", X, Y, Z);
		}
	}
}
