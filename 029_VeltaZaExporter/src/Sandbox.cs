/*
 * Builds the data and base classes that let an exporter feed scene geometry, GUI overlays, lights
 * and reflection probes to a real-time 3D view, and map picks back to source objects. GuiFactory
 * keeps one cache entry per GUI element ID and diffs primitives on each update, adding, re-adding,
 * keeping or removing their updaters from the scene. ObjectGroup groups wrapper objects by
 * material, packs them into drawing objects that stay within a ushort-sized point budget, and
 * records MapEntryContainer entries. Those entries map a drawing-object ID and polygon index back
 * to the source object and material. ReflectionProbeSource filters room objects into probe
 * candidates, and ViewCapabilities supplies feature presets for each kind of view.
 */
using System.Linq;

namespace VeltaZa.Exporter
{
    /// <summary>
    /// Name and status of one asynchronous engine task; RealTime3DEngineStateInfo carries an array
    /// of these.
    /// </summary>
    public class AsyncTaskInfo
    {
        public string Name { get; set; }
        public AsyncTaskStatus Status { get; set; }
    }

    /// <summary>
    /// Immutable bundle of values needed to create a view: its capabilities, the native control
    /// handle and size, the background colour and a lookup callback. Every field is readonly and
    /// set only by the constructor.
    /// </summary>
    public class CreationInfo
    {
        public readonly ViewCapabilities Capabilities;
        public readonly System.IntPtr ControlHandle;
        public readonly int ControlWidth;
        public readonly int ControlHeight;
        public readonly GalmeRel.Float4 ControlBackgroundColor;
        public readonly GetObjectsIdsByAssociatiation GetObjectsIdsByAssociatiationCallback;

        public CreationInfo ( ViewCapabilities capabilities, System.IntPtr controlHandle, int controlWidth, int controlHeight, GalmeRel.Float4 controlBackgroundColor, GetObjectsIdsByAssociatiation getObjectsIdsByAssociatiationCallback )
        {
            this.Capabilities = capabilities;
            this.ControlHandle = controlHandle;
            this.ControlWidth = controlWidth;
            this.ControlHeight = controlHeight;
            this.ControlBackgroundColor = controlBackgroundColor;
            this.GetObjectsIdsByAssociatiationCallback = getObjectsIdsByAssociatiationCallback;
        }
    }

    /// <summary>
    /// Base for an exported light, holding the light's properties, its original direction and the
    /// drawing object it belongs to; all three are fixed at construction.
    /// </summary>
    public abstract class ExportedLightElement
    {
        protected ExportedLightElement(Priteza.Datamodel.Architect.Lights.ICommonLightPropertiesProvider light, Priteza.Geom3D.Vector3D originalDirection, int drawingObjectID)
        {
            this.Light = light;
            this.DrawingObjectID = drawingObjectID;
            this.OriginalDirection = originalDirection;
        }

        public Priteza.Datamodel.Architect.Lights.ICommonLightPropertiesProvider Light { get; }
        public int DrawingObjectID { get; }
        public Priteza.Geom3D.Vector3D OriginalDirection { get; }
    }

    /// <summary>
    /// Snapshot of the engine's pending tasks and whether a refining pass on the frame was
    /// requested.
    /// </summary>
    public class RealTime3DEngineStateInfo
    {
        public RealTime3DEngineStateInfo(AsyncTaskInfo[] tasks, bool frameRefiningRequested)
        {
            this.Tasks = tasks;
            this.FrameRefiningRequested = frameRefiningRequested;
        }

        public AsyncTaskInfo[] Tasks { get; }
        public bool FrameRefiningRequested { get; }

        /// <summary>
        /// Builds a new instance on every access, with a zero-length task array rather than null,
        /// so callers can enumerate Tasks without a null check; two reads of Empty are never the
        /// same reference.
        /// </summary>
        public static RealTime3DEngineStateInfo Empty
        {
            get
            {
                return new RealTime3DEngineStateInfo(new AsyncTaskInfo[0], false);
            }
        }
    }

    /// <summary>
    /// Subclasses decide through TryCreateUpdater which primitives get a scene updater; primitives
    /// refused there are never cached and are offered to TryCreateUpdater again on the next update
    /// of a changed element.
    /// </summary>
    public abstract class GuiFactory
    {
        protected abstract bool TryCreateUpdater(Priteza.Geom3D.Gui.GuiPrimitive primitive, out GuiPrimitiveUpdater updater);

        /// <summary>
        /// Registers an element, or hands over to UpdateGuiElement when its ID is already cached.
        /// AddGuiElement and UpdateGuiElement call each other only on opposite outcomes of the same
        /// lookup, so they cannot recurse endlessly.
        /// </summary>
        public void AddGuiElement(Priteza.Geom3D.Gui.GuiElement guiElement)
        {
            if (this.cacheHierachyTable.ContainsKey(guiElement.ID))
            {
                this.UpdateGuiElement(guiElement);
                return;
            }

            // The element's hash is stored so UpdateGuiElement can skip all work while it stays
            // the same.
            var cacheInfoBuilder = new GuiCacheInfo.GuiCacheInfoBuilder(guiElement.GetHashCode());
            foreach (var primitive in guiElement.Primitives)
            {
                if (this.TryCreateUpdater(primitive, out GuiPrimitiveUpdater updater))
                {
                    updater.AddToScene();
                    // Each updater is stored beside its primitive's hash at add time; the two
                    // arrays stay parallel.
                    cacheInfoBuilder.AddPrimitiveInfo(updater, primitive.GetHashCode());
                }
            }

            // Build throws ArgumentException if the element lists the same primitive twice,
            // because the cache rejects duplicate primitives.
            this.cacheHierachyTable.Add(guiElement.ID, cacheInfoBuilder.Build());
        }

