namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    using global::Priteza.Datamodel.Architect.SanitaryObjects;

    /// <summary>
    /// Kitchen object
    /// </summary>
    public class KitchenDatabaseObject : SanitaryDatabaseObject
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sanitaryObject">Sanitary object</param>
        /// <param name="exchangeOnDoubleClick">Determines whether exchange on double click</param>
        public KitchenDatabaseObject(ISanitary sanitaryObject, bool exchangeOnDoubleClick = false) : base(sanitaryObject)
        {
            // Series is wrapped only when present; otherwise it keeps whatever the base
            // constructor set.
            if (sanitaryObject.Series != null)
            {
                this.Series = new KitchenDatabaseSeries(sanitaryObject.Series);
            }

            // Defaults to false unless the caller asks for exchange on double click.
            this.ExchangeOnDoubleClick = exchangeOnDoubleClick;
        }

        /// <summary>
        /// Determines whether exchange on double click
        /// </summary>
        public bool ExchangeOnDoubleClick { get; private set; }

        /// <summary>
        /// Database type
        /// </summary>
        public override DatabaseTypes DatabaseType => DatabaseTypes.Kitchen;
    }
}
