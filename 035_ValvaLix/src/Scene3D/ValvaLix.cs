/*
 * Defines a scene of root instances plus everything they reference, and a binary format that
 * stores it: each item is written as an id, a type code and a body, and links between items are
 * written as bare ids. Scene keeps a per-item reference count and an id-to-item map, which
 * AddInstance and RemoveInstance update for an instance and its whole dependency closure.
 * Scene.Write sorts items so that every dependency comes before its users, which lets
 * SceneItemReader resolve each id from items it has already read; Scene's stream constructor
 * replays that order. The Modified reader and writer reuse the format against items a live scene
 * already holds, reading new bodies into them in place. Each item class pairs a ReadImpl with a
 * WriteImpl whose field order must mirror it, and Command messages draw ids from one process-wide
 * counter.
 */
namespace ValvaLix.Scene3D
{
    /// <summary>
    /// Pairs a mesh with a material. The body holds only the two ids, so both items must be written
    /// earlier in the stream, and GetDependencies makes sure of that.
    /// </summary>
    public class MaterialObject : SceneItem
    {
        /// <summary>
        /// Parameterless constructor for SceneItemReader.ReadSceneItem, which fills Mesh and
        /// Material afterwards through ReadImpl.
        /// </summary>
        internal MaterialObject() { }
        public MaterialObject(TriangleMesh mesh, Material material)
        {
            this.Mesh = mesh;
            this.Material = material;
        }

        public TriangleMesh Mesh { get; private set; }
        public Material Material { get; private set; }

        /// <summary>
        /// Both ids must already be in the reader's map, or GetReadSceneItem throws. The order,
        /// Mesh then Material, mirrors WriteImpl.
        /// </summary>
        protected override void ReadImpl(SceneItemReader reader)
        {
            Mesh = (TriangleMesh)reader.GetReadSceneItem();
            Material = (Material)reader.GetReadSceneItem();
        }
        /// <summary>
        /// Only the ids go into this body. The referenced items are emitted separately and earlier,
        /// because GetDependencies lists them.
        /// </summary>
        protected override void WriteImpl(SceneItemWriter writer)
        {
            writer.WriteSceneItemId(Mesh);
            writer.WriteSceneItemId(Material);
        }

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.MaterialObject; }
        }

        /// <summary>
        /// Extending the base list lets Scene's closure walk and its dependency sort reach the mesh
        /// and the material.
        /// </summary>
        public override System.Collections.Generic.List<SceneItem> GetDependencies()
        {
            var sceneItems = base.GetDependencies();
            sceneItems.Add(Mesh);
            sceneItems.Add(Material);
            return sceneItems;
        }
    }
} // namespace ValvaLix.Scene3D

namespace ValvaLix.Scene3D
{
    /// <summary>
    /// Enumerating a scene yields the root instances only, in insertion order; items reached
    /// through them are found with GetItemsOfType.
    /// </summary>
    public class Scene : System.Collections.Generic.IEnumerable<Instance>
    {
        private SceneOptions _options;
        private System.Guid _guid;
        private Instance _cameraInstance;
        private readonly System.Collections.Generic.List<Instance> _lights;
        private readonly System.Collections.Generic.List<Instance> _instances;
        /// <summary>
        /// Resolves an id to its item for GetSceneItem. It holds exactly the items that currently
        /// have a count in _itemCounter.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<int, SceneItem> _idToItem;
        /// <summary>
        /// Counts, per item, how many registrations reference it: one for each root instance whose
        /// dependency closure contains it, plus one while it is the current Options. Example: two
        /// root instances that share a mesh give the mesh a count of 2, so removing one instance
        /// keeps the mesh resolvable by id.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<SceneItem, int> _itemCounter;

        /// <summary>
        /// The collections and AttributeSet must exist before Read runs, because Read fills
        /// AttributeSet and registers instances through AddInstance. The guid created here is
        /// replaced by the one stored in the stream.
        /// </summary>
        public Scene(System.IO.Stream stream)
        {
            _guid = System.Guid.NewGuid();
            _lights = new System.Collections.Generic.List<Instance>();
            _instances = new System.Collections.Generic.List<Instance>();
            _idToItem = new System.Collections.Generic.Dictionary<int, SceneItem>();
            _itemCounter = new System.Collections.Generic.Dictionary<SceneItem, int>(Priteza.Framework.Util.ReferenceEqualityComparer<SceneItem>.Instance);

            AttributeSet = new AttributeSet();

            Read(stream);
        }
        /// <summary>
        /// DefaultMaterial is kept but never registered in the counters, so GetSceneItem resolves
        /// it only if some instance depends on it.
        /// </summary>
        public Scene(Material defaultMaterial, SceneOptions options)
        {
            _guid = System.Guid.NewGuid();
            _lights = new System.Collections.Generic.List<Instance>();
            _instances = new System.Collections.Generic.List<Instance>();
            _idToItem = new System.Collections.Generic.Dictionary<int, SceneItem>();
            _itemCounter = new System.Collections.Generic.Dictionary<SceneItem, int>(Priteza.Framework.Util.ReferenceEqualityComparer<SceneItem>.Instance);

            AttributeSet = new AttributeSet();

            Options = options;
            DefaultMaterial = defaultMaterial;
        }
        /// <summary>
        /// Passing null options means the Options setter skips registration entirely.
        /// </summary>
        public Scene(Material defaultMaterial)
            : this(defaultMaterial, null) { }

        public IAttributeSet AttributeSet { get; private set; }
        /// <summary>
        /// Swapping options moves one count from the old object to the new one. Assigning the same
        /// object again first drops its count, possibly to zero so that it leaves the id map, then
        /// registers it back, so the net state is unchanged.
        /// </summary>
        public SceneOptions Options
        {
            get { return _options; }
            set
            {
                if (_options != null)
                    RemoveReferencedItem(_options);
                _options = value;
                if (_options != null)
                    AddReferencedItem(_options);
            }
        }
        public Material DefaultMaterial { get; private set; }

        public System.Guid Id
        {
            get { return _guid; }
        }
        /// <summary>
        /// Only the guid that the next Write stores changes; item ids are untouched.
        /// </summary>
        public void MakeNewId()
        {
            _guid = System.Guid.NewGuid();
        }

