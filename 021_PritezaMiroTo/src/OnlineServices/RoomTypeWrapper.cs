namespace Priteza.MiroTo.OnlineServices
{
    /// <summary>
    /// Holds one room type so that anything calling ToString on it gets ControlsStrings text
    /// instead of the raw enum name.
    /// </summary>
    class RoomTypeWrapper
    {
        public RoomTypeWrapper(Datamodel.Architect.RoomTypes roomType) { RoomType = roomType; }
        public Datamodel.Architect.RoomTypes RoomType { get; private set; }

        public override string ToString()
        {
            // Six room types map to their own ControlsStrings entry, and every other value falls
            // through the switch.
            switch (RoomType)
            {
                case Datamodel.Architect.RoomTypes.Bathroom:
                    return ControlsStrings.BATHROOM;
                case Datamodel.Architect.RoomTypes.LivingRoom:
                    return ControlsStrings.LIVINGROOM;
                case Datamodel.Architect.RoomTypes.Kitchen:
                    return ControlsStrings.KITCHEN;
                case Datamodel.Architect.RoomTypes.Pool:
                    return ControlsStrings.POOL;
                case Datamodel.Architect.RoomTypes.PublicArea:
                    return ControlsStrings.PUBLIC_AREA;
                case Datamodel.Architect.RoomTypes.Exterior:
                    return ControlsStrings.EXTERIOR;

            }
            // Unmapped room types fall back to the enum member's own name, or to its number if the
            // value is not defined in RoomTypes.
            return RoomType.ToString();
        }
    }
}
