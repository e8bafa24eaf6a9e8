/*
 * Lists the blocks that fit given wood, electric and accessory amounts, each with a taxable
 * amount. The current document's main database supplies two managers: a block-data manager, whose
 * objects are the candidates, and a manufacturer manager, whose feature 1 gives the selected
 * program option. Each candidate's order number is parsed into a wood support and an electric
 * support. These supports filter the candidates and feed the per-block amounts, and the ten
 * results with the lowest taxable amount are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Price;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Sanitary.IDM.Helpers;

namespace Priteza.Framework.Sanitary.IDM.Variation
{
    public class BlockVerrechnungManager
    {
        private static BlockVerrechnungManager _instance;

        private BlockVerrechnungManager()
        {
            // Konstruktor
        }

        /// <summary>
        /// Created on first access and shared afterwards; the class keeps no other state, so each
        /// call works only on its arguments and the current document.
        /// </summary>
        public static BlockVerrechnungManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BlockVerrechnungManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when there is no main database or either manager for
        /// its brand is missing. Callers must tell this apart from the empty list returned when no
        /// block fits.
        /// </summary>
        public List<IDMBlockVerrechnung> GetBlockVerrechnungObjectsOfCurrentProject(double woodAmount, double electricAmount, double accessoriesAmount)
        {
            IDMSanitaryDatabase database = IDMUtils.GetMainDatabaseOfCurrentDocument();
            if (database == null)
            {
                return null;
            }

            IDMManufacturerDBManager blockData_DBManager = IDMDbManager.Instance.GetBlockDataDBManager(database.BrandID);

            if (blockData_DBManager == null)
            {
                return null;

            }

            IDMManufacturerDBManager db_manager = IDMDbManager.Instance.GetManufacturerDBManager(database.BrandID);
            if (db_manager == null)
            {
                return null;
            }

            // read variation data if necessary
            db_manager.ReadVariationsDataIfNecessary();

            string programOptionKey = IDMVariationManager.Instance.GetSelectedProgramID(database.Database.ID);
            // The option of feature 1 whose key equals the selected program ID. It is null when no
            // option matches, and blocks are then priced without a program selection.
            IDMOption programIDMOption = db_manager.MapFeatures[1u].Options.FirstOrDefault(item => item.OptionKey == programOptionKey);

            //Get all blocks in BrandID_BlockData
            List<IDMObject> allDatabaseBlockObjects = blockData_DBManager.GetAllIDMObjects();

            return GetBlockVerrechnungObjects(allDatabaseBlockObjects, programIDMOption, woodAmount, electricAmount, accessoriesAmount);
        }

        /// <summary>
        /// A null candidate list gives an empty list.
        /// </summary>
        public List<IDMBlockVerrechnung> GetBlockVerrechnungObjects(List<IDMObject> allDatabaseBlockObjects, IDMOption programOption, double woodAmount, double electricAmount, double accessoriesAmount)
        {
            List<IDMBlockVerrechnung> blockVerrechnungObjects = new List<IDMBlockVerrechnung>();

            if (allDatabaseBlockObjects == null)
            {
                return blockVerrechnungObjects;
            }


            // The wood amount is divided by ten before it is compared with the parsed support;
            // e.g. 1500 becomes 150.
            double woodHeight = woodAmount / 10;

            //Calculate prices for blocks in allDatabaseBlockObjects and other raw information
            foreach (IDMObject obj in allDatabaseBlockObjects)
            {
                //Filter with wood heigth and electric width
                (double woodSupport, double electricSupport) blockSupports = ExtractBlockSupports(obj.OrderNumber);

                // A block fits when the scaled wood amount lies between 150 below and 100 above
                // its wood support; support 120 gives the window -30 to 220. A zero wood amount
                // skips this check.
                double blockWoodSupportMax = blockSupports.woodSupport + 100;
                double blockWoodSupportMin = blockSupports.woodSupport - 150;

                // The electric amount must reach ten times the electric support minus 250, so
                // support 40 requires at least 150. A zero electric amount skips this check.
                double blockElectricSupportMin = (blockSupports.electricSupport * 10) - 250;
                double blockElectricSupportMax = 0;

                if ((woodHeight <= blockWoodSupportMax && woodHeight >= blockWoodSupportMin) || woodHeight == 0)
                {
                    if ((electricAmount >= blockElectricSupportMin && electricAmount >= blockElectricSupportMax) || electricAmount == 0)
                    {
                        // The passed block object itself is changed: its selection is reset to the
                        // program option alone, if there is one, before it is priced.
                        obj.SelectedVariationIDs.Clear();
                        if (programOption != null)
                            obj.SelectedVariationIDs.Add(programOption.FeatureID.ToString(), programOption.OptionKey);

                        blockVerrechnungObjects.Add(GetBlockVerrechnungObject(obj, woodAmount, electricAmount, accessoriesAmount));
                    }
                }
            }

            // Ties in taxable amount are ordered by block ID, so the same input always keeps the
            // same ten blocks.
            blockVerrechnungObjects = blockVerrechnungObjects.OrderBy(a => a.TaxableAmount).ThenBy(a => a.BlockID).Take(10).ToList();

            return blockVerrechnungObjects;
        }

        private IDMBlockVerrechnung GetBlockVerrechnungObject(IDMObject blockObj, double woodAmount, double electricAmount, double accesoriesAmount)
        {
            //Block Verrechnung Object
            IDMBlockVerrechnung blockVerrechnung = new IDMBlockVerrechnung(blockObj);

            //Store BlockID & Association
            string[] blockNumberSplit = blockObj.OrderNumber.Split('_');
            // The part before the first underscore is the block ID and the second part is the
            // association. Without an underscore, the association is "---".
            var blockID = (blockNumberSplit[0]);
            blockVerrechnung.BlockID = blockID;
            string blockAssociation = "---";
            if (blockNumberSplit.Length > 1)
                blockAssociation = blockNumberSplit[1];
            blockVerrechnung.Association = blockAssociation;

            //Calculate Block Price

            IDMPriceBuilder priceBuilder = new IDMPriceBuilder();
            double blockObjPrice = priceBuilder.CalculateBlockObjectPrice(blockObj);
            // The builder's price is divided by 100 before it is stored and summed.
            blockObjPrice = blockObjPrice / 100;
            blockVerrechnung.TBlock = blockObjPrice;

            //Calculate heigth for block
            (double woodSupport, double electricSupport) blockSupports = ExtractBlockSupports(blockObj.OrderNumber);

            //Wood Calc
            double woodHeigthDifference = woodAmount - (blockSupports.woodSupport * 10);
            double woodDecreasement = -woodHeigthDifference / 2;
            double woodCuttoff = woodDecreasement / 4;

            // Wood is the difference minus half of it minus an eighth of it, which is three
            // eighths of the difference. Wood amount 2000 against support 120 gives a difference
            // of 800 and wood 300; a negative difference gives a negative value.
            double wood = Math.Round(woodHeigthDifference + woodDecreasement + woodCuttoff, 2);
            blockVerrechnung.TWood = wood;

            //Electric Calc
            double electricHeigthDifference = (electricAmount - (blockSupports.electricSupport * 10));
            double electricDecreasement = -electricHeigthDifference / 2;
            // Electric is half the difference, so 500 against support 30 gives 100. Accessories
            // below likewise count at half their amount.
            double electric = Math.Round(electricHeigthDifference + electricDecreasement, 2);
            blockVerrechnung.TElectric = electric;

            //Accesoorie Calc
            double accessoriesDecreasement = -accesoriesAmount / 2;
            double accessories = Math.Round(accesoriesAmount + accessoriesDecreasement, 2);
            blockVerrechnung.TAccessories = accessories;


            // Wood and electric are added only when positive, while accessories and the block
            // price are always added; e.g. wood 300, electric -20, accessories 50 and price 1000
            // give 1350.
            double taxableAmount = 0;
            if (wood > 0)
            {
                taxableAmount += wood;
            }

            if (electric > 0)
            {
                taxableAmount += electric;
            }

            taxableAmount += accessories;

            taxableAmount += blockObjPrice;

            // A negative accessory amount can pull the total below the block price; the price is
            // then used instead, so the taxable amount never drops below it.
            if (blockObjPrice > taxableAmount)
            {
                taxableAmount = blockObjPrice;
            }

            taxableAmount = Math.Round(taxableAmount, 2);

            blockVerrechnung.TaxableAmount = taxableAmount;

            return blockVerrechnung;
        }
        /// <summary>
        /// The first underscore part loses its first three characters and is split at dots, so
        /// "ABC120.40_X" gives 120 and 40.
        /// </summary>
        private (double woodSupport, double electricSupport) ExtractBlockSupports(string OrderNumber)
        {
            string blockAssignmentTypes = OrderNumber.Split('_')[0];

            string[] blockTypes = blockAssignmentTypes.Substring(3).Split('.');

            double.TryParse(blockTypes[0], out double woodHeigth);
            // A part that does not parse gives 0. The order number needs at least three leading
            // characters and a dot, or the substring or indexing throws.
            double.TryParse(blockTypes[1], out double electricWidth);

            return (woodHeigth, electricWidth);
        }


    }
}
