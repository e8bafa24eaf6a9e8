using System;
using System.Collections.Generic;

namespace AS.Datamodel.Session
{
    /// <summary>
    /// Represents the state of a session.
    /// </summary>
    public interface ISession : IEquatable<ISession>
    {
        /// <summary>
        /// Gets the id of the product running the session.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Gets the features of the session.
        /// </summary>
        SessionFeatures Features { get; }

        /// <summary>
        /// Gets the custom properties of the session.
        /// </summary>
        IEnumerable<CustomProperty> SessionProperties { get; }

        /// <summary>
        /// Gets the basket of the session.
        /// </summary>
        Basket.Basket Basket { get; }

        /// <summary>
        /// Gets the presentation of the session.
        /// </summary>
        Presentation.Presentation Presentation { get; }

        /// <summary>
        /// Gets the activity of the session.
        /// </summary>
        Activity.Activity Activity { get; }
    }
}
