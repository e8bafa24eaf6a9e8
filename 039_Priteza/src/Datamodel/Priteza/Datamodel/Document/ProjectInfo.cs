using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;
using System.Linq;

namespace Priteza.Datamodel.Priteza.Datamodel.Document
{
    /// <summary>
    /// Информация о проекте.
    /// </summary>
    [Serializable]
    public class ProjectInfo : ISerializable
    {
        #region Enums
        /// <summary>
        /// Project statuses
        /// </summary>
        public enum ProjectStatuses
        {
            /// <summary>
            /// Draft
            /// </summary>
            Draft = 0,
            /// <summary>
            /// Negotiation
            /// </summary>
            Negotiation = 1,
            /// <summary>
            /// Finished
            /// </summary>
            Finished = 2,
            /// <summary>
            /// Canceled
            /// </summary>
            Canceled = 4
        }

        /// <summary>
        /// Room types
        /// </summary>
        public enum RoomTypes
        {
            /// <summary>
            /// None
            /// </summary>
            None = 0,
            /// <summary>
            /// Bathroom
            /// </summary>
            Bathroom = 1,
            /// <summary>
            /// Living room
            /// </summary>
            LivingRoom = 2,
            /// <summary>
            /// Kitchen
            /// </summary>
            Kitchen = 4,
            /// <summary>
            /// Pool
            /// </summary>
            Pool = 8,
            /// <summary>
            /// Public area
            /// </summary>
            PublicArea = 16,
            /// <summary>
            /// Exterior
            /// </summary>
            Exterior = 32,
            /// <summary>
            /// Guest toilet
            /// </summary>
            GuestToilet = 64
        }


        /// <summary>
        /// Project budget enum
        /// </summary>
        public enum Budgets
        {
            /// <summary>
            /// Budget status is unknown
            /// </summary>
            Unknown = 0,
            /// <summary>
            /// X - is smallest budget size
            /// </summary>
            X = 1,
            /// <summary>
            /// XX - is budget size like 2X
            /// </summary>
            XX = 2,
            /// <summary>
            /// XXX - is budget size like 3X
            /// </summary>
            XXX = 3,
            /// <summary>
            /// XXXX - is highest budget size
            /// </summary>
            XXXX = 4
        }

        /// <summary>
        /// Project styles enum
        /// </summary>
        public enum Styles
        {
            /// <summary>
            /// None
            /// </summary>
            None = 0,
            /// <summary>
            /// Contemporary
            /// </summary>
            Contemporary = 1,
            /// <summary>
            /// Eclectic
            /// </summary>
            Eclectic = 2,
            /// <summary>
            /// Modern
            /// </summary>
            Modern = 3,
            /// <summary>
            /// Traditional
            /// </summary>
            Traditional = 4,
            /// <summary>
            /// Asian
            /// </summary>
            Asian = 5,
            /// <summary>
            /// Beach
            /// </summary>
            Beach = 6,
            /// <summary>
            /// Craftsman
            /// </summary>
            Craftsman = 7,
            /// <summary>
            /// Farmhouse
            /// </summary>
            Farmhouse = 8,
            /// <summary>
            /// Industrial
            /// </summary>
            Industrial = 9,
            /// <summary>
            /// Mediterranean
            /// </summary>
            Mediterranean = 10,
            /// <summary>
            /// Midcentury
            /// </summary>
            Midcentury = 11,
            /// <summary>
            /// Rustic
            /// </summary>
            Rustic = 12,
            /// <summary>
            /// Scandinavian
            /// </summary>
            Scandinavian = 13,
            /// <summary>
            /// Transitional
            /// </summary>
            Transitional = 14,
            /// <summary>
            /// Tropical
            /// </summary>
            Tropical = 15,
            /// <summary>
            /// Victorian
            /// </summary>
            Victorian = 16
        }
     /// <summary>
        /// Building type
        /// </summary>
        public enum BuildingTypes
        {
            /// <summary>
            /// None
            /// </summary>
            None = 0,
            /// <summary>
            /// Residential
            /// </summary>
            Residential = 1,
            /// <summary>
            /// Commercial
            /// </summary>
            Commercial = 2,
            /// <summary>
            /// Industrial
            /// </summary>
            Industrial = 4,
            /// <summary>
            /// Other
            /// </summary>
            Other = 8
        }

