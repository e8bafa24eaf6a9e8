using System.IO;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Document;
using System;
using Priteza.Framework.Document;
using Priteza.Datamodel;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Provides static Functions to analyze a Priteza Project
    /// </summary>
    public class ProjectAnalyzer
    {
        /// <summary>
        /// Replaced on each load by the logger that LoadDocument hands back through its out
        /// argument, so ErrorLogger reflects the most recent load.
        /// </summary>
        private static Logger errorLogger = new Logger();
        /// <summary>
        /// The Priteza.Datamodel.Document.Logger which is used to catch warnings and errors when calls to
        /// LoadDocument fail
        /// </summary>
        public static Logger ErrorLogger
        {
            get
            {
                return errorLogger;
            }
        }

        /// <summary>
        /// Tries to load the project specified by "fileName". Returns an empty string if the project has been loaded successfully. Otherwise returns
        /// a string that contaains information about the error that occurred.
        /// </summary>
        /// <param name="fileName">path to project file</param>
        public static string LoadDocument(string fileName)
        {          
            string errorReason = string.Empty;
            bool isDataModelNewerThanFloorPlanner = false;

            try
            {
                // Clears whatever logger is current before the version check.
                ErrorLogger.Clear();
                Serializer serializer = new Serializer(null);
                // The version is read before loading so that a failed load of a newer file is not
                // reported as damaged. If this read itself throws, the flag stays false.
                Version loadingDataModelVersion = serializer.ReadDocumentVersion(fileName);
                if (loadingDataModelVersion > SerializationContext.SupportedDataVersion)
                {
                    isDataModelNewerThanFloorPlanner = true;
                }                                

                // Any exception from loading falls through to the catch blocks below. Success
                // returns the empty string.
                Priteza.Datamodel.Document.Document project = new Serializer(null).LoadDocumentFromFile(fileName, out errorLogger);
                project.FileName = Path.GetFileNameWithoutExtension(fileName);
                return errorReason;

            }
            catch (SerializationBinderException)
            {
                // A binder rejection gets its own message and never the damaged-file hint.
                String errorMessage = FrameworkStrings.PROJECT_FILE_IS_NOT_TRUSTED;
                errorReason = errorMessage + "\r\n" + FrameworkStrings.CANNOT_OPEN_PROJECT + " " + fileName;
            }
            catch (Exception)
            {
                string recommendation = "";
                // Files from a newer data model are not called damaged. The message then ends with
                // just the period.
                if (!isDataModelNewerThanFloorPlanner)
                {
                    recommendation = FrameworkStrings.PROJECTFILE_DAMAGED;
                }
                errorReason = FrameworkStrings.CANNOT_OPEN_PROJECT + " " + fileName + "\r\n" + recommendation + ".";
            }
            return errorReason;
        }
    }
}