        /// <summary>
        /// The camera instance is an ordinary root instance. The setter unregisters the previous
        /// one through RemoveInstance and registers the new one through AddInstance, so the camera
        /// also shows up when enumerating and its dependencies are counted. Assigning an instance
        /// that is already registered elsewhere makes AddInstance throw ArgumentException.
        /// </summary>
        public Instance CameraInstance
        {
            set
            {
                if (_cameraInstance != null)
                    RemoveInstance(_cameraInstance);
                _cameraInstance = value;
                if (_cameraInstance != null)
                    AddInstance(_cameraInstance);
            }
            get { return _cameraInstance; }
        }
        /// <summary>
        /// Returns null when no camera instance is set. Throws InvalidCastException when the camera
        /// instance's Item is not a Camera.
        /// </summary>
        public Camera Camera
        {
            get { return _cameraInstance != null ? (Camera)_cameraInstance.Item : null; }
        }

        /// <summary>
        /// Gathers each root instance and its full transitive dependency set into one set, so an
        /// item shared by several instances appears once. With includeSubTypes true, asking for
        /// Light also returns SpotLight and SunLight items; with false, only items whose runtime
        /// type is exactly T. Options and DefaultMaterial appear only if some instance depends on
        /// them.
        /// </summary>
        public System.Collections.Generic.List<T> GetItemsOfType<T>(bool includeSubTypes = true) where T : SceneItem
        {
            var set = new System.Collections.Generic.HashSet<SceneItem>(Priteza.Framework.Util.ReferenceEqualityComparer<SceneItem>.Instance);
            foreach (var instance in _instances)
            {
                set.Add(instance);
                AddDependencies(set, instance);
            }
            var list = new System.Collections.Generic.List<T>();
            foreach (var item in set)
            {
                if (includeSubTypes)
                {
                    if (item is T)
                        list.Add((T)item);
                }
                else if (item.GetType() == typeof(T))
                    list.Add((T)item);
            }
            return list;
        }

        /// <summary>
        /// The first registration stores the item under its Id, and Dictionary.Add throws if a
        /// different item with the same Id is already registered. Later registrations only raise
        /// the count.
        /// </summary>
        private void AddReferencedItem(SceneItem item)
        {
            int count;
            if (_itemCounter.TryGetValue(item, out count))
            {
                _itemCounter[item] = count + 1;
            }
            else
            {
                _idToItem.Add(item.Id, item);
                _itemCounter[item] = 1;
            }
        }
        /// <summary>
        /// Throws KeyNotFoundException for an item that has no count. When the count reaches zero
        /// the item leaves both maps, so GetSceneItem no longer finds its id.
        /// </summary>
        private void RemoveReferencedItem(SceneItem item)
        {
            var count = _itemCounter[item];
            count--;
            if (count == 0)
            {
                _itemCounter.Remove(item);
                _idToItem.Remove(item.Id);
            }
            else
                _itemCounter[item] = count;
        }

        /// <summary>
        /// The check covers every registered item, so an instance already present as another
        /// instance's dependency cannot be added as a root. The closure set holds each dependency
        /// once, so each dependency gains exactly one count per root instance, however many paths
        /// lead to it; the instance itself is counted separately.
        /// </summary>
        public void AddInstance(Instance instance)
        {
            if (_itemCounter.ContainsKey(instance))
                throw new System.ArgumentException("Instance already added.");

            var set = new System.Collections.Generic.HashSet<SceneItem>(Priteza.Framework.Util.ReferenceEqualityComparer<SceneItem>.Instance);
            AddDependencies(set, instance);
            AddReferencedItem(instance);
            foreach (var item in set)
                AddReferencedItem(item);
            _instances.Add(instance);

            // Light tracking depends on the type of the instance's Item at add time. DestroyLights
            // relies on this list.
            if (instance.Item is Light)
                _lights.Add(instance);
        }
        /// <summary>
        /// Mirrors AddInstance and recomputes the closure from the current dependencies. Counts
        /// drop correctly only if the instance and its dependencies still report the same
        /// dependency lists as when it was added.
        /// </summary>
        public void RemoveInstance(Instance instance)
        {
            if (!_itemCounter.ContainsKey(instance))
                throw new System.ArgumentException("Instance was not added.");

            var set = new System.Collections.Generic.HashSet<SceneItem>(Priteza.Framework.Util.ReferenceEqualityComparer<SceneItem>.Instance);
            AddDependencies(set, instance);
            RemoveReferencedItem(instance);
            foreach (var item in set)
                RemoveReferencedItem(item);
            _instances.Remove(instance);

            if (instance.Item is Light)
                _lights.Remove(instance);
        }
        /// <summary>
        /// Iterates over a copy because RemoveInstance removes entries from _lights during the
        /// loop, and changing a list while enumerating it would throw.
        /// </summary>
        public void DestroyLights()
        {
            foreach (var light in _lights.ToArray())
                RemoveInstance(light);
        }
        /// <summary>
        /// Drops all instances and registrations directly instead of calling RemoveInstance. It
        /// then re-registers the current options with a count of 1 so they stay resolvable by id.
        /// DefaultMaterial and the guid are kept.
        /// </summary>
        public void Clear()
        {
            _lights.Clear();
            _idToItem.Clear();
            _itemCounter.Clear();
            _instances.Clear();
            _cameraInstance = null;
            if (_options != null)
                AddReferencedItem(_options);
        }

        /// <summary>
        /// Throws KeyNotFoundException for an id that is not currently registered.
        /// ModifiedSceneItemReader uses this to map stream ids onto existing items.
        /// </summary>
        internal SceneItem GetSceneItem(int id)
        {
            return _idToItem[id];
        }

