/*
 * Holds a project id and an ordered list of presentation objects, with value equality over both.
 * Objects are compared one by one and in order through PresentationObject.Equals. The hash is
 * built from the same id and objects in the same order, so equal presentations hash alike.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;

namespace AS.Datamodel.Presentation
{
    /// <summary>
    /// Represents the presentation state of the application.
    /// </summary>
    [Serializable]
    [ImmutableObject(true)]
    public class Presentation : IEquatable<Presentation>
    {
        public Presentation(
            string projectId,
            IEnumerable<PresentationObject> presentationSockets
        )
        {
            // Only the object sequence is checked; a null projectId is accepted.
            if (presentationSockets == null)
            {
                throw new ArgumentNullException(nameof(presentationSockets));
            }

            ProjectId = projectId;
            // ToList copies the sequence, so later changes to the caller's collection do not reach
            // the presentation.
            _presentationObjects = presentationSockets.ToList();
        }

        /// <summary>
        /// Newtonsoft.Json calls this constructor with only the id; the serializer sets the object
        /// list afterwards from the "Objects" property.
        /// </summary>
        [JsonConstructor]
        private Presentation(
            string projectId
        )
        {
            ProjectId = projectId;
        }

        /// <inheritdoc />
        public bool Equals(Presentation? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (ProjectId != other.ProjectId)
            {
                return false;
            }

            // Comparing counts first lets the loop index both lists safely.
            if (_presentationObjects.Count != other._presentationObjects.Count)
            {
                return false;
            }

            for (int i = 0; i < _presentationObjects.Count; i++)
            {
                if (!Equals(_presentationObjects[i], other._presentationObjects[i]))
                {
                    return false;
                }
            }

            return true;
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

            return Equals((Presentation)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(ProjectId);
            // Objects are added in list order, which matches the order-sensitive comparison in
            // Equals.
            foreach (var presentationObject in _presentationObjects)
            {
                hash.Add(presentationObject);
            }

            return hash.ToHashCode();
        }

        /// <summary>
        /// The id of the presented project.
        /// </summary>
        [JsonProperty("ProjectId")]
        public readonly string ProjectId;

        [JsonProperty("Objects")]
        private readonly List<PresentationObject> _presentationObjects;

        /// <summary>
        /// Gets the currently presented objects.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<PresentationObject> Objects => ImmutableList<PresentationObject>.Empty
            .AddRange(
                _presentationObjects);
    }
}
