/*
 * Immutable snapshot of a session: a product id, feature flags, custom properties and an optional
 * basket, presentation and activity. The constructors chain to the parameterless one, which sets
 * the defaults that the overloads then overwrite. Equality first compares session properties by
 * position, then the scalar values, and then the nested objects through their own Equals. The hash
 * combines the same values.
 */
using AS.Datamodel.Activity;
using AS.Datamodel.Basket;
using AS.Datamodel.Presentation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;

namespace AS.Datamodel.Session
{
    /// <inheritdoc />
    [Serializable]
    [ImmutableObject(true)]
    public class Session : ISession
    {
        /// <summary>
        /// Private fields hold the serialized state; the public getters are marked JsonIgnore, so
        /// JSON reads and writes only these named fields.
        /// </summary>
        [JsonProperty("ProductId")]
        private readonly string _productId;

        [JsonProperty("Features")]
        private readonly SessionFeatures _features;

        [JsonProperty("Basket")]
        private readonly Basket.Basket? _basket;

        [JsonProperty("Presentation")]
        private readonly Presentation.Presentation? _presentation;

        [JsonProperty("Activity")]
        private readonly Activity.Activity? _activity;

        [JsonProperty("SessionProperties")]
        private readonly CustomProperty[] _sessionProperties;

        /// <summary>
        /// Gives an empty product id and no properties. Features stays at its default of 0 (None),
        /// and basket, presentation and activity stay null.
        /// </summary>
        public Session()
        {
            _productId = string.Empty;
            _sessionProperties = new CustomProperty[0];
        }

        /// <summary>
        /// this() runs first, so fields not set here keep its defaults.
        /// </summary>
        public Session(
            string productId)
            : this()
        {
            _productId = productId;
            _sessionProperties = new CustomProperty[0];
        }

        public Session(
            string productId,
            IEnumerable<CustomProperty> sessionProperties)
            : this()
        {
            _productId = productId;
            _sessionProperties = sessionProperties.ToArray();
        }

        /// <summary>
        /// Chains through this(productId) to this(), then overwrites every field.
        /// sessionProperties.ToArray throws if the sequence is null.
        /// </summary>
        public Session(
            string productId,
            SessionFeatures sessionFeatures,
            IEnumerable<CustomProperty> sessionProperties,
            Basket.Basket? basket = null,
            Presentation.Presentation? presentation = null,
            Activity.Activity? activity = null)
            : this(productId)
        {
            _features = sessionFeatures;
            _basket = basket;
            _presentation = presentation;
            _activity = activity;
            _sessionProperties = sessionProperties.ToArray();
        }

        /// <inheritdoc />
        [JsonIgnore]
        public string ProductId => _productId;

        /// <inheritdoc />
        [JsonIgnore]
        public SessionFeatures Features => _features;

        /// <inheritdoc />
        [JsonIgnore]
        public Basket.Basket? Basket => _basket;

        /// <inheritdoc />
        [JsonIgnore]
        public Presentation.Presentation? Presentation => _presentation;

        /// <inheritdoc />
        [JsonIgnore]
        public Activity.Activity? Activity => _activity;

        /// <inheritdoc />
        [JsonIgnore]
        public IEnumerable<CustomProperty> SessionProperties =>
            ImmutableList<CustomProperty>.Empty.AddRange(_sessionProperties);

        /// <inheritdoc />
        public bool Equals(ISession? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Count() walks the other session's property sequence; a different count ends the
            // comparison before any indexing.
            if (_sessionProperties.Length != other.SessionProperties.Count())
            {
                return false;
            }

            // For a Session, SessionProperties returns a fresh ImmutableList, so this cast
            // succeeds and allows comparing properties by position.
            ImmutableList<CustomProperty> otherSessionProperties =
                (other.SessionProperties as ImmutableList<CustomProperty>);

            for (int i = 0; i < _sessionProperties.Length; i++)
            {
                if (!Equals(_sessionProperties[i], otherSessionProperties[i]))
                {
                    return false;
                }
            }

            // Features must match as an exact flag combination. The static Equals calls treat two
            // nulls as equal and a single null as unequal.
            return
                ProductId == other.ProductId &&
                Features == other.Features &&
                Equals(Basket, other.Basket) &&
                Equals(Presentation, other.Presentation) &&
                Equals(Activity, other.Activity);
        }

        /// <inheritdoc />
        public override bool Equals(object? obj)
        {
            if (obj is null)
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

            // The GetType check above guarantees that obj is this same Session type, so the cast
            // holds.
            return Equals((ISession)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode() =>
            HashCode.Combine(ProductId, Features, Basket, Presentation, Activity,
                _sessionProperties.Aggregate(0, (hash, property) => HashCode.Combine(hash, property)));
    }
}
