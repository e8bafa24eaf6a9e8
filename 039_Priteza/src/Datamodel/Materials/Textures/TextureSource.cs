/*
 * Root of all texture sources: it declares what every source must offer, namely a content stream,
 * a time stamp, an export file name and XML output, and maps each concrete source type to a fixed
 * string id and back. The two lookups are inverses of each other, so a new source type needs a
 * constant and a case in both, or the lookups throw NotSupportedException.
 */
using System;
using System.IO;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials.Textures
{
    public abstract class TextureSource : ITextureSource, IXmlSerializable
    {
        /// <summary>
        /// Fourteen string ids, one per type listed below; changing a value changes the id handed
        /// out for that type and the id accepted back for it.
        /// </summary>
        private const string TYPE_ID_FILE = "file-texture";
        private const string TYPE_ID_MEMORY = "in-memory-texture";
        private const string TYPE_ID_PROJECT_FOLDER_COPY = "project-folder-copy";
        private const string TYPE_ID_USER_SPECIFIED_IMAGE = "user-image";
        private const string TYPE_ID_TILE_IMAGE = "tile-image";
        private const string TYPE_ID_DRAMETRO_IMAGE = "drametro-database-image";
        private const string TYPE_ID_SANI_IMAGE = "sani-database-image";
        private const string TYPE_ID_APPLICATION_IMAGE = "application-image";
        private const string TYPE_ID_OLD_VERSION_IMAGE = "old-version-image";
        private const string TYPE_ID_MATERIAL_TEMPLATE_IMAGE = "material-template-image";
        private const string TYPE_ID_SAVED_GROUP_OBJECT_IMAGE = "saved-group-object-image";
        private const string TYPE_ID_STATIC_BASKET_OBJECT_IMAGE = "static-basket-object-image";
        private const string TYPE_ID_PROJECT_BASKET_OBJECT_IMAGE = "project-basket-object-image";
        private const string TYPE_ID_MATERIAL_LIBRARY_IMAGE = "material-library-image";

        /// <summary>
        /// FileTextureSource returns null when the file is missing or unreadable;
        /// MemoryTextureSource returns a fresh copy on each call.
        /// </summary>
        public abstract Stream GetStream();
        /// <summary>
        /// File sources report the file's last write time, memory sources their creation or loaded
        /// time.
        /// </summary>
        public abstract DateTime GetTimeStamp();

        /// <summary>
        /// File sources strip directories and align the extension with the resolved file; memory
        /// sources fall back to a hash-based png name.
        /// </summary>
        public abstract string GetPreferredExportFilename();
        
        public abstract void ToXml(XmlSerializationInfo info);

        /// <summary>
        /// Exact string match; null or an unknown id falls through to NotSupportedException.
        /// </summary>
        public static Type GetTypeFromStringId(string typeId)
        {
            switch (typeId)
            {
                // Maps to the abstract FileTextureSource, which cannot be instantiated itself.
                case TYPE_ID_FILE:
                    return typeof(FileTextureSource);
                case TYPE_ID_MEMORY:
                    return typeof(MemoryTextureSource);
                case TYPE_ID_PROJECT_FOLDER_COPY:
                    return typeof(ProjectFolderCopyTextureSource);
                case TYPE_ID_USER_SPECIFIED_IMAGE:
                    return typeof(UserImageTextureSource);
                case TYPE_ID_TILE_IMAGE:
                    return typeof(TileImageTextureSource);
                case TYPE_ID_DRAMETRO_IMAGE:
                    return typeof(DrametroTextureSource);
                case TYPE_ID_SANI_IMAGE:
                    return typeof(SaniTextureSource);
                case TYPE_ID_APPLICATION_IMAGE:
                    return typeof(ApplicationDataFileTextureSource);
                case TYPE_ID_OLD_VERSION_IMAGE:
                    return typeof(OldVersionFileTextureSource);
                case TYPE_ID_MATERIAL_TEMPLATE_IMAGE:
                    return typeof(MaterialTemplateTextureSource);
                case TYPE_ID_SAVED_GROUP_OBJECT_IMAGE:
                    return typeof (SavedGroupObjectTextureSource);
                case TYPE_ID_STATIC_BASKET_OBJECT_IMAGE:
                    return typeof (StaticBasketFolderTextureSource);
                case TYPE_ID_PROJECT_BASKET_OBJECT_IMAGE:
                    return typeof (ProjectBasketFolderTextureSource);
                case TYPE_ID_MATERIAL_LIBRARY_IMAGE:
                    return typeof (MaterialLibraryTextureSource);
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Compares exact types, so a subclass of a listed type, or null, is not matched.
        /// </summary>
        public static string GetStringIdForType(Type t)
        {
            if (t == typeof(FileTextureSource))
            {
                return TYPE_ID_FILE;
            }
            if (t == typeof(MemoryTextureSource))
            {
                return TYPE_ID_MEMORY;
            }
            if (t == typeof(ProjectFolderCopyTextureSource))
            {
                return TYPE_ID_PROJECT_FOLDER_COPY;
            }
            if (t == typeof(UserImageTextureSource))
            {
                return TYPE_ID_USER_SPECIFIED_IMAGE;
            }
            if (t == typeof(TileImageTextureSource))
            {
                return TYPE_ID_TILE_IMAGE;
            }
            if (t == typeof(DrametroTextureSource))
            {
                return TYPE_ID_DRAMETRO_IMAGE;
            }
            if (t == typeof(SaniTextureSource))
            {
                return TYPE_ID_SANI_IMAGE;
            }
            if (t == typeof(ApplicationDataFileTextureSource))
            {
                return TYPE_ID_APPLICATION_IMAGE;
            }
            if (t == typeof(OldVersionFileTextureSource))
            {
                return TYPE_ID_OLD_VERSION_IMAGE;
            }
            if (t == typeof(MaterialTemplateTextureSource))
            {
                return TYPE_ID_MATERIAL_TEMPLATE_IMAGE;
            }
            if (t == typeof(SavedGroupObjectTextureSource))
            {
                return TYPE_ID_SAVED_GROUP_OBJECT_IMAGE;
            }
            if (t == typeof(StaticBasketFolderTextureSource))
            {
                return TYPE_ID_STATIC_BASKET_OBJECT_IMAGE;
            }
            if (t == typeof(ProjectBasketFolderTextureSource))
            {
                return TYPE_ID_PROJECT_BASKET_OBJECT_IMAGE;
            }
            if (t == typeof(MaterialLibraryTextureSource))
            {
                return TYPE_ID_MATERIAL_LIBRARY_IMAGE;
            }

            // Reached for any type without its own id, for example a new subclass that was not
            // added to both lookups.
            throw new NotSupportedException();
        }
    }
}
