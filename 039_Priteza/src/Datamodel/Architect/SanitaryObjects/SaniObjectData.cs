/*
 * Adapts a SaniObject to the ISanitary interface used by the architect model. Most properties pass
 * straight through, and variation, connection and database checks are added on top. The wrapped
 * object is the only state: every read and write goes to it, including its SelectedVariationIDs
 * map from variation group ID to variation ID. Variation changes are paired with
 * ClearCachedGeometry, which clears the object's geometry cache only when ExistInDatabase finds
 * the object through the brand's database manager. Members that need the database get that manager
 * from the object's Builder or from SaniBuilder, and return false, null or an empty result when
 * none is found.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Geom3D.Objects3d;
using TransformableObject3DPart = Priteza.Geom3D.Objects3d.TransformableObject3DPart;
using Pin = Priteza.Datamodel.Drametro.Geo.Pin;
using PinTyp = Priteza.Datamodel.Drametro.Geo.PinTyp;
using Socket = Priteza.Datamodel.Drametro.Geo.Socket;
using SocketCollection = Priteza.Datamodel.Drametro.Geo.SocketCollection;
using SocketTyp = Priteza.Datamodel.Drametro.Geo.SocketTyp;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>
    /// Implements ISerializable itself, so serialization goes through GetObjectData and the
    /// protected constructor at the end of the class, both using one key.
    /// </summary>
    [Serializable]
    public class SaniObjectData : ISanitary, ICloneable, ISerializable
    {
        /// <summary>
        /// The wrapped object; it is set only by the two constructors and is never reassigned
        /// afterwards.
        /// </summary>
        SaniObject m_saniObject;

        public SaniObjectData(SaniObject saniObject)
        {
            // Rejects null at once because nearly every member dereferences SaniObject without
            // checking.
            if (saniObject == null)
            {
                throw new ArgumentNullException("saniObject == null");
            }

            m_saniObject = saniObject;
        }

        public SanitaryDatabaseTypes DatabaseType
        {
            get
            {
                // Fixed value: this adapter always reports the Sani database, whatever the brand.
                return SanitaryDatabaseTypes.Sani;
            }
        }

        public SaniObject SaniObject
        {
            get
            {
                return m_saniObject;
            }
        }

        public string ObjectID
        {
            // Returned as a string for the interface; EqualsObjectID compares the underlying
            // ObjectID values directly instead.
            get { return SaniObject.ObjectID.ToString(); }
        }

        public string GlobalUniqueObjectID
        {
            get { return SaniObject.GlobalUniqueID; }
        }

        public string BrandID
        {
            get { return SaniObject.DBInfo.BrandID; }
        }

        public string BrandName
        {
            get { return SaniObject.DBInfo.BrandName; }
        }

        public string SeriesName
        {
            get
            {
                // Title-cases with the invariant culture, e.g. "classic line" becomes "Classic
                // Line"; words already in all capitals stay as they are.
                return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(SaniObject.Series.Name);
            }
        }

        public bool IsInitialized()
        {
            // Counts as initialized only when a database manager exists for this brand; without a
            // Builder the result is false. LoadRequiredData applies the same test.
            if (SaniObject.Builder != null)
            {
                return SaniObject.Builder?.GetSaniDatabaseManager(BrandID) != null;
            }

            return false;
        }

        public string OrderNumber
        {
            get { return SaniObject.OrderNumber; }
        }

        public string Description
        {
            get { return SaniObject.Description; }
        }

        public string DescriptionExtended
        {
            get
            {
                // Starts from the order number and appends the description in brackets only when
                // it is non-empty and differs ignoring case. Order number "A100" with "Basin"
                // gives "A100 [Basin]"; with "a100" it stays "A100". ToString returns this value.
                string descriptionExtended = SaniObject.OrderNumber;

                if (!String.IsNullOrEmpty(SaniObject.Description) && descriptionExtended.ToUpper(CultureInfo.InvariantCulture) != SaniObject.Description.ToUpper(CultureInfo.InvariantCulture))
                {
                    descriptionExtended += (" " + "[" + SaniObject.Description + "]");
                }

                return descriptionExtended;
            }
        }

        public string Name
        {
            get { return SaniObject.Name; }
        }

        public string ThumbnailFileName
        {
            get { return SaniObject.ThumbnailFileName; }
        }

        public bool HasCachedThumbnailFileName()
        {
            // Always reports true; ThumbnailFileName is read straight from the object.
            return true;
        }

        public decimal Price
        {
            // The result of GetPrice is cast to decimal for the interface.
            get { return (decimal)SaniObject.GetPrice(); }
        }

        public string EANCode
        {
            get
            {
                return SaniObject.GetEAN();
            }
        }

        public double Width
        {
            get { return SaniObject.Width; }
        }

        public double Height
        {
            get { return SaniObject.Height; }
        }

        public double Thickness
        {
            get { return SaniObject.Thickness; }
        }

        public bool ContainsWidth(double width)
        {
            // Exact comparison against the object's single width, so only that one value matches;
            // the height and thickness checks below work the same way.
            return Width == width;
        }

        public bool ContainsHeight(double height)
        {
            return Height == height;
        }

        public bool ContainsThickness(double thickness)
        {
            return Thickness == thickness;
        }

        public bool WrongSize
        {
            get
            {
                return false;
            }
        }

        public double GetDefaultMountingHeight(double height)
        {
            return SaniObject.GetDefaultMountingHeight(height);
        }

        public double GetDefaultWallDistance()
        {
            return SaniObject.DefaultWallDistance;
        }

        public double GetLayingHeight()
        {
            return SaniObject.LayingHeight;
        }

        public bool EqualsObjectID(ISanitary sanitaryObject)
        {
            // Only another SaniObjectData can match; null or any other ISanitary implementation
            // gives false.
            SaniObjectData saniObjectData = sanitaryObject as SaniObjectData;
            if (saniObjectData == null) return false;
            if (saniObjectData.SaniObject.ObjectID == this.SaniObject.ObjectID) return true;

            return false;
        }

        public bool EqualsSelectedVariationProperties(ISanitaryVariationProperties variationProperties)
        {
            SaniVariationProperties saniVariationProperties = (variationProperties) as SaniVariationProperties;
            if (saniVariationProperties == null) return false;

            // Equal counts plus every incoming key mapping to the same ID means the two selections
            // are identical: {5:12, 7:3} matches {7:3, 5:12} but not {5:12, 7:4}.
            if (SaniObject.SelectedVariationIDs.Count != saniVariationProperties.SelectedVariationIDs.Count) return false;

            foreach (var variation in saniVariationProperties.SelectedVariationIDs)
            {
                uint selectedID;
                if (!SaniObject.SelectedVariationIDs.TryGetValue(variation.Key, out selectedID) || selectedID != variation.Value)
                {
                    return false;
                }
            }

            return true;
        }

        public ISanitaryVariationProperties CloneSelectedVariationProperties()
        {
            // Takes a snapshot of the current selection that SetSelectedVariationProperties can
            // later accept back.
            return new SaniVariationProperties(SaniObject);
        }

        public void SetSelectedVariationProperties(ISanitaryVariationProperties variationProperties)
        {
            SaniVariationProperties saniSelectedProperties = (variationProperties) as SaniVariationProperties;
            // Only SaniVariationProperties are accepted; any other type, including null, throws
            // before the current selection is touched.
            if (!(variationProperties is SaniVariationProperties))
            {
                throw new NullReferenceException("saniSelectedProperties == null");
            }

            // The selection is emptied and the geometry cache cleared before the new IDs are
            // copied in, so no cached geometry remains from the old selection.
            SaniObject.SelectedVariationIDs.Clear();
            ClearCachedGeometry();
            foreach (KeyValuePair<uint, uint> variation in saniSelectedProperties.SelectedVariationIDs)
            {
                SaniObject.SelectedVariationIDs.Add(variation.Key, variation.Value);
            }
        }

        public string GetSelectedVariationIDs()
        {
            string result = String.Empty;
            foreach (var variation in SaniObject.SelectedVariationIDs)
            {
                if (String.IsNullOrEmpty(result))
                {
                    // Builds "group@variation" pairs joined by ";", e.g. {5:12, 7:3} gives
                    // "5@12;7@3"; SetSelectedVariationByIDs reads this format back. An empty
                    // selection gives an empty string.
                    result = variation.Key + "@" + variation.Value;
                }
                else
                {
                    result += ";" + variation.Key + "@" + variation.Value;
                }
            }

            return result;
        }

        /// <summary>
        /// Splits the ";"-separated "group@variation" string into raw string pairs and leaves
        /// numeric conversion to SetSelectedVariationByIDs. Null or empty input gives an empty
        /// list.
        /// </summary>
        List<Tuple<string, string>> ParseVariationIds(string variationIds)
        {
            List<Tuple<string, string>> variationGroupVariations = new List<Tuple<string, string>>();

            if (String.IsNullOrEmpty(variationIds))
            {
                return variationGroupVariations;
            }

            string[] variations = variationIds.Split(new char[] { ';' });
            foreach (string variation in variations)
            {
                string[] data = variation.Split(new char[] { '@' });
                Tuple<string, string> tuple = new Tuple<string, string>(data[0], data[1]);
                variationGroupVariations.Add(tuple);
            }

            return variationGroupVariations;
        }

        public void SetSelectedVariationItem(ISanitaryVariationGroup variationGroup, ISanitaryVariationItem variationItem)
        {
            SaniVariationGroup saniVariationGroup = variationGroup as SaniVariationGroup;
            SaniVariationItem saniVariationItem = variationItem as SaniVariationItem;
            if (saniVariationGroup == null || saniVariationItem == null)
            {
                return;
            }

            // Replaces the group's entry or adds it, so each group holds at most one selected
            // variation.
            if (SaniObject.SelectedVariationIDs.ContainsKey(saniVariationGroup.VariationGroup.VariationGroupID))
            {
                SaniObject.SelectedVariationIDs[saniVariationGroup.VariationGroup.VariationGroupID] = saniVariationItem.VariationItem.VariationID;
            }
            else
            {
                SaniObject.SelectedVariationIDs.Add(saniVariationGroup.VariationGroup.VariationGroupID, saniVariationItem.VariationItem.VariationID);
            }

            // Clears cached geometry, then lets the builder, when one is present, recompute the
            // order number for the new selection.
            CalculateVariations();
            SaniObject.Builder?.UpdateOrderNumber(SaniObject);
        }

        public void SetSelectedVariationByIDs(string variationIds)
        {
            // Null or empty input returns early and keeps the current selection, whereas any
            // non-empty string replaces it.
            if (String.IsNullOrEmpty(variationIds))
            {
                return;
            }

            List<Tuple<string, string>> variationGroupVariations = ParseVariationIds(variationIds);

            SaniObject.SelectedVariationIDs.Clear();
            foreach (Tuple<string, string> variationGroup in variationGroupVariations)
            {
                UInt32 variationGroupIdUnsignedInt = 0;
                UInt32 variationIdUnsignedInt = 0;
                UInt32.TryParse(variationGroup.Item1, out variationGroupIdUnsignedInt);
                UInt32.TryParse(variationGroup.Item2, out variationIdUnsignedInt);
                // A part that fails to parse stays 0 and is skipped, as is a real zero ID. For a
                // repeated group the first entry wins: "5@12;5@9;x@3" yields {5:12}.
                if ((variationGroupIdUnsignedInt != 0) && (variationIdUnsignedInt != 0))
                {
                    if (!SaniObject.SelectedVariationIDs.ContainsKey(variationGroupIdUnsignedInt))
                    {
                        SaniObject.SelectedVariationIDs.Add(variationGroupIdUnsignedInt, variationIdUnsignedInt);
                    }
                }
            }

            // Clears cached geometry; unlike SetSelectedVariationItem, this path does not update
            // the order number.
            CalculateVariations();
        }

        public ISanitaryVariationItem GetSelectedVariationItem(ISanitaryVariationGroup variationGroup)
        {
            SaniVariationGroup saniVariationGroup = variationGroup as SaniVariationGroup;
            if (saniVariationGroup == null)
            {
                return null;
            }

            // Returns null when the group has no selected entry or when the selected ID is not
            // among the group's variations; otherwise it returns a new wrapper on each call.
            if (!SaniObject.SelectedVariationIDs.ContainsKey(saniVariationGroup.VariationGroup.VariationGroupID))
            {
                return null;
            }

            var selectedID = SaniObject.SelectedVariationIDs[saniVariationGroup.VariationGroup.VariationGroupID];
            foreach (var variationItem in saniVariationGroup.VariationGroup.Variations)
            {
                if (variationItem.VariationID == selectedID)
                {
                    return new SaniVariationItem(variationItem, saniVariationGroup);
                }
            }

            return null;
        }

        public void RemoveSelectedVariationItem(ISanitaryVariationGroup variationGroup)
        {
            SaniVariationGroup saniVariationGroup = variationGroup as SaniVariationGroup;
            if (saniVariationGroup == null)
            {
                return;
            }

            // Instead of removing the key, a selected group is reset to the group's default
            // variation; a group with no entry is left as it is.
            if (SaniObject.SelectedVariationIDs.ContainsKey(saniVariationGroup.VariationGroup.VariationGroupID))
            {
                SaniVariationItem defaultVariationItem = saniVariationGroup.DefaultVariationItem as SaniVariationItem;
                SaniObject.SelectedVariationIDs[saniVariationGroup.VariationGroup.VariationGroupID] = defaultVariationItem.VariationItem.VariationID;
            }
        }

        public void CalculateVariations()
        {
            // Recalculating here consists only of clearing cached geometry.
            ClearCachedGeometry();
        }

        public bool TryApplyVariationsByOrderNamber(string orderNumber)
        {
            ISaniDatabaseManager manager = SaniObject.Builder?.GetSaniDatabaseManager(BrandID);
            if (manager == null) return false;

            // Asks the brand's database for the variation IDs that match the order number. The
            // current selection is replaced only when that lookup returns at least one pair, and
            // the return value reports whether it did. The geometry cache is not cleared on this
            // path.
            var variations = manager.GetVariationIDsOfObject(SaniObject.ObjectID, orderNumber);
            if (variations.Count > 0)
            {
                SaniObject.SelectedVariationIDs.Clear();
                foreach (var variation in variations)
                {
                    SaniObject.SelectedVariationIDs.Add(variation.Key, variation.Value);
                }
            }

            return variations.Count > 0;
        }

        /// <summary>
        /// No-op for this database type, as is Unlock.
        /// </summary>
        public void Lock()
        {
        }

        public void Unlock()
        {
        }

        public bool LoadRequiredData()
        {
            // Loads nothing itself; it only reports whether a database manager for the brand is
            // available, like IsInitialized.
            if (SaniObject.Builder?.GetSaniDatabaseManager(BrandID) == null)
            {
                return false;
            }

            return true;
        }

        public bool ExistInDatabase()
        {
            ISaniDatabaseManager manager = SaniObject.Builder?.GetSaniDatabaseManager(BrandID);
            if (manager == null) return false;

            // If the database's global ID for this ObjectID equals ours, the object exists. If it
            // differs, or the database has none, the object exists only when a lookup by our own
            // global ID finds an entry carrying that same ID.
            string globalUniqueId = manager.GetGlobalUniqueID(SaniObject.ObjectID);
            SaniObject saniObjectByGlobalUniqueID = null;

            if (!String.IsNullOrEmpty(globalUniqueId))
            {
                if (GlobalUniqueObjectID != globalUniqueId)
                {
                    saniObjectByGlobalUniqueID = manager.GetSaniObjectByGlobalUniqueID(SaniObject.GlobalUniqueID);
                    if (saniObjectByGlobalUniqueID == null)
                    {
                        return false;
                    }

                    return this.GlobalUniqueObjectID == saniObjectByGlobalUniqueID.GlobalUniqueID;
                }
            }
            else
            {
                saniObjectByGlobalUniqueID = manager.GetSaniObjectByGlobalUniqueID(SaniObject.GlobalUniqueID);
                if (saniObjectByGlobalUniqueID == null)
                {
                    return false;
                }

                if (GlobalUniqueObjectID != saniObjectByGlobalUniqueID.GlobalUniqueID) return false;
            }


            return true;
        }

        public bool AutoLoadData
        {
            // The setter ignores the value.
            set
            {
            }
        }

        public SocketCollection Sockets
        {
            get
            {
                SocketCollection sockets = new SocketCollection();
                foreach (var connection in SaniObject.Connections)
                {
                    // Only armature connections whose point is a socket become sockets. A socket
                    // is read-only when its connection belongs to an object ID other than this
                    // one.
                    if (connection.Type != ObjectConnectionTypes.Armature) continue;
                    if (connection.ConnectionPoint.Type != ConnectionPointTypes.Socket) continue;

                    Socket socket = new Socket(new SocketTyp(), connection.ConnectionPoint.Location, connection.ConnectionPoint.OrtX, connection.ConnectionPoint.OrtZ);
                    socket.Readonly = !(connection.SaniObjectID == this.SaniObject.ObjectID);

                    sockets.Add(socket);
                }
                return sockets;
            }
        }

        public Pin Pin
        {
            get
            {
                // Returns only the first armature pin connection, or null when there is none; the
                // read-only rule matches Sockets.
                Pin pin = null;

                foreach (var connection in SaniObject.Connections)
                {
                    if (connection.Type != ObjectConnectionTypes.Armature) continue;
                    if (connection.ConnectionPoint.Type != ConnectionPointTypes.Pin) continue;

                    pin = new Pin(new PinTyp(), connection.ConnectionPoint.Location, connection.ConnectionPoint.OrtX, connection.ConnectionPoint.OrtZ);
                    pin.Readonly = !(connection.SaniObjectID == this.SaniObject.ObjectID);
                    break;
                }

                return pin;
            }
        }

        public List<SanitaryConnectionPoint> SanitaryConnectionPoints
        {
            get
            {
                List<SanitaryConnectionPoint> sanitaryConnectionPoints = new List<SanitaryConnectionPoint>();
                foreach (var connection in SaniObject.Connections)
                {
                    if (connection.Type != ObjectConnectionTypes.Armature) continue;

                    // Keeps water outlets, cold and hot water inlets and snapping points; pins and
                    // sockets are exposed separately through Pin and Sockets.
                    if ((connection.ConnectionPoint.Type != ConnectionPointTypes.WaterOut) &&
                        (connection.ConnectionPoint.Type != ConnectionPointTypes.WaterColdIn) &&
                        (connection.ConnectionPoint.Type != ConnectionPointTypes.WaterHotIn) &&
                        (connection.ConnectionPoint.Type != ConnectionPointTypes.SnappingPoint)) continue;

                    SanitaryConnectionPoint sanitaryConnectionPoint = new SanitaryConnectionPoint(connection.ConnectionPoint.Type, connection.ConnectionPoint.Location, connection.ConnectionPoint.OrtX, connection.ConnectionPoint.OrtZ);
                    sanitaryConnectionPoint.Readonly = !(connection.SaniObjectID == this.SaniObject.ObjectID);

                    sanitaryConnectionPoints.Add(sanitaryConnectionPoint);
                }

                return sanitaryConnectionPoints;
            }
        }

        public SanitaryObjectType GetObjectType()
        {
            return SaniObject.ObjectType;
        }

        public uint GetObjectTypeID()
        {
            return SaniObject.ObjectTypeID;
        }

        public Object3D Build()
        {
            // Geometry is built first, then the temporary transformable parts are filled in;
            // TransformableParts returns those parts, so read it after Build.
            Object3D saniObjectData = SaniObject.BuildGeometry(false);
            SaniObject.FillTemporaryTransformableParts();

            return saniObjectData;
        }

        public void BuildPinSockets()
        {
            SaniObject.BuildConnections();
        }

        public List<TransformableObject3DPart> TransformableParts
        {
            get { return SaniObject.TemporaryTransformableParts; }
        }

        public bool BrandAllowsResizing()
        {
            return true;
        }

        public string GetLogoFileName()
        {
            return SaniBuilder.GetBrandLogoFileName(SaniObject.DBInfo);
        }

        public List<ISanitary> GetObjectsFromSeries()
        {
            List<ISanitary> objects = new List<ISanitary>();
            // Uses the static SaniBuilder lookup by DBInfo rather than the object's Builder;
            // without a manager the list is empty, and each object in the series gets a new
            // wrapper.
            ISaniDatabaseManager manager = SaniBuilder.GetSaniDatabaseManager(SaniObject.DBInfo);
            if (manager == null) return objects;

            foreach (var saniObject in manager.GetSaniObjects(this.SaniObject.Series))
            {
                objects.Add(new SaniObjectData(saniObject));
            }

            return objects;
        }

        public void ResetVariations()
        {
            // Rebuilds the selection from scratch, using each group's default variation as
            // reported by a fresh variation manager, then clears cached geometry.
            ISanitaryVariationManager variationsManager = SaniBuilder.CreateVariationManager(SaniObject);
            SaniObject.SelectedVariationIDs.Clear();
            foreach (ISanitaryVariationGroup variationGroup in variationsManager.VariationGroups)
            {
                SaniVariationGroup saniVariationGroup = variationGroup as SaniVariationGroup;
                SaniObject.SelectedVariationIDs.Add(saniVariationGroup.VariationGroup.VariationGroupID, saniVariationGroup.VariationGroup.DefaultVariationID);
            }

            ClearCachedGeometry();
        }

        public SanitarySubCategoryTypes GetObjectSubcategory()
        {
            return SanitaryObjectTypeManager.GetObjectSubcategory(this);
        }

        public ISanitarySeries Series
        {
            get
            {
                // Returns a new wrapper on each read, so compare series with IsEqualTo rather than
                // by reference.
                return new SaniSanitarySeries(this.SaniObject.Series);
            }
        }

        public List<string> GetAllOrderNumbers()
        {
            return SaniBuilder.GetAllOrderNumbers(SaniObject);
        }

        public bool HasMoreOrderNumbers()
        {
            return SaniBuilder.HasMoreOrderNumbers(SaniObject);
        }

        /// <summary>
        /// Custom-database objects that are linked to an Drametro object are not publishable.
        /// </summary>
        public bool AllowPublish()
        {
            // Both conditions are required. A custom-database object without a linked object ID
            // stays publishable, and so does any other brand.
            if (SaniObject.DBInfo.BrandID == SaniDBInfo.CUSTOM_DATABASE_ID &&
                !String.IsNullOrEmpty(SaniObject.DrametroObjectID))
            {
                return false;
            }

            return true;
        }

        public global::Priteza.Datamodel.Details.PriceUnit PriceUnit
        {
            get
            {
                return SaniObject.PriceUnit;
            }
        }

        public double? QuantityAvailable
        {
            get { return SaniObject.QuantityAvailable; }
        }

        public override string ToString()
        {
            return DescriptionExtended;
        }

        public Object3D GetCachedSataticGeometry()
        {
            return SaniObject.CachedGeometry;
        }

        public List<TransformableObject3DPart> GetCachedTransformableParts()
        {
            return SaniObject.CachedTransformableParts;
        }

        public void ClearCachedGeometry()
        {
            // The cache is cleared only for objects that ExistInDatabase confirms; otherwise the
            // call does nothing, and the same holds for every variation setter that calls it.
            if (!ExistInDatabase()) return;

            SaniObject.ClearGeometryCache();
        }

        public object Clone()
        {
            // The clone gets a new wrapper around SaniObject.Clone(); how much the two share
            // depends on that method.
            return new SaniObjectData(SaniObject.Clone());
        }

        public void LoadConnections()
        {
            SaniBuilder.LoadConnections(SaniObject);
        }

        public DateTime Updated
        {
            get { return SaniObject.Updated; }
        }

        public ISanitaryProductType ProductType
        {
            get { return new SaniProductType(GetObjectType(), SaniObject.DBInfo); }
        }

        public uint IDM_TypeClassID
        {
            // Fixed values for what this database type does not provide: zero IDM IDs, zero
            // variations count, no size variations, and no Drametro or IDM data.
            get { return 0; }
        }

        public uint IDM_FrontAppearanceID
        {
            get { return 0; }
        }

        public int GetVariationsCount()
        {
            return 0;
        }

        public bool HasSizeVariations()
        {
            return false;
        }

        public DrametroObjectData GetDrametroObjectData()
        {
            return null;
        }

        public SaniObjectData GetSaniObjectData()
        {
            // Lets callers holding an ISanitary reach this type without a cast; the sibling
            // getters return null here.
            return this;
        }

        public IDMObjectData GetIDMObjectData()
        {
            return null;
        }

        protected SaniObjectData(SerializationInfo info, StreamingContext context)
        {
            // Reads the wrapped object under the same key that GetObjectData writes; the two keys
            // must stay identical for saved data to load.
            m_saniObject = (SaniObject)info.GetValue("m_saniObject", typeof(SaniObject));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_saniObject", m_saniObject);
        }

        public void DeserializationRequired(StreamingContext context)
        {
            // Forwards to the wrapped object and does nothing when it is null.
            m_saniObject?.DeserializationRequired(context);
        }
    }
}
