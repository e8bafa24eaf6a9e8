/*
 * Describes a placeable 3D model tree and turns it into Object3D groups. A GeoObject holds either
 * placed child GeoObjects (HatGeoObject) or placed assemblies (HatBaugruppe), plus pin assemblies
 * that are queried for pins, and HatGeometrie turns one geometry id into a material-bearing mesh
 * object. Building recurses from GeoObject through HatGeoObject and HatBaugruppe into Baugruppe,
 * and each level wraps its result in a group that carries its own BuildMatrix; HatBaugruppe and
 * HatGeometrie also flip their group when the scale reports a negative sign. The plain Build path
 * only nests local matrices, while the variation path also passes down a parent
 * TransformableObject3DPart, the product of the matrices so far, a mirror sign and the variations
 * collected on the way. BuildData is shared along the whole walk: GeoObject writes data.GeoObject
 * before touching its assemblies, and DrametroObject supplies LeftRight, material overrides and
 * the list that collects rotation or translation parts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.drametro.Geo;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Drametro.Geo
{
    /// <summary>
    /// Node of the model tree whose geometry comes from either Children or Baugruppes. Both Build
    /// overloads test Children first with else-if, so when both collections are filled the
    /// assemblies are ignored by Build. The query methods further down still visit both
    /// collections. The pin collections never take part in Build and are only used for pin lookups
    /// and variation queries.
    /// </summary>
    [Serializable]
    public class GeoObject : TransformationMaker, IRotation, ISkalierung
    {
        #region Datamodels
        /// <summary>
        /// Set only by the constructors, so a node with a different ID has to be made through the
        /// copy constructor.
        /// </summary>
        private uint m_id;
        private uint m_type;
        /// <summary>
        /// The sign of the product of its X, Y and Z components is the mirror factor passed down
        /// the variation build. For example, (1, -1, 1) gives -1 and (-1, -1, 1) gives +1, and any
        /// zero component gives 0.
        /// </summary>
        private XYZ m_skalierung;
        private XYZ m_rotation;
        private double m_einbauhoehe;
        private double m_bezugshoehe;
        private double m_wandabstand;

        private SceneObject m_defaultSceneObject;

        /// <summary>
        /// The four collections are created here and never replaced inside this class, so their
        /// getters never return null and content is added through them after construction.
        /// </summary>
        private HatGeoObjectCollection m_children = new HatGeoObjectCollection();
        private HatBaugruppeCollection m_baugruppes = new HatBaugruppeCollection();

        private BaugruppeCollection m_pinBaugruppes = new BaugruppeCollection();
        private BaugruppeCollection m_PinOptionalBaugruppes = new BaugruppeCollection();
        #endregion

        /// <summary>
        /// All collections start empty. The XYZ arguments are stored as given, and infoText
        /// defaults to null.
        /// </summary>
        public GeoObject(uint id , uint type , XYZ rotation , XYZ skalierung , double einbauhoehe , double bezugshoehe , double wandabstand , string infoText = null)
        {
            this.m_id = id;
            this.m_type = type;
            this.m_skalierung = skalierung;
            this.m_rotation = rotation;
            this.m_einbauhoehe = einbauhoehe;
            this.m_bezugshoehe = bezugshoehe;
            this.m_wandabstand = wandabstand;

            this.InfoText = infoText;
        }
        /// <summary>
        /// Takes all scalar settings, InfoText and Artikelnummer from geoObject under a new id.
        /// Children, Baugruppes, both pin lists and DefaultSceneObject are not taken over, so the
        /// new node starts with empty collections and no scene object.
        /// </summary>
        public GeoObject(uint id, GeoObject geoObject)
        {
            this.m_id = id;
            this.m_type = geoObject.Type;
            this.m_skalierung = geoObject.Skalierung;
            this.m_rotation = geoObject.Rotation;
            this.m_einbauhoehe = geoObject.Einbauhoehe;
            this.m_bezugshoehe = geoObject.Bezugshoehe;
            this.m_wandabstand = geoObject.Wandabstand;

            this.InfoText = geoObject.InfoText;
            this.Artikelnummer = geoObject.Artikelnummer;
            // Replaces the two vector assignments made above with XYZ objects constructed from the
            // source's vectors.
            this.m_skalierung = new XYZ(geoObject.Skalierung);
            this.m_rotation = new XYZ(geoObject.Rotation);
        }   
        #region Properties

        public uint ID
        {
            get
            {
                return this.m_id;
            }
        }
        /// <summary>
        /// Type is writable after construction, unlike ID, Skalierung and Rotation.
        /// </summary>
        public uint Type
        {
            get
            {
                return this.m_type;
            }
            set
            {
                this.m_type = value;
            }
        }

        public XYZ Skalierung
        {
            get
            {
                return this.m_skalierung;
            }
        }
        public XYZ Rotation
        {
            get
            {
                return this.m_rotation;
            }
        }

        public double Einbauhoehe
        {
            get
            {
                return this.m_einbauhoehe;
            }
            set
            {
                this.m_einbauhoehe = value;
            }
        }
        public double Bezugshoehe
        {
            get
            {
                return this.m_bezugshoehe;
            }
            set
            {
                this.m_bezugshoehe = value;
            }
        }
        public double Wandabstand
        {
            get
            {
                return this.m_wandabstand;
            }
            set
            {
                this.m_wandabstand = value;
            }
        }
        /// <summary>
        /// Live collection: adding to it changes what Build, HasGeometriegruppe and the other
        /// queries visit.
        /// </summary>
        public HatGeoObjectCollection Children
        {
            get
            {
                return this.m_children;
            }
        }
        public HatBaugruppeCollection Baugruppes
        {
            get
            {
                return this.m_baugruppes;
            }
        }

        public BaugruppeCollection PinBaugruppes
        {
            get
            {
                return this.m_pinBaugruppes;
            }
        }
        public BaugruppeCollection OptionalPinBaugruppes
        {
            get
            {
                return this.m_PinOptionalBaugruppes;
            }
        }

        internal SceneObject DefaultSceneObject
        {
            get
            {
                return this.m_defaultSceneObject;
            }
            set
            {
                this.m_defaultSceneObject = value;
            }
        }

        public string InfoText { get; set; }

        public String Artikelnummer { get; set; }

        #endregion


        #region Methods
        /// <summary>
        /// Plain path: equivalent to Build(data, false), which builds children and assemblies
        /// through their own plain Build methods.
        /// </summary>
        public global::Priteza.Geom3D.Objects3d.Object3D Build(BuildData data)
        {
            return Build(data, false);
        }

        /// <summary>
        /// Variation-aware build for a node inside a larger chain. Every child or assembly receives
        /// the incoming transform multiplied by this node's matrix, and the incoming sign
        /// multiplied by this node's scale sign. When neither collection has entries, the result is
        /// an empty group with no Transform, only the Tag.
        /// </summary>
        public global::Priteza.Geom3D.Objects3d.Object3D Build(BuildData data, TransformableObject3DPart parent, Matrix4D transform , int sign)
        {
            Object3DGroup result = new Object3DGroup();
            if (this.Children.Count > 0)
            {
                foreach (HatGeoObject child in this.Children)
                {
                    // Example: an incoming sign of -1 and a scale of (2, 2, -1) give -1 * -1 = +1
                    // for the child, so two mirrorings cancel out.
                    result.Children.Add(child.Build(data, parent, transform * this.BuildMatrix() , sign * Math.Sign(m_skalierung.X * m_skalierung.Y * m_skalierung.Z)));
                }
                result.Transform = this.BuildMatrix();
            }

            else if (this.Baugruppes.Count > 0)
            {
                // Stored before any assembly is built so the nested build can read the owning node
                // from BuildData. Nothing here resets it, so after the call it names the last
                // GeoObject whose assemblies were built.
                data.GeoObject = this;
                foreach (HatBaugruppe hatBaug in this.Baugruppes)
                {
                    Object3D BGObject;
                    // Only ArgumentOutOfRangeException is absorbed. It becomes an empty group, so
                    // one failing assembly does not abort its siblings and the result keeps one
                    // child per assembly. Any other exception leaves the method.
                    try
                    {
                        BGObject = hatBaug.Build(data, parent, transform * this.BuildMatrix(), sign * System.Math.Sign(m_skalierung.X * m_skalierung.Y * m_skalierung.Z), null);
                    }
                    catch (System.ArgumentOutOfRangeException)
                    {
                        BGObject = new Object3DGroup();
                    }
                    result.Children.Add(BGObject);
                }
                // This overload sets the local transform on both the Baugruppe branch and the
                // children branch.
                result.Transform = this.BuildMatrix();
            }

            // Set on every path, including the empty case, e.g. "GeoObjectID: 17" for ID 17.
            result.Tag = "GeoObjectID: " + ID;
            return result;
        }

        /// <summary>
        /// With useVariations false, children and assemblies use their plain Build. With true, this
        /// node starts a new variation chain: the parent part is null, the transform starts from
        /// this node's own matrix instead of an incoming one, and the sign comes only from this
        /// node's scale. Unlike the chained overload, each assembly result is tagged with its
        /// Baugruppe name.
        /// </summary>
        public global::Priteza.Geom3D.Objects3d.Object3D Build(BuildData data,bool useVariations)
        {
            Object3DGroup result = new Object3DGroup();
            if (this.Children.Count > 0)
            {
                foreach (HatGeoObject child in this.Children)
                {
                    result.Children.Add(useVariations ? child.Build(data, null, this.BuildMatrix() , Math.Sign(m_skalierung.X * m_skalierung.Y * m_skalierung.Z)) : child.Build(data));
                }
                result.Transform = this.BuildMatrix();
            }

            else if (this.Baugruppes.Count > 0)
            {
                data.GeoObject = this;
                foreach (HatBaugruppe hatBaug in this.Baugruppes)
                {
                    Object3D BGObject;
                    try
                    {
                        BGObject = useVariations ? hatBaug.Build(data, null, this.BuildMatrix(), Math.Sign(m_skalierung.X * m_skalierung.Y * m_skalierung.Z), null) : hatBaug.Build(data);
                    }
                    catch (System.ArgumentOutOfRangeException)
                    {
                        BGObject = new Object3DGroup(); 
                    }
                    // Overwrites any tag the assembly set. It also names the empty fallback group
                    // and the untagged placeholder group that the rotation/translation branch of
                    // HatBaugruppe.Build returns.
                    BGObject.Tag = hatBaug.Baugruppe.ToString();
                    result.Children.Add(BGObject);
                }
                result.Transform = this.BuildMatrix();
            }

            result.Tag = "GeoObjectID: " + ID;
            return result;
        }

        #endregion

        /// <summary>
        /// Pin assemblies first, then optional ones. With no optional entries the live
        /// PinBaugruppes collection itself is returned, so changes to that result change this node.
        /// The other two cases return a new collection. The optional list is copied while holding a
        /// lock on that collection, so code that locks the same collection while changing it cannot
        /// interleave with the copy.
        /// </summary>
        public BaugruppeCollection AllPinBaugruppes
        {
            get
            {
                if (this.OptionalPinBaugruppes.Count == 0)
                {
                    return this.PinBaugruppes;
                }
                else
                {
                    if (this.PinBaugruppes.Count == 0)
                    {
                        BaugruppeCollection onlyOptionalBaugruppeCollection = new BaugruppeCollection();
                        lock (this.OptionalPinBaugruppes)
                        {
                            onlyOptionalBaugruppeCollection.AddRange(this.OptionalPinBaugruppes);
                        }
                        return onlyOptionalBaugruppeCollection;
                    }
                    else
                    {
                        BaugruppeCollection allPinBaugruppes = new BaugruppeCollection();
                        allPinBaugruppes.AddRange(this.PinBaugruppes);
                        lock (this.OptionalPinBaugruppes)
                            allPinBaugruppes.AddRange(this.OptionalPinBaugruppes);
                        return allPinBaugruppes;
                    }
                }
            }
        }
        /// <summary>
        /// Resolves each pin assembly to its current variant for data and asks that variant for a
        /// pin of the given type. Only the first pin found per resolved variant is kept. For
        /// example, if entries A and B both resolve to variant C and both yield pins, the map holds
        /// only C with A's pin. mapBaugruppes is always a new, non-null dictionary, and the return
        /// value is true when it has at least one entry.
        /// </summary>
        public bool GetPinBaugruppe(PinTyp type, BuildData data, out Dictionary<Baugruppe, Pin> mapBaugruppes)
        {
            mapBaugruppes = new Dictionary<Baugruppe, Pin>();

            foreach (Baugruppe baug in this.AllPinBaugruppes)
            {
                Baugruppe current = baug.GetCurrentBaugrupe(data);

                Pin pin = current.GetPin(type, data);
                if (pin != null)
                {
                    if (!mapBaugruppes.ContainsKey(current))
                        mapBaugruppes.Add(current, pin);
                }
            }
            return mapBaugruppes.Count > 0;

        }
 
        /// <summary>
        /// Depth-first search that checks assemblies (resolved to their current variant) before
        /// children and stops at the first match. Pin assemblies are not searched. data.GeoObject
        /// is set to this node first, and a child that is visited sets it again to itself, so it is
        /// not restored when the search returns.
        /// </summary>
        public Boolean HasGeometriegruppe(String geometriegruppe, BuildData data)
        {
            data.GeoObject = this;
            foreach (HatBaugruppe baugruppe in this.Baugruppes)
            {
                if (baugruppe.Baugruppe.GetCurrentBaugrupe(data).HasGeometriegruppe(geometriegruppe, data))
                {
                    return true;
                }
            }
            foreach (HatGeoObject geoObject in this.Children) {
                if (geoObject.GeoObject.HasGeometriegruppe(geometriegruppe, data))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same search order as HasGeometriegruppe, but data.GeoObject is not written here.
        /// GetCurrentBaugrupe therefore sees whatever node BuildData last stored.
        /// </summary>
        public Boolean HasSelectivePunkts(BuildData data)
        {
            foreach (HatBaugruppe baugruppe in this.Baugruppes)
            {
                if (baugruppe.Baugruppe.GetCurrentBaugrupe(data).HasSelectivePunkts(data))
                {
                    return true;
                }
            }
            foreach (HatGeoObject geoObject in this.Children)
            {
                if (geoObject.GeoObject.HasSelectivePunkts(data))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Appends to the caller's list in this order: all children recursively, then the current
        /// variant of each placed assembly, then each pin assembly as stored, without resolving its
        /// current variant. The method removes no duplicates, so an assembly reached twice is
        /// reported by each visit.
        /// </summary>
        internal void GetAllVarBGs(ArrayList result, BuildData data)
        {
            foreach (HatGeoObject objt in this.Children)
            {
                ((HatGeoObject)objt).GeoObject.GetAllVarBGs(result, data);
            }
            foreach (HatBaugruppe objt in this.Baugruppes)
            {
                ((HatBaugruppe)objt).Baugruppe.GetCurrentBaugrupe(data).GetAllVarBGs(result, data);
            }
            foreach (Baugruppe baug in AllPinBaugruppes)
            {
                baug.GetAllVarBGs(result, data);
            }
        }
        /// <summary>
        /// Uses each Baugruppe as stored, without GetCurrentBaugrupe, so no BuildData is needed.
        /// Checks assemblies, then pin assemblies, then children recursively, and returns at the
        /// first hit.
        /// </summary>
        internal bool HasOptionalBaugruppe(OptionalBaugruppeVariation variation)
        {
            foreach (HatBaugruppe bg in Baugruppes)
            {
                if (bg.Baugruppe.HasOptionalBaugruppe(variation))
                    return true;
            }
            foreach (Baugruppe bg in AllPinBaugruppes)
            {
                if (bg.HasOptionalBaugruppe(variation))
                    return true;
            }
            foreach (HatGeoObject hatGeo in Children)
            {
                if (hatGeo.GeoObject.HasOptionalBaugruppe(variation))
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// GeoObjectMap entspricht einer KeyValuePair<id , GeoObject>
    /// </summary>
    public class GeoObjectMap : System.Collections.DictionaryBase
    {
        /// <summary>
        /// Backed by the Hashtable inside DictionaryBase, so keys are boxed UInt32 values and
        /// entries have no defined order.
        /// </summary>
        public GeoObjectMap()
        {
        }
        /// <summary>
        /// Reading a key that is not present returns null instead of throwing. Assigning adds the
        /// key or replaces its value.
        /// </summary>
        public GeoObject this[UInt32 key]
        {
            get
            {
                return (GeoObject)Dictionary[key];
            }
            set
            {
                Dictionary[key] = value;
            }
        }
        /// <summary>
        /// Throws ArgumentException when the key already exists. Use the indexer to replace an
        /// entry.
        /// </summary>
        public void Add(UInt32 key, GeoObject value)
        {
            Dictionary.Add(key, value);
        }
        public bool Contains(UInt32 key)
        {
            return Dictionary.Contains(key);
        }
        public void Remove(UInt32 key)
        {
            Dictionary.Remove(key);
        }
        public ICollection Keys
        {
            get
            {
                return (Dictionary.Keys);
            }
        }
        public ICollection Values
        {
            get
            {
                return (Dictionary.Values);
            }
        }

        /// <summary>
        /// Scans the stored GeoObjects' own IDs, not the keys, so a value stored under a different
        /// key still counts. Returns 0 for an empty map; for IDs 3, 9 and 5 it returns 9.
        /// </summary>
        public UInt32 GetMaxID()
        {
            UInt32 maxID = 0;

            foreach (var valuePair in Dictionary.Values)
            {
                GeoObject geoObject = (GeoObject)valuePair;

                if (geoObject.ID > maxID)
                    maxID = geoObject.ID;
            }

            return maxID;

        }
    }
    /// <summary>
    /// Places one Baugruppe with its own translation, rotation and scale. The wrapper group gets
    /// the matrix, and a negative scale sign flips it.
    /// </summary>
    [Serializable]
    public class HatBaugruppe : TransformationMaker, ITranslation, IRotation , ISkalierung
    {
        private Baugruppe m_Baugruppe;
        private XYZ m_skalierung;
        private XYZ m_rotation;
        private XYZ m_translation;
        /// <summary>
        /// child, translation, rotation and skalierung are stored as given and cannot be replaced
        /// later, because the class has no setters.
        /// </summary>
        public HatBaugruppe(Baugruppe child, XYZ translation , XYZ rotation , XYZ skalierung)
        {
            m_Baugruppe = child;
            m_translation = translation;
            m_rotation = rotation;
            m_skalierung = skalierung;
        }

        public Baugruppe Baugruppe
        {
            get
            {
                return m_Baugruppe;
            }
        }

        public XYZ Skalierung
        {
            get
            {
                return m_skalierung;
            }
        }
        public XYZ Rotation
        {
            get
            {
                return m_rotation;
            }
        }
        public XYZ Translation
        {
            get
            {
                return m_translation;
            }
        }

        #region Methods
        /// <summary>
        /// Plain build of the assembly, with auspraegung_Key passed through to Baugruppe.Build. A
        /// chosen rotation or translation variation is attached as a clone to the result group
        /// after its transform is compiled. When DrametroObject has geometry transformation items,
        /// every variation of the assembly is then applied in reverse order, before the local
        /// wrapper, matrix and flip are added.
        /// </summary>
        public global::Priteza.Geom3D.Objects3d.Object3D Build(BuildData data, uint auspraegung_Key = 0)
        {
            Object3DGroup objectGroup = new Object3DGroup();
            global::Priteza.Geom3D.Objects3d.Object3D result;

            result = this.Baugruppe.Build(data , auspraegung_Key);

            if (this.Baugruppe.Variations.Count > 0)
            {
                //Prüft auf einzige Rotation oder Translation
                GeoVariation geoVariation = this.Baugruppe.Variations.FirstOrDefault(v => v.TransformationType == TransformationTypes.Rotation || v.TransformationType == TransformationTypes.Translation);
                // The default is the first rotation or translation variation. When DrametroObject
                // is present and LeftRight is not empty, a rotation or translation variation whose
                // VarAuswahl equals LeftRight replaces it. If none matches, the first one stays.
                if (geoVariation != null)
                {
                    //Wenn eine einzige Variation Rotation oder Translation existiert
                    if (data.DrametroObject != null && data.DrametroObject.LeftRight != "")
                    {
                        foreach (GeoVariation variation in this.Baugruppe.Variations.Where(v => v.TransformationType == TransformationTypes.Rotation || v.TransformationType == TransformationTypes.Translation))
                        {
                            if (data.DrametroObject.LeftRight == variation.VarAuswahl)
                            {
                                geoVariation = variation;
                                break;
                            }
                        }
                    }
                    Object3DGroup group = result as Object3DGroup;
                    // Every candidate chosen above is a rotation or translation, so this test
                    // holds whenever the block is reached.
                    if (geoVariation.TransformationType == TransformationTypes.Rotation || geoVariation.TransformationType == TransformationTypes.Translation)
                    {
                        group.CompileTransform();
                        // A clone is attached, so later changes on the group's variation do not
                        // reach the shared definition in Baugruppe.Variations.
                        group.GeoVariation = geoVariation.Clone();
                    }
                    
                }
            }

            if (this.Baugruppe.Variations.Count > 0)
            {
                // This reads data.DrametroObject without a null check, although the block above guards
                // against null. Geometry transformation variations are applied in reverse
                // declaration order.
                if (data.DrametroObject.GeometryTransformationVariationItems.Count > 0)
                {
                    result.CompileTransform();
                    // A copy is reversed, so the order in Baugruppe.Variations itself stays as
                    // declared.
                    List<GeoVariation> geoVariations = new List<GeoVariation>(this.Baugruppe.Variations);
                    geoVariations.Reverse();
                    Priteza.Datamodel.drametro.Geo.GeoGeometryTransformation.ApplyGeoVariation(data, geoVariations, result);
                }
            }

            objectGroup.Children.Add(result);

            objectGroup.Transform = this.BuildMatrix();

            // Mirroring is applied on the wrapper group after its matrix is set: CompileTransform
            // runs first, then Flip with a default-constructed Vector3D. The same two steps recur
            // in the other HatBaugruppe and HatGeometrie build paths.
            if (this.Skalierung.Sign() < 0)
            {
                objectGroup.CompileTransform();
                objectGroup.Flip(new Vector3D());
            }
            objectGroup.Tag = this.Baugruppe.ToString();
            return objectGroup;
        }

        /// <summary>
        /// Chained build with three outcomes. With no variations, the subtree is built under the
        /// same parent and wrapped. With a chosen rotation or translation variation, the subtree is
        /// moved into a new TransformableObject3DPart and only an empty placeholder is returned.
        /// Otherwise, the subtree is built under the same parent and the assembly's own variations
        /// are applied to it in declaration order. The variation list handed down always holds this
        /// assembly's variations before those of its ancestors.
        /// </summary>
        public global::Priteza.Geom3D.Objects3d.Object3D Build(BuildData data, TransformableObject3DPart parent, Matrix4D transform, int sign, List<GeoVariation> parentGeoVariations)
        {
            Object3DGroup objectGroup = new Object3DGroup();
            Object3D result;

            // The early return leaves this group without a Tag. The parent list is copied, so the
            // nested build cannot change the caller's list.
            if (this.Baugruppe.Variations.Count == 0)
            {
                List<GeoVariation> allParentGeoVariations = new List<GeoVariation>();
                allParentGeoVariations.AddRange(parentGeoVariations ?? new List<GeoVariation>());

                objectGroup.Children.Add(this.Baugruppe.Build(data, parent, transform * this.BuildMatrix(),sign * System.Math.Sign(m_skalierung.X * m_skalierung.Y * m_skalierung.Z) , allParentGeoVariations));
                objectGroup.Transform = this.BuildMatrix();

                if (this.Skalierung.Sign() < 0)
                {
                    objectGroup.CompileTransform();
                    objectGroup.Flip(new Vector3D());
                }

                return objectGroup;
            }

            //Prüft auf einzige Rotation oder Translation
            GeoVariation geometryVariation = this.Baugruppe.Variations.FirstOrDefault(v => v.TransformationType == TransformationTypes.Rotation || v.TransformationType == TransformationTypes.Translation);

            // Falls back to the first variation of any type. That choice leads to the last branch
            // below.
            if (geometryVariation == null)
            {
                geometryVariation = this.Baugruppe.Variations.FirstOrDefault();
            }


            // Unlike the plain overload, this scans every variation, so a LeftRight match can
            // replace a rotation with another type. For example, with [Rotation R, other X with
            // VarAuswahl "L"] and LeftRight "L", X is chosen and the build takes the last branch.
            if (data.DrametroObject != null && data.DrametroObject.LeftRight != "")
            {
                foreach (GeoVariation variation in this.Baugruppe.Variations)
                {
                    if (data.DrametroObject.LeftRight == variation.VarAuswahl)
                    {
                        geometryVariation = variation;
                        break;
                    }
                }
            }

            // A rotation or translation variation moves this subtree into a separate transformable
            // part that is cached on DrametroObject. The returned group only carries the local matrix
            // and no geometry, so the subtree is not drawn twice in the normal hierarchy. If
            // DrametroObject is null, the part is built but not kept.
            if (geometryVariation.TransformationType == TransformationTypes.Rotation || geometryVariation.TransformationType == TransformationTypes.Translation)
            {
                //Wenn eine einzige Variation Rotation oder Translation existiert
                TransformableObject3DPart newParent = new TransformableObject3DPart(new Object3DGroup(), geometryVariation, parent);

                // Own variations come first. For own [a, b] and parent [c] the list is [a, b, c].
                // It is applied in that order below and passed to the nested build, so deeper
                // assemblies see all three.
                List<GeoVariation> allParentGeoVariations = new List<GeoVariation>();
                if (this.Baugruppe.Variations != null)
                {
                    allParentGeoVariations.AddRange(this.Baugruppe.Variations);
                }
                if (parentGeoVariations != null)
                {
                    allParentGeoVariations.AddRange(parentGeoVariations);
                }

                // newParent becomes the parent part for the nested build, so deeper rotation or
                // translation variations attach beneath this part instead of beside it.
                Object3D subObject = this.Baugruppe.Build(data, newParent, transform * this.BuildMatrix(), sign * Math.Sign(m_skalierung.X * m_skalierung.Y * m_skalierung.Z), allParentGeoVariations);

                Object3DGroup subObjectGroup = new Object3DGroup();
                subObjectGroup.Children.Add(subObject);
                subObjectGroup.Transform = this.BuildMatrix();
                subObjectGroup.CompileTransform();
                // Each variation in the combined list is applied to the wrapped subtree one at a
                // time, in list order.
                foreach (GeoVariation v in allParentGeoVariations)
                {
                    Priteza.Datamodel.drametro.Geo.GeoGeometryTransformation.ApplyGeoVariation(data, v, subObjectGroup);
                }

                // The built geometry exists only inside newParent.Object3D. The group returned
                // further down carries none of it.
                newParent.Object3D.Children.Add(subObjectGroup);

                // Receives this level's matrix, the incoming transform, the sign and the full
                // variation list, all of which the part needs in addition to its geometry.
                newParent.CompileTransformExtend(this.BuildMatrix(), transform, sign, data, allParentGeoVariations);

                if (data.DrametroObject != null)
                {
                    // Collected on DrametroObject so the parts can be found after the build.
                    data.DrametroObject.CachedTransformableParts.Add(newParent);
                }

                // Group is not translated, so return empty Group
                Object3DGroup groupResult = new Object3DGroup();
                // The placeholder has no Tag of its own. GeoObject.Build(data, true) names it
                // afterwards, while the chained GeoObject overload leaves it untagged.
                groupResult.Transform = this.BuildMatrix();

                return groupResult;
            }
            else
            {
                // The combined list goes only to the nested build. Only this assembly's own
                // variations are applied to the result below.
                List<GeoVariation> allParentGeoVariations = new List<GeoVariation>();
                if (this.Baugruppe.Variations != null)
                {
                    allParentGeoVariations.AddRange(this.Baugruppe.Variations);
                }
                if (parentGeoVariations != null)
                {
                    allParentGeoVariations.AddRange(parentGeoVariations);
                }

                result = this.Baugruppe.Build(data, parent, transform * this.BuildMatrix(), sign * System.Math.Sign(m_skalierung.X * m_skalierung.Y * m_skalierung.Z) , allParentGeoVariations);

                // This branch is reached only with at least one variation, so the block always
                // runs here.
                if (this.Baugruppe.Variations.Count > 0)
                {
                    result.CompileTransform();

                    // Declaration order, whereas the plain overload applies the reversed list.
                    foreach (GeoVariation geoVariation in this.Baugruppe.Variations)
                    {
                        Priteza.Datamodel.drametro.Geo.GeoGeometryTransformation.ApplyGeoVariation(data, geoVariation, result);
                    }
                }

                objectGroup.Children.Add(result);
                objectGroup.Transform = this.BuildMatrix();

                if (this.Skalierung.Sign() < 0)
                {
                    objectGroup.CompileTransform();
                    objectGroup.Flip(new Vector3D());
                }

                // Tags the wrapper with the assembly's name. The null-conditional yields a null
                // Tag if no Baugruppe was given.
                objectGroup.Tag = this.Baugruppe?.ToString();
                return objectGroup;
            }
        }
        #endregion

       
    }

    /// <summary>
    /// Typed list over the non-generic CollectionBase. The typed members cast each element to
    /// HatBaugruppe.
    /// </summary>
    [Serializable]
    public class HatBaugruppeCollection : System.Collections.CollectionBase
    {
        public HatBaugruppeCollection() { }
        public HatBaugruppe this[int index]
        {
            get
            {
                return ((HatBaugruppe)List[index]);
            }
            set
            {
                List[index] = value;
            }
        }
        public int Add(HatBaugruppe item)
        {
            return List.Add(item);
        }
        /// <summary>
        /// Goes straight to InnerList, so elements are not type-checked. Reading an element that is
        /// not a HatBaugruppe through the indexer, or through a foreach over HatBaugruppe as in
        /// GeoObject, throws InvalidCastException.
        /// </summary>
        public void AddRange(System.Collections.ICollection collection)
        {
            InnerList.AddRange(collection);
        }

        public bool Contains(HatBaugruppe value)
        {
            return List.Contains(value);
        }
        public int IndexOf(HatBaugruppe value)
        {
            return List.IndexOf(value);
        }
        public void Insert(int index, HatBaugruppe value)
        {
            List.Insert(index, value);
        }
        public void Remove(HatBaugruppe value)
        {
            List.Remove(value);
        }
    }

    /// <summary>
    /// One geometry id placed with a material, a group name used for material overrides and
    /// searches, and a local translation, rotation and scale. Material and Geometriegruppe can be
    /// changed after construction, while the transform vectors cannot.
    /// </summary>
    [Serializable]
    public class HatGeometrie : TransformationMaker, ITranslation, IRotation, ISkalierung
    {
        private Material m_material;
        private readonly UInt32 m_geometrieId;
        private String m_geometriegruppe;
        private readonly XYZ m_skalierung;
        private readonly XYZ m_rotation;
        private readonly XYZ m_translation;

        public HatGeometrie(UInt32 geomId, Material material, String geometriegruppe, XYZ translation, XYZ rotation, XYZ skalierung)
        {
            this.m_geometrieId = geomId;
            this.m_material = material;
            this.m_geometriegruppe = geometriegruppe;
            this.m_translation = translation;
            this.m_rotation = rotation;
            this.m_skalierung = skalierung;
        }

        public Material Material
        {
            get
            {
                return this.m_material;
            }
            set
            {
                this.m_material = value;
            }
        }

        public UInt32 GeometrieID
        {
            get
            {
                return m_geometrieId;
            }
        }

        /// <summary>
        /// Must be assigned before Build, because Build reads Geometrie.Variation_ID without a null
        /// check.
        /// </summary>
        public Drametro.Geo.Geometrie Geometrie { get; set; }

        public String Geometriegruppe
        {
            get
            {
                return m_geometriegruppe;
            }
            set
            {
                m_geometriegruppe = value;
            }
        }
        public XYZ Skalierung
        {
            get
            {
                return m_skalierung;
            }
        }
        public XYZ Rotation
        {
            get
            {
                return m_rotation;
            }
        }
        public XYZ Translation
        {
            get
            {
                return m_translation;
            }
        }

        /// <summary>
        /// Turns the geometry id into a mesh with a material. The DB supplies per-object flags and
        /// the mesh, and DrametroObject can override the material by Geometriegruppe. The mesh gets
        /// texture coordinates and automatic mapping when the material needs them, and the result
        /// is wrapped in a MaterialObejct3D with the local matrix, an optional compile and a mirror
        /// flip.
        /// </summary>
        public global::Priteza.Geom3D.Objects3d.Object3D Build(BuildData data)
        {
            // The id is checked in MapGeometry first, so an id missing from that map continues to
            // the cache lookup instead of throwing here.
            if (data.DB.MapGeometry.ContainsKey(GeometrieID) && data.DB.MapGeometry[GeometrieID].GeometryType == 5)
            {
                return new global::Priteza.Geom3D.Objects3d.Object3DGroup(); // Skip Backdrops
            }
            // These calls dereference data.DrametroObject, while the material lookup below checks it
            // for null; a null DrametroObject fails here first.
            bool allowDoubleSide = data.DB.AllowDoubleSide(data.DrametroObject.ID);
            bool needRebuildNormals = data.DB.NeedRebuildNormals(data.DrametroObject.ID);
            bool flipNormalsAndFaces = data.DB.NeedFlipNormalsAndFaces(data.DrametroObject.ID);
            double? smoothingParameter = data.DB.GetSmoothingParameter(data.DrametroObject.ID);

            // The double-side, normal-rebuild and smoothing settings of the owning object are
            // passed to the cache lookup.
            IndexedFaceSet geometry = data.DB.GeometryCache.GetIndexedFaceSet(GeometrieID, allowDoubleSide, needRebuildNormals, smoothingParameter);

            // FlipFaces can run twice for the same mesh: once here for the object-wide flag and
            // again below for the per-part entry when both hold.
            if (flipNormalsAndFaces)
                geometry.FlipFaces();
            Material material = this.Material;

            // An override wins only when the map has the group key and its value is not null. A
            // null entry keeps this HatGeometrie's own Material.
            if (data.DrametroObject != null && data.DrametroObject.MapGeometriegruppeToMaterial.ContainsKey(this.Geometriegruppe))
            {
                Material geometriegruppenMaterial = data.DrametroObject.MapGeometriegruppeToMaterial[this.Geometriegruppe];
                if (geometriegruppenMaterial != null)
                {
                    material = geometriegruppenMaterial;
                }
            }

            // The per-part decision is keyed by object id, geometry id and the DB model version.
            if (data.DB.FlipObjectPart(data.DrametroObject.ID, GeometrieID, data.DB.DBModellVersion))
            {
                geometry.FlipFaces();
            }

            // Texture coordinates are generated only when the mesh has none and the chosen
            // material has a texture. All of them are set to Point2D.Zero.
            if (geometry.TexCoords == null)
            {
                if (material.Texture != null)
                {
                    //Generate artificial Texcoords to enable Texture
                    geometry.AddTexCoords(global::Priteza.Geom2D.Point2D.Zero);
                }
            }

            global::Priteza.Datamodel.Materials.Material datamodelMaterial = material.ToDatamodelMaterial(data);

            // Checked on the converted material, so an override from the group map is what
            // decides.
            if (NeedApplyMapping(datamodelMaterial))
            {
                global::Priteza.Geom3D.GeometryBuilder.ApplyAutoMappingIfNeeded(geometry);
            }

            // Example tag: group "Front" with id 12 gives "Front;  GeometryID: 12", with two
            // spaces, because "; " and " GeometryID" are joined.
            global::Priteza.Geom3D.Objects3d.MaterialObejct3D group = new MaterialObejct3D(datamodelMaterial, geometry)
            {
                AllowDoubleSide = geometry.AllowDoubleSide,
                Transform = this.BuildMatrix(),
                Tag = this.Geometriegruppe + "; " + " GeometryID: " + this.GeometrieID
            };

            // A mesh that belongs to a variation gets its transform compiled. The mirror block
            // below may call CompileTransform a second time.
            if (this.Geometrie.Variation_ID > 0)
            {
                group.CompileTransform();
            }
            if (this.Skalierung.Sign() < 0)
            {
                group.CompileTransform();
                group.Flip(new Vector3D());
            }

            // The part data is attached only in integration mode, which is a static flag on
            // DrametroObject, not a per-object setting.
            if (DrametroObject.IntegrationMode)
            {
                group.Tag2 = new Priteza.Datamodel.drametro.Geo.DrametroObjectPartData(GeometrieID, material);
            }

            return group;
        }

        /// <summary>
        /// Returns true as soon as any of the seven texture maps is set. The order of the tests
        /// does not change the result.
        /// </summary>
        private bool NeedApplyMapping(global::Priteza.Datamodel.Materials.Material datamodelMaterial)
        {
            if (datamodelMaterial.BumpMap != null)
                return true;
            if (datamodelMaterial.DiffuseMap != null)
                return true;
            if (datamodelMaterial.DisplacementMap != null)
                return true;
            if (datamodelMaterial.GlossinessMap != null)
                return true;
            if (datamodelMaterial.NormalMap != null)
                return true;
            if (datamodelMaterial.ReflectionMap != null)
                return true;
            if (datamodelMaterial.AmbientOcclusionMap != null)
                return true;

            return false;
        }
    }

    /// <summary>
    /// Same wrapper as HatBaugruppeCollection for HatGeometrie. AddRange also skips the type check,
    /// and reading a foreign element through the typed indexer throws InvalidCastException.
    /// </summary>
    [Serializable]
    public class HatGeometrieCollection : System.Collections.CollectionBase
    {
        public HatGeometrieCollection() { }
        public HatGeometrie this[int index]
        {
            get
            {
                return ((HatGeometrie)List[index]);
            }
            set
            {
                List[index] = value;
            }
        }
        public int Add(HatGeometrie item)
        {
            return List.Add(item);
        }
        public void AddRange(System.Collections.ICollection collection)
        {
            InnerList.AddRange(collection);
        }
        public bool Contains(HatGeometrie value)
        {
            return List.Contains(value);
        }
        public int IndexOf(HatGeometrie value)
        {
            return List.IndexOf(value);
        }
        public void Insert(int index, HatGeometrie value)
        {
            List.Insert(index, value);
        }
        public void Remove(HatGeometrie value)
        {
            List.Remove(value);
        }
    }

    /// <summary>
    /// Places a GeoObject with translation and rotation only. It has no scale, so mirroring comes
    /// solely from the GeoObject's own Skalierung.
    /// </summary>
    [Serializable]
    public class HatGeoObject : TransformationMaker, ITranslation, IRotation
    {
        private GeoObject m_geoObject;
        private XYZ m_rotation;
        private XYZ m_translation;
        public HatGeoObject(GeoObject geoObject , XYZ translation , XYZ rotation)
        {
            this.m_geoObject = geoObject;
            m_rotation = rotation;
            m_translation = translation;
        }
        public GeoObject GeoObject
        {
            get
            {
                return this.m_geoObject;
            }
        }

        public uint SetMember_ID { get; set; }

        public XYZ Rotation
        {
            get
            {
                return m_rotation;
            }
        }
        public XYZ Translation
        {
            get
            {
                return m_translation;
            }
        }

        #region Methods
        /// <summary>
        /// Plain build. The wrapper carries the same "GeoObjectID: n" tag as the group the
        /// GeoObject returns, so two nested groups share that tag.
        /// </summary>
        public global::Priteza.Geom3D.Objects3d.Object3D Build(BuildData data)
        {
            Object3DGroup tmpObject = new Object3DGroup();

            tmpObject.Children.Add(this.GeoObject.Build(data));

            tmpObject.Transform = this.BuildMatrix();

            tmpObject.Tag = "GeoObjectID: " + this.GeoObject.ID;

            return tmpObject;
        }
        /// <summary>
        /// This placement's matrix goes both into the accumulated transform handed to the GeoObject
        /// and onto the wrapper's Transform. The sign is passed on unchanged because the placement
        /// has no scale of its own.
        /// </summary>
        public new global::Priteza.Geom3D.Objects3d.Object3D Build(BuildData data, TransformableObject3DPart parent, Matrix4D transform, int sign)
        {
            Object3DGroup tmpObject = new Object3DGroup();

            tmpObject.Children.Add(this.GeoObject.Build(data, parent, transform * this.BuildMatrix(), sign));

            tmpObject.Transform = this.BuildMatrix();

            tmpObject.Tag = "GeoObjectID: " + this.GeoObject.ID;

            return tmpObject;
        }
        #endregion

    }
    /// <summary>
    /// Same wrapper as HatBaugruppeCollection for HatGeoObject. GeoObject.Build and the queries
    /// iterate it as HatGeoObject, so a foreign element added through AddRange throws
    /// InvalidCastException there.
    /// </summary>
    [Serializable]
    public class HatGeoObjectCollection : System.Collections.CollectionBase
    {
        public HatGeoObjectCollection() { }
        public HatGeoObject this[int index]
        {
            get
            {
                return ((HatGeoObject)List[index]);
            }
            set
            {
                List[index] = value;
            }
        }
        public int Add(HatGeoObject item)
        {
            return List.Add(item);
        }
        public void AddRange(System.Collections.ICollection collection)
        {
            InnerList.AddRange(collection);
        }
        public bool Contains(HatGeoObject value)
        {
            return List.Contains(value);
        }
        public int IndexOf(HatGeoObject value)
        {
            return List.IndexOf(value);
        }
        public void Insert(int index, HatGeoObject value)
        {
            List.Insert(index, value);
        }
        public void Remove(HatGeoObject value)
        {
            List.Remove(value);
        }
    }
}
