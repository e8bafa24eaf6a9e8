/*
 * Turns one room element into a standalone Object3DGroup by running it through a LevelWrapper
 * whose acceptor collects geometry instead of sending it to a live scene. Build opens a collection
 * session, lets the LevelWrapper process the element by type, and ends the session, which flattens
 * every collected object into the returned group. The nested acceptor stores per-key lists of
 * Object3D only between BeginSession and EndSession, and its geometry methods throw outside a
 * session. Its light, camera, sun and sky methods throw NotImplementedException, so any call that
 * reaches them fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Wrapper3D
{
    public class Object3DBuilder2
    {
        /// <summary>
        /// Created on first access to Instance and reused afterwards, so the tile settings and the
        /// session state below are shared by every caller.
        /// </summary>
        private static Object3DBuilder2 _instance;

        public static Object3DBuilder2 Instance
        {
            get { return _instance ?? (_instance = new Object3DBuilder2()); }
        }

        /// <summary>
        /// Forwards to the wrapper's surface processor, so a value set here holds for all later
        /// Build calls.
        /// </summary>
        public TileGenerationMode TileGenerationMode
        {
            get { return levelWrapper.SurfaceProcessor.TileGenerationMode; }
            set { levelWrapper.SurfaceProcessor.TileGenerationMode = value; }
        }

        public bool UseTessellation
        {
            get { return levelWrapper.SurfaceProcessor.UseTessellation; }
            set { levelWrapper.SurfaceProcessor.UseTessellation = value; }
        }

        private readonly Object3DBuilder2Acceptor acceptor = new Object3DBuilder2Acceptor();
        private readonly LevelWrapper levelWrapper = new LevelWrapper();

        private Object3DBuilder2() 
        {
            // Routes everything the LevelWrapper produces into the collecting acceptor instead of
            // the default one.
            levelWrapper.Acceptor = acceptor;
        }

        public Object3D Build(RoomElement roomElement)
        {
            Object3D result = null;
            try
            {
                // Throws if a previous session is still open.
                acceptor.BeginSession();

                // Process it correctly according to type
                if (roomElement is RoomObject)
                {
                    levelWrapper.ProcessRoomObject((RoomObject)roomElement);
                }
                else if (roomElement is Mural)
                {
                    levelWrapper.ProcessMural((Mural)roomElement);
                }
                else if (roomElement is GroupObject)
                {
                    // Any other RoomElement type falls through every branch, so the session ends
                    // with nothing collected and Build returns an empty group.
                    levelWrapper.ProcessGroupObject((GroupObject)roomElement);
                }
            }
            finally
            {
                // Runs even when processing throws, closing the session so the next Build can open
                // one; in that case the exception propagates and the collected group is dropped.
                result = acceptor.EndSession();
            }
            
            return result;
        }


        private class Object3DBuilder2Acceptor : AbstractWrapperObjectAccepter
        {
            /// <summary>
            /// Elements that are added and the issuers of these geometry elements. 
            /// In Wrapper2 issuer is the roomObject's or other element's transform, that will be
            /// injected in the Geometry part of the element.
            /// This class also need id of issuer to perform "remove from parent" check. 
            /// </summary>
            private Dictionary<AbstractChild, List<Object3D>> elements;

            /// <summary>
            /// A non-null elements field marks an open session, so a second Begin before EndSession
            /// is rejected.
            /// </summary>
            public void BeginSession()
            {
                if (elements != null)
                {
                    throw new InvalidOperationException("Can't start new session because previous was not ended.");
                }

                elements = new Dictionary<AbstractChild, List<Object3D>>();
            }

            public Object3D EndSession()
            {
                if (elements == null)
                {
                    throw new InvalidOperationException("Session wasn't started of ended before.");
                }

                Object3DGroup rootObj3D = new Object3DGroup();
                // Flattens all per-key lists into a single level of children; the keys themselves
                // are not kept in the result.
                foreach (var object3Ds in elements.Values.SelectMany(objects => objects))
                {
                    rootObj3D.Children.Add(object3Ds);
                }
                // Clearing the field closes the session; methods that need it throw until
                // BeginSession is called again.
                elements = null;

                return rootObj3D;
            }

            public override bool Contains(AbstractChild key)
            {
                if (elements == null)
                {
                    throw new InvalidOperationException("Accept session was not started. Invoke Begin() method before geometry processing.");
                }

                // A key is present only if at least one of its objects was built; a group whose
                // objects were all empty or failed leaves no entry.
                return elements.ContainsKey(key);
            }

            public override bool ContainsLight(ICommonLightPropertiesProvider light)
            {
                throw new NotImplementedException();
            }

            public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association)
            {
                // Passing the identity instance lets the other overload skip the matrix product.
                AddObjectGroup(geometry, association, IdentityTransform.Instance);
            }

            public override void AddObjectGroup(WrapperObjectCollection wrapperObjects, AbstractChild association, ITransform3D initialTransform)
            {
                if (elements == null)
                {
                    throw new InvalidOperationException("Accept session was not started. Invoke Begin() method before geometry processing.");
                }

                // Example: with collection transform T and initialTransform I, each object gets T
                // * I; with IdentityTransform.Instance it gets T alone. The test is by reference,
                // so any other identity object still goes through the multiplication.
                Matrix4D transform = wrapperObjects.Transform.BuildMatrix();
                if (!ReferenceEquals(initialTransform, IdentityTransform.Instance))
                {
                    transform = transform * initialTransform.BuildMatrix();
                }

                foreach (var wrapperObject in wrapperObjects)
                {
                    // An exception while building one object skips only that object; the rest of
                    // the collection is still built.
                    try
                    {
                        if (wrapperObject.IsEmpty)
                        {
                            continue;
                        }


                        // Points, normals and tex coords are read at the same index i, so when
                        // HasNormals or HasTexCoords is set those arrays need at least PointsCount
                        // entries.
                        var geometry = new IndexedFaceSet(wrapperObject.HasTexCoords, wrapperObject.HasNormals);

                        geometry.Indexes.AddRange(wrapperObject.Indexes);
                        for (int i = 0; i < wrapperObject.PointsCount; i++)
                        {
                            geometry.Coords.Add(wrapperObject.Points[i].ToGeom3DPoint3DRightBackwardUp());
                            if (wrapperObject.HasNormals)
                            {
                                geometry.Normals.Add(new Vector3DF(wrapperObject.Normals[i].ToGeom3DVector3DRightBackwardUp()));
                            }
                            if (wrapperObject.HasTexCoords)
                            {
                                geometry.TexCoords.Add(new Point2DF(wrapperObject.TexCoords[i].X, wrapperObject.TexCoords[i].Y));
                            }
                        }

                        Object3D o3d;
                        if (wrapperObject.ObjectLight != null)
                        {
                            ObjectLight objectLight = (ObjectLight)wrapperObject.ObjectLight.DeepClone();
                            o3d = new LightMaterialObject3D(wrapperObject.Material.Copy(), geometry, objectLight);
                        }
                        else
                        {
                            o3d = new MaterialObejct3D(wrapperObject.Material.Copy(), geometry);
                        }
                        // Every object from this collection gets the same combined transform
                        // computed above.
                        o3d.Transform = transform;

                        List<Object3D> object3DList;
                        // The list is created only once its first object is ready, so stored lists
                        // are never empty.
                        if (!elements.TryGetValue(association, out object3DList))
                        {
                            object3DList = new List<Object3D>();
                            elements[association] = object3DList;
                        }
                        object3DList.Add(o3d);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            public override void RemoveObjectGroupByKey(AbstractChild key)
            {
                if (elements == null)
                {
                    throw new InvalidOperationException("Accept session was not started. Invoke Begin() method before geometry processing.");
                }

                // Drops every object collected under the key; an unknown key leaves the dictionary
                // unchanged.
                elements.Remove(key);
            }

            public override bool UpdateObjectGroupVisibilityByKey(AbstractChild key, bool visibile)
            {
                // Visibility is not tracked by this acceptor, so the request is reported as not
                // applied.
                return false;               
            }

            public override void AddLight(ICommonLightPropertiesProvider light)
            {
                throw new NotImplementedException();
            }

            public override bool RemoveLight(ICommonLightPropertiesProvider light)
            {
                throw new NotImplementedException();
            }

            public override void RemoveAll()
            {
                if (elements == null)
                {
                    throw new InvalidOperationException("Accept session was not started. Invoke Begin() method before geometry processing.");
                }

                // Empties the collection but keeps the session open for further adds.
                elements.Clear();
            }

            public override void RemoveAllLights()
            {
                throw new NotImplementedException();
            }

            public override bool CheckVisibility(AbstractChild key)
            {
                if (elements == null)
                {
                    throw new InvalidOperationException("Accept session was not started. Invoke Begin() method before geometry processing.");
                }

                List<Object3D> elementObjects;
                // False for unknown keys; because stored lists are never empty, All checks at
                // least one object.
                return elements.TryGetValue(key, out elementObjects) && elementObjects.All(x=>x.Visible);
            }

            public override void SetCamera(Camera camera)
            {
                throw new NotImplementedException();
            }

            public override void SetSun(Sun sun)
            {
                throw new NotImplementedException();
            }

            public override void SetSky(Sky sky)
            {
                throw new NotImplementedException();
            }

            public override void TransformObjectGroupByKey(AbstractChild key, ITransform3D transform)
            {
                if (elements == null)
                {
                    throw new InvalidOperationException("Accept session was not started. Invoke Begin() method before geometry processing.");
                }

                List<Object3D> elementObjects;
                if (elements.TryGetValue(key, out elementObjects))
                {
                    foreach (var object3D in elementObjects)
                    {
                        // The given transform overwrites the collection-times-initial matrix set
                        // when the objects were added, rather than combining with it; unknown keys
                        // are ignored.
                        object3D.Transform = transform;
                    }
                }

            }
        }
    }
}
