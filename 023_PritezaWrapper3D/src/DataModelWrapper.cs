/*
 * Forwards scene changes (object groups, lights, sun, sky, camera and transforms) to a replaceable
 * acceptor, which starts as a do-nothing default until Acceptor is set. Each mutating call is
 * wrapped in BeginOperationsBatch and EndOperationsBatch. A call ends the batch only if its own
 * Begin opened it, so calls made from inside another wrapped call, as UpdateTransformableGeometry
 * does, stay in the outer batch. The second part keeps a string-keyed map of transformable
 * geometry in step with the acceptor, using each Object3D as its own group key.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Wrapper3D
{
    public class DataModelWrapper
    {
        public AbstractWrapperObjectAccepter Acceptor
        {
            get { return acceptor; }
            // Only the reference is replaced: groups and lights already given to the old acceptor
            // stay there, and a batch opened on it is not ended; later calls simply go to the new
            // object.
            set
            {
                acceptor = value;
            }
        }

        /// <summary>
        /// The default instance ignores every add and answers false to every query, so a wrapper
        /// without a real acceptor runs without effect.
        /// </summary>
        private AbstractWrapperObjectAccepter acceptor = DefaultWrapperObjectAccepter.Instance;

        #region Container Interface

        protected bool Contains(AbstractChild key)
        {
            return Acceptor.Contains(key);
        }

        protected bool AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association)
        {
            // With the base batch logic, Begin returns false while a batch is already open, for
            // example when called from UpdateTransformableGeometry; the finally below then leaves
            // ending the batch to the outer caller.
            bool beginWasCalled = Acceptor.BeginOperationsBatch();
            try
            {
                Acceptor.AddObjectGroup(geometry, association);
                return true;
            }
            catch (Exception exception)
            {
                // Failures are swallowed and reported as false; UpdateTransformableGeometry relies
                // on this result to decide whether to register the key.
                Console.WriteLine(exception.Message);
                return false;
            }
            finally
            {
                if (beginWasCalled)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
        }

        protected bool AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association, ITransform3D initialTransform)
        {
            bool beginWasCalled = Acceptor.BeginOperationsBatch();
            try
            {
                Acceptor.AddObjectGroup(geometry, association, initialTransform);
                return true;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
                return false;
            }
            finally
            {
                if (beginWasCalled)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
        }

        protected bool ContainsLight(Light light)
        {
            return Acceptor.ContainsLight(light);
        }

        protected void AddLight(ICommonLightPropertiesProvider light)
        {
            bool beginWasCalled = Acceptor.BeginOperationsBatch();
            try
            {
                Acceptor.AddLight(light);
            }
            finally
            {
                if (beginWasCalled)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
        }

        protected bool RemoveLightByKey(Light light)
        {
            bool beginWasCalled = Acceptor.BeginOperationsBatch();
            try
            {
                // The finally still runs after the acceptor's result is taken, so the batch ends
                // before the value reaches the caller.
                return Acceptor.RemoveLight(light);
            }
            finally
            {
                if (beginWasCalled)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
        }

        protected void RemoveObjectGroupByKey(AbstractChild key)
        {
            bool beginWasCalled = Acceptor.BeginOperationsBatch();
            try
            {
                Acceptor.RemoveObjectGroupByKey(key);
            }
            finally
            {
                if (beginWasCalled)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
        }

        protected bool UpdateObjectGroupVisibilityByKey(AbstractChild key, bool visibility)
        {
            bool beginWasCalled = Acceptor.BeginOperationsBatch();
            try
            {
                return Acceptor.UpdateObjectGroupVisibilityByKey(key, visibility);
            }
            finally
            {
                if (beginWasCalled)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
        }

        public void RemoveAll()
        {
            bool beginWasCalled = Acceptor.BeginOperationsBatch();
            try
            {
                Acceptor.RemoveAll();
            }
            finally
            {
                if (beginWasCalled)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
        }

        protected void RemoveAllLights()
        {
            bool beginWasCalled = Acceptor.BeginOperationsBatch();
            try
            {
                Acceptor.RemoveAllLights();
            }
            finally
            {
                if (beginWasCalled)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
        }

        public void RemoveUnusedResource()
        {
            Acceptor.RemoveUnusedResource();
        }

        public bool CheckVisibility(AbstractChild key)
        {
            return Acceptor.CheckVisibility(key);
        }

        /// <summary>
        /// Unlike SetSun and SetSky, the camera change is not wrapped in a batch.
        /// </summary>
        public void SetCamera(Camera camera)
        {
            Acceptor.SetCamera(camera);
        }

        protected void SetSun(Sun sun)
        {
            bool beginWasCalled = Acceptor.BeginOperationsBatch();
            try
            {
                Acceptor.SetSun(sun);
            }
            finally
            {
                if (beginWasCalled)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
        }

        protected void SetSky(Sky sky)
        {
            bool beginWasCalled = Acceptor.BeginOperationsBatch();
            try
            {
                Acceptor.SetSky(sky);
            }
            finally
            {
                if (beginWasCalled)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
        }

        public void TransformObjectGroupByKey(AbstractChild key, ITransform3D initialTransform)
        {
            bool beginWasCalled = Acceptor.BeginOperationsBatch();
            try
            {
                Acceptor.TransformObjectGroupByKey(key, initialTransform);
            }
            finally
            {
                if (beginWasCalled)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
        }

        #endregion

        #region Transformable Geomtry Methods
        /// <summary>
        /// Maps caller keys to the geometry currently shown for them; an entry is stored only after
        /// its Object3D was added to the acceptor under itself as key.
        /// </summary>
        private Dictionary<string, Object3D> transformableElements;

        private Dictionary<string, Object3D> TransformableElements
        {
            // Created on first use, so a wrapper that never handles transformable geometry
            // allocates no dictionary.
            get { return transformableElements ?? (transformableElements = new Dictionary<string, Object3D>()); }
        }

        public Object3D GetTransformableGeometryByKey(string key)
        {
            Object3D result;
            // An absent key leaves result null, which is returned; a null key makes Dictionary
            // throw ArgumentNullException.
            TransformableElements.TryGetValue(key, out result);

            return result;
        }

        public void UpdateTransformableGeometry(string key, Object3D geometry, ITransform3D initialTransform)
        {
            // Empty keys are rejected as well, with the same exception type as null.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key");
            }

            bool beginWasCalled = Acceptor.BeginOperationsBatch();
            try
            {
                Object3D prevObject3D;
                bool prevObject3DFound = TransformableElements.TryGetValue(key, out prevObject3D);

                // Null geometry means clear the key: forget the entry and drop its group from the
                // acceptor if the acceptor still holds it.
                if (geometry == null)
                {
                    if (prevObject3DFound)
                    {
                        TransformableElements.Remove(key);
                        if (Contains(prevObject3D))
                        {
                            RemoveObjectGroupByKey(prevObject3D);
                        }
                    }

                    return;
                }

                bool updateTransform = true;
                if (prevObject3DFound)
                {
                    // Same instance already shown: only move it, using initialTransform or, when
                    // that is null, the geometry's own Transform, and skip re-adding. The acceptor
                    // is called directly, inside this method's batch.
                    if (ReferenceEquals(prevObject3D, geometry))
                    {
                        updateTransform = false;
                        Acceptor.TransformObjectGroupByKey(prevObject3D, initialTransform ?? geometry.Transform);
                    }
                    else
                    {
                        // A different instance replaces the old one, which is removed first, so
                        // the key is free for the Add below and the acceptor never holds both.
                        TransformableElements.Remove(key);
                        RemoveObjectGroupByKey(prevObject3D);
                    }
                }

                if (updateTransform)
                {
                    bool added;
                    // A null initialTransform takes the two-argument add, leaving the starting
                    // transform to the acceptor.
                    if (initialTransform == null)
                    {
                        added = AddObjectGroup(new WrapperObjectCollection(WrapperObjectType.Transformable) { geometry }, geometry);
                    }
                    else
                    {
                        added = AddObjectGroup(new WrapperObjectCollection(WrapperObjectType.Transformable) { geometry}, geometry, initialTransform);
                    }

                    // If the add failed, the key stays absent, so after a replacement the key maps
                    // to nothing rather than to the old geometry.
                    if (added)
                    {
                        TransformableElements.Add(key, geometry);
                    }
                }

            }
            finally
            {
                if (beginWasCalled)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
        }

        #endregion
    }
}
