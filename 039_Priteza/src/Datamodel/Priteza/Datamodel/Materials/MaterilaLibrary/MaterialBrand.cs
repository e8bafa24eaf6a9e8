/*
 * Describes one material library brand, keyed by a BrandID string. It carries display and
 * catalogue metadata, a read-only flag, a structure version, creation and update times, a database
 * data type and an optional category. The full constructor fills every metadata field, sets the
 * background colour to WhiteSmoke's ARGB value and sets the type to MultiMaterialType. The
 * one-argument constructor sets only the ID. IsEqualTo compares brands by BrandID alone.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary
{
    using System;
    using System.Drawing;

    public class MaterialBrand : IMaterialLibraryListItem
    {
        public static readonly string CUSTOM_DATABASE_ID = "CustomMaterials";

        /// <summary>
        /// Every other property keeps its default, so DataType is the enum value 0, which matches
        /// none of the declared members, and BackgroundColor is 0.
        /// </summary>
        public MaterialBrand(string id)
        {
            BrandID = id;
        }

        /// <summary>
        /// Members have explicit values spaced by ten, so any integer conversion depends on these
        /// numbers rather than on declaration order.
        /// </summary>
        public enum DatabaseDataTypes
        {
            MultiMaterialType = 10,
            SingleMaterialCategory = 20,
            // The kinds the material browser's database properties (MiroTo) also offer.
            FixedMetallicParameters = 30,
            FixedDielectricParameters = 40,
            MaterialAssistant = 50,
        }

        public MaterialBrand(string brandID, string brandName, bool readOnly, Version version, DateTime created, DateTime updated,
            string homePage, string country, string description)
        {
            this.BrandID = brandID;
            Name = brandName;
            IsReadOnly = readOnly;
            StructureVersion = version;
            Created = created;
            Updated = updated;
            HomePage = homePage;
            Country = country;
            Description = description;
            BackgroundColor = Color.WhiteSmoke.ToArgb();
            DataType = DatabaseDataTypes.MultiMaterialType;
        }

        public string BrandID { get; private set; }
        public string Name { get; set; }
        /// <summary>
        /// Has no storage of its own and always mirrors Name.
        /// </summary>
        public string NativeName { get { return Name; } }
        public string Description { get; set; }
        public bool IsReadOnly { get; set; }
        public Version StructureVersion { get; set; }
        public DateTime Created { get; set; }
        public DateTime Updated { get; set; }
        public String Country { get; set; }
        public String HomePage { get; set; }
        public DatabaseDataTypes DataType { get; set; }
        public MaterialCategory MaterilaCategory { get; set; }
        public int BackgroundColor { get; set; }

        /// <summary>
        /// Lets outside code change BrandID even though its setter is private.
        /// </summary>
        public void SetID(string id)
        {
            this.BrandID = id;
        }

        /// <summary>
        /// Only the IDs are compared, with ordinary string equality, so brands with different names
        /// but the same ID count as equal. A null argument throws NullReferenceException.
        /// </summary>
        public bool IsEqualTo(MaterialBrand brand)
        {
            return this.BrandID == brand.BrandID;
        }
    }
}
