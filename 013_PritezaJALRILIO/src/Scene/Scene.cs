using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Parameters;
using Priteza.JALRILIO.Views;
using GalmeRel;

namespace Priteza.JALRILIO.Scene
{
    /// <summary>
    ///     A class representing a collection of <see cref="SceneEntity" />.
    /// </summary>
    /// <remarks>
    ///     A <see cref="Scene" /> represents a collection of instances of elements within a "scene".
    ///     Other functionalities such as hierarchies or transform objects are not included to this
    ///     class. Higher classes built on top of <see cref="Scene" /> might add further functionality
    ///     such as hierarchy or animations. These might need to hold additional data in <see cref="SceneEntity" />
    ///     beside the transform which may have to be translated to the next renderer manually.
    /// </remarks>
    public sealed class Scene
    {
        /// <summary>
        ///     Gets a <see cref="SceneEntity" /> with the specified name.
        /// </summary>
        /// <param name="name">The name of the <see cref="SceneEntity" /> to retrieve.</param>
        /// <returns>A <see cref="SceneEntity" /> with the specified name or <b>null</b> if no instance was asscoiated with the name.</returns>
        public SceneEntity this[string name]
        {
            // Linear scan; if names repeat, the first match wins and a missing name yields null.
            get { return Entities.FirstOrDefault(entity => entity.Name == name); }
        }

        /// <summary>
        /// Event fired when a call to <see cref="BeginEdit" /> is invoked.
        /// </summary>
        public event EventHandler EditBegan;

        /// <summary>
        /// Event fired when a call to <see cref="EndEdit" /> is invoked.
        /// </summary>
        public event EventHandler<EditEndedEventArgs> EditEnded;

        /// <summary>
        ///     Gets the unique identification number of this instance.
        /// </summary>
        public int ID { get; private set; }

        /// <summary>
        ///     Gets amount of calls made to <see cref="EndEdit" />.
        /// </summary>
        public int EditID { get; private set; }

        /// <summary>
        ///     Gets a collection of <see cref="SceneEntity" /> holding all dynamic geometric objects in the scene.
        /// </summary>
        public ThreadIsolatedCollection<SceneEntity> Entities { get; }

        /// <summary>
        /// Gets a collection of <see cref="Interpolator" />s currently applied to this scene.
        /// </summary>
        public ThreadIsolatedCollection<Interpolator> Interpolators { get; }

        /// <summary>
        /// Gets a collection of <see cref="Trigger" />s for this scene.
        /// </summary>
        public ThreadIsolatedCollection<Trigger> Triggers { get; }

        /// <summary>
        /// Gets a collection of <see cref="IFrameTaskInterface"/> for this scene.
        /// </summary>
        public ThreadIsolatedCollection<IFrameTaskInterface> Tasks { get; }

        /// <summary>
        /// Gets the <see cref="Scene"/> settings.
        /// </summary>
        public ParametersSet Properties { get; private set; }

        /// <summary>
        ///     Gets whether or not the scene is currently being edited.
        /// </summary>
        public bool IsEditing { get; private set; }

        /// <summary>
        /// This is a hack to dissable effects usually refreshed only in 
        /// the first frame (like VXGI and ShadowMap)
        /// </summary>
        public bool DissableRefreshEffects_VXGI_ShadowMap { get; set; }

        /// <summary>
        /// Allows refresh shadow map effect in the first frame. The shadow map is refreshed at the first frame no matter the value of
        /// <see cref="DissableRefreshEffects_VXGI_ShadowMap" />. This forbids this behavior. Currently this is needed by the XML player
        /// to avoid wrong position of the same scene in the second execution in the first frame.
        /// </summary>
        public bool AllowRefreshShadowEffectInFirstFrame { get; set; }

        /// <summary>
        /// Scene cache allowing sharing <see cref="IScenePartsProvider.CreateScenePartsAndAddToCache"/> results
        /// between the scene and instance creation. This allows instancing fast since for the second call
        /// to <see cref="IScenePartsProvider.CreateScenePartsAndAddToCache"/> returns results immediately.
        /// Call <see cref="EndEdit(bool)"/> to invalidate the cache.
        /// </summary>
        public ISceneCache SceneCache { get; set; }

        /// <summary>
        /// Static and not interlocked, so IDs are unique only while scenes are created on one
        /// thread.
        /// </summary>
        private static int s_idCounter;


        /// <summary>
        /// Initializes a new instance of the <see cref="Scene"/> class.
        /// </summary>
        public Scene()
        {
            // Pre-increment, so the first scene gets ID 1.
            ID = ++s_idCounter;
            Entities = new ThreadIsolatedCollection<SceneEntity>(IsolationThreads.Application);
            // Interpolators, triggers and tasks belong to the frame-builder thread, while entities
            // belong to the application thread.
            Interpolators = new ThreadIsolatedCollection<Interpolator>(IsolationThreads.FrameBuilder, -1, false);
            Triggers = new ThreadIsolatedCollection<Trigger>(IsolationThreads.FrameBuilder, -1, false);
            Tasks = new ThreadIsolatedCollection<IFrameTaskInterface>(IsolationThreads.FrameBuilder, -1, false);
            Properties = new ParametersSet();
        }

