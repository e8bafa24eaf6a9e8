/*
 * Base class for a named collection of sanitary objects sorted into type groups, one group per
 * subcategory, with timestamps, an image and property-change notification. Subclasses supply the
 * initial groups through InitTypes, the category and the subcategory checks. The TypeGroups getter
 * builds the groups on first use, and for a set deserialized with an ObjectTypes list but no
 * groups it converts that list into groups. Adding and inserting resolve the target subcategory
 * through GetSubCategoryType, skip objects whose ObjectID is already present, and create a group
 * only when SupportsObjectType allows it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Architect.GroupObjects;

namespace Priteza.Datamodel.Sanitary.Sets
{
    [Serializable]
    public abstract class ObjectSet: ISerializable, INotifyPropertyChanged
    {
        /// <summary>
        /// Created by InitTypes or restored by deserialization; read it through TypeGroups so that
        /// the lazy set-up runs.
        /// </summary>
        private List<TypeGroup> m_typeGroups;
        private string m_name;
        private Image m_image;
        /// <summary>
        /// Filled only by the deserialization constructor when the stream has an ObjectTypes entry;
        /// the TypeGroups getter converts it into groups.
        /// </summary>
        private List<ObjectSetType> m_objectTypes = null;

        public string FileName { get; set; }

        protected abstract void InitTypes();

        public abstract SanitaryCategoryTypes Category { get; }

        public abstract bool SupportsObjectType(SanitarySubCategoryTypes subcategory);

        // binary serialization shared for all data
        protected ObjectSet()
        {
        }

        /// <summary>
        /// Name and dbName must be non-empty or ArgumentNullException is thrown; seriesName may be
        /// null or empty. Both timestamps start at the current local time.
        /// </summary>
        protected ObjectSet(string name, string dbName, string seriesName, Version version)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            
            if (string.IsNullOrEmpty(dbName))
                throw new ArgumentNullException("dbName");

            Name = name;
            DBName = dbName;
            SeriesName = seriesName;
            CreatingTime = DateTime.Now;
            LastUpdateTime = DateTime.Now;
            LastUpdateVersion = version;
        }

        /// <summary>
        /// Sets the priteza version that is used for this set
        /// </summary>
        /// <param name="version"></param>
        public void SetPritezaVersion(Version version)
        {
            LastUpdateVersion = version;
        }

        public bool IsCustom { get; set; }

        /// <summary>
        /// Goes through TypeGroups, so on a fresh set this first creates the initial groups.
        /// </summary>
        public void ClearGeometryCache()
        {
            foreach (TypeGroup group in TypeGroups)
            {
                foreach (ISanitary sanitary in group)
                {
                    sanitary.ClearCachedGeometry();
                }
            }
        }

        /// <summary>
        /// Stricter than the constructor: a whitespace-only ID is rejected here as well.
        /// </summary>
        public void SetDBName(string brandID)
        {
            if (string.IsNullOrWhiteSpace(brandID))
                throw new ArgumentNullException("brandID");

            DBName = brandID;
        }

        /// <summary>
        /// True when all groups together hold no objects, so a set with only empty groups still
        /// counts as empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return GetObjectsNumber() == 0; }
        }

        public List<TypeGroup> TypeGroups
        {
            get
            {
                // The AccessorySet and ArmatureSet overrides of InitTypes assign a new list
                // through the setter, one empty group per supported subcategory.
                if (m_typeGroups == null)
                    InitTypes();

                // Conversion runs only while the group list is empty and ObjectTypes entries
                // exist. Each ObjectSetType becomes a TypeGroup of the converted type that keeps
                // its CurrentIndex, and each Drametro object has its scene object loaded before it
                // is wrapped and added.
                if (m_typeGroups.Count == 0 && m_objectTypes != null && m_objectTypes.Count > 0)
                {
                    foreach (ObjectSetType type in m_objectTypes)
                    {
                        TypeGroup group = new TypeGroup(TypeConverter.Convert(type.Type)) {CurrentIndex = type.CurrentIndex};
                        foreach (DrametroObject obj in type)
                        {
                            if (!obj.IsSceneObjectLoaded)
                                obj.LoadSceneObject();

                            group.Add(new DrametroObjectData(obj, true));
                        }

                        m_typeGroups.Add(group);
                    }
                }

                return m_typeGroups;
            }

            protected set { m_typeGroups = value; }
        }
        public string Name
        {
            get { return m_name; }
            private set
            {
                m_name = value;
                OnPropertyChanged(this, "Name");
            }
        }
        public string DBName { get; private set; }

        public string SeriesName { get; private set; }

        public Image Image
        {
            get { return m_image; }
            set
            {
                m_image = value;
                OnPropertyChanged(this, "Image");
            }
        }

        public DateTime CreatingTime { get; private set; }

        public DateTime LastUpdateTime { get; private set; }

        public Version LastUpdateVersion { get; private set; }

        /// <summary>
        /// True while no image is set; InvalidateImage makes it true again.
        /// </summary>
        public bool DragHereControlVisibility
        {
            get { return Image == null; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Shower trays and drains are found by each object's own subcategory inside the ShowerTray
        /// group. Every other type takes the first object in its group that the set supports, so an
        /// unsupported object earlier in the group is passed over. The object found has its data
        /// loaded if it is not initialized yet, and null comes back when nothing matches.
        /// </summary>
        public ISanitary GetObjectOfType(SanitarySubCategoryTypes type)
        {
            ISanitary result = null;
            if (type == SanitarySubCategoryTypes.ShowerTray || type == SanitarySubCategoryTypes.ShowerDrain)
            {
                result = GetShower(type);
            }
            else
            {
                var group = GetTypeGroup(type);
                if (group != null)
                {
                    foreach (ISanitary sanitary in group)
                    {
                        if (SupportsObjectType(sanitary.GetObjectType()))
                        {
                            result = sanitary;
                            break;
                        }
                    }
                }
            }

            if (result != null && !result.IsInitialized())
            {
                result.LoadRequiredData();
            }

            return result;
        }

        /// <summary>
        /// Only the ShowerTray group is searched, so a drain kept in a separate ShowerDrain group
        /// is not found here.
        /// </summary>
        private ISanitary GetShower(SanitarySubCategoryTypes type)
        {
            foreach (var typeGroup in TypeGroups)
            {
                if (typeGroup.Type == SanitarySubCategoryTypes.ShowerTray)
                {
                    foreach (var sanitary in typeGroup)
                    {
                        if (sanitary.GetObjectSubcategory() == type)
                        {
                            return sanitary;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first group of that type, or else a new empty list and never null; that
        /// empty list is not held by the set, so adding to it leaves the set unchanged.
        /// </summary>
        public List<ISanitary> GetObjectsOfType(SanitarySubCategoryTypes type)
        {
            foreach (TypeGroup group in TypeGroups)
            {
                if (group.Type == type)
                    return group;
            }

            return new List<ISanitary>();
        }

        /// <summary>
        /// When the picked group is empty, the subcategory comes from the object through
        /// GetSubCategoryType; otherwise the picked group's type is used. For example, in an
        /// AccessorySet an object with ID 14507 dropped on an empty group goes to the
        /// ToilerPaperHolder group.
        /// </summary>
        public void AddObject(TypeGroup pickedType, ISanitary sanitary)
        {
            LastUpdateTime = DateTime.Now;
            
            var subCategoryType = pickedType.Count == 0 ? GetSubCategoryType(sanitary.GetObjectType()) : pickedType.Type;
            
            foreach (TypeGroup group in TypeGroups)
            {
                if (group.Type == subCategoryType)
                {
                    group.InitObjects();

                    // do not add the same object multiple times
                    if (group.Any(groupSanitary => groupSanitary.ObjectID == sanitary.ObjectID))
                        return;

                    sanitary.ClearCachedGeometry();
                    group.Add(sanitary);

                    return;
                }
            }

            // Reached only when no group of that type exists: the object starts a new group if the
            // set supports that subcategory, and otherwise nothing is added.
            if (SupportsObjectType(subCategoryType))
            {
                // do not add the group if it already exists
                if (TypeGroups.Any(typeGroup => typeGroup.Type == subCategoryType))
                    return;

                var group = new TypeGroup(subCategoryType) { sanitary };
                TypeGroups.Add(group);
            }
        }

        public IEnumerable<ISanitary> GetAllObjects()
        {
            List<ISanitary> list = new List<ISanitary>();
            foreach (TypeGroup group in TypeGroups)
            {
                list.AddRange(group);
            }

            return list;
        }

        /// <summary>
        /// Collects the BrandID of each Drametro object once, in the order first met across the
        /// groups.
        /// </summary>
        public List<string> GetDRAMETRODatabaseIds()
        {
            List<string> res = new List<string>();
            foreach (ISanitary sanitary in GetAllObjects())
            {
                if (sanitary.DatabaseType == SanitaryDatabaseTypes.Drametro)
                {
                    string id = sanitary.BrandID;
                    if (!res.Contains(id))
                        res.Add(id);
                }
            }

            return res;
        }

        public int GetObjectsNumber()
        {
            return TypeGroups.Sum(typeGroup => typeGroup.Count);
        }

        /// <summary>
        /// Removes only the first group whose type is Unknown and then stops; groups of other types
        /// are kept.
        /// </summary>
        public void RemoveAllTypesObject()
        {
            LastUpdateTime = DateTime.Now;

            for (int i = 0; i < TypeGroups.Count; ++i)
            {
                if (TypeGroups[i].Type == SanitarySubCategoryTypes.Unknown)
                {
                    TypeGroups.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Removes the first object across all groups whose ObjectID matches and stops; nothing
        /// happens when none matches.
        /// </summary>
        public void RemoveObject(ISanitary sanitary)
        {
            LastUpdateTime = DateTime.Now;

            foreach (TypeGroup group in TypeGroups)
            {
                for (int i = 0; i < group.Count; i++)
                {
                    // object id cast to string to prevent 32/64 bit compatibility issue
                    if (group[i].ObjectID.ToString() == sanitary.ObjectID.ToString())
                    {
                        group.RemoveAt(i);
                        return;
                    }
                }
            }
        }

        public delegate void NameChangedHandler(string newName);

        /// <summary>
        /// The Name setter raises PropertyChanged, and unlike SetName this also raises NameChanged
        /// afterwards.
        /// </summary>
        public void Rename(string newName)
        {
            LastUpdateTime = DateTime.Now;
            if (string.IsNullOrEmpty(newName))
                throw new ArgumentNullException("newName");
            Name = newName;

            if (NameChanged != null)
                NameChanged(newName);
        }

        public event NameChangedHandler NameChanged;

        /// <summary>
        /// Returns false when there are no groups or the object's subcategory is Unknown. When a
        /// group matches the mapped subcategory, the call returns true even if AddObject skips a
        /// duplicate; a new group is keyed by the object's own subcategory rather than the mapped
        /// one.
        /// </summary>
        public bool AddObjectIfTypeFits(ISanitary sanitary)
        {
            if (TypeGroups == null || TypeGroups.Count == 0)
                return false;

            SanitaryObjectType objectType  = sanitary.GetObjectType();
            if (objectType.SubCategory.Type == SanitarySubCategoryTypes.Unknown)
                return false;

            LastUpdateTime = DateTime.Now;

            SanitarySubCategoryTypes type = GetSubCategoryType(objectType);

            foreach (TypeGroup group in TypeGroups)
            {
                if (group.Type == type)
                {
                    AddObject(group, sanitary);

                    return true;
                }
            }

            if (SupportsObjectType(objectType))
            {
                var group = new TypeGroup(objectType.SubCategory.Type){ sanitary };
                TypeGroups.Add(group);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Makes the same decisions as AddObjectIfTypeFits, but places the object at index within
        /// an existing group.
        /// </summary>
        public bool InsertObjectIfTypeFits(ISanitary sanitary, int index)
        {
            if (TypeGroups == null || TypeGroups.Count == 0)
                return false;

            SanitaryObjectType objectType = sanitary.GetObjectType();
            if (objectType.SubCategory.Type == SanitarySubCategoryTypes.Unknown)
                return false;

            LastUpdateTime = DateTime.Now;

            SanitarySubCategoryTypes type = GetSubCategoryType(objectType);

            foreach (TypeGroup group in TypeGroups)
            {
                if (group.Type == type)
                {
                    InsertObject(group, sanitary, index);

                    return true;
                }
            }

            if (SupportsObjectType(objectType))
            {
                var group = new TypeGroup(objectType.SubCategory.Type) { sanitary };
                TypeGroups.Add(group);

                return true;
            }

            return false;
        }
        public void InsertObject(TypeGroup pickedType, ISanitary sanitary, int index)
        {
            var subCategoryType = pickedType.Count == 0 ? GetSubCategoryType(sanitary.GetObjectType()) : pickedType.Type;

            LastUpdateTime = DateTime.Now;
            foreach (TypeGroup group in TypeGroups)
            {
                if (group.Type == subCategoryType)
                {
                    group.InitObjects();

                    // do not add the same object multiple times
                    if (group.Any(groupSanitary => groupSanitary.ObjectID == sanitary.ObjectID))
                        return;

                    // the cached model matrix might be incorrect since it was generated for a different set
                    sanitary.ClearCachedGeometry();

                    // An index up to Count inserts there and a larger one appends: with three
                    // objects, index 3 and index 5 both put it last. A negative index makes
                    // List.Insert throw ArgumentOutOfRangeException.
                    if (group.Count >= index)
                        group.Insert(index, sanitary);
                    else
                        group.Add(sanitary);

                    return;
                }
            }

            if (SupportsObjectType(subCategoryType))
            {
                // do not add the group if it already exists
                if (TypeGroups.Any(typeGroup => typeGroup.Type == subCategoryType))
                    return;

                var group = new TypeGroup(subCategoryType) { sanitary };
                TypeGroups.Add(group);

                return;
            }
        }

        /// <summary>
        /// By default an object maps to its own subcategory; AccessorySet overrides this to map
        /// certain IDs.
        /// </summary>
        public virtual SanitarySubCategoryTypes GetSubCategoryType(SanitaryObjectType type)
        {
            return type.SubCategory.Type;
        }

        // this can be used if a type does not exist in a different set format
        // or as an optimization if we know in advance that some type in the current format have more options
        public TypeGroup GetTypeGroup(SanitarySubCategoryTypes objectType)
        {
            return TypeGroups.FirstOrDefault(typeGroup => typeGroup.Type == objectType);
        }

        /// <summary>
        /// The base answer is false for every type.
        /// </summary>
        public virtual bool ContainsType(SaniObjectType saniType)
        {
            return false;
        }

        /// <summary>
        /// A null type or null subcategory is rejected before the subcategory check.
        /// </summary>
        public virtual bool SupportsObjectType(SanitaryObjectType type)
        {
            return type?.SubCategory != null && SupportsObjectType(type.SubCategory.Type);
        }

        public void InvalidateImage()
        {
            Image = null;
        }

        /// <summary>
        /// Changes the name and raises PropertyChanged, but unlike Rename it leaves LastUpdateTime
        /// alone and does not raise NameChanged.
        /// </summary>
        public void SetName(string newName)
        {
            if (string.IsNullOrEmpty(newName))
                throw new ArgumentNullException("newName");

            Name = newName;
        }

        /// <summary>
        /// TypeGroups is always assigned here, so InitTypes never runs for a deserialized set. A
        /// stream without a TypeGroups entry gets an empty list, which lets the getter convert
        /// ObjectTypes. Missing timestamps default to DateTime.MinValue, and a missing version
        /// defaults to an empty Version.
        /// </summary>
        protected ObjectSet(SerializationInfo info, StreamingContext context)
        {
            Name = info.GetString("Name");
            DBName = info.GetString("DBName");
            SeriesName = info.GetString("SeriesName");
            Image = (Image)info.GetValue("Image", typeof(Image));

            SerializationInfoEx infoEx = new SerializationInfoEx(info);

            if (infoEx.ContainsEntry("ObjectTypes"))
                m_objectTypes = (List<ObjectSetType>)info.GetValue("ObjectTypes", typeof(List<ObjectSetType>));

            if (infoEx.ContainsEntry("TypeGroups"))
                TypeGroups = (List<TypeGroup>)info.GetValue("TypeGroups", typeof(List<TypeGroup>));
            else
                TypeGroups = new List<TypeGroup>();

            CreatingTime = infoEx.GetValue("CreatingTime", DateTime.MinValue);
            LastUpdateTime = infoEx.GetValue("LastUpdateTime", DateTime.MinValue);
            LastUpdateVersion = infoEx.GetValue("LastUpdateVersion", new Version());
        }

        /// <summary>
        /// Reads TypeGroups through the getter, so a set converted from ObjectTypes is written as
        /// groups, and no ObjectTypes entry is written.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
        {
            serializationInfo.AddValue("Name", Name);
            serializationInfo.AddValue("DBName", DBName);
            serializationInfo.AddValue("SeriesName", SeriesName);
            serializationInfo.AddValue("Image", Image);

            serializationInfo.AddValue("TypeGroups", TypeGroups);

            serializationInfo.AddValue("CreatingTime", CreatingTime);
            serializationInfo.AddValue("LastUpdateTime", LastUpdateTime);
            serializationInfo.AddValue("LastUpdateVersion", LastUpdateVersion);
        }

    }
}
