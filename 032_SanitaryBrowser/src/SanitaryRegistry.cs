/*
 * Keeps a single shared registry of user-chosen replacement sanitary objects and applies them to
 * the current room. Choices are stored in four dictionaries: electrical appliances by equipment
 * type, sinks and fittings by type key, plinths by type key, and worktops by a string variant key.
 * The Create*Items methods build list-view items either from catalogue defaults or from objects
 * already in the room, and registered choices take the place of the room's own objects.
 * ApplyRoomChanges reads those same dictionaries to swap matching proxies in the room through
 * commands, so choices must be registered, usually through AssignSanitary, before it is called.
 * ClearAll empties every choice, and the preview helpers supply thumbnails through a chain of
 * fallback images.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Media;
using Priteza.ElneNo;
using DralaVan;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Utils.WPF;
using WPFControls.IDM;

namespace SanitaryBrowser
{
    /// <summary>
    /// Singleton store of replacement choices; the rest of the browser reaches it only through
    /// Instance, since the constructor is private.
    /// </summary>
    internal class SanitaryRegistry
    {
        /// <summary>
        /// Creates the registry on first access and returns that same object on every later call,
        /// so all choices land in one shared set of dictionaries.
        /// </summary>
        public static SanitaryRegistry Instance
        {
            get
            {
                if (SanitaryRegistry.instance == null)
                {
                    SanitaryRegistry.instance = new SanitaryRegistry();
                }
                return SanitaryRegistry.instance;
            }
        }

        /// <summary>
        /// Private so that Instance is the only way to obtain the registry.
        /// </summary>
        private SanitaryRegistry()
        {
        }

        /// <summary>
        /// Adds or overwrites the choice for one appliance type, so the last call for a type wins;
        /// ApplyRoomChanges and CreateRoomEquipmentItems read this dictionary.
        /// </summary>
        public void SetEquipmentSanitary(IDMEquipmentTypes type, ISanitary sanitary)
        {
            if (!this.equipmentSanitaries.ContainsKey(type))
            {
                this.equipmentSanitaries.Add(type, sanitary);
            }
            else
            {
                this.equipmentSanitaries[type] = sanitary;
            }
        }

        /// <summary>
        /// Returns the registered appliance choice, or null when none was set; ApplyRoomChanges
        /// treats null as "leave this proxy alone".
        /// </summary>
        public ISanitary GetEquipmentSanitary(IDMEquipmentTypes type)
        {
            if (this.equipmentSanitaries.ContainsKey(type))
            {
                return this.equipmentSanitaries[type];
            }
            return null;
        }

        /// <summary>
        /// Adds or overwrites the choice for a type key; AssignSanitary only routes free-standing
        /// sinks and sanitary fittings here.
        /// </summary>
        public void SetTypeKeySanitary(IDMTypeKeys type, ISanitary sanitary)
        {
            if (!this.typeKeySanitaries.ContainsKey(type))
            {
                this.typeKeySanitaries.Add(type, sanitary);
            }
            else
            {
                this.typeKeySanitaries[type] = sanitary;
            }
        }

        /// <summary>
        /// Returns the choice for a type key, or null when nothing is registered for it.
        /// </summary>
        public ISanitary GetTypeKeySanitary(IDMTypeKeys type)
        {
            if (this.typeKeySanitaries.ContainsKey(type))
            {
                return this.typeKeySanitaries[type];
            }
            return null;
        }

        /// <summary>
        /// Builds the worktop dictionary key from the type name and a shape slot, so only two
        /// worktop variants can be stored per type key.
        /// </summary>
        private static string GetVariantKey(IDMTypeKeys type, string carcaseShapeNumber)
        {
            string shapeSlot = "0";
            // Only shape "18" gets its own slot; every other value, null included, falls into slot
            // "0". For example, EquipmentWorktop with "18" gives "EquipmentWorktop_18", while
            // EquipmentWorktop with "1" or null gives "EquipmentWorktop_0".
            if (carcaseShapeNumber == "18")
            {
                shapeSlot = "18";
            }
            return type.ToString() + "_" + shapeSlot;
        }

        /// <summary>
        /// Stores a worktop choice under its shape-dependent key, or a plinth choice under its type
        /// key; any other type key is ignored without error.
        /// </summary>
        public void SetVariantSanitary(IDMTypeKeys type, ISanitary sanitary, string carcaseShapeNumber = null)
        {
            // Worktops are the only type whose carcase shape decides the slot, so a corner worktop
            // and a straight one can carry different choices.
            if (type == IDMTypeKeys.EquipmentWorktop)
            {
                string key = SanitaryRegistry.GetVariantKey(type, carcaseShapeNumber);
                if (!this.worktopSanitaries.ContainsKey(key))
                {
                    this.worktopSanitaries.Add(key, sanitary);
                    return;
                }
                this.worktopSanitaries[key] = sanitary;
                return;
            }
            else if (type == IDMTypeKeys.EquipmentPlinth || type == IDMTypeKeys.EquipmentPlinthBlind || type == IDMTypeKeys.EquipmentPlinthGap)
            {
                // The three plinth kinds each keep a separate entry, keyed by their own type key,
                // and a later call replaces an earlier one.
                if (!this.plinthSanitaries.ContainsKey(type))
                {
                    this.plinthSanitaries.Add(type, sanitary);
                    return;
                }
                this.plinthSanitaries[type] = sanitary;
            }
        }

        /// <summary>
        /// Mirror of SetVariantSanitary: uses the same key rules and returns null for a missing
        /// entry or for any type key that is not a worktop or a plinth kind.
        /// </summary>
        public ISanitary GetVariantSanitary(IDMTypeKeys type, string carcaseShapeNumber = null)
        {
            if (type == IDMTypeKeys.EquipmentWorktop)
            {
                string variantKey = SanitaryRegistry.GetVariantKey(type, carcaseShapeNumber);
                if (this.worktopSanitaries.ContainsKey(variantKey))
                {
                    return this.worktopSanitaries[variantKey];
                }
            }
            else if (type == IDMTypeKeys.EquipmentPlinth || type == IDMTypeKeys.EquipmentPlinthBlind || type == IDMTypeKeys.EquipmentPlinthGap)
            {
                if (this.plinthSanitaries.ContainsKey(type))
                {
                    return this.plinthSanitaries[type];
                }
            }
            return null;
        }

        /// <summary>
        /// Removes every registered choice in all four dictionaries, so a later ApplyRoomChanges
        /// finds nothing to replace and returns false.
        /// </summary>
        public void ClearAll()
        {
            this.equipmentSanitaries.Clear();
            this.typeKeySanitaries.Clear();
            this.plinthSanitaries.Clear();
            this.worktopSanitaries.Clear();
        }

        /// <summary>
        /// Records the user's pick on the list item and then files it in the dictionary that
        /// matches the item's type key; items of other type keys only get their IDMObject updated.
        /// </summary>
        public void AssignSanitary(IDMEquipmentListViewItem item, ISanitary sanitary, string carcaseShapeNumber = null)
        {
            // Done before routing, so the item shows the new choice even for type keys that have
            // no dictionary.
            item.IDMObject = sanitary;
            // Appliances are filed by equipment type rather than by type key, because every
            // appliance shares the EquipmentElectricalAppliance key.
            if (item.IDMTypeKey == IDMTypeKeys.EquipmentElectricalAppliance)
            {
                // Only the first equipment type is used, so a group item such as the oven group
                // (EqOven, EqOven1) registers its choice under its first type alone.
                this.SetEquipmentSanitary(item.IDMEquipmentTypes.FirstOrDefault<IDMEquipmentTypes>(), sanitary);
                return;
            }
            if (item.IDMTypeKey == IDMTypeKeys.EquipmentFreeStandingSink || item.IDMTypeKey == IDMTypeKeys.EquipmentSanitaryFitting)
            {
                this.SetTypeKeySanitary(item.IDMTypeKey, sanitary);
                return;
            }
            if (item.IDMTypeKey == IDMTypeKeys.EquipmentWorktop || item.IDMTypeKey == IDMTypeKeys.EquipmentPlinth || item.IDMTypeKey == IDMTypeKeys.EquipmentPlinthBlind || item.IDMTypeKey == IDMTypeKeys.EquipmentPlinthGap)
            {
                // The carcase shape matters only for worktops; for plinths SetVariantSanitary
                // ignores it.
                this.SetVariantSanitary(item.IDMTypeKey, sanitary, carcaseShapeNumber);
            }
        }

        /// <summary>
        /// Builds the fixed catalogue list of appliance items, each with its default object from
        /// IDMDefaultEquipmentsManager. Seven items result: the oven and refrigerator groups, and
        /// single items for hob, microwave, hood, dishwasher and deep freezer.
        /// </summary>
        internal ObservableCollection<IDMEquipmentListViewItem> CreateDefaultItems()
        {
            return new ObservableCollection<IDMEquipmentListViewItem>
            {
                SanitaryRegistry.CreateElectricalGroupItem(new List<IDMEquipmentTypes>
                {
                    IDMEquipmentTypes.EqOven,
                    IDMEquipmentTypes.EqOven1
                }, ""),
                SanitaryRegistry.CreateElectricalItem(IDMEquipmentTypes.EqHob, ""),
                SanitaryRegistry.CreateElectricalItem(IDMEquipmentTypes.EqMicrowave, ""),
                SanitaryRegistry.CreateElectricalItem(IDMEquipmentTypes.EqHood, ""),
                SanitaryRegistry.CreateElectricalItem(IDMEquipmentTypes.EqDishwasher, ""),
                SanitaryRegistry.CreateElectricalGroupItem(new List<IDMEquipmentTypes>
                {
                    IDMEquipmentTypes.EqRefrigerator,
                    IDMEquipmentTypes.EqRefrigerator1
                }, ""),
                SanitaryRegistry.CreateElectricalItem(IDMEquipmentTypes.EqDeepFreezer, "")
            };
        }

        /// <summary>
        /// Lists one item per appliance type found in the current room; for each type it shows the
        /// registered choice if one exists, otherwise the room's own object. With no current room
        /// it returns an empty collection.
        /// </summary>
        internal ObservableCollection<IDMEquipmentListViewItem> CreateRoomEquipmentItems()
        {
            ObservableCollection<IDMEquipmentListViewItem> items = new ObservableCollection<IDMEquipmentListViewItem>();
            // Deduplicates by equipment type, so two hoods in the room produce only one hood item.
            Dictionary<IDMEquipmentTypes, ISanitary> equipments = new Dictionary<IDMEquipmentTypes, ISanitary>();
            if (Get.CurRoom == null)
            {
                return items;
            }
            // Only room objects whose sanitary object is IDM data with the appliance base type are
            // considered; others are skipped.
            foreach (RoomObject roomObject in Get.CurRoom.RoomObjects)
            {
                IDMObjectData objectData = roomObject.SanitaryObject as IDMObjectData;
                if (objectData != null && objectData.IDMObject.BaseType == IDMTypeKeys.EquipmentElectricalAppliance)
                {
                    IDMTkEquipment tkEquipment = objectData.IDMObject.TypeKey.TK_EQUIPMENTS?.FirstOrDefault<IDMTkEquipment>();
                    if (tkEquipment != null)
                    {
                        // The appliance type comes from the first equipment entry of the object's
                        // type key; objects without any equipment entry are skipped by the null
                        // check above.
                        IDMEquipmentTypes equipmentType = (IDMEquipmentTypes)tkEquipment.TK_EQUIPMENT_NO;
                        ISanitary equipmentSanitary;
                        // A registered choice takes priority over the object actually standing in
                        // the room, so the list reflects what ApplyRoomChanges would place.
                        if (this.equipmentSanitaries.ContainsKey(equipmentType))
                        {
                            equipmentSanitary = this.equipmentSanitaries[equipmentType];
                        }
                        else
                        {
                            equipmentSanitary = objectData;
                        }
                        // First occurrence wins; later objects of the same type do not replace the
                        // entry.
                        if (!equipments.ContainsKey(equipmentType))
                        {
                            equipments.Add(equipmentType, equipmentSanitary);
                        }
                    }
                }
            }
            // Items are built after the scan so each type yields exactly one item, with the
            // equipment type passed along for its name and thumbnail.
            foreach (KeyValuePair<IDMEquipmentTypes, ISanitary> keyValuePair in equipments)
            {
                items.Add(SanitaryRegistry.CreateItem(IDMTypeKeys.EquipmentElectricalAppliance, keyValuePair.Value, keyValuePair.Key, ""));
            }
            return items;
        }

        /// <summary>
        /// Catalogue defaults for the sink-and-fitting list: a sanitary fitting item followed by a
        /// free-standing sink item.
        /// </summary>
        public ObservableCollection<IDMEquipmentListViewItem> CreateDefaultSinkAndFittingItems()
        {
            return new ObservableCollection<IDMEquipmentListViewItem>
            {
                SanitaryRegistry.CreateSanitaryItem(IDMTypeKeys.EquipmentSanitaryFitting),
                SanitaryRegistry.CreateSanitaryItem(IDMTypeKeys.EquipmentFreeStandingSink)
            };
        }

        /// <summary>
        /// Lists the room's free-standing sinks and sanitary fittings, substituting the registered
        /// choice for the type when there is one. Unlike the appliance list there is no
        /// deduplication, so each matching room object yields its own item.
        /// </summary>
        internal ObservableCollection<IDMEquipmentListViewItem> CreateRoomSinkAndFittingItems()
        {
            ObservableCollection<IDMEquipmentListViewItem> items = new ObservableCollection<IDMEquipmentListViewItem>();
            if (Get.CurRoom == null)
            {
                return items;
            }
            foreach (RoomObject roomObject in Get.CurRoom.RoomObjects)
            {
                IDMObjectData objectData = roomObject.SanitaryObject as IDMObjectData;
                if (objectData != null && (objectData.IDMObject.BaseType == IDMTypeKeys.EquipmentFreeStandingSink || objectData.IDMObject.BaseType == IDMTypeKeys.EquipmentSanitaryFitting))
                {
                    // The lookup uses the base type, so every sink in the room shows the same
                    // registered sink if one is set.
                    if (this.typeKeySanitaries.ContainsKey(objectData.IDMObject.BaseType))
                    {
                        items.Add(SanitaryRegistry.CreateItem(objectData.IDMObject.BaseType, this.typeKeySanitaries[objectData.IDMObject.BaseType], null, ""));
                    }
                    else
                    {
                        items.Add(SanitaryRegistry.CreateItem(objectData.IDMObject.BaseType, objectData, null, ""));
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Builds at most five carcase items from the current room, in a fixed order: straight
        /// worktop, corner worktop, plinth, blind plinth, plinth gap. For each kind the first room
        /// object found decides the item, replaced by the registered choice when one exists.
        /// </summary>
        internal ObservableCollection<IDMEquipmentListViewItem> CreateRoomCarcaseItems()
        {
            ObservableCollection<IDMEquipmentListViewItem> items = new ObservableCollection<IDMEquipmentListViewItem>();
            if (Get.CurRoom == null)
            {
                return items;
            }
            // One slot per kind; a slot is filled once and then kept for the rest of the scan.
            IDMObjectData worktop = null;
            IDMObjectData cornerWorktop = null;
            IDMObjectData plinth = null;
            IDMObjectData plinthBlind = null;
            IDMObjectData plinthGap = null;
            foreach (RoomObject roomObject in Get.CurRoom.RoomObjects)
            {
                IDMObjectData objectData = roomObject.SanitaryObject as IDMObjectData;
                if (objectData != null)
                {
                    // Reset for each room object; it holds either the registered choice or the
                    // room object itself.
                    IDMObjectData selected = null;
                    if (objectData.IDMObject.BaseType == IDMTypeKeys.EquipmentPlinth)
                    {
                        // The registered choice is cast to IDMObjectData; if it is of another kind
                        // the cast yields null, the slot stays empty, and a later room object of
                        // that kind may still fill it.
                        if (this.plinthSanitaries.ContainsKey(objectData.IDMObject.BaseType))
                        {
                            selected = this.plinthSanitaries[objectData.IDMObject.BaseType] as IDMObjectData;
                        }
                        else
                        {
                            selected = objectData;
                        }
                        // Only the first plinth found is kept; the two blocks below apply the same
                        // rule to blind plinths and plinth gaps.
                        if (plinth == null)
                        {
                            plinth = selected;
                        }
                    }
                    if (objectData.IDMObject.BaseType == IDMTypeKeys.EquipmentPlinthBlind)
                    {
                        if (this.plinthSanitaries.ContainsKey(objectData.IDMObject.BaseType))
                        {
                            selected = this.plinthSanitaries[objectData.IDMObject.BaseType] as IDMObjectData;
                        }
                        else
                        {
                            selected = objectData;
                        }
                        if (plinthBlind == null)
                        {
                            plinthBlind = selected;
                        }
                    }
                    if (objectData.IDMObject.BaseType == IDMTypeKeys.EquipmentPlinthGap)
                    {
                        if (this.plinthSanitaries.ContainsKey(objectData.IDMObject.BaseType))
                        {
                            selected = this.plinthSanitaries[objectData.IDMObject.BaseType] as IDMObjectData;
                        }
                        else
                        {
                            selected = objectData;
                        }
                        if (plinthGap == null)
                        {
                            plinthGap = selected;
                        }
                    }
                    // Worktop connection pieces are excluded, so they never become the worktop or
                    // corner worktop item.
                    if (objectData.IDMObject.BaseType == IDMTypeKeys.EquipmentWorktop && !IDMWorktopObject.IsWorktopConnection(objectData.IDMObject))
                    {
                        // Uses the same key as SetVariantSanitary, so a corner worktop looks up
                        // the "_18" choice and every other worktop looks up the "_0" choice.
                        string variantKey = SanitaryRegistry.GetVariantKey(objectData.IDMObject.BaseType, objectData.IDMObject.CarcaseShapeNumber);
                        if (this.worktopSanitaries.ContainsKey(variantKey))
                        {
                            selected = this.worktopSanitaries[variantKey] as IDMObjectData;
                        }
                        else
                        {
                            selected = objectData;
                        }
                        // Shape "18" sends the worktop to the corner slot; any other shape goes to
                        // the straight worktop slot.
                        if (objectData.IDMObject.BaseType == IDMTypeKeys.EquipmentWorktop && objectData.IDMObject.CarcaseShapeNumber == "18")
                        {
                            if (cornerWorktop == null)
                            {
                                cornerWorktop = selected;
                            }
                        }
                        else if (objectData.IDMObject.BaseType == IDMTypeKeys.EquipmentWorktop && worktop == null)
                        {
                            worktop = selected;
                        }
                    }
                }
            }
            // The straight worktop item is labelled with shape "1" whatever shape the room object
            // has, matching the label CreateDefaultWorktopItems gives the same slot.
            if (worktop != null)
            {
                IDMEquipmentListViewItem worktopItem = SanitaryRegistry.CreateItem(worktop.IDMObject.BaseType, worktop, null, "");
                // AssignSanitary later passes this shape to SetVariantSanitary; since it is not
                // "18", the choice lands in the "_0" worktop slot.
                worktopItem.CarcaseShapeNumber = "1";
                items.Add(worktopItem);
            }
            // The corner item is relabelled and given the corner thumbnail file in place of the
            // generic one from CreateItem, so the two worktop items can be told apart in the list.
            if (cornerWorktop != null)
            {
                IDMEquipmentListViewItem cornerItem = SanitaryRegistry.CreateItem(cornerWorktop.IDMObject.BaseType, cornerWorktop, null, "");
                cornerItem.CarcaseShapeNumber = "18";
                cornerItem.Name = DrametroResourceStrings.CORNER_WORCKTOP;
                cornerItem.Thumbnail = SanitaryRegistry.LoadPreviewImageFile("CornerWorktop1.png");
                items.Add(cornerItem);
            }
            // Plinth items keep the generic name and thumbnail that CreateItem derives from their
            // type key.
            if (plinth != null)
            {
                items.Add(SanitaryRegistry.CreateItem(plinth.IDMObject.BaseType, plinth, null, ""));
            }
            if (plinthBlind != null)
            {
                items.Add(SanitaryRegistry.CreateItem(plinthBlind.IDMObject.BaseType, plinthBlind, null, ""));
            }
            if (plinthGap != null)
            {
                items.Add(SanitaryRegistry.CreateItem(plinthGap.IDMObject.BaseType, plinthGap, null, ""));
            }
            return items;
        }

        /// <summary>
        /// Catalogue defaults for the carcase list: plinth, then straight worktop labelled shape
        /// "1", then corner worktop labelled shape "18".
        /// </summary>
        public ObservableCollection<IDMEquipmentListViewItem> CreateDefaultWorktopItems()
        {
            ObservableCollection<IDMEquipmentListViewItem> items = new ObservableCollection<IDMEquipmentListViewItem>
            {
                SanitaryRegistry.CreateWorktopItem(IDMTypeKeys.EquipmentPlinth)
            };
            // CreateWorktopItem asks the defaults manager with a null shape; the shape label is
            // set afterwards so AssignSanitary files a later pick in the "_0" slot.
            IDMEquipmentListViewItem worktopItem = SanitaryRegistry.CreateWorktopItem(IDMTypeKeys.EquipmentWorktop);
            worktopItem.CarcaseShapeNumber = "1";
            items.Add(worktopItem);
            // The corner default is fetched by passing shape "18" to the defaults manager, so it
            // is a different object from the straight worktop default above.
            IDMEquipmentListViewItem cornerItem = SanitaryRegistry.CreateItem(IDMTypeKeys.EquipmentWorktop, IDMDefaultEquipmentsManager.Instance.GetWorktopAndPlints(IDMTypeKeys.EquipmentWorktop, "18"), null, "");
            cornerItem.CarcaseShapeNumber = "18";
            cornerItem.Name = DrametroResourceStrings.CORNER_WORCKTOP;
            cornerItem.Thumbnail = SanitaryRegistry.LoadPreviewImageFile("CornerWorktop1.png");
            items.Add(cornerItem);
            return items;
        }

        /// <summary>
        /// Wraps a single appliance type: fetches its default object and records the type so the
        /// item's name and thumbnail come from that type.
        /// </summary>
        public static IDMEquipmentListViewItem CreateElectricalItem(IDMEquipmentTypes type, string carcaseShapeNumber = "")
        {
            return SanitaryRegistry.CreateItem(IDMTypeKeys.EquipmentElectricalAppliance, IDMDefaultEquipmentsManager.Instance.GetElecricalEquipment(type), type, carcaseShapeNumber);
        }

        /// <summary>
        /// Builds one item for a group of appliance types. The default object and the thumbnail
        /// come from the first type, while the item keeps the whole list in its IDMEquipmentTypes.
        /// </summary>
        public static IDMEquipmentListViewItem CreateElectricalGroupItem(List<IDMEquipmentTypes> equipments, string carcaseShapeNumber = "")
        {
            return SanitaryRegistry.BuildItem(IDMTypeKeys.EquipmentElectricalAppliance, IDMDefaultEquipmentsManager.Instance.GetElecricalEquipment(equipments.FirstOrDefault<IDMEquipmentTypes>()), equipments, carcaseShapeNumber);
        }

        /// <summary>
        /// Default item for a sink or fitting type key, with no equipment type attached.
        /// </summary>
        public static IDMEquipmentListViewItem CreateSanitaryItem(IDMTypeKeys equipmentKey)
        {
            return SanitaryRegistry.CreateItem(equipmentKey, IDMDefaultEquipmentsManager.Instance.GetSanitary(equipmentKey), null, "");
        }

        /// <summary>
        /// Default worktop or plinth item for a type key, with no shape given to the defaults
        /// manager.
        /// </summary>
        public static IDMEquipmentListViewItem CreateWorktopItem(IDMTypeKeys equipmentKey)
        {
            return SanitaryRegistry.CreateItem(equipmentKey, IDMDefaultEquipmentsManager.Instance.GetWorktopAndPlints(equipmentKey, null), null, "");
        }

        /// <summary>
        /// Turns an optional single equipment type into a one-element list, or null, so every item
        /// goes through BuildItem.
        /// </summary>
        public static IDMEquipmentListViewItem CreateItem(IDMTypeKeys equipmentKey, ISanitary sanitary, IDMEquipmentTypes? equipmentType = null, string carcaseShapeNumber = "")
        {
            List<IDMEquipmentTypes> equipments = null;
            if (equipmentType != null)
            {
                equipments = new List<IDMEquipmentTypes>();
                equipments.Add(equipmentType.Value);
            }
            return SanitaryRegistry.BuildItem(equipmentKey, sanitary, equipments, carcaseShapeNumber);
        }

        /// <summary>
        /// Fills a list item from a type key, an optional object and optional equipment types; with
        /// a null sanitary the item gets only its type key, name and thumbnail.
        /// </summary>
        public static IDMEquipmentListViewItem BuildItem(IDMTypeKeys typeKey, ISanitary sanitary, List<IDMEquipmentTypes> equipments, string carcaseShapeNumber = "")
        {
            IDMEquipmentListViewItem item = new IDMEquipmentListViewItem();
            item.IDMTypeKey = typeKey;
            // Default name is the type key's name; it is replaced below when equipment types are
            // given.
            item.Name = IDMStringHelper.GetTypeKeyName(typeKey);
            // The thumbnail uses only the first equipment type; with no list, the preview is
            // chosen from the type key alone.
            item.Thumbnail = SanitaryRegistry.LoadPreviewImage(sanitary, typeKey, (equipments == null) ? null : new IDMEquipmentTypes?(equipments.FirstOrDefault<IDMEquipmentTypes>()));
            // With equipment types the name becomes "<equipment name> (<type key name>)". The list
            // is copied, so later changes to the caller's list do not reach the item.
            if (equipments != null && equipments.Count > 0)
            {
                item.IDMEquipmentTypes = new List<IDMEquipmentTypes>(equipments);
                item.Name = string.Concat(new string[]
                {
                    IDMStringHelper.GetEquipmentKeyName(equipments.FirstOrDefault<IDMEquipmentTypes>()), " (", IDMStringHelper.GetTypeKeyName(typeKey), ")"
                });
            }
            if (sanitary != null)
            {
                item.Brand = sanitary.BrandName;
                item.OrderNumber = sanitary.OrderNumber;
                // Line breaks are turned into spaces so the description fits on one line in the
                // list; a "\r\n" pair becomes two spaces.
                item.Description = sanitary.Description.Replace("\n", " ").Replace("\r", " ");
                IDMObjectData objectData;
                // Size is only known for IDM data. Width, thickness and height of the carcase are
                // joined as "W x T x H", for example "600 x 40 x 900".
                if ((objectData = (sanitary as IDMObjectData)) != null)
                {
                    item.Size = string.Concat(new object[]
                    {
                        objectData.IDMObject.GetCarcaseWidth(),
                        " x ",
                        objectData.IDMObject.GetCarcaseThickness(),
                        " x ",
                        objectData.IDMObject.GetCarcaseHeight()
                    });
                }
                // The item keeps the object it shows, which AssignSanitary later overwrites with
                // the user's choice.
                item.IDMObject = sanitary;
            }
            return item;
        }

        /// <summary>
        /// Tests whether an object fits a type key, a set of appliance types and a carcase shape.
        /// All three conditions must hold, and any object that is not IDMObjectData never matches.
        /// </summary>
        public static bool MatchesSanitary(ISanitary sanitary, IDMTypeKeys typeKey, List<IDMEquipmentTypes> equipments = null, string carcaseShapeNumber = null)
        {
            IDMObjectData objectData = sanitary as IDMObjectData;
            if (objectData == null)
            {
                return false;
            }
            bool typeMatches = objectData.IDMObject.BaseType == typeKey;
            bool equipmentMatches = false;
            bool shapeMatches = true;
            // A null or empty equipment list counts as a match on equipment.
            if (equipments != null && equipments.Count > 0)
            {
                List<IDMEquipmentTypes> equipmentsWithVariants = new List<IDMEquipmentTypes>(equipments);
                // Each listed type is widened with its paired variant: Hob with Hob2, Oven with
                // Oven2, Hood with Hood2. For example, [EqOven] is tested against EqOven and
                // EqOven2.
                if (equipments.Contains(IDMEquipmentTypes.EqHob))
                {
                    equipmentsWithVariants.Add(IDMEquipmentTypes.EqHob2);
                }
                else if (equipments.Contains(IDMEquipmentTypes.EqHob2))
                {
                    equipmentsWithVariants.Add(IDMEquipmentTypes.EqHob);
                }
                if (equipments.Contains(IDMEquipmentTypes.EqOven))
                {
                    equipmentsWithVariants.Add(IDMEquipmentTypes.EqOven2);
                }
                else if (equipments.Contains(IDMEquipmentTypes.EqOven2))
                {
                    equipmentsWithVariants.Add(IDMEquipmentTypes.EqOven);
                }
                if (equipments.Contains(IDMEquipmentTypes.EqHood))
                {
                    equipmentsWithVariants.Add(IDMEquipmentTypes.EqHood2);
                }
                else if (equipments.Contains(IDMEquipmentTypes.EqHood2))
                {
                    equipmentsWithVariants.Add(IDMEquipmentTypes.EqHood);
                }
                // Matches when the object carries at least one type of the widened list.
                equipmentMatches = objectData.IDMObject.HasEquipmentsAny(equipmentsWithVariants);
            }
            else
            {
                equipmentMatches = true;
            }
            // A null or empty shape means "any shape"; otherwise the shape string must be equal.
            if (!string.IsNullOrEmpty(carcaseShapeNumber))
            {
                shapeMatches = (((objectData != null) ? objectData.IDMObject.CarcaseShapeNumber : null) == carcaseShapeNumber);
            }
            return typeMatches && equipmentMatches && shapeMatches;
        }

        /// <summary>
        /// Replaces every proxy in the current room for which a choice is registered and returns
        /// true if at least one choice was applied. With clickedObject set, only proxies whose
        /// parent is that object are touched, and the later mounting-height pass is limited to that
        /// object's brand. With no current room it does nothing and returns false.
        /// </summary>
        public bool ApplyRoomChanges(IDMObjectData clickedObject = null)
        {
            if (Get.CurRoom == null)
            {
                return false;
            }
            bool result = false;
            // Works on a copy of the room's objects, because the commands issued below add objects
            // to the room and must not change the list being walked.
            RoomObjectCollection roomObjects = new RoomObjectCollection();
            roomObjects.AddRange(Get.CurRoom.RoomObjects);
            List<RoomObject> connectionObjects = new List<RoomObject>();
            List<RoomObject> hobWorktopObjects = new List<RoomObject>();
            // Appliance additions and worktop or plinth swaps are collected here and run together
            // as one command.
            CumulativeCommand cumulativeCommand = new CumulativeCommand(CommandsStrings.CREATE_ROOM_OBJECT);
            // Set once any worktop swap changes the carcase height by more than 1.0; it triggers
            // the mounting-height pass at the end.
            bool heightChanged = false;
            foreach (RoomObject roomObject in roomObjects)
            {
                IDMObjectData objectData = roomObject.SanitaryObject as IDMObjectData;
                if (objectData != null)
                {
                    IDMEquipmentProxy proxy = objectData.IDMObject as IDMEquipmentProxy;
                    if (proxy != null)
                    {
                        // With no clicked object every proxy qualifies; otherwise only children of
                        // the clicked object do.
                        if (clickedObject == null || objectData.IDMObject.Parent == clickedObject.IDMObject)
                        {
                            if (proxy.BaseType == IDMTypeKeys.EquipmentElectricalAppliance)
                            {
                                // The first equipment type of the proxy selects the registered
                                // appliance.
                                IDMEquipmentTypes equipmentType = proxy.EquipmentTypes.FirstOrDefault<IDMEquipmentTypes>();
                                ISanitary sanitary = SanitaryRegistry.Instance.GetEquipmentSanitary(equipmentType);
                                // Fallback lookup for hobs only: EqHob2 tries the EqHob choice and
                                // EqHob tries the EqHob2 choice. Every other type becomes
                                // EqUnknown and gets no second lookup.
                                if (sanitary == null)
                                {
                                    if (equipmentType == IDMEquipmentTypes.EqHob2)
                                    {
                                        equipmentType = IDMEquipmentTypes.EqHob;
                                    }
                                    else if (equipmentType == IDMEquipmentTypes.EqHob)
                                    {
                                        equipmentType = IDMEquipmentTypes.EqHob2;
                                    }
                                    else
                                    {
                                        equipmentType = IDMEquipmentTypes.EqUnknown;
                                    }
                                    if (equipmentType != IDMEquipmentTypes.EqUnknown)
                                    {
                                        sanitary = SanitaryRegistry.Instance.GetEquipmentSanitary(equipmentType);
                                    }
                                }
                                if (sanitary != null)
                                {
                                    IDMObjectData sanitaryData = sanitary as IDMObjectData;
                                    // A new room object built from the choice is added at a copy
                                    // of the proxy's connector, so the new object and the proxy do
                                    // not share one connector.
                                    cumulativeCommand.Add(new AddRoomObjectCommand(new RoomObject(sanitaryData, true), roomObject.Connector.Copy()));
                                    result = true;
                                }
                            }
                            // Sinks and fittings are not queued; their commands run at once,
                            // before the queued appliance and worktop commands.
                            if (proxy.BaseType == IDMTypeKeys.EquipmentFreeStandingSink || proxy.BaseType == IDMTypeKeys.EquipmentSanitaryFitting)
                            {
                                ISanitary typeKeySanitary = SanitaryRegistry.Instance.GetTypeKeySanitary(proxy.BaseType);
                                if (typeKeySanitary != null)
                                {
                                    if (proxy.BaseType == IDMTypeKeys.EquipmentFreeStandingSink)
                                    {
                                        // The sink proxy's parent room object is found by
                                        // comparing IDM objects; without a parent nothing is
                                        // placed for this sink.
                                        RoomObject parentObject = roomObjects.Where((RoomObject candidate) => candidate.SanitaryObject.GetIDMObjectData()?.IDMObject == proxy.Parent).FirstOrDefault<RoomObject>();
                                        if (parentObject != null)
                                        {
                                            ISanitary fitting = SanitaryRegistry.Instance.GetTypeKeySanitary(IDMTypeKeys.EquipmentSanitaryFitting);
                                            if (fitting != null)
                                            {
                                                // If a fitting choice is also registered, the first
                                                // fitting proxy in the parent's group gets it as its
                                                // original before the sink is placed.
                                                new SetProxyOriginalCommand(parentObject.Group.RoomObjects.Where((RoomObject candidate) => candidate.SanitaryObject.GetIDMObjectData()?.IDMObject.BaseType == IDMTypeKeys.EquipmentSanitaryFitting).FirstOrDefault<RoomObject>(), fitting.GetIDMObjectData()?.IDMObject, false).Invoke(true);
                                            }
                                            // Places the chosen sink on the parent room object,
                                            // with no sink object passed.
                                            new PlaceSanitaryObjectCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, parentObject, typeKeySanitary, (IDMSinkObject)null).Invoke(true);
                                        }
                                    }
                                    else if (proxy.BaseType == IDMTypeKeys.EquipmentSanitaryFitting)
                                    {
                                        // A fitting choice is applied to the group's main room
                                        // object; groups without one are skipped.
                                        RoomObject mainRoomObjectOfGroup = IDMUtils.GetMainRoomObjectOfGroup(roomObject.Group);
                                        if (mainRoomObjectOfGroup != null)
                                        {
                                            new CreateArmatureCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, mainRoomObjectOfGroup, typeKeySanitary).Invoke(true);
                                        }
                                    }
                                    // Runs whenever a sink or fitting choice exists, even if no
                                    // parent or main object was found.
                                    roomObject.RefreshOrederNumber();
                                    result = true;
                                }
                            }
                            // Worktop connection pieces are left out; plain worktops and the three
                            // plinth kinds use the variant lookup.
                            if ((proxy.BaseType == IDMTypeKeys.EquipmentWorktop && !IDMWorktopObject.IsWorktopConnection(proxy)) || proxy.BaseType == IDMTypeKeys.EquipmentPlinth || proxy.BaseType == IDMTypeKeys.EquipmentPlinthBlind || proxy.BaseType == IDMTypeKeys.EquipmentPlinthGap)
                            {
                                ISanitary variantSanitary = SanitaryRegistry.Instance.GetVariantSanitary(proxy.BaseType, proxy.CarcaseShapeNumber);
                                if (variantSanitary != null)
                                {
                                    IDMObjectData variantData = variantSanitary as IDMObjectData;
                                    IDMWorktopObject worktopObject = objectData.IDMObject as IDMWorktopObject;
                                    // Height checks run only for worktop objects that have a
                                    // parent and a group.
                                    if (worktopObject != null && proxy.Parent != null && roomObject.Group != null)
                                    {
                                        // Computed until it first becomes true; later worktops
                                        // cannot reset it.
                                        if (!heightChanged)
                                        {
                                            double oldHeight = (proxy.OriginalIDMObject == null) ? 0.0 : proxy.OriginalIDMObject.GetCarcaseHeight();
                                            double newHeight = (variantData.IDMObject == null) ? 0.0 : variantData.IDMObject.GetCarcaseHeight();
                                            // A change is only counted above 1.0. For example, an
                                            // original height of 40 and a chosen height of 20
                                            // differ by 20, so the flag is set; 40 against 40.5 is
                                            // not. A missing object counts as height 0.
                                            heightChanged = (Math.Abs(oldHeight - newHeight) > 1.0);
                                        }
                                        bool hasConnection = worktopObject.EnabledWorktopConnection();
                                        // A hob worktop is one of type Worktop646060 whose parent
                                        // carries EqHob1 or EqHob.
                                        bool hasHob = worktopObject.WorktopType == IDMWorktopObject.WorktopTypes.Worktop646060 && proxy.Parent != null && proxy.Parent.HasEquipmentsAny(new List<IDMEquipmentTypes>
                                        {
                                            IDMEquipmentTypes.EqHob1,
                                            IDMEquipmentTypes.EqHob
                                        });
                                        // Worktops that have a connection or a hob cut-out are
                                        // collected when their height changes, so those features
                                        // can be rebuilt after the swap.
                                        if (hasConnection || hasHob)
                                        {
                                            double originalHeight = (proxy.OriginalIDMObject == null) ? 0.0 : proxy.OriginalIDMObject.GetCarcaseHeight();
                                            double replacementHeight = (variantData.IDMObject == null) ? 0.0 : variantData.IDMObject.GetCarcaseHeight();
                                            if (Math.Abs(originalHeight - replacementHeight) > 1.0)
                                            {
                                                if (hasConnection)
                                                {
                                                    connectionObjects.Add(roomObject);
                                                }
                                                if (hasHob)
                                                {
                                                    hobWorktopObjects.Add(roomObject);
                                                }
                                            }
                                        }
                                    }
                                    // Queued after the height checks; the proxy's original becomes
                                    // the chosen object.
                                    cumulativeCommand.Add(new SetProxyOriginalCommand(roomObject, variantData.IDMObject, false));
                                    result = true;
                                }
                            }
                        }
                    }
                }
            }
            // Added after all swaps, so in the one cumulative command the connections and hob
            // holes follow the height changes.
            if (connectionObjects.Count > 0)
            {
                cumulativeCommand.Add(new WorktopConnectionCommand(CommandsStrings.CREATE_ROOM_OBJECT, connectionObjects));
            }
            if (hobWorktopObjects.Count > 0)
            {
                cumulativeCommand.Add(new WorktopHoleCommand(CommandsStrings.CREATE_ROOM_OBJECT, hobWorktopObjects));
            }
            // Runs the appliance additions, worktop and plinth swaps and their follow-up commands
            // as one command.
            cumulativeCommand.Invoke(true);
            // After a worktop height change, every IDM object in the room is passed on for
            // mounting heights, restricted to the clicked object's brand when one was given.
            if (heightChanged)
            {
                List<RoomObject> idmObjects = new List<RoomObject>();
                foreach (RoomObject roomObject3 in Get.CurRoom.RoomObjects)
                {
                    if (roomObject3.SanitaryObject != null && roomObject3.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.IDM)
                    {
                        if (clickedObject == null || roomObject3.SanitaryObject.Series.Database.BrandID == clickedObject.BrandID)
                        {
                            idmObjects.Add(roomObject3);
                        }
                    }
                }
                SanitaryRegistry.SetMountingHeights(idmObjects);
            }
            return result;
        }

        /// <summary>
        /// Resets mounting heights to the default for objects mounted at 400 or higher, as one
        /// cumulative command. Among objects with IDM data only blind plinths, appliances,
        /// free-standing sinks and fittings are handled; objects without IDM data are not filtered
        /// out.
        /// </summary>
        public static void SetMountingHeights(List<RoomObject> changedObjects)
        {
            CumulativeCommand cumulativeCommand = new CumulativeCommand(CommandsStrings.SET_ELEMENT_MOUNTINGHEIGHT);
            foreach (RoomObject roomObject in changedObjects)
            {
                IDMObject idmObject = roomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject;
                if (idmObject != null)
                {
                    // Any other IDM type, such as a worktop or a plain plinth, keeps its mounting
                    // height.
                    if (!(idmObject.BaseType == IDMTypeKeys.EquipmentPlinthBlind || idmObject.BaseType == IDMTypeKeys.EquipmentElectricalAppliance || idmObject.BaseType == IDMTypeKeys.EquipmentFreeStandingSink || idmObject.BaseType == IDMTypeKeys.EquipmentSanitaryFitting))
                    {
                        continue;
                    }
                }
                // Objects below 400 are left untouched; for example, one at 850 is reset and one
                // at 0 is not.
                if (roomObject.GlobalMountingHeight >= 400.0)
                {
                    double height = roomObject.Height;
                    // The default height is taken from the object's own sanitary data and its
                    // current height.
                    double defaultMountingHeight = roomObject.SanitaryObject.GetDefaultMountingHeight(height);
                    cumulativeCommand.Add(new SetMountingHeightCommand(CommandsStrings.SET_ELEMENT_MOUNTINGHEIGHT, roomObject, defaultMountingHeight, true, true));
                }
            }
            // Invoked even when no command was added.
            cumulativeCommand.Invoke(true);
        }

        /// <summary>
        /// Thumbnail for an object, falling back to type-based pictures when it has no IDM data.
        /// </summary>
        public static ImageSource LoadPreviewImage(ISanitary sanitary, IDMTypeKeys typeKey, IDMEquipmentTypes? equipmentType = null)
        {
            IDMObjectData objectData = sanitary as IDMObjectData;
            return SanitaryRegistry.LoadPreviewImageFromObject(objectData?.IDMObject, typeKey, equipmentType);
        }

        /// <summary>
        /// Tries the object's integrated preview first, then the system default preview, then a
        /// bundled file chosen by GetDefaultPreviewImage.
        /// </summary>
        public static ImageSource LoadPreviewImageFromObject(IDMObject idmObject, IDMTypeKeys typeKey, IDMEquipmentTypes? equipmentType)
        {
            // Integrated preview path for the object; the null case is handled by the existence
            // check below.
            string previewPath = IDMDatabaseBuilder.Instance.GetIntegratedIDMObjectPreview(idmObject);
            if (!File.Exists(previewPath))
            {
                // Without an object, a placeholder object is built from the type key and optional
                // equipment type so a default system preview can still be looked up.
                if (idmObject == null)
                {
                    idmObject = new IDMObject();
                    idmObject.TypeKey = new IDMTypeKey();
                    idmObject.TypeKey.TK_TYPE = (uint)typeKey;
                    if (equipmentType != null)
                    {
                        idmObject.TypeKey.TK_EQUIPMENTS = new List<IDMTkEquipment>
                        {
                            new IDMTkEquipment
                            {
                                TK_EQUIPMENT_NO = (uint)equipmentType.Value
                            }
                        };
                    }
                }
                // The default system preview replaces the integrated path whenever that file does
                // not exist.
                previewPath = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(idmObject, true);
            }
            // Loading errors are swallowed and lead to the bundled fallback below.
            if (File.Exists(previewPath))
            {
                try
                {
                    return new Bitmap(previewPath).ToImageSource();
                }
                catch
                {
                }
            }
            return SanitaryRegistry.GetDefaultPreviewImage(typeKey, equipmentType);
        }

        /// <summary>
        /// Chooses a bundled file name from the type key, and for appliances from the equipment
        /// type. Plain plinths use the blind-plinth picture.
        /// </summary>
        private static ImageSource GetDefaultPreviewImage(IDMTypeKeys typeKey, IDMEquipmentTypes? equipmentType)
        {
            string fileName = "";
            if (typeKey == IDMTypeKeys.EquipmentFreeStandingSink)
            {
                fileName = "Sink.png";
            }
            if (typeKey == IDMTypeKeys.EquipmentSanitaryFitting)
            {
                fileName = "Fitting.png";
            }
            if (typeKey == IDMTypeKeys.EquipmentWorktop)
            {
                fileName = "Worktop.png";
            }
            if (typeKey == IDMTypeKeys.EquipmentPlinth)
            {
                fileName = "PlinthBlind.png";
            }
            // Any type other than an appliance, and an appliance without an equipment type, uses
            // the name chosen above; a type key with no case here gets no name.
            if (typeKey != IDMTypeKeys.EquipmentElectricalAppliance || equipmentType == null)
            {
                return SanitaryRegistry.LoadPreviewImageFile(fileName);
            }
            // Both refrigerator types share one picture; types without a case keep no file name.
            switch (equipmentType.Value)
            {
                // Hob2, Hood2 and steam oven are listed but set no file name.
                case IDMEquipmentTypes.EqHob2:
                case IDMEquipmentTypes.EqHood2:
                case IDMEquipmentTypes.EqSteamOven:
                    break;
                case IDMEquipmentTypes.EqOven:
                    fileName = "Oven.png";
                    break;
                case IDMEquipmentTypes.EqHob:
                    fileName = "Hob.png";
                    break;
                case IDMEquipmentTypes.EqMicrowave:
                    fileName = "Microwave.png";
                    break;
                case IDMEquipmentTypes.EqHood:
                    fileName = "Hood.png";
                    break;
                case IDMEquipmentTypes.EqRefrigerator1:
                case IDMEquipmentTypes.EqRefrigerator:
                    fileName = "Fridge.png";
                    break;
                case IDMEquipmentTypes.EqDeepFreezer:
                    fileName = "Freezer.png";
                    break;
                case IDMEquipmentTypes.EqDishwasher:
                    fileName = "Dishwasher.png";
                    break;
            }
            return SanitaryRegistry.LoadPreviewImageFile(fileName);
        }

        /// <summary>
        /// Loads a file from the Kitchen/preview folder under the data path, or the default
        /// appliance picture from its Default subfolder when the file is missing. Returns null if
        /// loading fails.
        /// </summary>
        private static ImageSource LoadPreviewImageFile(string fileName)
        {
            string path = Path.Combine(new string[]
            {
                Get.PritezaSettings.PritezaDataPath,
                "Kitchen",
                "preview",
                fileName
            });
            // Stays null when loading throws.
            ImageSource result = null;
            string defaultPath = Path.Combine(new string[]
            {
                Get.PritezaSettings.PritezaDataPath,
                "Kitchen",
                "preview",
                "Default",
                "ElectricalAppliance.png"
            });
            // If the file exists but fails to load, the result is null; the default picture is
            // only tried when the file is absent.
            if (File.Exists(path))
            {
                try
                {
                    result = new Bitmap(path).ToImageSource();
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // No existence check here; a missing default picture makes the loader throw, which
                // is caught and gives null.
                try
                {
                    result = new Bitmap(defaultPath).ToImageSource();
                }
                catch (Exception)
                {
                }
            }
            return result;
        }

        /// <summary>
        /// True only when both objects have IDM data with equal base types; a null or non-IDM
        /// object on either side gives false.
        /// </summary>
        internal static bool HaveSameBaseType(ISanitary first, ISanitary second)
        {
            IDMObjectData firstData = (first != null) ? first.GetIDMObjectData() : null;
            IDMObjectData secondData = (second != null) ? second.GetIDMObjectData() : null;
            return firstData != null && secondData != null && firstData.IDMObject.BaseType == secondData.IDMObject.BaseType;
        }

        /// <summary>
        /// Backing field for Instance; set on the first access.
        /// </summary>
        private static SanitaryRegistry instance;

        /// <summary>
        /// Appliance choices, one per equipment type; group items register under their first type.
        /// </summary>
        private readonly Dictionary<IDMEquipmentTypes, ISanitary> equipmentSanitaries = new Dictionary<IDMEquipmentTypes, ISanitary>();

        /// <summary>
        /// Choices for free-standing sinks and sanitary fittings, keyed by type key.
        /// </summary>
        private readonly Dictionary<IDMTypeKeys, ISanitary> typeKeySanitaries = new Dictionary<IDMTypeKeys, ISanitary>();

        /// <summary>
        /// Choices for the plinth, blind-plinth and plinth-gap type keys.
        /// </summary>
        private readonly Dictionary<IDMTypeKeys, ISanitary> plinthSanitaries = new Dictionary<IDMTypeKeys, ISanitary>();

        /// <summary>
        /// Worktop choices keyed by GetVariantKey strings, so at most a "_0" and an "_18" entry per
        /// type key.
        /// </summary>
        private readonly Dictionary<string, ISanitary> worktopSanitaries = new Dictionary<string, ISanitary>();
    }
}
