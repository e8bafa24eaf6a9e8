using Priteza.Datamodel.Drametro;


namespace Priteza.Datamodel.Drametro.Var
{
	/// <summary>
	/// Summary description for LeftRightVariation.
	/// </summary>
    public class LeftRightVariation : VariationProperty
    {
        /// <summary>
        /// 
        /// </summary>
        public LeftRightVariation()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="leftRightVariation"></param>
        public LeftRightVariation(LeftRightVariation leftRightVariation)
            : base(leftRightVariation)
		{
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>		
        protected override VariationPropertyItem BuildNewPropertyItem(string code)
        {
            return new LeftRightVariationItem(this,code);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        protected override bool ConflictWith(VariationProperty property)
        {
            // Any two left/right variations conflict, so at most one can apply to an object.
            return (property as LeftRightVariation)!=null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected override bool ApplableTo(BuildData data)
		{
            // Applies only when the object has selective points.
            return (data.DrametroObject.HasSelectivePunkts(data));
		}

        /// <summary>
        /// Returns itself (<see cref="VariationProperty"/> is an abstract base class which knew (in the end) all concrete 
        /// <see cref="VariationProperty"/> of Basis
        /// </summary>
        /// <returns></returns>
        public override LeftRightVariation GetLeftRightVariation()
        {
            return this;
        }
	}
}