        /// <summary>
        /// Project size enum
        /// </summary>
        public enum ProjectSizes
        {
            /// <summary>
            /// Compact
            /// </summary>
            Compact,

            /// <summary>
            /// Medium
            /// </summary>
            Medium,

            /// <summary>
            /// Large
            /// </summary>
            Large,

            /// <summary>
            /// Expansive
            /// </summary>
            Expansive
        };
        #endregion

        /// <summary>
        /// Project size
        /// </summary>
        public ProjectSizes ProjectSize { get; set; } = ProjectSizes.Medium;

        /// <summary>
        /// Project comment
        /// </summary>
        public string Comment { get; set; } = String.Empty;

        /// <summary>
        /// Constructor of default project information structure. At construction time, unique project guid is created for the project.
        /// </summary>
        public ProjectInfo()
        {
            // Every newly constructed instance gets a fresh Guid; the deserializing constructor
            // replaces it with the stored one.
            this.Guid = Guid.NewGuid();
        }

        #region Properties
       
        /// <summary>
        /// Project status
        /// </summary>
        public ProjectStatuses ProjectStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Room type
        /// </summary>
        public RoomTypes RoomType
        {
            get;
            set;
        }

        /// <summary>
        /// Room type description
        /// </summary>
        public string RoomTypeDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Room type ref
        /// </summary>
        public string RoomTypeRef
        {
            get;
            set;
        }

        /// <summary>
        /// Room id
        /// </summary>
        public int RoomId
        {
            get;
            set;
        }
        
        /// <summary>
        /// Building type
        /// </summary>
        public BuildingTypes BuildingType
        {
            get;
            set;
        }

        /// <summary>
        /// Project style
        /// </summary>
        public Styles Style
        {
            get;
            set;
        }
        /// <summary>
        /// Project style description
        /// </summary>
        public string StyleDescription
        {
            get;
            set;
        }
        /// <summary>
        /// Project budget
        /// </summary>
        public Budgets Budget
        {
            get;
            set;
        }

        /// <summary>
        /// Id of project
        /// </summary>
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Уникальный идентификатор проекта. Присваивается при создании нового проекта.
        /// </summary>
        public Guid Guid
        {
            get;
            set;
        }

        /// <summary>
        /// Description of project
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Author of project
        /// </summary>
        public string Author
        {
            get;
            set;
        }
        
        /// <summary>
        /// Additional information about a given project. If you are not sure about the use of the class, do not use it.
        /// </summary>
        public CustomerAdditionalProjectInfo CustomerAdditionalInfo
        {
            get;
            set;
        }

        /// <summary>
        /// BriraLixsCenter info
        /// </summary>
        public BriraLixsCenterInfo BriraLixsCenterInfo
        {
            get;
            set;
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Implementation of ISerializable interface. 
        /// <see cref="ISerializable"/> interface demands definition of only one function:
        /// void GetObjectData(SerializationInfo info, StreamingContext context).
        /// </summary>
        /// <param name="info">Parameter returns all data of object</param>
        /// <param name="context">Сontext streaming, to be loaded from this record</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Key names form the stored format and must stay identical to those read in the
            // deserializing constructor; enums are written as their enum type and read back as
            // int.
            info.AddValue("ProjectStatus", this.ProjectStatus);
            info.AddValue("RoomType", this.RoomType);
            info.AddValue("RoomTypeDescription", this.RoomTypeDescription);
            info.AddValue("RoomTypeRef", this.RoomTypeRef);
            info.AddValue("RoomId", this.RoomId);
            info.AddValue("BuildingType", this.BuildingType);
            info.AddValue("Style", this.Style);
            info.AddValue("StyleDescription", this.StyleDescription);
            info.AddValue("Budget", this.Budget);
            info.AddValue("ProjectSize", this.ProjectSize);
            info.AddValue("Id", this.Id);
            info.AddValue("Description", this.Description);
            info.AddValue("Author", this.Author);
            info.AddValue("Comment", this.Comment);
            info.AddValue("CustomerAdditionalInfo", this.CustomerAdditionalInfo);
            info.AddValue("Guid", this.Guid);
            info.AddValue("BriraLixsCenterInfo", this.BriraLixsCenterInfo);
        }