        /// <summary>
        /// Diffs the element's current primitives against its cached snapshot and applies only the
        /// changes. Example: cached [A hash 5, B hash 7], new [A hash 5, C] gives states A=2, B=0;
        /// A is kept, C gets a fresh updater added to the scene, and B is removed.
        /// </summary>
        public void UpdateGuiElement(Priteza.Geom3D.Gui.GuiElement guiElement)
        {
            if (!this.cacheHierachyTable.TryGetValue(guiElement.ID, out GuiCacheInfo cacheInfo))
            {
                this.AddGuiElement(guiElement);
                return;
            }

            // primitivesHashCode holds the new primitives' hashes by position; the state table
            // gets one slot per cached updater, and 0 (not found in the new list) is the default.
            var primitivesHashCode = new int[guiElement.Primitives.Count];
            var cachePrimitivesStateTable = new int[cacheInfo.PrimitivesLength];

            var elementHashCode = guiElement.GetHashCode();
            // When the element hash equals the cached one, nothing is touched: no scene calls and
            // no cache rewrite.
            if (elementHashCode != cacheInfo.ElementHashCode)
            {
                for (var i = 0; i < guiElement.Primitives.Count; i++)
                {
                    primitivesHashCode[i] = guiElement.Primitives[i].GetHashCode();
                }

                // First pass: each cached updater looks for its primitive in the new list with ==.
                // A match marks it 2 when the hash is unchanged and 1 when it changed; no match
                // leaves it at 0.
                for (var c = 0; c < cacheInfo.PrimitivesLength; c++)
                {
                    for (var i = 0; i < guiElement.Primitives.Count; i++)
                    {
                        if (guiElement.Primitives[i] == cacheInfo.PrimitiveUpdaters[c].Primitive)
                        {
                            if (cacheInfo.PrimitivesHashCode[c] == primitivesHashCode[i])
                            {
                                cachePrimitivesStateTable[c] = 2;
                            }
                            else
                            {
                                cachePrimitivesStateTable[c] = 1;
                            }

                            break;
                        }
                    }
                }

                // Second pass rebuilds the snapshot in the order of the new primitive list,
                // reusing matched updaters and creating updaters for primitives not found in the
                // cache.
                var cacheInfoBuilder = new GuiCacheInfo.GuiCacheInfoBuilder(elementHashCode);
                foreach (var primitive in guiElement.Primitives)
                {
                    var exists = false;
                    int i;
                    for (i = 0; i < cacheInfo.PrimitivesLength; i++)
                    {
                        if (primitive == cacheInfo.PrimitiveUpdaters[i].Primitive)
                        {
                            exists = true;
                            switch (cachePrimitivesStateTable[i])
                            {
                                // A changed primitive keeps its updater but is taken out of the
                                // scene and put back, so the scene picks up the new state; Update
                                // is not used here.
                                case 1:
                                    cacheInfo.PrimitiveUpdaters[i].RemovesFromScene();
                                    cacheInfo.PrimitiveUpdaters[i].AddToScene();
                                    cacheInfoBuilder.AddPrimitiveInfo(cacheInfo.PrimitiveUpdaters[i], primitive.GetHashCode());
                                    break;
                                case 2:
                                    // An unchanged primitive keeps its updater with no scene
                                    // calls.
                                    cacheInfoBuilder.AddPrimitiveInfo(cacheInfo.PrimitiveUpdaters[i], primitive.GetHashCode());
                                    break;
                                default:
                                    // Every cached entry matched here got a nonzero state in the
                                    // first pass, so this branch only guards the switch.
                                    throw new System.ArgumentOutOfRangeException(nameof(cachePrimitivesStateTable));
                            }

                            break;
                        }
                    }

                    // exists stays false only when the loop ran through the whole cache without a
                    // match.
                    if (!exists && this.TryCreateUpdater(primitive, out GuiPrimitiveUpdater updater))
                    {
                        updater.AddToScene();
                        cacheInfoBuilder.AddPrimitiveInfo(updater, primitive.GetHashCode());
                    }
                }

                // Removal runs last, after the additions: only updaters whose primitive vanished
                // from the element (state 0) leave the scene.
                for (var c = 0; c < cacheInfo.PrimitivesLength; c++)
                {
                    switch (cachePrimitivesStateTable[c])
                    {
                        case 0:
                            cacheInfo.PrimitiveUpdaters[c].RemovesFromScene();
                            break;
                    }
                }

                // Replaces the old snapshot; the reused updaters now live only in the new one.
                this.cacheHierachyTable[guiElement.ID] = cacheInfoBuilder.Build();
            }
        }

