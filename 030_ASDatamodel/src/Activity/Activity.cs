using AS.Datamodel.Item;
using AS.Datamodel.Presentation;
using Newtonsoft.Json;
using System;

namespace AS.Datamodel.Activity
{
    /// <summary>
    /// Represents the current activity of the user.
    /// </summary>
    [Serializable]
    public class Activity : IEquatable<Activity>
    {
        /// <summary>
        /// Every argument is optional; an activity with all three null is valid.
        /// </summary>
        public Activity(
            PresentationObject? activePresentationObject = null,
            AbstractItem? latestBasketItem = null,
            AbstractItem? latestActiveItem = null)
        {
            ActivePresentationObject = activePresentationObject;
            LatestBasketItem = latestBasketItem;
            LatestActiveItem = latestActiveItem;
        }

        /// <inheritdoc />
        public bool Equals(Activity? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Null on both sides counts as equal for each field.
            return
                Equals(ActivePresentationObject, other.ActivePresentationObject) &&
                Equals(LatestBasketItem, other.LatestBasketItem) &&
                Equals(LatestActiveItem, other.LatestActiveItem);
        }

        /// <inheritdoc />
        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((Activity)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // LatestActiveItem is left out, which still gives equal activities equal hashes
            // because it is a subset of the compared fields.
            return HashCode.Combine(ActivePresentationObject, LatestBasketItem);
        }

        /// <summary>
        /// The PresentationObject currently in focus.
        /// </summary>
        [JsonProperty]
        public readonly PresentationObject? ActivePresentationObject;

        /// <summary>
        /// The tileItem that was most recently added to a or the virtual basket.
        /// </summary>
        [JsonProperty]
        public readonly AbstractItem? LatestBasketItem;

        /// <summary>
        /// The tileItem that was most recently added to a object` or the virtual presentation.
        /// </summary>
        [JsonProperty]
        public readonly AbstractItem? LatestActiveItem;
    }
}
