/*
 * Supplies the English default texts for the import and export messages, as a StringTranslator
 * subclass that ModuleImpl registers as this module's string resource. The message texts are
 * public static fields and are not readonly, so they can be overwritten at run time. Callers read
 * a field each time they build a message, so they show whatever the field holds at that moment.
 */
using System.Resources;

using Priteza.Framework.Module.Resource;

namespace Priteza.CylaRex
{
    public class ImportExportStrings : StringTranslator
    {
        /// <summary>
        /// This is exposed as the base StringTranslator type, which is the type the string resource
        /// registration takes.
        /// </summary>
        internal static StringTranslator Instance
        {
            get { return instance; }
        }

        public ImportExportStrings()
        {

        }

        /// <summary>
        /// This is the single instance handed out through Instance and created when the class is
        /// first used.
        /// </summary>
        private static readonly ImportExportStrings instance = new ImportExportStrings();
        public static string ERROR_EXPORT = "Failed to export in 3D format";
        public static string CAN_NOT_LOAD_OBJECT = "Can not load object.";
        public static string FILE_IS_USED_BY_ANOTHER_PROCESS = "Can not load object, because it is used by another process.";
        public static string NO3DGRAPHIC = "Can not load object because it has no 3D graphics.";
        public static string COMPLETE = "Complete";
        public static string ERROR_EXPORT_VRML = "Failed to export in VRML format";
        public static string OBJECT_TOO_BIG = "The object seems to be too big for your room.";
        public static string OBJECT_TOO_SMALL = "The object seems to be too small for your room.";
        public static string DO_YOU_WANT_SCALE_OBJECT = "Do you want to scale it in order to fit it to your room space?";
        public static string BIM_IMPORT_UNAVAILABLE_IN_CURRENT_VERSION = "BIM import is unavailable in current program version for Windows 7.";
        public static string BIM_FILE_CANNOT_BE_UPLOAD_NO_ROOM = "Failed to import room shape from IFC file.";
        public static string NO_WALLS_IN_BIM = "There are no walls in BIM model.";
        public static string IMPORT_ROOM_WITH_OBJECTS = "Import room with objects";
        public static string IMPORT_ROOM_WITH_MURALS= "Import room with murals";
        public static string GLOBAL_ID = "Global ID";
        public static string NAME_LONG = "Long name";
        public static string IMPORT_IFC_ROOM = "Import IFC room";
    }
}