        /// <summary>
        /// The stream holds, in order: the attribute set, a 16-byte guid, the options item, the
        /// default material item, an Int32 count, then that many items. Items arrive in dependency
        /// order, so each body's id references resolve from items the reader has already built.
        /// </summary>
        private void Read(System.IO.Stream stream)
        {
            var reader = new SceneItemReader(stream);

            AttributeSet.Read(reader);
            _guid = new System.Guid(reader.ReadBytes(16));
            // Assigning through the Options setter registers the options in the counters.
            Options = (SceneOptions)reader.ReadSceneItem();
            DefaultMaterial = (Material)reader.ReadSceneItem();

            // A default material without the float attribute bump_smoothness gets it set to 0.01;
            // a stored value is kept.
            if (!DefaultMaterial.AttributeSet.HasFloatAttribute("bump_smoothness"))
                DefaultMaterial.AttributeSet.SetAttribute("bump_smoothness", 0.01f);

            // Write counts every emitted item except the fake root, so this count covers meshes,
            // materials, textures and non-root instances as well as roots.
            var instanceCount = reader.ReadInt32();
            for (var i = 0; i < instanceCount; i++)
            {
                var item = reader.ReadSceneItem();
                if (item is Instance)
                {
                    // Only instances with _is_root absent or true become roots. Instances that
                    // Write marked false were dependencies of other items and are reached through
                    // them. Non-instance items stay only in the reader's map until a root's
                    // AddInstance counts them.
                    if (((Instance)item).AttributeSet.GetAttribute("_is_root", true))
                        AddInstance((Instance)item);
                    // The camera field is assigned directly, not through CameraInstance, because
                    // AddInstance has already registered this root; going through the setter would
                    // throw on the second add.
                    if (((Instance)item).Item is Camera)
                        _cameraInstance = (Instance)item;
                }
            }

        }
        /// <summary>
        /// Mirrors Read: attributes, the guid bytes, options and default material in full, then the
        /// count and the dependency-ordered items. Options must be non-null here, since
        /// SceneItemWriter.Write reads its Id.
        /// </summary>
        public void Write(System.IO.Stream stream)
        {
            var writer = new SceneItemWriter(stream);

            AttributeSet.Write(writer);
            writer.Write(_guid.ToByteArray());

            writer.Write(Options);
            writer.Write(DefaultMaterial);
            // Only root instances seed the sort; everything else is pulled in through
            // GetDependencies.
            var itemsToWrite = SortInDepedencyOrder(new System.Collections.Generic.List<SceneItem>(_instances));
            // Example: if roots R1 and R2 each depend only on one shared mesh, the list is mesh,
            // R1, R2 and the fake root, and 3 is written.
            writer.Write(itemsToWrite.Count - 1); // dont count the automatically added fake item.
            foreach (var item in itemsToWrite)
            {
                // An instance in the list that is not a root is a dependency of another item, and
                // flagging it false keeps Read from registering it as a root. The flag is set on
                // the live object before its body is written, so it is both stored and left on the
                // instance.
                if ((item is Instance) && !_instances.Contains((Instance)item))
                    ((Instance)item).AttributeSet.SetAttribute("_is_root", false);
                // The fake root always comes last and has no serializable form, since its
                // WriteImpl throws.
                if (!(item is Fake))
                    writer.Write(item);
            }
        }

        /// <summary>
        /// First collects every item reachable from any given item. A given item found in that set
        /// is reachable from another one and is dropped as a root. Example: for roots A and B where
        /// B is a dependency of A, only A stays, and B is still emitted before A through A's
        /// dependencies.
        /// </summary>
        private System.Collections.Generic.List<SceneItem> SortInDepedencyOrder(System.Collections.Generic.List<SceneItem> items)
        { 
            // Add dependencies
            var set = new System.Collections.Generic.HashSet<SceneItem>(Priteza.Framework.Util.ReferenceEqualityComparer<SceneItem>.Instance);
            foreach (var instance in items)
                AddDependencies(set, instance);

            // Remove toplevel items that are dependencies of other items. (Will be added later if gets referenced.)
            var rootsToAdd = new System.Collections.Generic.List<SceneItem>();
            foreach (var instance in items)
                if (!set.Contains(instance))
                    rootsToAdd.Add(instance);

            // Add dependencies to top level items.
            items = new System.Collections.Generic.List<SceneItem>();
            var ignoredDependencies = new System.Collections.Generic.HashSet<SceneItem>(Priteza.Framework.Util.ReferenceEqualityComparer<SceneItem>.Instance);
            // Wrapping the roots in one fake item lets a single depth-first walk emit all roots
            // and their dependencies, each item once and after everything it depends on.
            var fakeRoot = new Fake(rootsToAdd);
            AddWithDependencies(fakeRoot, ignoredDependencies, items);
            return items;
        }

        /// <summary>
        /// Post-order depth-first walk: an item is marked before its dependencies are visited and
        /// appended after them. Example: for a root R whose only dependency is a MaterialObject O
        /// with mesh M and material T, the list grows M, T, O, R. Because marking comes first, an
        /// item already seen on any path is skipped.
        /// </summary>
        private void AddWithDependencies(SceneItem item, System.Collections.Generic.HashSet<SceneItem> dependenciesAdded, System.Collections.Generic.List<SceneItem> items)
        {
            if (dependenciesAdded.Contains(item))
                return;
            dependenciesAdded.Add(item);
            foreach (var d in item.GetDependencies())
                AddWithDependencies(d, dependenciesAdded, items);
            items.Add(item);
        }

        /// <summary>
        /// Adds the direct dependencies of item, then recurses into each, so the set ends with the
        /// full transitive closure. Shared subtrees are walked again each time they are reached,
        /// and the set discards the repeats.
        /// </summary>
        private void AddDependencies(System.Collections.Generic.HashSet<SceneItem> set, SceneItem item)
        {
            var dependencies = item.GetDependencies();
            foreach (var d in dependencies)
                set.Add(d);
            foreach (var d in dependencies)
                AddDependencies(set, d);
        }

