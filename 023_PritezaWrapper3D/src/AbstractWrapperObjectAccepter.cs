using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Geom3D;

namespace Priteza.Wrapper3D
{
    /// <summary>
    /// Receives geometry, lights, camera, sun and sky from a wrapper. Only the batch flag is kept
    /// here; everything else is left to the subclass.
    /// </summary>
    public abstract class AbstractWrapperObjectAccepter
    {
        public abstract bool Contains(AbstractChild key);
        public abstract bool ContainsLight(ICommonLightPropertiesProvider light);
        public abstract void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association);
        public abstract void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association, ITransform3D initialTransform);
        public abstract void RemoveObjectGroupByKey(AbstractChild key);
        public abstract bool UpdateObjectGroupVisibilityByKey(AbstractChild key, bool visibile);
        public abstract void AddLight(ICommonLightPropertiesProvider light);
        public abstract bool RemoveLight(ICommonLightPropertiesProvider light);
        public abstract void RemoveAll();
        public abstract void RemoveAllLights();
        public abstract bool CheckVisibility(AbstractChild key);
        public abstract void SetCamera(Camera camera);
        public abstract void SetSun(Sun sun);
        public abstract void SetSky(Sky sky);
        public abstract void TransformObjectGroupByKey(AbstractChild key, ITransform3D initialTransform);

        /// <summary>
        /// True while a batch is open. Despite the name, it is set by BeginOperationsBatch and
        /// cleared by EndOperationsBatch.
        /// </summary>
        private bool endWasCalled;

        /// <summary>
        /// Informs about begining of big sequence of actions on one or group of objects.
        /// This may be usefull for heavy operations on particular objects.
        /// </summary>
        /// <param name="significantOperations">True to tell acceptor that operation is significant and may need additional actions.</param>
        /// <returns>True if it is new operation. False if it croses the call of BeginOperationsBatch without EndOperationsBatch.</returns>
        public virtual bool BeginOperationsBatch(bool? significantOperations = null)
        {
            // Batches do not nest. A second Begin before End returns false, and that caller must
            // then skip End so the outer batch stays open.
            if (endWasCalled)
            {
                return false; // Without EndOperationsBatch there is no point to call another BeginOperationsBatch - basically nothing will be added anyway.
            }

            endWasCalled = true;
            return true;
        }

        /// <summary>
        /// Inform about end of batch of operation on object.
        /// </summary>
        public virtual void EndOperationsBatch()
        {
            // This clears the flag even if Begin returned false, so a caller that ignores the
            // returned value closes the outer batch early.
            endWasCalled = false;
        }

        public virtual void RemoveUnusedResource()
        {
        }
    }

    /// <summary>
    /// A no-op receiver, so a wrapper with no receiver set can still run. Queries always return
    /// false and commands do nothing.
    /// </summary>
    internal class DefaultWrapperObjectAccepter : AbstractWrapperObjectAccepter
    {
        /// <summary>
        /// This is a shared singleton. The constructor is protected, so subclasses can reuse this
        /// empty behaviour.
        /// </summary>
        public static readonly DefaultWrapperObjectAccepter Instance = new DefaultWrapperObjectAccepter();

        protected DefaultWrapperObjectAccepter()
        {
        }

        public override bool Contains(AbstractChild key)
        {
            return false;
        }

        public override bool ContainsLight(ICommonLightPropertiesProvider light)
        {
            return false;
        }

        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association)
        {
        }

        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association, ITransform3D initialTransform)
        {
        }

        public override void RemoveObjectGroupByKey(AbstractChild key)
        {
        }

        public override bool UpdateObjectGroupVisibilityByKey(AbstractChild key, bool visibile)
        {
            return false;
        }

        public override void RemoveAll()
        {
        }

        public override void RemoveAllLights()
        {
        }

        public override bool CheckVisibility(AbstractChild key)
        {
            return false;
        }

        public override void SetCamera(Camera camera)
        {
        }

        public override void SetSun(Sun sun)
        {
        }

        public override void SetSky(Sky sky)
        {
        }

        public override void TransformObjectGroupByKey(AbstractChild key, ITransform3D initialTransform)
        {
        }

        public override void AddLight(ICommonLightPropertiesProvider light)
        {
        }

        public override bool RemoveLight(ICommonLightPropertiesProvider light)
        {
            return false;
        }
    }
}