        /// <summary>
        /// Returns false and does nothing for an unknown ID. Otherwise it takes every cached
        /// updater out of the scene before dropping the cache entry.
        /// </summary>
        public bool RemoveGuiElement(Priteza.Geom3D.Gui.GuiElement guiElement)
        {
            if (this.cacheHierachyTable.TryGetValue(guiElement.ID, out GuiCacheInfo cacheInfo))
            {
                for (var i = 0; i < cacheInfo.PrimitivesLength; i++)
                {
                    cacheInfo.PrimitiveUpdaters[i].RemovesFromScene();
                }

                this.cacheHierachyTable.Remove(guiElement.ID);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the associated object of the first enabled, pickable primitive whose updater
        /// claims the hit. Elements are scanned in Dictionary enumeration order, which is
        /// unspecified, so overlapping primitives may resolve either way. When nothing matches, it
        /// returns false with a null object.
        /// </summary>
        public bool TryGetAssociatedObjectByPick(IntersectHit hit, out object associatedObject)
        {
            foreach (var cache in this.cacheHierachyTable.Values)
            {
                for (var i = 0; i < cache.PrimitivesLength; i++)
                {
                    if (cache.PrimitiveUpdaters[i].Primitive.IsEnabled && cache.PrimitiveUpdaters[i].Primitive.IsPickable && cache.PrimitiveUpdaters[i].BelongToPrimitive(hit))
                    {
                        associatedObject = cache.PrimitiveUpdaters[i].Primitive.AssociatedObject;
                        return true;
                    }
                }
            }

            associatedObject = null;
            return false;
        }

        /// <summary>
        /// Element ID to the cached snapshot of its primitives, updaters and hashes.
        /// </summary>
        readonly System.Collections.Generic.Dictionary<int, GuiCacheInfo> cacheHierachyTable = new System.Collections.Generic.Dictionary<int, GuiCacheInfo>();

        protected GuiFactory()
        {
            
        }

        /// <summary>
        /// Immutable snapshot of one element: the element hash plus parallel arrays in which
        /// PrimitiveUpdaters[i] was stored with PrimitivesHashCode[i].
        /// </summary>
        private class GuiCacheInfo
        {
            public readonly int ElementHashCode;
            public readonly GuiPrimitiveUpdater[] PrimitiveUpdaters;
            public readonly int[] PrimitivesHashCode;

            public int PrimitivesLength { get { return this.PrimitiveUpdaters.Length; } }

            private GuiCacheInfo ( int elementHashCode, GuiPrimitiveUpdater[] primitiveUpdaters, int[] primitivesHashCode )
            {
                // The constructor enforces three rules: both arrays are non-null, they have equal
                // length, and no two updaters share a primitive (checked pairwise with ==).
                if (primitiveUpdaters is null)
                    throw new System.ArgumentNullException(nameof(primitiveUpdaters));
                if (primitivesHashCode is null)
                    throw new System.ArgumentNullException(nameof(primitivesHashCode));
                if (primitivesHashCode.Length != primitiveUpdaters.Length)
                    throw new System.ArgumentException("Primitive Updaters and HashCodes arrays length mismatch.");

                for (var i = 0; i < primitiveUpdaters.Length; i++)
                {
                    for (var c = i + 1; c < primitiveUpdaters.Length; c++)
                    {
                        if (primitiveUpdaters[i].Primitive == primitiveUpdaters[c].Primitive)
                            throw new System.ArgumentException("Primitives ID contains duplicates.");
                    }
                }

                this.ElementHashCode = elementHashCode;
                this.PrimitivesHashCode = primitivesHashCode;
                this.PrimitiveUpdaters = primitiveUpdaters;
            }

            /// <summary>
            /// Collects updater and hash pairs in call order for a single snapshot.
            /// </summary>
            public class GuiCacheInfoBuilder
            {
                private readonly int elementHashCode;
                private readonly System.Collections.Generic.List<int> primitivesHashCode = new System.Collections.Generic.List<int>();
                private readonly System.Collections.Generic.List<GuiPrimitiveUpdater> primitiveUpdaters = new System.Collections.Generic.List<GuiPrimitiveUpdater>();

                public GuiCacheInfoBuilder(int elementHashCode)
                {
                    this.elementHashCode = elementHashCode;
                }

                /// <summary>
                /// Appends to both lists together, which keeps them the same length so the
                /// constructor's length check holds.
                /// </summary>
                public void AddPrimitiveInfo(GuiPrimitiveUpdater updater, int hashCode)
                {
                    this.primitivesHashCode.Add(hashCode);
                    this.primitiveUpdaters.Add(updater);
                }

                public GuiCacheInfo Build ()
                {
                    // ToArray copies the lists, so later AddPrimitiveInfo calls on this builder do
                    // not change a snapshot already built.
                    return new GuiCacheInfo(this.elementHashCode, this.primitiveUpdaters.ToArray(), this.primitivesHashCode.ToArray());
                }
            }
        }
    }

    /// <summary>
    /// Links one GUI primitive to its scene representation. GuiFactory calls AddToScene and
    /// RemovesFromScene to keep the scene in step, and BelongToPrimitive for picking.
    /// </summary>
    public abstract class GuiPrimitiveUpdater
    {
        protected GuiPrimitiveUpdater(Priteza.Geom3D.Gui.GuiPrimitive primitive)
        {
            this.Primitive = primitive;
        }

        public abstract void AddToScene ();
        public abstract void Update ();
        public abstract void RemovesFromScene ();
        
        public Priteza.Geom3D.Gui.GuiPrimitive Primitive { get; private set; }
        public abstract bool BelongToPrimitive(IntersectHit hit);
    }

    /// <summary>
    /// Result of a pick ray: the hit object ID, polygon number, U and V values and distance, all
    /// fixed at construction. Subclasses turn it into pick info and answer face-side and geometry
    /// queries.
    /// </summary>
    public abstract class IntersectHit
    {
        protected IntersectHit(int objectID, uint polygonNumber, float u, float v, float distance)
        {
            this.ObjectID = objectID;
            this.PolygonNumber = polygonNumber;
            this.U = u;
            this.V = v;
            this.Distance = distance;
        }

        public int ObjectID { get; private set; }
        public uint PolygonNumber { get; private set; }
        public float U { get; private set; }
        public float V { get; private set; }
        public float Distance { get; private set; }

        public abstract Priteza.Geom3D.PickInfo CreatePickInfo(object associatedObject);

        public abstract bool CheckFrontSidePicked(GalmeRel.Float3 rayDirection);
        public abstract bool CheckHitHasGeometry(out bool isVisible, out bool isDoublesided);
    }

    /// <summary>
    /// Immutable description of one reflection probe: origin, global flag, quality, optional
    /// geometry proxy and linked object ID.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{Origin} G:{IsGlobal}")]
    [System.ComponentModel.ImmutableObject(true)]
    public struct ReflectionProbe
    {
        public readonly GalmeRel.Float3 Origin;
        private readonly bool isGlobal;
        private readonly int linkedObjectID;

        public readonly ReflectionProbeQuality Quality;
        public readonly IReflectionProbeGeometryProxy Proxy;

        public bool IsGlobal
        {
            get
            {
                return this.isGlobal;
            }
        }

        public int LinkedObjectID
        {
            get
            {
                return this.linkedObjectID;
            }
        }

        public ReflectionProbe(GalmeRel.Float3 origin, bool isGlobal, ReflectionProbeQuality quality, IReflectionProbeGeometryProxy proxy, int linkedObjectID)
        {
            if (proxy != null)
            {
                // A non-null proxy must have ImmutableObjectAttribute declared on its own type
                // (inherit is false, so a base class's attribute does not count). Otherwise an
                // ArgumentException is thrown, with the name "proxy" as its message.
                // ReflectionProbeAabbProxy meets this rule.
                if (proxy.GetType().GetCustomAttributes(typeof(System.ComponentModel.ImmutableObjectAttribute), false).Length == 0)
                {
                    throw new System.ArgumentException(nameof(proxy));
                }
            }

            this.Origin = origin;
            this.isGlobal = isGlobal;
            this.linkedObjectID = linkedObjectID;
            this.Quality = quality;
            this.Proxy = proxy;
        }

        /// <summary>
        /// Combines the fields with the 17/23 multiply-and-add scheme: result = result * 23 + field
        /// hash for origin, global flag, quality and linked ID in that order. The proxy's hash is
        /// folded in only when a proxy is present.
        /// </summary>
        public override int GetHashCode()
        {
            var result = 17;
            result = result * 23 + this.Origin.GetHashCode();
            result = result * 23 + this.IsGlobal.GetHashCode();
            result = result * 23 + this.Quality.GetHashCode();
            result = result * 23 + this.LinkedObjectID.GetHashCode();

            if (this.Proxy != null)
            {
                result = result * 23 + this.Proxy.GetHashCode();
            }

            return result;
        }
    }

    /// <summary>
    /// Maps polygon indices of one drawing object to source data through consecutive ranges. Each
    /// ObjectAndIndex ends at an inclusive LastIndex, and lookups assume the entries are in
    /// ascending LastIndex order.
    /// </summary>
    public struct MapEntryContainer
    {
        int drawingObjectID;

        public int DrawingObjectID
        {
            get { return this.drawingObjectID; }
            private set { this.drawingObjectID = value; }
        }

        readonly ObjectAndIndex[] m_objectsAndIndexes;

        public MapEntryContainer(int drawingObjectID, ObjectAndIndex[] array)
            : this()
        {
            this.DrawingObjectID = drawingObjectID;
            this.m_objectsAndIndexes = array;
        }

        /// <summary>
        /// Returns the first entry whose LastIndex is at least index. Example: entries (9, A), (19,
        /// B) give A for 0 to 9 and B for 10 to 19, and 20 throws InvalidProgramException.
        /// </summary>
        public object GetAssociatedObject(ushort index)
        {
            foreach (var x in this.m_objectsAndIndexes)
            {
                if (x.LastIndex >= index)
                {
                    return x.AssociatedObject;
                }
            }
            throw new System.InvalidProgramException("index too large " + index);
        }

        /// <summary>
        /// Same range lookup as GetAssociatedObject but with a uint index, returning the object,
        /// material and texture-coordinate flag. The outs are reset first, and the loop stops at
        /// the first match.
        /// </summary>
        public void GetAssociatedData(uint index, out object associatedObject, out Priteza.Datamodel.Materials.Material material, out bool hasTexCoords )
        {
            associatedObject = null;
            material = null;
            hasTexCoords = false;

            var found = false;
            foreach (var x in this.m_objectsAndIndexes)
            {
                if (x.LastIndex >= index)
                {
                    associatedObject = x.AssociatedObject;
                    material = x.Material;
                    hasTexCoords = x.HasTexCoords;

                    found = true;
                }

                if (found)
                    break;
            }

            if (!found)
                throw new System.InvalidProgramException("index too large " + index);
        }

        /// <summary>
        /// Compares with ==, which on object is reference identity.
        /// </summary>
        public bool ContainsAssociatedObject(object associatedObject)
        {
            return this.m_objectsAndIndexes.Any(x => x.AssociatedObject == associatedObject);
        }

        /// <summary>
        /// Calls Equals on each stored material, so every entry needs a non-null Material.
        /// </summary>
        public bool ContainsEqualMaterial(Priteza.Datamodel.Materials.Material material)
        {
            return this.m_objectsAndIndexes.Any(x => x.Material.Equals(material));
        }
    }

    /// <summary>
    /// One range entry: polygons up to and including LastIndex belong to AssociatedObject with this
    /// Material.
    /// </summary>
    public struct ObjectAndIndex
    {
        public ObjectAndIndex(uint lastIndex, object associatedObject, Priteza.Datamodel.Materials.Material material, bool hasTexCoords)
            : this()
        {
            this.HasTexCoords = hasTexCoords;
            this.Material = material;
            this.AssociatedObject = associatedObject;
            this.LastIndex = lastIndex;
        }

        public uint LastIndex { get; private set; }

        public object AssociatedObject { get; private set; }

        public Priteza.Datamodel.Materials.Material Material { get; private set; }

        public bool HasTexCoords { get; private set; }
    }

    /// <summary>
    /// Turns wrapper geometry into engine drawing objects through TryBuildDrawingObjectInternal,
    /// and keeps one MapEntryContainer per drawing object built for reverse lookup by ID, object or
    /// material.
    /// </summary>
    public abstract class ObjectGroup
    {
        [System.Obsolete("Move it to inherited implemetation type")]
        const long MAX_POINTS_COUNT = ushort.MaxValue;

        [System.Obsolete("Move it to inherited implemetation type")]
        const long MAX_INDICES_COUNT = ushort.MaxValue;

        public abstract bool IsVisible { get; set; }
        public abstract bool IsVisibleInReflection { get; set; }
        /// <summary>
        /// One entry for every drawing object that TryBuildDrawingObjectInternal reported as built.
        /// </summary>
        protected readonly System.Collections.Generic.List<MapEntryContainer> m_mapEntries = new System.Collections.Generic.List<MapEntryContainer>();
        private readonly System.Collections.Generic.Dictionary<Priteza.Datamodel.Architect.Lights.ObjectLight, int> m_objectLightToDrawingObject = new System.Collections.Generic.Dictionary<Priteza.Datamodel.Architect.Lights.ObjectLight, int>();

        protected ObjectGroup()
        {
            
        }

        #region Drawing objects info related members

        /// <summary>
        /// Returns the live dictionary, not a copy, so callers change the mapping directly.
        /// </summary>
        public System.Collections.Generic.Dictionary<Priteza.Datamodel.Architect.Lights.ObjectLight, int> MapObjectLightToDrawingObject
        {
            get
            {
                return this.m_objectLightToDrawingObject;
            }
        }

        public System.Collections.Generic.IList<int> GetAllDrawingObjectsIDs()
        {
            return this.m_mapEntries.Select(x => x.DrawingObjectID).ToList();
        }

        /// <summary>
        /// Returns null when no entry has the ID. A matching entry whose ranges end below polygon
        /// throws InvalidProgramException instead.
        /// </summary>
        public object GetAssociatedObject(int drawingObjectID, ushort polygon)
        {
            return this.m_mapEntries.Where(x => x.DrawingObjectID == drawingObjectID).Select(x => x.GetAssociatedObject(polygon)).FirstOrDefault();
        }

        /// <summary>
        /// Scans every entry with the ID, so a later match overwrites an earlier one. With no match
        /// the outs stay null, null and false, and a too-large polygon throws from the container.
        /// </summary>
        public void GetAssociatedData(int drawingObjectID, uint polygon, out object associatedObject, out Priteza.Datamodel.Materials.Material material, out bool hasTexCoords )
        {
            associatedObject = null;
            material = null;
            hasTexCoords = false;

            foreach (var x in this.m_mapEntries)
            {
                if (x.DrawingObjectID == drawingObjectID)
                {
                    x.GetAssociatedData(polygon, out associatedObject, out material, out hasTexCoords);
                }
            }
        }

        /// <summary>
        /// Groups wrappers by material, then for each material packs them into as few drawing
        /// objects as the 65535 limits allow. Mirrors, billboards and transparent materials are
        /// kept apart in their own drawing objects.
        /// </summary>
        public void BuildDrawingObjects(Priteza.Wrapper3D.WrapperObjectCollection allWrapperObjects, Priteza.Geom3D.ITransform3D initialTransform, Priteza.Datamodel.Common.AbstractChild assosiatedObject)
        {
            // Keys use the material's own equality and hash, so equal materials share one group.
            var materialDictionary = new System.Collections.Generic.Dictionary<Priteza.Datamodel.Materials.Material, Priteza.Wrapper3D.WrapperObjectCollection>();
            foreach (var originalWrapper in allWrapperObjects)
            {
                Priteza.Wrapper3D.WrapperObjectCollection collection;
                if (!materialDictionary.TryGetValue(originalWrapper.Material, out collection))
                {
                    collection = new Priteza.Wrapper3D.WrapperObjectCollection(allWrapperObjects.Type);
                    materialDictionary.Add(originalWrapper.Material, collection);
                }
                collection.Add(originalWrapper);
            }

            Priteza.Geom3D.ITransform3D transform;
            // A non-null, non-identity initial transform is multiplied in front of the wrapper
            // collection's transform (initial * wrapper). Otherwise the wrapper transform is used
            // as is.
            if (initialTransform != null && initialTransform != Priteza.Geom3D.Objects3d.IdentityTransform.Instance)
            {
                var wrapperTransform = initialTransform.BuildMatrix() * allWrapperObjects.Transform.BuildMatrix();
                transform = wrapperTransform;
            }
            else
            {
                transform = allWrapperObjects.Transform;
            }

            foreach (var originalWrapperCollection in materialDictionary.Values)
            {
                var tempCollection = new Priteza.Wrapper3D.WrapperObjectCollection(allWrapperObjects.Type);

                // Running totals for the open batch in tempCollection; the points, normals and
                // texture-coordinate totals decide when to flush.
                int indicesCount = 0, pointsCount = 0, normalsCount = 0, texCoordsCount = 0;
                for (int w = 0; w < originalWrapperCollection.Count; w++)
                {
                    var wrapperObject = originalWrapperCollection[w];
                    if (wrapperObject.IsEmpty)
                        continue;

                    // A wrapper with more than 65535 points is split. All pieces but the last
                    // become drawing objects of their own right away, and the last piece replaces
                    // wrapperObject and carries on through the normal path below. Split must
                    // return at least one piece.
                    if (wrapperObject.Points.Length > MAX_POINTS_COUNT)
                    {
                        var splittedWrappers = Priteza.Wrapper3D.WrapperObjectSplitter.Split(wrapperObject, originalWrapperCollection.Type, MAX_POINTS_COUNT);
                        wrapperObject = splittedWrappers[splittedWrappers.Count - 1];

                        foreach (var splitted in splittedWrappers)
                        {
                            // ReferenceEquals stops just before the last piece, which is handled
                            // after this loop.
                            if (object.ReferenceEquals(splitted, wrapperObject))
                                break;

                            Priteza.Wrapper3D.WrapperObjectCollection collection = new Priteza.Wrapper3D.WrapperObjectCollection(splitted, originalWrapperCollection.Type);

                            MapEntryContainer mec;
                            if (this.TryBuildDrawingObjectInternal(collection, transform, assosiatedObject, out mec ))
                                this.m_mapEntries.Add(mec);
                        }
                    }

                    // Directly exported wrappers bypass the batch and leave the running totals
                    // unchanged.
                    if (this.MustBeExportedDirectly(wrapperObject))
                    {
                        MapEntryContainer mec;
                        if (this.TryBuildDrawingObjectInternal(new Priteza.Wrapper3D.WrapperObjectCollection(wrapperObject, originalWrapperCollection.Type), transform, assosiatedObject, out mec))
                            this.m_mapEntries.Add(mec);
                    }
                    else
                    {
                        var wrapperIndicesCount = wrapperObject.Indexes.Length;
                        var wrapperPointsCount = wrapperObject.Points.Length;
                        var wrapperNormalsCount = wrapperObject.HasNormals ? wrapperObject.Normals.Length : 0;
                        var wrapperTexCoordsCount = wrapperObject.HasTexCoords ? wrapperObject.TexCoords.Length : 0;

                        // Flushes the open batch when adding this wrapper would push points,
                        // normals or texture coordinates past 65535. Example: a batch of 60000
                        // points plus a wrapper of 10000 gives 70000, so the 60000-point batch is
                        // built and the wrapper starts a new one.
                        if (pointsCount + wrapperPointsCount > MAX_POINTS_COUNT
                            ||
                            normalsCount + wrapperNormalsCount > MAX_POINTS_COUNT ||
                            texCoordsCount + wrapperTexCoordsCount > MAX_POINTS_COUNT)
                        {
                            MapEntryContainer mec;
                            if (this.TryBuildDrawingObjectInternal(tempCollection, transform, assosiatedObject, out mec))
                                this.m_mapEntries.Add(mec);

                            indicesCount = 0;
                            pointsCount = 0;
                            normalsCount = 0;
                            texCoordsCount = 0;

                            // The same collection instance is cleared and refilled, so whatever
                            // TryBuildDrawingObjectInternal built cannot rely on its later
                            // contents.
                            tempCollection.Clear();
                        }
                        pointsCount += wrapperPointsCount;
                        normalsCount += wrapperNormalsCount;
                        texCoordsCount += wrapperTexCoordsCount;
                        indicesCount += wrapperIndicesCount;

                        tempCollection.Add(wrapperObject);
                    }
                }

                // Builds the last partial batch of this material.
                if (tempCollection.Count > 0)
                {
                    MapEntryContainer mec;
                    if (this.TryBuildDrawingObjectInternal(tempCollection, transform, assosiatedObject, out mec))
                        this.m_mapEntries.Add(mec);
                }
            }
        }

        /// <summary>
        /// True for materials described as MIRROR (case-insensitive), for billboards, and for
        /// transparent materials.
        /// </summary>
        private bool MustBeExportedDirectly(Priteza.Wrapper3D.WrapperObject wrapper)
        {
            return
                string.Compare(wrapper.Material.Description, "MIRROR", System.StringComparison.InvariantCultureIgnoreCase) == 0 ||
                wrapper.IsBillboard ||
                IsTransparentMaterial(wrapper);
        }

        /// <summary>
        /// A material described as TILE never counts as transparent. Any other material counts when
        /// its Transparency is above zero or its diffuse map is a non-JPEG bitmap.
        /// </summary>
        private bool IsTransparentMaterial(Priteza.Wrapper3D.WrapperObject wrapper)
        {
            return string.Compare(wrapper.Material.Description, "TILE", System.StringComparison.InvariantCultureIgnoreCase) != 0 &&
                (wrapper.Material.Transparency > 0 || IsBitmapMap(wrapper));
        }

        /// <summary>
        /// With no diffuse map the name is null and the result is false. Otherwise any name not
        /// ending in .jpg (case-insensitive) counts: "wood.png" is true, "wood.JPG" is false.
        /// </summary>
        private bool IsBitmapMap(Priteza.Wrapper3D.WrapperObject wrapper)
        {
            var fileName = wrapper.Material.DiffuseMap?.GetPreferredExportFilename();
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                return !fileName.EndsWith(".jpg", System.StringComparison.InvariantCultureIgnoreCase) &&
                    !fileName.EndsWith("_bh16.jpg", System.StringComparison.InvariantCultureIgnoreCase);
            }

            return false;
        }

        /// <summary>
        /// ids is never null; it is an empty list when the method returns false.
        /// </summary>
        public bool TryGetDrawingObjectIDsByAssociatedObject(object associatedObject, out System.Collections.Generic.List<int> ids)
        {
            ids = m_mapEntries.Where(x => x.ContainsAssociatedObject(associatedObject)).Select(x => x.DrawingObjectID).ToList();

            return ids.Count > 0;
        }

        /// <summary>
        /// Returns an empty list when no entry holds an equal material.
        /// </summary>
        public System.Collections.Generic.List<int> GetDrawingObjectsIDsByMaterial(Priteza.Datamodel.Materials.Material material)
        {
            return this.m_mapEntries.Where(x => x.ContainsEqualMaterial(material)).Select(x => x.DrawingObjectID).ToList();
        }

        /// <summary>
        /// Builds one drawing object from the given wrappers and reports its map entry; returning
        /// false means nothing was built and no entry is recorded.
        /// </summary>
        protected abstract bool TryBuildDrawingObjectInternal(Priteza.Wrapper3D.WrapperObjectCollection wrapperObjects, Priteza.Geom3D.ITransform3D transform, Priteza.Datamodel.Common.AbstractChild assosiatedObject, out MapEntryContainer mec);

        #endregion
    }
    