        /// <summary>
        /// Enumerates the root instances only, including the camera instance.
        /// </summary>
        public System.Collections.Generic.IEnumerator<Instance> GetEnumerator()
        {
            return _instances.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Private helper item whose only use is to list the sort roots as its dependencies. It has
        /// no type code and cannot be read or written, so it must never reach a SceneItemWriter.
        /// </summary>
        private class Fake : SceneItem
        {
            private readonly System.Collections.Generic.List<SceneItem> _instances;

            protected override void ReadImpl(SceneItemReader reader) { throw new System.InvalidOperationException(); }
            protected override void WriteImpl(SceneItemWriter writer) { throw new System.InvalidOperationException(); }
            public override SceneItemType SceneItemType { get { throw new System.InvalidOperationException(); } }

            public Fake(System.Collections.Generic.List<SceneItem> instances)
            {
                _instances = instances;
            }
            public override System.Collections.Generic.List<SceneItem> GetDependencies()
            {
                var sceneItems = base.GetDependencies();
                sceneItems.AddRange(_instances);
                return sceneItems;
            }
        }
    }
} // namespace ValvaLix.Scene3D

namespace ValvaLix.Scene3D
{
    /// <summary>
    /// Reads the scene format: each item as an id, a type code and a body, with references to
    /// earlier items stored as bare ids and resolved through _readItems.
    /// </summary>
    public class SceneItemReader : System.IO.BinaryReader
    {
        /// <summary>
        /// Maps stream ids to the items ReadSceneItem has built during this reader's life. A
        /// repeated id overwrites the earlier entry.
        /// </summary>
        protected readonly System.Collections.Generic.Dictionary<int, SceneItem> _readItems = new System.Collections.Generic.Dictionary<int, SceneItem>();

        public SceneItemReader(System.IO.Stream input)
            : base(input)
        {
        }

        /// <summary>
        /// Caps how much is read for a length taken from the stream. Negative counts go to the base
        /// method unchanged. On a seekable stream the count is cut to the bytes left, so a length
        /// of 2,000,000,000 with 100 bytes remaining reads 100.
        /// </summary>
        public override byte[] ReadBytes(int count)
        {
            if (count < 0)
                return base.ReadBytes(count);

            if (BaseStream.CanSeek)
            {
                var remaining = System.Math.Max(0L, BaseStream.Length - BaseStream.Position);
                if (count > remaining)
                    count = (int)remaining;
            }

            // Requests up to 81920 bytes take one base call. Larger requests are gathered chunk by
            // chunk, so memory grows with the data actually present rather than with the requested
            // count.
            const int chunkSize = 81920;
            if (count <= chunkSize)
                return base.ReadBytes(count);

            using (var buffer = new System.IO.MemoryStream())
            {
                // Example: 200000 bytes are read as 81920, 81920 and 36160. An empty chunk means
                // the end of the stream, and the result is then shorter than requested.
                while (count > 0)
                {
                    var chunk = base.ReadBytes(System.Math.Min(count, chunkSize));
                    if (chunk.Length == 0)
                        break;
                    buffer.Write(chunk, 0, chunk.Length);
                    count -= chunk.Length;
                }
                return buffer.ToArray();
            }
        }

        /// <summary>
        /// Resolves a reference written by WriteSceneItemId. The referenced item must already have
        /// been read by this reader, or the lookup throws KeyNotFoundException.
        /// </summary>
        public virtual SceneItem GetReadSceneItem()
        {
            var id = ReadInt32();

            return _readItems[id];
        }
        /// <summary>
        /// Reads the id and type code, builds an empty item of that type and lets it read its own
        /// body. Unknown type codes throw ArgumentOutOfRangeException.
        /// </summary>
        public virtual SceneItem ReadSceneItem()
        {
            var id = ReadInt32();
            var type = (SceneItemType)ReadInt32();

            SceneItem item;
            switch (type)
            {
                case SceneItemType.Camera:
                    item = new Camera();
                    break;
                case SceneItemType.Instance:
                    item = new Instance();
                    break;
                case SceneItemType.Light:
                    item = new Light();
                    break;
                case SceneItemType.Material:
                    item = new Material();
                    break;
                case SceneItemType.MaterialObject:
                    item = new MaterialObject();
                    break;
                case SceneItemType.Texture:
                    item = new Texture();
                    break;
                case SceneItemType.TriangleMesh:
                    item = new TriangleMesh();
                    break;
                case SceneItemType.Options:
                    item = new SceneOptions();
                    break;
                case SceneItemType.PointLight:
                    item = new PointLight();
                    break;
                case SceneItemType.SpotLight:
                    item = new SpotLight();
                    break;
                case SceneItemType.PortalLight:
                    item = new PortalLight();
                    break;
                case SceneItemType.SunLight:
                    item = new SunLight();
                    break;

                case SceneItemType.Environment:
                    item = new Environment();
                    break;
                case SceneItemType.PhysicalSky:
                    item = new PhysicalSky();
                    break;
                case SceneItemType.WorldBox:
                    item = new WorldBox();
                    break;
                case SceneItemType.WorldSphere:
                    item = new WorldSphere();
                    break;
                case SceneItemType.PartialEnvironment:
                    item = new PartialEnvironment();
                    break;
                case SceneItemType.PlanarLight:
                    item = new PlanarLight();
                    break;
                case SceneItemType.InstanceLight:
                    item = new InstanceLight();
                    break;
                case SceneItemType.SphereLight:
                    item = new SphereLight();
                    break;
                case SceneItemType.Constants:
                    item = new SceneConstants();
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
            // The item is stored only after its body is read, so a body cannot resolve its own id,
            // and every id it references must belong to an item read earlier.
            item.Read(this);

            _readItems[id] = item;

            return item;
        }
    }

    /// <summary>
    /// Writes the format that SceneItemReader expects. Write emits the id, the type code and the
    /// body, while WriteSceneItemId emits only the id of an item that must also be written in full
    /// before the reader needs it.
    /// </summary>
    public class SceneItemWriter : System.IO.BinaryWriter
    {
        private readonly System.Collections.Generic.HashSet<int> _writtenIds = new System.Collections.Generic.HashSet<int>();

        public SceneItemWriter(System.IO.Stream output)
            : base(output)
        {
        }

