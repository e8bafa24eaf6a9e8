/*
 * Holds one catalog item of a furniture database: identifiers, texts, type key, shape profile,
 * price references and links to neighbouring items. From these it derives dimensions, left/right
 * handing, equipment checks and whether a size may be resized, while geometry, prices, carcase
 * sizes and thumbnails are handed to the static IDMDbBuilder from ExternalManagers, which must be
 * set up before those calls. Built geometry lives in a cache filled from outside through
 * SetGeometry and SetTransformableParts, and BuildGeometry falls back to that cache whenever
 * building is impossible or fails. Persistence pairs GetObjectData with the protected constructor
 * by entry name, and Clone reuses that path before deep-copying the price, option and variation
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Price;
using Priteza.Geom3D.Objects3d;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    /// <summary>
    /// Serialized through ISerializable, so only what GetObjectData writes and the protected
    /// constructor reads survives a round trip; both sides must use the same entry names.
    /// </summary>
    [Serializable]
    public class IDMObject : ISerializable
    {
        #region membership

        /// <summary>
        /// None means the side has not been worked out yet; the LeftRightHandingType getter then
        /// derives a side and stores it here, so later reads return the stored side until the
        /// setter changes it.
        /// </summary>
        private IDMLeftRightHandingTypes m_leftRightHandingType = IDMLeftRightHandingTypes.None;


        /// <summary>
        /// Door hinges position
        /// </summary>
        private IDMHingesPositionTypes m_hingesOutputType = IDMHingesPositionTypes.None;



        /// <summary>
        /// Last built geometry, filled through SetGeometry and serialized with the object;
        /// BuildGeometry returns this field rather than the builder's return value.
        /// </summary>
        protected Object3D m_cachedGeometry = null;
        /// <summary>
        /// Marked NonSerialized, so this is null after deserialization; the
        /// TemporaryTransformableParts getter creates the list again on first access.
        /// </summary>
        [NonSerialized]
        private List<TransformableObject3DPart> m_transformableParts = null;
        #endregion  membership

        public IDMObject()
        {

        }
        public IDMObject(string id)
        {
            ID = id;
        }
        #region Mmemebrship props

        virtual public string ID
        {
            get;
            set;
        }

        /// <summary>
        /// Joins the two parts with an underscore, e.g. series "12" and order number "A100" give
        /// "12_A100".
        /// </summary>
        public static string BuildID(string seriesID, string orderNumber)
        {
            return seriesID + "_" + orderNumber;
        }

        /// <summary>
        /// Formats the series number in decimal and reuses the string overload, so 12u and "A100"
        /// also give "12_A100".
        /// </summary>
        public static string BuildID(uint seriesID, string orderNumber)
        {
            return BuildID(seriesID.ToString(), orderNumber);
        }

        virtual public IDMProductGroup ProductGroup
        {
            get;
            set;
        }

        virtual public string OrderNumber
        {
            get;
            set;
        }
        virtual public string EAN_NUMBER
        {
            get;
            set;
        }
        virtual public string EDP_NUMBER
        {
            get;
            set;
        }

        public string ECO_MOBILIER /*EkoMobilier_id*/
        {
            get;
            set;
        }

        virtual public string Name
        {
            // Returns an empty string when there is no ItemText, but null when SHORT_TEXT is null
            // or empty, so callers must handle both results.
            get
            {
                if (ItemText == null)
                    return string.Empty;

                return ItemText.SHORT_TEXT?.FirstOrDefault();
            }

        }

        virtual public string ShortDescription
        {
            // Ends every short-text entry with "; " and a newline, e.g. ["A", "B"] gives "A; \nB;
            // \n"; a missing list gives an empty string.
            get
            {
                if (ItemText == null || ItemText.SHORT_TEXT == null)
                    return string.Empty;

                string res = string.Empty;
                foreach (var item in ItemText.SHORT_TEXT)
                {
                    res += item + "; \n";
                }

                return res;
            }
        }

        virtual public string Description
        {
            // Can still return null when ItemText exists without FULL_TEXT, which is why
            // IsSidePanelWithConnectedPlinthHeight checks for null before searching it.
            get
            {
                if (ItemText == null)
                    return string.Empty;

                return ItemText.FULL_TEXT;
            }
        }


        public IDMObject Parent
        {
            get;
            set;
        } = null;

        public List<IDMObject> Children
        {
            get;
            set;
        } = new List<IDMObject>();

        /// <summary>
        /// The setter is private; Clone gives the copy a new list holding the same restriction
        /// references.
        /// </summary>
        public List<IDMRestrictionRef> Restrictions
        {
            get;
            private set;
        } = new List<IDMRestrictionRef>();


        public string Hinge
        {
            get;
            set;
        }
        public string CONSTRUCTION_ID
        {
            get;
            set;
        }
        public string ITEM_IDENTIFICATION
        {
            get;
            set;
        }
        public UInt32 VOLUME
        {
            get;
            set;
        }
        public UInt32 WEIGHT
        {
            get;
            set;
        }
        public UInt32 NET_WEIGHT
        {
            get;
            set;
        }
        public object CATALOG_PAGE
        {
            get;
            set;
        }
        public string MODELING_GRAPHIC_ID
        {
            get;
            set;
        }
        public bool RANGE_DEPENDENT
        {
            get;
            set;
        }

        public IDMBasicProfile BasicProfile
        {
            get;
            set;
        }

        public IDMFrontDivisions FrontDivisions
        {
            get;
            set;
        }

        public IDMTypeKey TypeKey
        {
            get;
            set;
        }

        public IDMItemText ItemText
        {
            get;
            set;
        }

        public IDMTypeKeys BaseType
        {
            // Casts the numeric TK_TYPE straight to the enum, so a number without a named member
            // passes through unchanged; only a missing TypeKey gives Undefyned.
            get
            {
                if (TypeKey == null)
                    return IDMTypeKeys.Undefyned;

                return (IDMTypeKeys)TypeKey.TK_TYPE;
            }
        }

        public IDMTypeKeyClass TypeKeyClass
        {
            get
            {
                if (TypeKey == null)
                    return IDMTypeKeyClass.Unknown;

                return (IDMTypeKeyClass)TypeKey.TK_CLASS;
            }
        }

        public IDMFrontAppearanceTypes FrontAppearanceType
        {
            get
            {
                if (TypeKey == null)
                    return IDMFrontAppearanceTypes.Unknown;

                return (IDMFrontAppearanceTypes)TypeKey.TK_FRONT_APPEARANCE;
            }
        }

        /// <summary>
        /// Both list properties return null, not an empty list, when there is no TypeKey.
        /// </summary>
        public List<IDMInstallationInformationKey> InstallationInformationKeys
        {
            get
            {
                return TypeKey?.InstallationInformationKeys;
            }
        }

        public List<IDMEquipmentTypes> EquipmentTypes
        {
            get
            {
                return TypeKey?.EquipmentTypes;
            }
        }

        /// <summary>
        /// Every equipment method here returns false when either TypeKey or its TK_EQUIPMENTS list
        /// is missing, before asking the type key.
        /// </summary>
        public bool HasEquipment(IDMEquipmentTypes equipmentType)
        {
            if (TypeKey == null || TypeKey.TK_EQUIPMENTS == null)
                return false;

            return TypeKey.ContainsEquipment(equipmentType);
        }

        public bool HasEquipmentsAny(List<IDMEquipmentTypes> equipments)
        {
            if (TypeKey == null || TypeKey.TK_EQUIPMENTS == null)
                return false;

            return TypeKey.ContainsEquipmentsAny(equipments);
        }

        public bool HasEquipmentsAll(List<IDMEquipmentTypes> equipments)
        {
            if (TypeKey == null || TypeKey.TK_EQUIPMENTS == null)
                return false;

            return TypeKey.ContainsEquipmentsAll(equipments);
        }

        /// <summary>
        /// Removes equipment
        /// </summary>
        /// <param name="equipmentType"></param>
        /// <returns></returns>
        public bool RemoveEquipment(IDMEquipmentTypes equipmentType)
        {
            if (TypeKey == null || TypeKey.TK_EQUIPMENTS == null)
                return false;

            return TypeKey.RemoveEquipment(equipmentType);
        }

        /// <summary>
        /// Returns true whenever the guard passes, since the type key's AddEquipment reports
        /// nothing back.
        /// </summary>
        public bool AddEquipment(IDMEquipmentTypes equipmentType)
        {
            if (TypeKey == null || TypeKey.TK_EQUIPMENTS == null)
                return false;

            TypeKey.AddEquipment(equipmentType);

            return true;
        }

        /// <summary>
        /// Uses the same TK_EQUIPMENTS guard as the equipment methods, so it answers false whenever
        /// that list is null.
        /// </summary>
        public bool ContainsInstallationType(IDMInstallationInformationKey intallationType)
        {
            if (TypeKey == null || TypeKey.TK_EQUIPMENTS == null)
                return false;

            return TypeKey.ContainsInstallationType(intallationType);
        }

        #endregion

        /// <summary>
        /// Image filename if exist
        /// </summary>
        virtual public string ThumbnailFileName
        {
            get
            {
                return IDMDbBuilder.GetThumbnailFileName(this);
            }
        }

        /// <summary>
        /// Width carcase
        /// </summary>
        virtual public double Width
        {
            // Reads the "b" shape parameter directly from the profile; a missing profile or key
            // gives 0 rather than an error.
            get
            {
                if (this.BasicProfile == null)
                    return 0;

                if (this.BasicProfile.ShapeParameters.ContainsKey("b") == false)
                    return 0;

                return this.BasicProfile.ShapeParameters["b"].Value;
            }
        }

        /// <summary>
        /// Height carcase
        /// 
        /// </summary>
        virtual public double Height
        {
            // Adds the mounting height only for side panels with connected plinth height, e.g. h =
            // 720 and a mounting height of 150 give 870; GetMountingHeight returns 0 for these
            // panels, so the offset is counted once.
            get
            {
                if (this.BasicProfile == null)
                    return 0;

                double baseHeight = this.BasicProfile.ShapeParameters.ContainsKey("h") ? this.BasicProfile.ShapeParameters["h"].Value : 0;

                if (IsSidePanelWithConnectedPlinthHeight())
                {
                    var montingHeight = IDMDbBuilder.GetMountingHeight(this);
                    baseHeight += montingHeight;
                    return baseHeight;
                }

                return baseHeight;
            }
        }

        /// <summary>
        /// Depth carcase
        /// </summary>
        virtual public double Thickness
        {
            // Reads the "t" shape parameter the same way as Width, giving 0 when the profile or
            // key is missing.
            get
            {
                if (this.BasicProfile == null)
                    return 0;

                if (this.BasicProfile.ShapeParameters.ContainsKey("t") == false)
                    return 0;

                return this.BasicProfile.ShapeParameters["t"].Value;
            }
        }

        /// <summary>
        /// True only for a Shaped_cheek whose base type is BaseCabinet or TallCabinet and whose
        /// full text contains one of the two marker phrases; Height and GetMountingHeight both
        /// branch on this result.
        /// </summary>
        public bool IsSidePanelWithConnectedPlinthHeight()
        {
            if (this.BaseType == IDMTypeKeys.BaseCabinet || this.BaseType == IDMTypeKeys.TallCabinet)
            {
                if (this.TypeKeyClass == IDMTypeKeyClass.Shaped_cheek)
                {
                    if (Description != null)
                    {
                        if (Description.Contains("Sockelhöhe +") ||
                            Description.Contains("Plinth height +"))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// These carcase size and range getters all ask IDMDbBuilder instead of reading
        /// ShapeParameters the way Width, Height and Thickness do.
        /// </summary>
        public double GetCarcaseWidth()
        {
            return IDMDbBuilder.GetCarcaseWidth(this);
        }

        public IDMProfileShapeParameter GetCarcaseWidthRange()
        {
            return IDMDbBuilder.GetCarcaseWidthRange(this);
        }

        public double GetCarcaseThickness()
        {
            return IDMDbBuilder.GetCarcaseThickness(this);
        }

        public double GetCarcaseThicknessLeft()
        {
            return IDMDbBuilder.GetCarcaseThicknessLeft(this);
        }

        public double GetCarcaseThicknessRight()
        {
            return IDMDbBuilder.GetCarcaseThicknessRight(this);
        }

        public IDMProfileShapeParameter GetCarcaseThicknessRange()
        {
            return IDMDbBuilder.GetCarcaseThicknessRange(this);
        }

        public double GetCarcaseHeight()
        {
            return IDMDbBuilder.GetCarcaseHeight(this);
        }

        public IDMProfileShapeParameter GetCarcaseHeightRange()
        {
            return IDMDbBuilder.GetCarcaseHeightRange(this);
        }

        public DateTime VALID_FROM
        {
            get;
            set;
        }
        public DateTime VALID_UNTIL
        {
            get;
            set;
        }

        /// <summary>
        /// Neighbours attached on each side; GetConnectedCabinet searches one of these lists
        /// depending on its left argument.
        /// </summary>
        public List<IDMObject> ConnectedToLeftSideObjects
        {
            get;
            set;
        } = new List<IDMObject>();

        public List<IDMObject> ConnectedToRightSideObjects
        {
            get;
            set;
        } = new List<IDMObject>();

        /// <summary>
        /// The four generation switches start as true here, and the deserialization constructor
        /// also reads them with true as the default.
        /// </summary>
        public bool GeneratePlinth
        {
            get;
            set;
        } = true;

        public bool GenerateWorktop
        {
            get;
            set;
        } = true;

        public bool GenerateRecessElements
        {
            get;
            set;
        } = true;

        public bool GenerateCeilingFiller
        {
            get;
            set;
        } = true;


        public DateTime Updated
        {
            get;
            internal set;
        }

        #region  LeftRightHanding
        /// <summary>
        /// CarcaseShapeID
        /// </summary>
        public string CarcaseShapeNumber
        {
            get
            {
                // Null when there is no BasicProfile, so none of the shape number comparisons
                // below match and the handing checks return false.
                return this.BasicProfile?.CarcaseBasicShapeID.ToString();
            }
        }

        public IDMLeftRightHandingTypes LeftRightHandingType
        {
            get
            {
                // Example: shape "27" with CONSTRUCTION_ID "R" gives Right and any other id gives
                // Left; a shape that does not change with handing gives Right unless Hinge is "L".
                // The result is stored, so this runs again only after the field is set back to
                // None.
                if (m_leftRightHandingType == IDMLeftRightHandingTypes.None)
                {
                    if (ChangeCarcaseShapeWithHanding())
                    {
                        if (CONSTRUCTION_ID == "R")
                        {
                            m_leftRightHandingType = IDMLeftRightHandingTypes.Right;
                        }
                        else
                        {
                            m_leftRightHandingType = IDMLeftRightHandingTypes.Left;
                        }
                    }
                    else
                    {
                        m_leftRightHandingType = IDMLeftRightHandingTypes.Right;
                        if (Hinge == "L")
                        {
                            m_leftRightHandingType = IDMLeftRightHandingTypes.Left;
                        }
                    }
                }
                return m_leftRightHandingType;

            }
            set
            {
                // Stores the value first, then keeps CONSTRUCTION_ID in step for shapes that
                // change with handing; setting None leaves CONSTRUCTION_ID as it is and makes the
                // next read derive the side again.
                m_leftRightHandingType = value;

                if (ChangeCarcaseShapeWithHanding())
                {
                    if (m_leftRightHandingType == IDMLeftRightHandingTypes.Right)
                    {
                        CONSTRUCTION_ID = "R";

                    }
                    else if (m_leftRightHandingType == IDMLeftRightHandingTypes.Left)
                    {
                        CONSTRUCTION_ID = "L";
                    }
                }
            }
        }

        public bool ChangeCarcaseShapeWithHanding()
        {
            // True for the listed shape numbers; the LeftRightHandingType getter and setter use
            // this to decide whether handing comes from CONSTRUCTION_ID or from Hinge.
            if (CarcaseShapeNumber == "27")   //Линейная каркасная деталь
                return true;

            if (CarcaseShapeNumber == "2")   //Н-образная деталь
                return true;

            if (CarcaseShapeNumber == "16")   //Prisma
                return true;

            if (CarcaseShapeNumber == "24") //Корпус с двойным фасадом
                return true;

            if (CarcaseShapeNumber == "20") //L-образная деталь
                return true;

            // Shape "1" only counts for shelves whose CONSTRUCTION_ID is not "N"; because the
            // handing setter writes CONSTRUCTION_ID, a shelf with "N" keeps that id when the
            // handing is set.
            if (CarcaseShapeNumber == "1")
            {
                if (TypeKeyClass == IDMTypeKeyClass.Shelf)
                {
                    if (CONSTRUCTION_ID != "N")
                        return true;
                }
            }

            return false;
        }

        #endregion


        /// <summary>
        /// Hinges left, right or other type
        /// </summary>
        public IDMHingesPositionTypes HingesOutputType
        {
            get
            {
                return m_hingesOutputType;
            }
            set
            {
                m_hingesOutputType = value;
            }
        }

        virtual public double GetMountingHeight()
        {
            // Returns 0 for side panels whose plinth height is already added in Height and for
            // pilasters; only other items ask IDMDbBuilder.
            if (IsSidePanelWithConnectedPlinthHeight())
                return 0;

            if (TypeKeyClass == IDMTypeKeyClass.Pilaster)
                return 0;

            return IDMDbBuilder.GetMountingHeight(this);
        }

        public BoundingBox GetBoundingBoxOfLeftSide(global::Priteza.Geom3D.Matrix4D transform)
        {
            // Both side queries share one builder call; the last argument is false for the left
            // side and true for the right side.
            return IDMDbBuilder.GetBoundingBoxOfLeftOrRightSide(this, transform, false);
        }

        public BoundingBox GetBoundingBoxOfRightSide(global::Priteza.Geom3D.Matrix4D transform)
        {
            return IDMDbBuilder.GetBoundingBoxOfLeftOrRightSide(this, transform, true);
        }

        public IDMObject GetConnectedCabinet(IDMTypeKeys type, bool left)
        {
            // Returns the first neighbour on the chosen side that matches, going through the list
            // in order. A BaseCabinet request also accepts TallCabinet or FrontElement, and a
            // WallCabinet request also accepts WorktopTopCabinet or TallCabinet. Example: a list
            // [WallCabinet, TallCabinet] searched for BaseCabinet returns the TallCabinet.
            foreach (var item in left ? ConnectedToLeftSideObjects : ConnectedToRightSideObjects)
            {
                if (item.BaseType == type)
                    return item;

                if (type == IDMTypeKeys.BaseCabinet)
                {
                    if (item.BaseType == IDMTypeKeys.TallCabinet)
                        return item;

                    if (item.BaseType == IDMTypeKeys.FrontElement)
                        return item;
                }

                if (type == IDMTypeKeys.WallCabinet)
                {
                    if (item.BaseType == IDMTypeKeys.WorktopTopCabinet)
                        return item;

                    if (item.BaseType == IDMTypeKeys.TallCabinet)
                        return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Serialized together with the texture positions below; these are read back with None and
        /// 0 as defaults.
        /// </summary>
        public IDMWorktopConnectionTypes WorktopConnectionType
        {
            get;
            set;
        } = IDMWorktopConnectionTypes.None;


        // Vertical position for worktop's  texture mapping
        public double WorktopTexturePositionLeft
        {
            get;
            set;
        }

        public double WorktopTexturePositionRight
        {
            get;
            set;
        }


        // Vertical position for ceiling filler's  texture mapping
        public double CeilingFillerTexturePositionLeft
        {
            get;
            set;
        }

        public double CeilingFillerTexturePositionRight
        {
            get;
            set;
        }


        // Vertical position for recess element's texture mapping
        public double RecessElementTexturePositionLeft
        {
            get;
            set;
        }

        public double RecessElementTexturePositionRight
        {
            get;
            set;
        }

        /// <summary>
        /// Clone replaces this reference with its own Clone, so the copy does not share the price
        /// reference.
        /// </summary>
        virtual public IDMPriceFeatureGroupBasePriceRef PriceFeatureGroupBasePriceRef
        {
            get;
            set;

        } = null; 	// Референт на прайс за новое изделие


        virtual public UInt32 PRICE_TYPE_NO
        {
            get;
            set;
        }
        virtual public UInt32 CALC_GROUP_NO // Цена за изменение аттрибутов(замену деталей изделия) в прайсе
        {
            get;
            set;
        }
        virtual public UInt32 EXCHANGE_ID_NO
        {
            get;
            set;
        }
        virtual public UInt32 VAT_NO
        {
            get;
            set;
        }

        /// <summary>
        /// The setter is private; Clone gives the copy new lists of cloned price groups and
        /// optional items.
        /// </summary>
        virtual public List<IDMAdditionalPriceGroup> AdditionalPriceGroups
        {
            get;
            private set;

        } = new List<IDMAdditionalPriceGroup>();


        //<OPTIONAL_ITEM>
        virtual public List<IDMOptionalitem> OptionalItems
        {
            get;
            private set;
        } = new List<IDMOptionalitem>();


        #region IDM Variation
        public string ProductGroupName
        {
            get
            {
                return ProductGroup?.Name;
            }
        }

        public string SeriesName
        {
            get
            {
                return ProductGroup?.Series?.Name;
            }
        }

        /// <summary>
        /// These string forms are null when there is no TypeKey, because of the null-conditional
        /// access.
        /// </summary>
        public string TK_TYPE_ { get { return TypeKey?.TK_TYPE.ToString(); } }
        public string TK_CLASS_ { get { return TypeKey?.TK_CLASS.ToString(); } }
        public string TK_SHAPE_ { get { return TypeKey?.TK_SHAPE.ToString(); } }
        public string TK_MATERIAL_ { get { return TypeKey?.TK_MATERIAL.ToString(); } }
        public string TK_EQUIPMENT { get { return TypeKey?.TK_EQUIPMENTS?.ToString(); } }

        #endregion IDM Veriation

        #region Attributes - want to be as a advanced editboxes for Datamodel Editor

        public string _HINGE_
        {
            get
            {
                // Turns the one-letter hinge code into an explanatory line for the editor; any
                // other value, including null, is returned as stored.
                switch (Hinge)
                {
                    case "J":
                        return "J = request for door closing;";
                    case "L":
                        return "L = hinge left;";
                    case "M":
                        return "M = centre closing, hinges in the centre(double door);";
                    case "N":
                        return "N = no hinge or hinges on the exterior edges(double door);";
                    case "R":
                        return "R = hinge right;";
                    case "B":
                        return "B = corresponding with construction ID i.e.construction-ID left : hinge left;";
                    case "E":
                        return "E = opposite to construction-ID, i.e.construction-ID left : hinge right;";
                    default:
                        return Hinge?.ToString();
                }
            }
        }

        // CONSTRUCTION_ID
        public string _CONSTRUCTION_ID_
        {
            get
            {
                // Explains the one-letter construction code; unknown codes are returned unchanged.
                switch (this.CONSTRUCTION_ID)
                {
                    case "J":
                        return "J = item is not symmetrical, request for construction_ID.";
                    case "L":
                        return "L = construction_ID is exactly defined(left-hand construction).";
                    case "R":
                        return "R = construction_ID is exactly defined, basic shape is mirrored.";
                    case "N":
                        return "N = basic shape is unambiguous, item is symmetrical.";

                    case "A":
                        return "A = corresponding with door closing(e.g.door closing left, construction_ID left)";
                    case "E":
                        return "E = contrary to door closing(e.g.door closing left, construction_ID right)";

                    default:
                        return this.CONSTRUCTION_ID;
                }
            }
        }


        // IDentification
        public string _ITEM_IDENTIFICATION_
        {
            get
            {
                // Explains the one-letter item identification code; unknown codes are returned
                // unchanged.
                switch (this.ITEM_IDENTIFICATION)
                {
                    case "B":
                        return "B = Block";
                    case "E":
                        return "E = Replacement part";
                    case "K":
                        return "K = Catalogue item";
                    case "S":
                        return "S = Special item";
                    case "M":
                        return "M = Additional equipment";
                    case "Z":
                        return "Z = Configuration";


                    case "O":
                        return "O = Grouping without price, the price is calculated as the total of all items' individual prices.";

                    case "N":
                        return "N = Cannot be planned individually, item must only be contained in a single grouping";

                    case "V":
                        return "V = Settlement block";

                    case "P":
                        return "P = Settlement position";

                    case "G":
                        return "G = Grouping with price.";
                    default:
                        return this.ITEM_IDENTIFICATION;
                }
            }
        }

        public string __TK_CLASS_
        {
            get
            {
                // With a type key this gives the enum name, or the bare number when the value has
                // no named member.
                if (this.TypeKey != null)
                    return ((IDMTypeKeyClass)this.TypeKey.TK_CLASS).ToString();

                return TK_CLASS_;
            }
        }

        public string __TK_TYPE_
        {
            get
            {
                // Gets the type name from IDMDbBuilder, so it needs that builder; without a type
                // key it returns TK_CLASS_, which is then null.
                if (this.TypeKey != null)
                    return IDMDbBuilder.GetTypeKeyName(this.TypeKey.TK_TYPE);

                return TK_CLASS_;
            }
        }

        public string __TK_FRONT_APPEARANCE_
        {
            get
            {
                if (this.TypeKey != null)
                    return ((IDMFrontAppearanceTypes)this.TypeKey.TK_FRONT_APPEARANCE).ToString();

                return "";
            }
        }

        public string __TK_TK_EQUIPMENTS_
        {
            get
            {
                // Lists each equipment enum name followed by "; ", e.g. two entries give "A; B; ";
                // an empty list gives "" and a missing list gives "---".
                if (this.TypeKey != null && this.TypeKey.TK_EQUIPMENTS != null)
                {
                    string result = "";
                    foreach (var item in this.TypeKey.TK_EQUIPMENTS)
                    {
                        result += ((IDMEquipmentTypes)item.TK_EQUIPMENT_NO).ToString() + "; ";
                    }

                    return result;
                }

                return "---";
            }
        }
        #endregion Attributes - want to be as a advanced editboxes for Datamodel Editor


        /// <summary>
        /// Selected variation values by key; SetVariarionProperties replaces the whole dictionary
        /// instead of editing it.
        /// </summary>
        protected Dictionary<string, string> m_selectedVariationIDs = new Dictionary<string, string>();


        virtual public Dictionary<string, string> SelectedVariationIDs
        {
            get
            {
                return m_selectedVariationIDs;
            }
        }

        public void SetVariarionProperties(IDMVariationProperties variationProperties)
        {
            // Builds a new dictionary each time, so the object never holds the caller's
            // dictionary; a null argument throws.
            m_selectedVariationIDs = new Dictionary<string, string>();
            foreach (var item in variationProperties.SelectedVariationIDs)
            {
                m_selectedVariationIDs.Add(item.Key, item.Value);
            }
        }

        public IDMVariationProperties GetVariarionPropertiesCopy()
        {
            // Wraps the current dictionary in a new IDMVariationProperties; Clone feeds this to
            // SetVariarionProperties, which copies the entries into a fresh dictionary.
            var copyVariationProps = new IDMVariationProperties(m_selectedVariationIDs);
            return copyVariationProps;
        }

        public bool IsVariarionPropertiesEpmty()
        {
            // Also checks for null, since the deserialization constructor assigns whatever
            // dictionary was stored.
            return m_selectedVariationIDs == null || m_selectedVariationIDs.Count == 0;
        }

        /// <summary>
        /// Calculates the price of object
        /// </summary>
        /// <returns></returns>
        public double CalculatePrice()
        {
            // Pricing is done entirely by IDMDbBuilder; this object only passes itself in.
            return IDMDbBuilder.CalcutarePrice(this);
        }
        public static global::Priteza.Datamodel.IDM.IIDMDbBuilder Builder
        {
            get
            {
                // Exposes the same static builder from ExternalManagers that the rest of this
                // class calls as IDMDbBuilder.
                return IDMDbBuilder;
            }
        }

        public IDMDatabaseInfo DatabaseInfo
        {
            get
            {
                // Null when the product group or its series is missing; BuildGeometry passes this
                // to GetIDMDatabaseManager to decide whether it can build.
                return this.ProductGroup?.Series?.DatabaseInfo;
            }
        }

        /// <summary>
        /// Returns cached geometry in every case: after a build that succeeded, or as a fallback
        /// when there is no builder or database manager, or when the build fails. With the flag
        /// set, a successful build returns a group of the cached geometry and all cached
        /// transformable parts.
        /// </summary>
        virtual public Object3D BuildGeometry(bool withTransformableParts = false)
        {
            if (IDMObject.Builder == null || IDMObject.Builder.GetIDMDatabaseManager(this.DatabaseInfo) == null)
            {
                // Fallback path: copies the cached parts into the temporary list and returns
                // whatever geometry is cached, which may be null.
                this.FillTemporaryTransformableParts();
                if (CachedGeometry != null)
                {
                    return CachedGeometry;
                }
                return null;
            }

            bool resulf = false;

            try
            {
                List<TransformableObject3DPart> transformableParts = null;
                // Success only means the builder returned non-null; the returned geometry and the
                // out list are not kept here, so the new geometry only reaches the caller if the
                // build stores it in the cache, for example through SetGeometry.
                resulf = IDMDbBuilder.BuildGeometry(this, out transformableParts) != null;
            }
            catch
            {
                // Any exception from the builder counts as failure and leads to the same cache
                // fallback as a null result.
                resulf = false;
            }
            if (resulf == false)
            {
                this.FillTemporaryTransformableParts();
                if (CachedGeometry != null)
                {
                    return CachedGeometry;
                }
                return null;
            }

            // The flag only matters after a successful build; on the fallback paths the bare
            // cached geometry is returned.
            if (withTransformableParts)
            {
                // Join geom and texrure parts into one group
                var resultGroup = new Object3DGroup();
                // The cached geometry comes first in the group, followed by each part's Object3D
                // in list order.
                resultGroup.Children.Add(CachedGeometry);

                foreach (var itemPart in this.CachedTransformableParts)
                {
                    resultGroup.Children.Add(itemPart.Object3D);
                }

                return resultGroup;
            }

            return CachedGeometry;
        }

        public Object3D CachedGeometry
        {
            get
            {
                return m_cachedGeometry;
            }
        }

        public void ClearGeometryCache()
        {
            // Clears both part lists along with the geometry, so a following BuildGeometry
            // fallback returns null unless something is cached again.
            m_cachedGeometry = null;
            TemporaryTransformableParts.Clear();
            CachedTransformableParts.Clear();
        }

        public void SetGeometry(Object3D object3D)
        {
            m_cachedGeometry = object3D;
        }

        public void SetTransformableParts(List<TransformableObject3DPart> transformableParts)
        {
            // Clears the temporary list too, then copies the given parts into the object's own
            // list, so clearing the cache later does not empty the caller's list.
            this.TemporaryTransformableParts.Clear();
            this.CachedTransformableParts.Clear();

            this.CachedTransformableParts.AddRange(transformableParts);
        }

        public void FillTemporaryTransformableParts()
        {
            // Copies the part references, not the parts, so the temporary and cached lists share
            // the same part objects.
            this.TemporaryTransformableParts.Clear();

            this.TemporaryTransformableParts.AddRange(CachedTransformableParts);
        }

        /// <summary>
        /// Return cached Object3D(Not recalculated)
        /// </summary>
        public List<TransformableObject3DPart> TemporaryTransformableParts
        {
            get
            {
                // Created lazily because the backing field is not serialized and is null after
                // deserialization.
                if (m_transformableParts == null)
                    m_transformableParts = new List<TransformableObject3DPart>();

                return m_transformableParts;
            }
        }

        public List<TransformableObject3DPart> CachedTransformableParts
        {
            // Created by its field initializer and replaced by the stored list in the
            // deserialization constructor; the next member is its backing field.
            get
            {
                return m_cachedTransformableParts;
            }
        }

        List<TransformableObject3DPart> m_cachedTransformableParts = new List<TransformableObject3DPart>();


        /// <summary>
        /// Adds virtual "_v" shape parameters that HasModifiedSize ignores. Fillers, decorative
        /// facings, ceiling fillers and front elements that are not doors get virtual depth or
        /// width parameters for shapes "1", "20" and "24"; other base cabinets go to
        /// AddBaseCabinetVirtualDepth. Without a BasicProfile nothing is added.
        /// </summary>
        public void AddVirtualParameters()
        {
            if (BasicProfile == null)
                return;

            if(this.TypeKeyClass == IDMTypeKeyClass.Filler || 
				(this.FrontAppearanceType != IDMFrontAppearanceTypes.Door && this.BaseType == IDMTypeKeys.FrontElement) ||                
                this.TypeKeyClass == IDMTypeKeyClass.Decorative_facing ||
                this.BaseType == IDMTypeKeys.CeilingFiller)
            {
                // Example: a ceiling filler of shape "20" gets t1_v and b1_v at 335 within
                // 250..555, while a non-wall filler gets 555 within 220..2000; each step is 1.
                bool ewall = this.BaseType == IDMTypeKeys.WallCabinet || this.BaseType == IDMTypeKeys.CeilingFiller;

				double ThickVirtual = ewall ? 335 : 555;
                double ThickMin = ewall ? 250 : 220;
                double ThickMax = ewall ? 555 : 2000;

				// Shape "1" starts its single virtual depth at 0 instead of the default depth,
				// still within the chosen range.
				if (this.CarcaseShapeNumber == "1")
                {
					
					BasicProfile.ShapeParameters.Add("t_v", new IDMProfileShapeParameter("t_v", 0) { From = ThickMin, To = ThickMax, StepSize = 1 });
                }
                else if (this.CarcaseShapeNumber == "20")
                {
					BasicProfile.ShapeParameters.Add("t1_v", new IDMProfileShapeParameter("t1_v", ThickVirtual) { From = ThickMin, To = ThickMax, StepSize = 1 });
                    BasicProfile.ShapeParameters.Add("b1_v", new IDMProfileShapeParameter("b1_v", ThickVirtual) { From = ThickMin, To = ThickMax, StepSize = 1 });
                    
                }
                else if (this.CarcaseShapeNumber == "24")
                {
					BasicProfile.ShapeParameters.Add("t1_v", new IDMProfileShapeParameter("t1_v", ThickVirtual) { From = ThickMin, To = ThickMax, StepSize = 1 });
                    BasicProfile.ShapeParameters.Add("t2_v", new IDMProfileShapeParameter("t2_v", ThickVirtual) { From = ThickMin, To = ThickMax, StepSize = 1 });
                }
            }
            else if (this.BaseType == IDMTypeKeys.BaseCabinet)
            {
                AddBaseCabinetVirtualDepth();
            }
        }


        /// <summary>
        /// Checks the base type again so it adds nothing for other items. Shapes "1", "2", "16" and
        /// "27" get t_v, shapes "18" and "20" get t_v and b_v, each starting at 0 within 0..1000 in
        /// steps of 1.
        /// </summary>
        private void AddBaseCabinetVirtualDepth()
        {
            if (this.BaseType != IDMTypeKeys.BaseCabinet)
                return;

            double MinDepth = 0;
            double MaxDepth = 1000;


            if (this.CarcaseShapeNumber == "1" ||
                this.CarcaseShapeNumber == "2" ||     // Н-образная деталь
                this.CarcaseShapeNumber == "16" ||    // Prisma
                this.CarcaseShapeNumber == "27")      // Линейная каркасная деталь
            {
                BasicProfile.ShapeParameters.Add("t_v", new IDMProfileShapeParameter("t_v", 0) { From = MinDepth, To = MaxDepth, StepSize = 1, Value=0 });
            }
            else if (this.CarcaseShapeNumber == "18" || this.CarcaseShapeNumber == "20")
            {
                BasicProfile.ShapeParameters.Add("t_v", new IDMProfileShapeParameter("t_v", 0) { From = MinDepth, To = MaxDepth, StepSize = 1, Value = 0 });
                BasicProfile.ShapeParameters.Add("b_v", new IDMProfileShapeParameter("b_v", 0) { From = MinDepth, To = MaxDepth, StepSize = 1, Value = 0});
            }
        }


        private bool EnabledVirtualDepthForClassType(IDMTypeKeyClass typeClass)
        {
            // True only for the Normal, Umbau and Shelf classes.
            if (typeClass == IDMTypeKeyClass.Normal)
                return true;

            if (typeClass == IDMTypeKeyClass.Umbau)
                return true;

            if (typeClass == IDMTypeKeyClass.Shelf)
                return true;

            return false;
        }



        /// <summary>
        /// The three resize checks differ only in the shape parameter key they pass.
        /// </summary>
        public bool EnabledResizeWidth()
        {
            return EnabledResizeParameter("b");
        }

        public bool EnabledResizeThickness()
        {
            return EnabledResizeParameter("t");

        }

        public bool EnabledResizeHeight()
        {
            return EnabledResizeParameter("h");
        }

        /// <summary>
        /// Needs the key present and non-null, either editable or already custom modified, and a
        /// positive value. Example: "b" with value 600 and CanEdit true gives true; the same
        /// parameter with value 0 gives false.
        /// </summary>
        public bool EnabledResizeParameter(string parameter)
        {
            if (BasicProfile == null)
                return false;

            if (!BasicProfile.ShapeParameters.ContainsKey(parameter))
                return false;

            var sizeParameter = BasicProfile?.ShapeParameters[parameter];
            if (sizeParameter == null)
                return false;

            if (sizeParameter.CanEdit() || sizeParameter.IsCustomModified)
            {
                return sizeParameter.Value > 0;
            }

            return false;
        }

        /// <summary>
        /// Skips keys ending in "_v", so the virtual parameters from AddVirtualParameters never
        /// count as a size change.
        /// </summary>
        public bool HasModifiedSize()
        {
            if (BasicProfile == null)
                return false;

            foreach (var item in BasicProfile.ShapeParameters)
            {
                if (item.Key.EndsWith("_v"))
                    continue;

                if (item.Value.IsModified == true)
                    return true;
            }

            return false;
        }
        #region Information


        public override string ToString()
        {
            // Example result: "A100; BaseCabinet; (600x560x720); " followed by the description.
            return $"{OrderNumber}; {BaseType.ToString()}; ({Width}x{Thickness}x{Height}); {Description}";
        }

        #endregion Information

        #region Cloning

        public IDMObject Clone()
        {
            // Starts from a serialization round trip, so the copy holds only what GetObjectData
            // writes; the lines below then replace shared or unwritten members with separate
            // copies.
            IDMObject result = Document.SerializationCloner.SerializationClone<IDMObject>(this);

            result.FrontDivisions = this.FrontDivisions?.Clone();

            // A new list with the same restriction references, so adding to or removing from one
            // list leaves the other as it is.
            result.Restrictions = new List<IDMRestrictionRef>(Restrictions);

            result.PriceFeatureGroupBasePriceRef = this.PriceFeatureGroupBasePriceRef?.Clone();


            var priceGr = new List<IDM.Price.IDMAdditionalPriceGroup>();
            foreach (var item in this?.AdditionalPriceGroups)
            {
                priceGr.Add(item.Clone());
            }
            result.AdditionalPriceGroups = priceGr;

            var optionalItems = new List<IDMOptionalitem>();
            foreach (var item in this?.OptionalItems)
            {
                optionalItems.Add(item.Clone());
            }
            result.OptionalItems = optionalItems;

           
            // Gives the clone its own variation dictionary, built entry by entry from this
            // object's values.
            result.SetVariarionProperties(this.GetVariarionPropertiesCopy());

            // Copies the Readonly flag onto the clone's database info; this expects the clone's
            // ProductGroup, Series and DatabaseInfo to exist whenever the source's do.
            if (ProductGroup?.Series?.DatabaseInfo != null)
            {
                result.ProductGroup.Series.DatabaseInfo.Readonly = this.ProductGroup.Series.DatabaseInfo.Readonly;
            }

            return result;
        }

        #endregion cloning

        #region serialization

        /// <summary>
        /// Deserialization constructor called by the formatter. Entries read straight from
        /// SerializationInfo must be present, because SerializationInfo throws when a name is
        /// missing; entries read through SerializationInfoEx are given a fallback value.
        /// </summary>
        protected IDMObject(SerializationInfo info, StreamingContext context)
        {
            ID = info.GetString("ID");

            ProductGroup = (IDMProductGroup)info.GetValue("ProductGroup", typeof(IDMProductGroup));
            OrderNumber = info.GetString("OrderNumber");
            EAN_NUMBER = info.GetString("EAN_NUMBER");
            EDP_NUMBER = info.GetString("EDP_NUMBER");

            Parent = (IDMObject)info.GetValue("Parent", typeof(IDMObject));
            Children = (List<IDMObject>)info.GetValue("Children", typeof(List<IDMObject>));

            Hinge = info.GetString("Hinge");
            CONSTRUCTION_ID = info.GetString("CONSTRUCTION_ID");
            ITEM_IDENTIFICATION = info.GetString("ITEM_IDENTIFICATION");

            VOLUME = info.GetUInt32("VOLUME");
            WEIGHT = info.GetUInt32("WEIGHT");
            CATALOG_PAGE = info.GetString("CATALOG_PAGE");

            MODELING_GRAPHIC_ID = info.GetString("MODELING_GRAPHIC_ID");

            VALID_FROM = info.GetDateTime("VALID_FROM");
            VALID_UNTIL = info.GetDateTime("VALID_UNTIL");

            ConnectedToLeftSideObjects = (List<IDMObject>)info.GetValue("ConnectedToLeftSideObjects", typeof(List<IDMObject>));
            ConnectedToRightSideObjects = (List<IDMObject>)info.GetValue("ConnectedToRightSideObjects", typeof(List<IDMObject>));

            this.BasicProfile = (IDMBasicProfile)info.GetValue("BasicProfile", typeof(IDMBasicProfile));
            TypeKey = (IDMTypeKey)info.GetValue("TypeKey", typeof(IDMTypeKey));
            ItemText = (IDMItemText)info.GetValue("ItemText", typeof(IDMItemText));

            PRICE_TYPE_NO = info.GetUInt32("PRICE_TYPE_NO");
            CALC_GROUP_NO = info.GetUInt32("CALC_GROUP_NO");
            EXCHANGE_ID_NO = info.GetUInt32("EXCHANGE_ID_NO");
            // VAT_NO is stored under the name "VAT_ID_REF", matching GetObjectData; renaming
            // either side breaks reading stored data.
            VAT_NO = info.GetUInt32("VAT_ID_REF");

            m_selectedVariationIDs = (Dictionary<string, string>)info.GetValue("m_selectedVariationIDs", typeof(Dictionary<string, string>));
            m_cachedGeometry = (Object3D)info.GetValue("m_cachedGeometry", typeof(Object3D));
            m_cachedTransformableParts = (List<TransformableObject3DPart>)info.GetValue("m_cachedTransformableParts", typeof(List<TransformableObject3DPart>));



            // The second argument of each GetValue call below is the value passed for a missing
            // entry, e.g. the four generation switches default to true.
            SerializationInfoEx infoEx = new SerializationInfoEx(info);

            this.m_hingesOutputType = infoEx.GetValue<IDMHingesPositionTypes>("m_hingesOutputType", IDMHingesPositionTypes.None);

            // Defaults to Right rather than None, so an object read without this entry keeps Right
            // instead of deriving its handing from CONSTRUCTION_ID or Hinge.
            m_leftRightHandingType = infoEx.GetValue<IDMLeftRightHandingTypes>("m_leftRightHandingType", IDMLeftRightHandingTypes.Right);

            WorktopConnectionType = infoEx.GetValue<IDMWorktopConnectionTypes>("WorktopConnectionType", IDMWorktopConnectionTypes.None);
            WorktopTexturePositionLeft = infoEx.GetValue<double>("WorktopTexturePositionLeft", 0);
            WorktopTexturePositionRight = infoEx.GetValue<double>("WorktopTexturePositionRight", 0);

            CeilingFillerTexturePositionLeft = infoEx.GetValue<double>("CeilingFillerTexturePositionLeft", 0);
            CeilingFillerTexturePositionRight = infoEx.GetValue<double>("CeilingFillerTexturePositionRight", 0);

            RecessElementTexturePositionLeft = infoEx.GetValue<double>("RecessElementTexturePositionLeft", 0);
            RecessElementTexturePositionRight = infoEx.GetValue<double>("RecessElementTexturePositionRight", 0);

            GeneratePlinth = infoEx.GetValue<bool>("GeneratePlinth", true);
            GenerateWorktop = infoEx.GetValue<bool>("GenerateWorktop", true);
            GenerateRecessElements = infoEx.GetValue<bool>("GenerateRecessElements", true);
            GenerateCeilingFiller = infoEx.GetValue<bool>("GenerateCeilingFiller", true);

            ECO_MOBILIER = infoEx.GetValue<string>("ECO_MOBILIER", default(string));
        }


        /// <summary>
        /// Writes the named entries that the protected constructor reads back; a derived class that
        /// overrides this must keep these names so the base constructor can still find them.
        /// </summary>
        virtual public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ID", ID);
            info.AddValue("ProductGroup", ProductGroup);
            info.AddValue("OrderNumber", OrderNumber);
            info.AddValue("EAN_NUMBER", EAN_NUMBER);
            info.AddValue("EDP_NUMBER", EDP_NUMBER);
            info.AddValue("Parent", Parent);
            info.AddValue("Children", Children);
            info.AddValue("Hinge", Hinge);
            info.AddValue("CONSTRUCTION_ID", CONSTRUCTION_ID);
            info.AddValue("ITEM_IDENTIFICATION", ITEM_IDENTIFICATION);
            info.AddValue("VOLUME", VOLUME);
            info.AddValue("WEIGHT", WEIGHT);
            info.AddValue("CATALOG_PAGE", CATALOG_PAGE);
            info.AddValue("MODELING_GRAPHIC_ID", MODELING_GRAPHIC_ID);

            info.AddValue("VALID_FROM", VALID_FROM);
            info.AddValue("VALID_UNTIL", VALID_UNTIL);

            info.AddValue("ConnectedToLeftSideObjects", ConnectedToLeftSideObjects);
            info.AddValue("ConnectedToRightSideObjects", ConnectedToRightSideObjects);

            info.AddValue("m_leftRightHandingType", m_leftRightHandingType);





            info.AddValue("BasicProfile", BasicProfile);
            info.AddValue("ItemText", ItemText);
            info.AddValue("TypeKey", TypeKey);
            info.AddValue("PRICE_TYPE_NO", PRICE_TYPE_NO);
            info.AddValue("CALC_GROUP_NO", CALC_GROUP_NO);
            info.AddValue("EXCHANGE_ID_NO", EXCHANGE_ID_NO);
            // Written under "VAT_ID_REF", the name the deserialization constructor reads for
            // VAT_NO.
            info.AddValue("VAT_ID_REF", VAT_NO);
            info.AddValue("RANGE_DEPENDENT", RANGE_DEPENDENT);

            info.AddValue("m_selectedVariationIDs", m_selectedVariationIDs);
            info.AddValue("m_cachedGeometry", m_cachedGeometry);
            info.AddValue("m_cachedTransformableParts", m_cachedTransformableParts);
            info.AddValue("m_hingesOutputType", m_hingesOutputType);
            info.AddValue("WorktopConnectionType", WorktopConnectionType);
            info.AddValue("WorktopTexturePositionLeft", WorktopTexturePositionLeft);
            info.AddValue("WorktopTexturePositionRight", WorktopTexturePositionRight);
            info.AddValue("CeilingFillerTexturePositionLeft", CeilingFillerTexturePositionLeft);
            info.AddValue("CeilingFillerTexturePositionRight", CeilingFillerTexturePositionRight);
            info.AddValue("RecessElementTexturePositionLeft", RecessElementTexturePositionLeft);
            info.AddValue("RecessElementTexturePositionRight", RecessElementTexturePositionRight);
            info.AddValue("GeneratePlinth", GeneratePlinth);
            info.AddValue("GenerateWorktop", GenerateWorktop);
            info.AddValue("GenerateRecessElements", GenerateRecessElements);
            info.AddValue("GenerateCeilingFiller", GenerateCeilingFiller);
            info.AddValue("ECO_MOBILIER", ECO_MOBILIER);

        }

        #endregion serialization
    }
}