    /// <summary>
    /// Axis-aligned box proxy for a reflection probe; its attribute lets it pass the immutability
    /// check in the ReflectionProbe constructor.
    /// </summary>
    [System.ComponentModel.ImmutableObject(true)]
    public class ReflectionProbeAabbProxy : IReflectionProbeGeometryProxy
    {
        public readonly GalmeRel.BoundingBoxN<GalmeRel.Float3> Aabb;

        public ReflectionProbeAabbProxy(GalmeRel.BoundingBoxN<GalmeRel.Float3> aabb)
        {
            this.Aabb = aabb;
        }

        public override int GetHashCode()
        {
            return this.Aabb.GetHashCode();
        }
    }

    /// <summary>
    /// Candidate for a reflection probe, taken from a sanitary room object that is large and
    /// reflective enough.
    /// </summary>
    public class ReflectionProbeSource
    {
        #region Constants

        /// <summary>
        /// Smallest bounding-box volume a room object needs to become a probe source.
        /// </summary>
        private const double MIN_VOLUME = 1000000;

        /// <summary>
        /// Reflectivity a material with the CubeMapReflection parameter must reach for the object
        /// to count as reflective.
        /// </summary>
        private const double MIN_REFLECTIVITY_LOW = 0.1f;

        #endregion

        public Priteza.Geom3D.Objects3d.BoundingBox BoundingBox;
        public double Volume;