        /// <summary>
        /// The id and type code come first so that ReadSceneItem can pick the class before the
        /// body, which follows through the item's own Write.
        /// </summary>
        public virtual void Write(SceneItem item)
        {
            _writtenIds.Add(item.Id);
            Write(item.Id);
            Write((int)item.SceneItemType);
            item.Write(this);
        }
        public virtual void WriteSceneItemId(SceneItem item)
        {
            Write(item.Id);
        }
    }
} // namespace ValvaLix.Scene3D

namespace ValvaLix.Scene3D
{
    /// <summary>
    /// Holds two fixed-layout option structs, stored as raw byte blobs, each preceded by its length
    /// and both behind a version short.
    /// </summary>
    [System.Serializable]
    public class SceneOptions : SceneItem
    {
		public mentalrayOptions mentalray;
		public irayOptions iray;

        protected override void ReadImpl(SceneItemReader reader)
        {
            // PeekChar looks at the next byte without consuming it. WriteImpl starts with the
            // short 1, whose first little-endian byte is 1, so a 1 here marks the current layout
            // and the short is skipped. A stream without the version short begins directly with
            // the Int32 byte count.
            int version = reader.PeekChar();
            if (IsLegacyMentalrayCompatible(version))
                reader.ReadInt16();

            var bytecount = reader.ReadInt32();
            var bytes = reader.ReadBytes(bytecount);
            // Blobs from streams without the version short go through AdjustLegacyMentalray before
            // conversion.
            if (!IsLegacyMentalrayCompatible(version))
                bytes = AdjustLegacyMentalray(bytes);
            // The struct is rebuilt from the blob, so the blob must follow the field order and
            // sizes of mentalrayOptions.
            mentalray = Priteza.Utils.Utils.GetStructFromBytes<mentalrayOptions>(bytes);

            bytecount = reader.ReadInt32();
            bytes = reader.ReadBytes(bytecount);
            iray = Priteza.Utils.Utils.GetStructFromBytes<irayOptions>(bytes);
        }

        private bool IsLegacyMentalrayCompatible(int version)
        {
            if (version == 1)
                return true;
            return false;
        }

        /// <summary>
        /// Returns a 156-byte copy of the blob, zero-padded past its end. Constant bytes are
        /// written at offsets 124 to 127, 136 to 139 and 148 to 155 whatever the input holds. A
        /// blob longer than 156 bytes makes CopyTo throw ArgumentException.
        /// </summary>
        private byte[] AdjustLegacyMentalray(byte[] bytes)
        {
            var adjusted = new byte[156];
            bytes.CopyTo(adjusted, 0);

            adjusted[124] = 0xd4;
            adjusted[125] = 0xd3;
            adjusted[126] = 0x53;
            adjusted[127] = 0x3f;

            adjusted[136] = 0x00;
            adjusted[137] = 0x00;
            adjusted[138] = 0x00;
            adjusted[139] = 0x00;

            adjusted[148] = 0x0a;
            adjusted[149] = 0xd7;
            adjusted[150] = 0x23;
            adjusted[151] = 0x3c;
            adjusted[152] = 0x00;
            adjusted[153] = 0x00;
            adjusted[154] = 0x00;
            adjusted[155] = 0x00;

            return adjusted;
        }

        /// <summary>
        /// Always writes the version short 1, so streams written here take the non-adjusting branch
        /// in ReadImpl.
        /// </summary>
        protected override void WriteImpl(SceneItemWriter writer)
        {
            short structVersion = 1;
            writer.Write(structVersion);

            var bytes = Priteza.Utils.Utils.GetBytes(mentalray);
            writer.Write(bytes.Length);
            writer.Write(bytes);

            bytes = Priteza.Utils.Utils.GetBytes(iray);
            writer.Write(bytes.Length);
            writer.Write(bytes);
        }
        /// <summary>
        /// Copies both structs by value, then the attributes through AttributeSet.AssignFrom.
        /// </summary>
        public void AssignFrom(SceneOptions source)
        {
            mentalray = source.mentalray;
            iray = source.iray;
            AttributeSet.AssignFrom(source.AttributeSet);
        }

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.Options; }
        }

        /// <summary>
        /// Sequential layout fixes the field order, so the stored bytes depend on this declaration
        /// order, and adding, removing or reordering fields changes the stored format. Flags are
        /// held as private ints behind bool properties, which keeps each flag four bytes wide in
        /// the layout.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        public struct mentalrayOptions
        {
            public enum FilterType
            {
                Box,
                Triangle,
                Gauss,
                Mitchell,
                Lanczos
            }

            private int m_photonmapRebuild;
            public bool PhotonmapRebuild
            {
                get { return m_photonmapRebuild != 0; }
                set { m_photonmapRebuild = value ? 1 : 0; }
            }

            private int m_globalIllumination;
            public bool GlobalIllumination
            {
                get { return m_globalIllumination != 0; }
                set { m_globalIllumination = value ? 1 : 0; }
            }
            public int GlobalIlluminationAccuracy;

            private int m_caustic;
            public bool Caustic
            {
                get { return m_caustic != 0; }
                set { m_caustic = value ? 1 : 0; }
            }
            public int CausticAccuracy;
            public GalmeRel.Float4 Contrast;

            private int m_finalGatherPrecompLegacy;
            public bool FinalGatherPrecompLegacy
            {
                get { return m_finalGatherPrecompLegacy != 0; }
                set { m_finalGatherPrecompLegacy = value ? 1 : 0; }
            }
            public float FinalGatherContrast;

            public int ReflectionDepth;
            public int RefractionDepth;
            public int TraceDepth;

            public int ProgressiveMaxSamples;
            public int ProgressiveMinSamples;
            public int ProgressiveMaxTime;
            public float ProgressiveErrorThreshold;

            public int SamplesMin;
            public int SamplesMax;
            public int FilterSize;

            private int m_finalGather;
            public bool FinalGather
            {
                get { return m_finalGather != 0; }
                set { m_finalGather = value ? 1 : 0; }
            }
            public int FinalGatherPoints;
            public int FinalGatherAccuracy;
            public int FinalGatherDepthReflect;
            public int FinalGatherDepthRefract;
            public int FinalGatherDepthSum;
            public float FinalGatherPresamplingDensity;
            public int FinalGatherDepthDiffuse;

            /// <summary>
            /// Filter is stored as an int, and any int casts to FilterType, including values
            /// outside the five named members.
            /// </summary>
            private int m_filter;
            public FilterType Filter
            {
                get { return (FilterType)m_filter; }
                set { m_filter = (int)value; }
            }

            private int m_isMaterialOverrideEnabled;
            public bool IsMaterialOverrideEnabled
            {
                get { return m_isMaterialOverrideEnabled != 0; }
                set { m_isMaterialOverrideEnabled = value ? 1 : 0; }
            }

            private GalmeRel.Float4 m_materialOverrideColor;
            public GalmeRel.Float4 MaterialOverrideColor
            {
                // A zero color counts as unset: the getter stores and returns mid grey (0.5, 0.5,
                // 0.5) with 0 in the fourth component. Reading it on a copy of the struct updates
                // only that copy.
                get { if (m_materialOverrideColor.Equals(GalmeRel.Float4.Zero))
                        m_materialOverrideColor = new GalmeRel.Float4(0.5f, 0.5f, 0.5f, 0.0f);
                    return m_materialOverrideColor; }
                set { m_materialOverrideColor = value; }
            }

            private int m_isProgressiveModeEnabled;
            public bool IsProgressiveModeEnabled
            {
                get { return m_isProgressiveModeEnabled != 0; }
                set { m_isProgressiveModeEnabled = value ? 1 : 0; }
            }

            private int m_isDisplacementEnabled;
            public bool IsDisplacementEnabled
            {
                get { return m_isDisplacementEnabled != 0; }
                set { m_isDisplacementEnabled = value ? 1 : 0; }
            }

            private float m_displacementSmoothness;
            public float DisplacementSmoothness
            {
                get { return m_displacementSmoothness; }
                set { m_displacementSmoothness = value; }
            }

            private int m_isOptimizeForFastestPerformanceModeEnabled;
            public bool IsOptimizeForFastestPerformanceModeEnabled 
            {
                get { return m_isOptimizeForFastestPerformanceModeEnabled != 0; }
                set { m_isOptimizeForFastestPerformanceModeEnabled = value ? 1 : 0; }
            }
        }

