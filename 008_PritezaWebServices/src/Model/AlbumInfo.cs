using System.Runtime.Serialization;

namespace Priteza.Web.Services.Model
{
    /// <summary>
    /// A user's album on the publishing portal, which published items are put in.
    /// </summary>
    [DataContract]
    public class AlbumInfo
    {
        [DataMember]
        public int AlbumId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool IsPublic { get; set; }

        /// <summary>
        /// The album combo boxes show the album by its name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
