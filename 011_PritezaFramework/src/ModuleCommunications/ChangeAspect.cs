namespace Priteza.Framework.ModuleCommunications
{
	/// <summary>
	/// The values run in sequence from 1 to 9 and are not bits. Visible (3) equals
	/// Animation|Select, so aspects must not be OR-ed together.
	/// </summary>
	public enum ChangeAspect
	{
		Animation           = 0x00000001,
		Select                 = 0x00000002,
		Visible                = 0x00000003,
		Refresh                 = 0x00000004,
		Translate=   0x5, 
		Rotate=     0x6,
		Resize=     0x7,
		Create =    0x8,
        Remove = 0x9,
		// Names the views and the data model updator use: Update stands for Refresh and
		// ChangeInCollections for the first collection change, Create, so the ordered comparisons
		// on them keep the creation and removal of objects above them.
		Update = Refresh,
		ChangeInCollections = Create,
		Modify = 0xA,
		Shuffle = 0xB,
		State = 0xC,
		AdjustmentEnabled = 0xD,
		Topology = 0xE,
		Height = 0xF,
		Preselect = 0x10,
	}
}