        /// <summary>
        /// Sequential layout again: the enums are stored at their underlying int size, in field
        /// order, so reordering fields changes the stored blob.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        public struct irayOptions
        {
            public enum FilterType
            {
                None,
                BlackPixel,
                Degrain
            }
            public FilterType Filter;

            public enum DegrainFilterModeType
            {
                None,
                PixelClipping,
                SmartMedian,
                SmartAverage,
                LimitedBlur,
                LimitedAutoBlur
            }
            public DegrainFilterModeType DegrainFilterMode;
            public int DegrainFilterRadius;
            public float DegrainFilterBlurDifference;
        }
    }
} // namespace ValvaLix.Scene3D


namespace ValvaLix.Scene3D
{
    /// <summary>
    /// The base Light fields come first in both directions, then the radius as one float, and
    /// ReadImpl and WriteImpl must keep that order.
    /// </summary>
    public class SphereLight : Light
    {
        protected override void ReadImpl(SceneItemReader reader)
        {
            base.ReadImpl(reader);

            SphereRadius = reader.ReadSingle();
        }
        protected override void WriteImpl(SceneItemWriter writer)
        {
            base.WriteImpl(writer);

            writer.Write(SphereRadius);
        }

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.SphereLight; }
        }

        public float SphereRadius { get; set; }
    }
} // namespace ValvaLix.Scene3D

namespace ValvaLix.Scene3D
{
    /// <summary>
    /// After the base Light fields, the body holds the direction as a Float3 through the Utils
    /// helpers, then Spread, Cone and DiscRadius as floats, in the same order in both methods.
    /// </summary>
    public class SpotLight : Light
    {
        protected override void ReadImpl(SceneItemReader reader)
        {
            base.ReadImpl(reader);

            Direction = Priteza.Utils.Utils.ReadFloat3(reader);
            Spread = reader.ReadSingle();
            Cone = reader.ReadSingle();
            DiscRadius = reader.ReadSingle();
        }
        protected override void WriteImpl(SceneItemWriter writer)
        {
            base.WriteImpl(writer);

            Priteza.Utils.Utils.Write(Direction, writer);
            writer.Write(Spread);
            writer.Write(Cone);
            writer.Write(DiscRadius);
        }

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.SpotLight; }
        }

        public float DiscRadius { get; set; }
        public GalmeRel.Float3 Direction { get; set; }
        public float Spread { get; set; }
        public float Cone { get; set; }
    }
} // namespace ValvaLix.Scene3D

namespace ValvaLix.Scene3D
{
    /// <summary>
    /// Only azimuth and altitude are stored, and Direction treats them as degrees and derives the
    /// vector on demand.
    /// </summary>
    public class SunLight : Light
    {
        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.SunLight; }
        }

        protected override void ReadImpl(SceneItemReader reader)
        {
            base.ReadImpl(reader);

            Azimuth = reader.ReadSingle();
            Altitude = reader.ReadSingle();
        }
        protected override void WriteImpl(SceneItemWriter writer)
        {
            base.WriteImpl(writer);

            writer.Write(Azimuth);
            writer.Write(Altitude);
        }

        /// <summary>
        /// Converts both angles to radians, with azi taken from Azimuth minus 90 and alt as the
        /// angle from the zenith. It negates the resulting spherical unit vector and returns it as
        /// (x, z, y), which puts the vertical component second. Example: Altitude 90 gives alt 0
        /// and the vector (0, -1, 0); Azimuth 90 with Altitude 0 gives (-1, 0, 0).
        /// </summary>
        public GalmeRel.Float3 Direction
        {
            get
            {
                var azi = System.Math.PI * (Azimuth - 90) / 180;
                var alt = System.Math.PI * (90 - Altitude) / 180;
                float x = -(float)(System.Math.Cos(azi) * System.Math.Sin(alt));
                float y = -(float)(System.Math.Sin(azi) * System.Math.Sin(alt));
                float z = -(float)System.Math.Cos(alt);
                return new GalmeRel.Float3(x, z, y);
            }
        }
        public float Azimuth { get; set; }
        public float Altitude { get; set; }
    }
} // namespace ValvaLix.Scene3D