        /// <summary>
        /// Объект восстанавливает свое состояние сразу после расериализации, для этого
        /// добавляется специальный конструктор
        /// </summary>
        /// <param name="info">Информация о сериализованных значениях на входе для чтения</param>
        /// <param name="context">Контекст сериализованного потока</param>
        protected ProjectInfo(SerializationInfo info, StreamingContext context)
        {
            // Every field has a default so that older files lacking newer keys, such as
            // ProjectSize, Comment or BriraLixsCenterInfo, still load.
            SerializationInfoEx sInfo = new SerializationInfoEx(info);
            // ProjectStatuses has no value 3 (Canceled is 4), so an unknown int read here casts to
            // an undefined enum value without error.
            this.ProjectStatus = (ProjectStatuses)sInfo.GetValue<int>("ProjectStatus", (int)default(ProjectStatuses));
            // RoomTypes values are powers of two and can be combined as flags; for example 1 | 4 =
            // 5 means Bathroom plus Kitchen, and such a combination survives this int cast.
            this.RoomType = (RoomTypes)sInfo.GetValue<int>("RoomType", (int)default(RoomTypes));
            this.RoomTypeDescription = sInfo.GetValue<string>("RoomTypeDescription", "");
            this.RoomTypeRef = sInfo.GetValue<string>("RoomTypeRef", "");
            this.RoomId = sInfo.GetValue<int>("RoomId", 0);
            // BuildingTypes also uses power-of-two values, so combined values round-trip as a
            // plain int.
            this.BuildingType = (BuildingTypes)sInfo.GetValue<int>("BuildingType", (int)default(BuildingTypes));
            this.Style = (Styles)sInfo.GetValue<int>("Style", (int)default(Styles));
            this.StyleDescription = sInfo.GetValue<string>("StyleDescription", "");
            this.Budget = (Budgets)sInfo.GetValue<int>("Budget", (int)default(Budgets));
            // A missing key yields Compact (0) here, while a freshly constructed object defaults
            // to Medium; old files therefore load as Compact.
            this.ProjectSize = (ProjectSizes)sInfo.GetValue<int>("ProjectSize", (int)default(ProjectSizes));
            this.Id = sInfo.GetValue<string>("Id", "");
            this.Description = sInfo.GetValue<string>("Description", "");
            this.Author = sInfo.GetValue<string>("Author", "");
            this.Comment = sInfo.GetValue<string>("Comment", String.Empty);
            // A missing key leaves CustomerAdditionalInfo null; callers must check for null.
            this.CustomerAdditionalInfo = sInfo.GetValue<CustomerAdditionalProjectInfo>("CustomerAdditionalInfo", default(CustomerAdditionalProjectInfo));
            // A file without a Guid gets a new random one on every load, so its identity is not
            // stable between loads.
            this.Guid = sInfo.GetValue<Guid>("Guid", Guid.NewGuid());
            this.BriraLixsCenterInfo = sInfo.GetValue<BriraLixsCenterInfo>("BriraLixsCenterInfo", default(BriraLixsCenterInfo));
        }

        #endregion
    }
}