        public double MaxReflectivity;
        public Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes SaniType;
        public int LinkedObjectID;

        #region Static methods

        /// <summary>
        /// Rejects objects with no sanitary object, with a NaN bounding box, or with volume under
        /// MIN_VOLUME. It also rejects objects with no material that both has CubeMapReflection set
        /// and reaches MIN_REFLECTIVITY_LOW, which includes an object with no materials.
        /// </summary>
        public static bool TryCreateReflectionProbeSource(Priteza.Datamodel.Architect.RoomObject roomObject, out ReflectionProbeSource source)
        {
            source = null;
            if (roomObject.SanitaryObject == null)
              return false;

            Priteza.Geom3D.Objects3d.BoundingBox bbox = roomObject.GetBoundingBox();
            double volume;

            // Short-circuit evaluation assigns volume only when the box is not NaN; volume is read
            // only on the success path, where it is always assigned.
            if (bbox.IsNaN() || (volume = bbox.Volume) < MIN_VOLUME)
            return false;

            // MaxReflectivity is the largest Reflectivity * Glossiness across materials, starting
            // at 0. Example: (0.5, 0.8) and (0.3, 1.0) give 0.4 and 0.3, so 0.4 is kept.
            float maxBboxReflectivity = 0;

            bool fullyOccluded = true;
            foreach (Priteza.Datamodel.Materials.Material material in roomObject.GetMaterials())
            {
                // Compute MaxReflectivity
                float currentReflectivity = material.Reflectivity * material.Glossiness;
                if (maxBboxReflectivity < currentReflectivity)
                {
                    maxBboxReflectivity = currentReflectivity;
                }

                // Compute isFullyoccluded 
                if (material.GetParameterBoolean("CubeMapReflection") && material.Reflectivity >= MIN_REFLECTIVITY_LOW)
                {
                  fullyOccluded = false;
                }
            }

            if (fullyOccluded)
              return false;

            source = new ReflectionProbeSource()
            {
                BoundingBox = bbox,
                Volume = volume,
                MaxReflectivity = maxBboxReflectivity,
                SaniType = roomObject.SanitaryObject.GetObjectSubcategory(),
                LinkedObjectID = roomObject.InternalID
            };

            return true;
        }