namespace ValvaLix.Scene3D
{
    /// <summary>
    /// Holds file bytes and a file name. The body is an Int32 length and the raw bytes, followed by
    /// a length-prefixed string.
    /// </summary>
    public class Texture : SceneItem
    {
        /// <summary>
        /// Parameterless constructor for SceneItemReader, which fills both properties through
        /// ReadImpl.
        /// </summary>
        internal Texture() { }
        public Texture(string preferredFilename, byte[] bytes)
        {
            Bytes = bytes;
            Filename = preferredFilename;
        }

        public byte[] Bytes { get; private set; }
        public string Filename { get; private set; }

        protected override void ReadImpl(SceneItemReader reader)
        {
            var bytecount = reader.ReadInt32();
            Bytes = reader.ReadBytes(bytecount);
            Filename = reader.ReadString();
        }
        /// <summary>
        /// Bytes and Filename must be non-null, because Length is read from Bytes and
        /// BinaryWriter.Write rejects a null string.
        /// </summary>
        protected override void WriteImpl(SceneItemWriter writer)
        {
            writer.Write(Bytes.Length);
            writer.Write(Bytes);
            writer.Write(Filename);
        }

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.Texture; }
        }
    }
} // namespace ValvaLix.Scene3D

namespace ValvaLix.Scene3D
{
    /// <summary>
    /// Vertex data is stored as four raw byte blobs: all four lengths come first, then the blobs in
    /// the same order, and ReadImpl reads them back in exactly that order.
    /// </summary>
    public class TriangleMesh : SceneItem
    {
        public GalmeRel.Float3[] Points;
        public GalmeRel.Float3[] Normals;
        public GalmeRel.Float2[] TextureCoordinates;
        public int[] Indices;

        protected override void ReadImpl(SceneItemReader reader)
        {
            var pointsBytecount = reader.ReadInt32();
            var normalsBytecount = reader.ReadInt32();
            var textureCoordinatesBytecount = reader.ReadInt32();
            var indicesBytecount = reader.ReadInt32();
            var pointsBytes = reader.ReadBytes(pointsBytecount);
            var normalsBytes = reader.ReadBytes(normalsBytecount);
            var textureCoordinatesBytes = reader.ReadBytes(textureCoordinatesBytecount);
            var indicesBytes = reader.ReadBytes(indicesBytecount);

            Points = Priteza.Utils.Utils.GetArrayFromBytes<GalmeRel.Float3>(pointsBytes);
            Normals = Priteza.Utils.Utils.GetArrayFromBytes<GalmeRel.Float3>(normalsBytes);
            TextureCoordinates = Priteza.Utils.Utils.GetArrayFromBytes<GalmeRel.Float2>(textureCoordinatesBytes);
            Indices = Priteza.Utils.Utils.GetArrayFromBytes<int>(indicesBytes);
        }
        protected override void WriteImpl(SceneItemWriter writer)
        {
            var pointsBytes = Priteza.Utils.Utils.GetBytes(Points);
            var normalsBytes = Priteza.Utils.Utils.GetBytes(Normals);
            var textureCoordinatesBytes = Priteza.Utils.Utils.GetBytes(TextureCoordinates);
            var indicesBytes = Priteza.Utils.Utils.GetBytes(Indices);
            writer.Write(pointsBytes.Length);
            writer.Write(normalsBytes.Length);
            writer.Write(textureCoordinatesBytes.Length);
            writer.Write(indicesBytes.Length);
            writer.Write(pointsBytes);
            writer.Write(normalsBytes);
            writer.Write(textureCoordinatesBytes);
            writer.Write(indicesBytes);
        }

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.TriangleMesh; }
        }
    }
} // namespace ValvaLix.Scene3D

namespace ValvaLix.Scene3D
{
    /// <summary>
    /// Six face textures, referenced by id. GetDependencies lists them so that Scene.Write emits
    /// each texture before the box. The face order Top, Bottom, Left, Right, Front, Back is the
    /// same for reading, writing and dependencies.
    /// </summary>
    public class WorldBox : Environment
    {
        internal WorldBox() { }
        public WorldBox(Texture top, Texture bottom, Texture left, Texture right, Texture front, Texture back)
        {
            Top = top;
            Bottom = bottom;
            Left = left;
            Right = right;
            Front = front;
            Back = back;
        }

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.WorldBox; }
        }

        public Texture Top { get; private set; }
        public Texture Bottom { get; private set; }
        public Texture Left { get; private set; }
        public Texture Right { get; private set; }
        public Texture Front { get; private set; }
        public Texture Back { get; private set; }

        public override System.Collections.Generic.List<SceneItem> GetDependencies()
        {
            var sceneItems = base.GetDependencies();
            sceneItems.Add(Top);
            sceneItems.Add(Bottom);
            sceneItems.Add(Left);
            sceneItems.Add(Right);
            sceneItems.Add(Front);
            sceneItems.Add(Back);
            return sceneItems;
        }

        /// <summary>
        /// The base Environment fields come first, then six ids that must resolve to textures
        /// already read. A non-texture item under one of these ids throws InvalidCastException.
        /// </summary>
        protected override void ReadImpl(SceneItemReader reader)
        {
            base.ReadImpl(reader);

            Top = (Texture)reader.GetReadSceneItem();
            Bottom = (Texture)reader.GetReadSceneItem();
            Left = (Texture)reader.GetReadSceneItem();
            Right = (Texture)reader.GetReadSceneItem();
            Front = (Texture)reader.GetReadSceneItem();
            Back = (Texture)reader.GetReadSceneItem();
        }
        protected override void WriteImpl(SceneItemWriter writer)
        {
            base.WriteImpl(writer);

            writer.WriteSceneItemId(Top);
            writer.WriteSceneItemId(Bottom);
            writer.WriteSceneItemId(Left);
            writer.WriteSceneItemId(Right);
            writer.WriteSceneItemId(Front);
            writer.WriteSceneItemId(Back);
        }
    }
} // namespace ValvaLix.Scene3D

