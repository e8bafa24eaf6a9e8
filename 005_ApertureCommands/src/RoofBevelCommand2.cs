/*
 * Base for roof bevel commands. BuildCommand(Level) keeps the stored bevel if it belongs to a
 * level and otherwise takes the current wall's bevel. It then delegates to the abstract
 * BuildCommand(RoofBevel) and afterwards invalidates the bevel's construction.
 */
namespace ApertureCommands
{
	using Priteza.Datamodel.Architect;
	using Priteza.Framework.Command;
	using Priteza.Framework.ModuleCommunications;

	public abstract class RoofBevelCommand2 : RoofBevelCommandBase
	{
	    private double slope;
        
        protected RoofBevelCommand2(string description, double outsetSize)
            : base(description)
        {
            // The outsetSize argument is stored as Slope.
            this.Slope = outsetSize;
        }

        protected RoofBevelCommand2(string description, double outsetSize, RoofBevel roofBevel)
            : this(description, outsetSize)
            {
                this.RoofBevel = roofBevel;
            }

		public override Command BuildCommand(Level level)
			{
			// Falls back to the current wall when no bevel is stored or the stored bevel has no
			// level.
			if((RoofBevel == null) || (RoofBevel.Level == null))
				{
				Wall curWall = level.CurrentWall;
				if(curWall == null) // Nothing selected
					{
					return Command.DoNothing;
					}

				// The wall's bevel is stored and passed on without a null check.
				RoofBevel = curWall.RoofBevel;
				}

                Command res = BuildCommand(RoofBevel);
				// Invalidation happens after the subclass has built its command.
				InvalidateRoofBevel(RoofBevel, ChangeAspect.Construct);
				return res;
			}

        #region Abstract Methods and Properties
        public double Slope
        {
            get
            {
                return this.slope;
            }
            set
            {
                this.slope = value;
            }
        }

        protected abstract Command BuildCommand(RoofBevel roof);

        protected RoofBevel RoofBevel { get; set; }
        #endregion
    }
}