        #endregion

        #region Constructors

        public ReflectionProbeSource()
        {
        }

        #endregion
    }

    /// <summary>
    /// Feature flags that tell a view which rendering features and content kind it supports.
    /// </summary>
    public struct ViewCapabilities
    {
        public bool IsGraphicsLimited;

        public bool IsPlanarReflectionAvailable;
        public bool IsCubeMapReflectionAvailable;
        public bool IsMatteReflectionAvailable;

        public bool AreShadowsAvailable;
        public bool IsGiAvailable;

        public bool IsPickingSupported;
        public bool AreRenderingStylesAvailable;

        public ViewContentKind ContentKind;
        public bool IsAntialiasingAvailable;

        /// <summary>
        /// Full-featured preset for level views; only picking follows the argument.
        /// </summary>
        public static ViewCapabilities ForLevelViewAdapter ( bool supportPicks )
        {
            return new ViewCapabilities ()
            {
                IsGraphicsLimited = false,
                IsPlanarReflectionAvailable = true,
                IsCubeMapReflectionAvailable = true,
                IsMatteReflectionAvailable = true,
                AreShadowsAvailable = true,
                IsGiAvailable = true,
                IsPickingSupported = supportPicks,
                AreRenderingStylesAvailable = true,
                ContentKind = ViewContentKind.Level,
                IsAntialiasingAvailable = true
            };
        }

        /// <summary>
        /// Reduced preset for single-object views: reflections, shadows, GI and rendering styles
        /// off, picking and antialiasing on, and limited graphics unless advancedGraphics is set.
        /// </summary>
        public static ViewCapabilities ForObject3DViewAdapter ( bool advancedGraphics )
        {
            return new ViewCapabilities ()
            {
                IsGraphicsLimited = !advancedGraphics,
                IsPlanarReflectionAvailable = false,
                IsCubeMapReflectionAvailable = false,
                IsMatteReflectionAvailable = false,
                AreShadowsAvailable = false,
                IsGiAvailable = false,
                IsPickingSupported = true,
                AreRenderingStylesAvailable = false,
                ContentKind = ViewContentKind.Object3D,
                IsAntialiasingAvailable = true
            };
        }

        /// <summary>
        /// Object3D preset with ContentKind switched to Level; the struct is returned by value, so
        /// changing the copy affects no other preset.
        /// </summary>
        public static ViewCapabilities ForGroupObjectAdapter ( bool advancedGraphics )
        {
            var value = ForObject3DViewAdapter ( advancedGraphics );
            value.ContentKind = ViewContentKind.Level;

            return value;
        }
    }
}