namespace ValvaLix.Scene3D
{
    /// <summary>
    /// One environment texture by id plus three plain values. The texture id comes before
    /// HorizonHeight, Rotation and the flag in both directions.
    /// </summary>
    public class WorldSphere : Environment
    {
        internal WorldSphere() { }
        public WorldSphere(Texture environmentMap)
        {
            EnvironmentMap = environmentMap;
        }

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.WorldSphere; }
        }

        public Texture EnvironmentMap { get; private set; }
        public float HorizonHeight { get; set; }
        public float Rotation { get; set; }
        public bool ForseAlphaTo0 { get; set; }

        public override System.Collections.Generic.List<SceneItem> GetDependencies()
        {
            var sceneItems = base.GetDependencies();
            sceneItems.Add(EnvironmentMap);
            return sceneItems;
        }

        protected override void ReadImpl(SceneItemReader reader)
        {
            base.ReadImpl(reader);

            EnvironmentMap = (Texture)reader.GetReadSceneItem();
            HorizonHeight = reader.ReadSingle();
            Rotation = reader.ReadSingle();
            ForseAlphaTo0 = reader.ReadBoolean();
        }
        protected override void WriteImpl(SceneItemWriter writer)
        {
            base.WriteImpl(writer);

            writer.WriteSceneItemId(EnvironmentMap);
            writer.Write(HorizonHeight);
            writer.Write(Rotation);
            writer.Write(ForseAlphaTo0);
        }
    }
} // namespace ValvaLix.Scene3D

namespace ValvaLix.Renderers
{
    /// <summary>
    /// Plain result record of a CUDA device check: memory figures, the compute capability split
    /// into major and minor, and a problem code.
    /// </summary>
    public struct CudaDeviceCheckResult 
    {
        public ulong FreeMemory;
        public ulong TotalMemory;

        public int ComputeCapabilityMajor;
        public int ComputeCapabilityMinor;
        
        public CudaDeviceProblem Error;

        public CudaDeviceCheckResult(ulong freeMemory, ulong totalMemory, int computeCapabilityMajor, int computeCapabilityMinor, CudaDeviceProblem error)
        {
            FreeMemory = freeMemory;
            TotalMemory = totalMemory;
            ComputeCapabilityMajor = computeCapabilityMajor;
            ComputeCapabilityMinor = computeCapabilityMinor;
            Error = error;
        }
    }
} // namespace ValvaLix.Renderers

namespace ValvaLix.Renderers
{
    /// <summary>
    /// Reads an update stream into the items a scene already holds. Ids resolve through
    /// Scene.GetSceneItem instead of building new objects, and each body is read into the existing
    /// object in place.
    /// </summary>
    public class ModifiedSceneItemReader : ValvaLix.Scene3D.SceneItemReader
    {
        public ValvaLix.Scene3D.Scene Scene { get; private set; }

        public ModifiedSceneItemReader(System.IO.Stream input, ValvaLix.Scene3D.Scene scene)
            : base(input)
        {
            Scene = scene;
        }

        public override ValvaLix.Scene3D.SceneItem ReadSceneItem()
        {
            var id = ReadInt32();

            var sceneItem = Scene.GetSceneItem(id);
            // The type code is consumed to keep the stream aligned but is not checked, so the
            // existing item's own ReadImpl decides how the body is parsed; the body must come from
            // an item of the same class.
            ReadInt32(); // The sceneitem type.
            sceneItem.Read(this);
            return sceneItem;
        }

        public override ValvaLix.Scene3D.SceneItem GetReadSceneItem()
        {
            var id = ReadInt32();
            // Every referenced id must be registered in the scene, or GetSceneItem throws
            // KeyNotFoundException.
            return Scene.GetSceneItem(id);
        }
    }

} // namespace ValvaLix.Renderers

namespace ValvaLix.Renderers
{
    /// <summary>
    /// Writer for the same update format. References are written as bare ids, which
    /// ModifiedSceneItemReader resolves against its scene.
    /// </summary>
    public class ModifiedSceneItemWriter : ValvaLix.Scene3D.SceneItemWriter
    {
        public ValvaLix.Scene3D.Scene Scene { get; private set; }

        public ModifiedSceneItemWriter(System.IO.Stream output, ValvaLix.Scene3D.Scene scene)
            : base(output)
        {
            Scene = scene;
        }

        public override void WriteSceneItemId(ValvaLix.Scene3D.SceneItem item)
        {
            Write(item.Id);
        }
    }
} // namespace ValvaLix.Renderers

namespace ValvaLix.Renderers
{
    /// <summary>
    /// Standard exception with the usual constructor set, including the protected serialization
    /// constructor that goes with the Serializable attribute.
    /// </summary>
    [System.Serializable()]
    public class ProblemsWithDongleException : System.Exception
    {
        public ProblemsWithDongleException() { }
        public ProblemsWithDongleException(string message) : base(message) { }
        public ProblemsWithDongleException(string message, System.Exception inner) : base(message, inner) { }
        protected ProblemsWithDongleException(
	        System.Runtime.Serialization.SerializationInfo info,
	        System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
} // namespace ValvaLix.Renderers

namespace ValvaLix.Messages
{
    /// <summary>
    /// A message that carries a process-wide sequence id. New commands take the next value from a
    /// shared static counter, while commands read from a stream keep the id they were written with.
    /// </summary>
    [MessageTypeId(1)]
    public class Command : Message
    {
        /// <summary>
        /// Starts at 0 in each process, so the first command created there gets id 0.
        /// </summary>
        private static ulong _commandCounter;
        private static ulong NextCommandId()
        {
            // Locking on the Command type object makes the read and the increment one step across
            // threads, so two commands created concurrently never get the same id.
            lock (typeof(Command))
            {
                var id = _commandCounter;
                _commandCounter++;
                return id;
            }
        }

        /// <summary>
        /// The Id is read after the base constructor has consumed its part of the reader, so it
        /// must sit at the point where WriteImpl puts it.
        /// </summary>
        internal Command(System.IO.BinaryReader reader)
            : base(reader)
        {
            Id = reader.ReadUInt64();
        }
        /// <summary>
        /// Subclasses created in code draw a fresh id here.
        /// </summary>
        protected Command()
        {
            Id = NextCommandId();
        }

        public ulong Id { get; private set; }

        protected override void WriteImpl(System.IO.BinaryWriter writer)
        {
            writer.Write(Id);
        }
    }
} // namespace ValvaLix.Messages
