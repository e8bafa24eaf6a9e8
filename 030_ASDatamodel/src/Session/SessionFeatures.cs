using System;

namespace AS.Datamodel.Session
{
    /// <summary>
    /// Defines the features of a session.
    /// </summary>
    [Flags]
    public enum SessionFeatures
    {
        /// <summary>
        /// Single bits may be combined, for example Basket | Activity gives 5.
        /// </summary>
        None = 0,
        Basket = 1,
        Presentation = 2,
        Activity = 4,
        /// <summary>
        /// 12 is 8 + 4, so this member includes the Activity bit.
        /// </summary>
        PresentationActivity = 12,
        /// <summary>
        /// 20 is 16 + 4, so this member also includes the Activity bit.
        /// </summary>
        BasketActivity = 20
    }
}
