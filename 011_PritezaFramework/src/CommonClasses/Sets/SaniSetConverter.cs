using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using Priteza.Data;
using Priteza.Datamodel.Architect.Collections;
using Priteza.Datamodel.Construction.Floors;
using Priteza.Datamodel.Constructions;
using Priteza.Datamodel.Constructions.Datamodel;
using Priteza.Datamodel.CouplingTypes;
using Priteza.Datamodel.DocumentObject.Locks;
using Priteza.Datamodel.Drafting;
using Priteza.Datamodel.Drafting.Building.HelpObjects;
using Priteza.Datamodel.Drafting.CurvatureObject;
using Priteza.Datamodel.Drafting.Document.GuiPlaneObjects;
using Priteza.Datamodel.Drafting.Document.GuiPlaneObjects.Hatches;
using Priteza.Datamodel.Drafting.Document.GuiPlaneObjects.TrimmingObject;
using Priteza.Datamodel.Drafting.Enums;
using Priteza.Datamodel.Drafting.Event;
using Priteza.Datamodel.Elements;
using Priteza.Datamodel.Events;
using Priteza.Datamodel.Events.Arguments;
using Priteza.Datamodel.Model;
using Priteza.Datamodel.Sloid;
using Priteza.Datamodel.Structure;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Walls;
using Priteza.Datamodel.Walls.Slots;
using Priteza.Datamodel.Walls.Utility;
using Priteza.Framework.DB;
using Priteza.Framework.DB.Curtain;
using Priteza.Framework.DB.Furnishing;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.DB.Sloid;
using Priteza.Framework.DB.Tiles;
using Priteza.Framework.Deflate;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.DragAndDrop;
using Priteza.Framework.DXR;
using Priteza.Framework.Edition;
using Priteza.Framework.Editions;
using Priteza.Framework.Funcionality.Priteza.Framework.Functionality;
using Priteza.Framework.Functions;
using Priteza.Framework.GuiInterfaces;
using Priteza.Framework.Image;
using Priteza.Framework.Interfaces;
using Priteza.Framework.ObjectDatabase.Articles;
using Priteza.Framework.ObjectDatabase.Furnishings;
using Priteza.Framework.Progress;
using Priteza.Framework.ProjectManager;
using Priteza.Framework.Resources;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sets;
using Priteza.Framework.Settings;
using Priteza.Framework.Sloid.Interfaces;
using Priteza.Framework.Undo;
using Priteza.Framework.V2Documentv1Conversion;
using Priteza.Framework.Versions;
using Priteza.Framework.View;
using Priteza.Framework.WallSynchronisation;
using GalmeRel;
using Priteza.Utils;
using Priteza.Utils.Extensions;
using Priteza.Utils.Forms;
using Priteza.Utils.Sys;
using Priteza.Datamodel;
using Priteza.Datamodel.Database.Trash;
using Priteza.Datamodel.Drafting.Building;
using Priteza.Datamodel.Drafting.Building.Utility;
using Priteza.Datamodel.Drafting.CurvatureObject.Helper;
using Priteza.Datamodel.Furnishing.FurnishingContent;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Media;
using Priteza.Datamodel.Sanitary;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Datamodel.Slabs;
using Priteza.Datamodel.Walls.Utility.Importers;
using Priteza.Datamodel.WallsLite;
using Priteza.Framework.AppConstants;
using Priteza.Framework.Command;
using Priteza.Framework.Commands.MaterialPropertiesUpdater;
using Priteza.Framework.DB.Materials;
using Priteza.Framework.DB.MDB;
using Priteza.Framework.DB.Trash;
using Priteza.Framework.DocumentDataset;
using Priteza.Framework.Tiles;
using Priteza.Framework.Undo.BasicCommands.UndoHistory;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Database.Datamodel.Error;
using Priteza.Datamodel.Database.Datamodel.Interfaces;
using Priteza.Datamodel.Database.Datamodel.Schema;
using Priteza.Datamodel.Database.Extensions.Database;
using Priteza.Datamodel.Database.Schema.Priteza.Datamodel.Database;
using Priteza.Datamodel.Database.VDXR;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Document.Content;
using Priteza.Datamodel.DocumentObject.Imports;
using Priteza.Datamodel.DocumentObject.Imports.Enums;
using Priteza.Datamodel.Files;
using Priteza.Datamodel.Files.MDB_DB;
using Priteza.Datamodel.Files.Utils.MaterialDatabaseConverter;
using Priteza.Datamodel.Furnishings.Attributes;
using Priteza.Datamodel.HostApplication;
using Priteza.Datamodel.Interfaces;
using Priteza.Datamodel.JsonData;
using Priteza.Datamodel.Languages;
using Priteza.Datamodel.Legacy.Attributes;
using Priteza.Datamodel.Math;
using Priteza.Datamodel.Model.Solid;
using Priteza.Datamodel.UserContent.Loads;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.Events;
using Priteza.Framework.Events.Lazy;
using Priteza.Framework.Events.Lazy.Sets;
using Priteza.Framework.Events.Lazy.Sets.TileSet;
using Priteza.Framework.Events.Lazy.Sets.URLSets;
using Priteza.Framework.Function;
using Priteza.Framework.Furnishing.Loader;
using Priteza.Framework.Furnishings.Configurator;
using Priteza.Framework.Furnishings.Loader;
using Priteza.Framework.Functions.JsonData;
using Priteza.Framework.Materials.Extensions;
using Priteza.Framework.Materials.Manager;
using Priteza.Framework.ObjectDatabase;
using Priteza.Framework.ObjectDatabase.JSON;
using Priteza.Framework.PartSetup;
using Priteza.Framework.PartSetup.JsonData;
using Priteza.Framework.PartSetup.Loader;
using Priteza.Framework.PartSetup.V2;
using Priteza.Framework.PlatformRelated;
using Priteza.Framework.PlatformRelated.AD;
using Priteza.Framework.PlatformRelated.ErrorManagerModule;
using Priteza.Framework.PlatformRelated.Functions;
using Priteza.Framework.PlatformRelated.ThumbnailGenerator;
using Priteza.Framework.Sets.Interfaces;
using Priteza.Framework.Tasks;
using Priteza.Framework.Texture.Generation;
using Priteza.Framework.Textures.Generation;
using Priteza.Framework.Utilities;
using Priteza.Framework.V2Documentv1Conversion.Constructions;
using Priteza.Framework.V2Documentv1Conversion.Tiles;
using Priteza.Framework.Versioning;
namespace CommonClasses.Sets
{
	/// <summary>
	/// Moves object sets onto the manufacturer sanitary database linked to their current database
	/// name, and swaps each sanitary item for the manufacturer's own object data where one exists.
	/// </summary>
	internal static class SaniSetConverter
    {
        /// <summary>
        /// The sets are changed in place. A set whose DBName matches no database's OriginalDrametroID
        /// is left untouched, name and items alike.
        /// </summary>
        public static void ConvertSetsToSaniDBFormat(List<ObjectSet> sets)
        {
            foreach (ObjectSet objectSet in sets)
            {
                ISanitaryDatabase relatedSaniDatabase = GetRelatedSaniDatabase(objectSet.DBName);
                if (relatedSaniDatabase != null)
                {
                    // The set is renamed to the brand ID before its items are looked up, so the
                    // set and its items both refer to the manufacturer database.
                    objectSet.SetDBName(relatedSaniDatabase.BrandID);
                    SaniManufacturerDBManager manufacturerDBManager = SaniDBManager.Instance.GetManufacturerDBManager(relatedSaniDatabase.BrandID);
                    // Items are matched by order number. An item with no manufacturer object stays
                    // in the group unchanged.
                    foreach (TypeGroup typeGroup in objectSet.TypeGroups)
                    {
                        List<ISanitary> list = new List<ISanitary>();
                        List<ISanitary> list2 = new List<ISanitary>();
                        // Matches are collected first and the group is changed only after the
                        // loop, because removing or adding while enumerating the group would break
                        // the enumeration.
                        foreach (ISanitary sanitary in typeGroup)
                        {
                            SaniObject saniObject = manufacturerDBManager.GetSaniObject(sanitary.OrderNumber);
                            if (saniObject != null)
                            {
                                list2.Add(sanitary);
                                list.Add(new SaniObjectData(saniObject));
                            }
                        }
                        foreach (ISanitary item in list2)
                        {
                            typeGroup.Remove(item);
                        }
                        // Replacements are appended after the items that remained, so converted
                        // items move to the end of the group in their original relative order.
                        foreach (ISanitary item2 in list)
                        {
                            typeGroup.Add(item2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only databases that are SaniDatabase instances are considered, and the first one whose
        /// OriginalDrametroID equals the given ID is returned. If there is none the result is null,
        /// which makes the converter skip that set.
        /// </summary>
        public static ISanitaryDatabase GetRelatedSaniDatabase(string drametroId)
        {
            return (from e in (from sdb in SanitaryDatabaseManager.Instance.GetSaniDatabases()
                               select new
                               {
                                   sanitaryDatabase = sdb,
                                   saniDatabase = (sdb as SaniDatabase)
                               }).Where(e => e.saniDatabase != null)
                    where e.saniDatabase.Database.OriginalDrametroID == drametroId
                    select e.sanitaryDatabase).FirstOrDefault();
        }

    }
}
