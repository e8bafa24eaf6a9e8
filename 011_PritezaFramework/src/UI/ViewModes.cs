namespace Priteza.Framework.UI
{
	/// <summary>
	/// Each mode is its own bit, from 0x1 up to 0x8000, so modes can be tested by mask even though
	/// the enum has no Flags attribute.
	/// </summary>
	public enum ViewModes
	{
		none=0,
		Floor=0x1,
		Wall=0x2,
		Mural=0x4,
		MuralCaps=0x8,
		ApertureSide=0x10,
		RoofDormer=0x20,
		Ceiling=0x40,
		View3D=0x80,
		Mobile=0x100,
		OutputPartList=0x200,
		OutputPicture=0x400,
		RoomInfo=0x800,
		OutputPlan=0x1000,
        SideElevation=0x2000,
		Technical=0x4000,
		TileReuse=0x8000,
		DXF=0x10000
	}
}
