using System.Diagnostics;
using Priteza.JALRILIO.Parameters;
using GalmeRel;

namespace Priteza.JALRILIO.Scene
{
    /// <summary>
    ///     Representation of a geometric object instance for the Evdanor scene system.
    /// </summary>
    /// <remarks>
    /// <list type="bullet">
    /// <item>
    /// Two instances are considered identical if their <see cref="Name" /> properties are identical.
    /// </item>
    /// <item>
    /// The <see cref="Parameters" /> property is a parameter set containing all geometry specific properties.
    /// </item>
    /// <item>
    /// The <see cref="Transform" /> property contains the object's instance transform.
    /// </item>
    /// <item>
    /// The <see cref="Cullable" /> property contains an object's bounding information for
    /// object culling.
    /// </item>
    /// <item>
    /// The <see cref="Pickable" /> property contains an object's picking information for
    /// mouse picking. The picking information held by <see cref="Pickable" /> can be arbitrary.
    /// When performing picking, the object is required to invoke the <see cref="IPickable.TestRayIntersection" /> method,
    /// which will perform the ray/geometry intersection test. The result of the intersection should contain a reference
    /// to the <see cref="SceneEntity" /> instance performing the test, thus, the <see cref="SceneEntity" /> instance
    /// picked.
    /// </item>
    /// </list>
    /// </remarks>
    [DebuggerDisplay("{Name};{IsEnabled};{Parameters.ToString()};")]
    public sealed class SceneEntity
    {
        /// <summary>
        ///     Gets the name of this instance.
        /// </summary>
        public string Name { get; }

        /// <summary>
        ///     Gets the name of the geometry data model containing the vertices and faces referenced by this instance.
        /// </summary>
        public string DatamodelName { get; }

        /// <summary>
        ///     Gets or sets a value indicating whether or not this instance is enabled. Disable instances are not rendered.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether or not this instance should be seen in reflections.
        /// </summary>
        public bool IsVisibleInReflection { get; set; }

        /// <summary>
        ///     Gets the parameter set holding custom geometry-instance properties.
        /// </summary>
        public ParametersSet Parameters { get; }

        /// <summary>
        ///     Gets the transform matrix.
        /// </summary>
        public Float4x4 Transform { get; set; }

        /// <summary>
        /// Gets the object representing picking information for this instance.
        /// </summary>
        public IPickable Pickable { get; set; }

        /// <summary>
        /// Gets the object representing culling information for this instance.
        /// </summary>
        public ICullable Cullable { get; set; }

        /// <summary>
        ///     Gets the object processing mouse and input events sent to this instance.
        /// </summary>
        public IInputProcessable InputProcessor { get; set; }

        /// <summary>
        /// Static and not interlocked; the names stay distinct only while entities are created on
        /// one thread.
        /// </summary>
        private static uint s_internalIdCounter;

        /// <summary>
        ///     Initializes a new instance of the <see cref="SceneEntity" /> class.
        /// </summary>
        public SceneEntity()
            : this(new ParametersSet(), null, null, Float4x4.Identity, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SceneEntity"/> class.
        /// </summary>
        /// <param name="parameters">The <see cref="ParametersSet"/> to assign to the parameters property.</param>
        public SceneEntity(ParametersSet parameters)
            : this(parameters, null, null, Float4x4.Identity, string.Empty)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="SceneEntity" /> class.
        /// </summary>
        /// <param name="parameters">
        ///     The <see cref="ParametersSet" /> to assign to the <see cref="Parameters" />
        ///     property.
        /// </param>
        /// <param name="pickable">
        ///     The <see cref="IPickable" /> object to assign to the <see cref="Pickable" />
        ///     property.
        /// </param>
        /// <param name="cullable">
        ///     The <see cref="ICullable" /> object to assign to the <see cref="Cullable" />
        ///     property.
        /// </param>
        /// <param name="transform">The <see cref="Float4x4" /> object to assign to the <see cref="Transform" /> property.</param>
        /// <param name="dmName">The geometry datamodel name.</param>

        public SceneEntity(ParametersSet parameters, IPickable pickable, ICullable cullable, Float4x4 transform, string dmName)
        {
            var id = s_internalIdCounter++;
            // The name is the running counter in invariant culture, so the default names are "0",
            // "1", ... and the Scene indexer can find them.
            Name = id.ToString(System.Globalization.CultureInfo.InvariantCulture);

            IsEnabled = true;
            Parameters = parameters;
            Pickable = pickable;
            Cullable = cullable;
            Transform = transform;

            IsVisibleInReflection = true;

            DatamodelName = dmName;
        }
    }
}