        /// <summary>
        ///     Initiates an edit operation on the scene.
        /// </summary>
        /// <remarks>
        ///     While the scene is being edited no triggers or interpolators are updated, instances aren't removed or
        ///     added.The edit operation is performed in the sceneeditor threadcontext. The thread calling this method
        ///     suspend until <see cref="EndEdit"/> is called. Calling this method while the scene is already being
        ///     edited will cause an <see cref="InvalidOperationException"/> to be thrown.
        /// </remarks>
        public void BeginEdit()
        {
            // Edits cannot be nested; a second BeginEdit throws before rendering is suspended
            // again.
            if (IsEditing)
                throw new InvalidOperationException();

            // Rendering is suspended before IsEditing is set, so the render side never sees a
            // scene mid-edit.
            Evdanor.Instance.ThreadsSynchronizer.SuspendRendering();

            IsEditing = true;

            // Subscribers run with rendering already suspended.
            EditBegan?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        ///     Concludes a previously initiated edit operation on the scene.
        /// </summary>
        /// <param name="significantChanges"><b>True</b> if significant geometric changes were made. The scene cache is cleared.</param>
        /// <remarks>
        ///     Calling this method while the scene isn't in edit mode will cause an <see cref="InvalidOperationException"/>
        ///     to be thrown.
        /// This method resumes rendering after edit is finished.
        /// </remarks>
        public void EndEdit(bool significantChanges)
        {
            if (!IsEditing)
                throw new InvalidOperationException();

            // IsEditing is cleared and the cache emptied before handlers run, so EditEnded
            // subscribers see the finished state.
            IsEditing = false;

            EditID++;

            // The cache is cleared on every EndEdit, whatever significantChanges says.
            SceneCache?.Clear();

            EditEnded?.Invoke(this, new EditEndedEventArgs(significantChanges));

            // Rendering resumes last, after handlers have run; if a handler throws, it stays
            // suspended.
            Evdanor.Instance.ThreadsSynchronizer.ResumeRendering();
        }

        /// <summary>
        ///     Updates all triggers and interpolators foreach frame.
        /// </summary>
        /// <param name="time">The <see cref="Priteza.JALRILIO.Views.RenderViewTime" /> instance holding the time of the frame.</param>
        public void UpdateInterpolatorsAndTriggers(RenderViewTime time)
        {
            // iterating backwards through for..loop since the collection source is just the temporary
            // array created by the Interpolators property, and also because the value of IsFinished might cause
            // interpolators to be removed at each iteration.

            for (var i = Triggers.Count - 1; i >= 0; i--)
            {
                // Going backwards keeps the remaining indices valid when RemoveAt drops the
                // current item.
                var trigger = Triggers[i];
                if (trigger.ActivationPredicate != null)
                {
                    // A predicate trigger fires on every frame its predicate holds; without Repeat
                    // it fires once and is removed.
                    if (trigger.ActivationPredicate())
                    {
                        trigger.Activate();
                        if (!trigger.Repeat)
                            Triggers.RemoveAt(i);
                    }
                }
                else
                {
                    // A StartTime of 0 means not started, so the first frame only records the
                    // time. A start at engine time exactly 0 is therefore taken as not started.
                    if (trigger.StartTime == 0f)
                    {
                        // Time spans are in seconds of engine time, like Duration.
                        trigger.StartTime = time.TotalEngineTime;
                    }
                    else if (time.TotalEngineTime - trigger.StartTime > trigger.Duration)
                    {
                        trigger.Activate();
                        if (!trigger.Repeat)
                            Triggers.RemoveAt(i);
                        else
                            trigger.StartTime = time.TotalEngineTime;
                    }
                }
            }
            for (var i = Interpolators.Count - 1; i >= 0; i--)
            {
                var interpolator = Interpolators[i];

                // An interpolator that finishes during Update is removed on the next frame, not
                // immediately.
                if (interpolator.IsFinished)
                    Interpolators.RemoveAt(i);
                else
                    interpolator.Update();
            }
        }

        /// <summary>
        /// Calculates the total bounding sphere encompassing all the elements in a scene. Thus it likely is an overestimation.
        /// </summary>
        public BoundingSphere CalculateBounds()
        {
            // Marks whether a sphere has been seeded yet; entities without a Cullable are skipped.
            var b = false;

            var boundingSphere = new BoundingSphere();

            // Snapshot copy, so the loop is not affected by changes to Entities during the loop.
            var sceneEntities = new List<SceneEntity>(Entities);

            for (int i = 0; i < sceneEntities.Count; i++)
            {
                if (sceneEntities[i].Cullable != null)
                {
                    if (!b)
                    {
                        // The first sphere seeds the result and is then merged with itself, which
                        // leaves it unchanged.
                        boundingSphere = sceneEntities[i].Cullable.CalculateBoundingSphere(sceneEntities[i].Transform);
                        b = true;
                    }

                    var current = sceneEntities[i].Cullable.CalculateBoundingSphere(sceneEntities[i].Transform);

                    boundingSphere = BoundingSphere.Merge(boundingSphere, current);
                }
            }

            // With no cullable entities, the default sphere is returned.
            return boundingSphere;
        }
    }
}
