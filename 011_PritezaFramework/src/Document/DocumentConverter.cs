using System;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document;
using Priteza.Framework.Document;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Materials;
using Priteza.Framework.UI;

namespace Priteza.Framework.Document
{
    // Clean document from useless fields and fix bad configurated projects
    public static class DocumentConverter
    {
        static DocumentConverter()
        {
            // The handler is attached only when the static constructor runs, which is when
            // Initialize or another member of this class is first used.
            Get.DocumentManager.OnDocumentLoaded += OnDocumentLoaded_handler;
        }

        private static void OnDocumentLoaded_handler(object sender, EventArgs e)
        {
            // A null Document makes the comparison false, so nothing is converted. Only documents
            // older than version 2017.1 are handled.
            if( Get.Document?.DocumentVersion < new Version(2017,1) ) //Document has been converted
            {
				// For this customer the conversion runs without asking, and the project is given a
				// new identity and saved at once.
				if ( Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza() )
				{
					ConvertOldDocument();
					Priteza.Datamodel.Document.Document document = Get.Document;
					// Customer info is reset before a new project id is assigned, so the id logic
					// sees an empty record.
					document.CustomerInfo = new CustomerInfo();
					Get.DocumentManager.SetNewProjectIdForDalvazaIfNeeded(document);
					ProjectRecord projectRecord = new ProjectRecord(Get.Document.FileName);
					projectRecord.ProjectFolder = Get.Document.FolderPath;
					Get.DocumentManager.SaveToFile(projectRecord, true);
				}
				else if ( PritezaMessageBox.Show(FrameworkStrings.OLD_VERSION_PROJECT_CONVERSION_CONFIRMATION_QUESTION,
                                                PritezaMessageBoxTypes.Question, true) == DialogResult.Yes )
				{
					ConvertOldDocument();
				}
			}
        }

        private static void ConvertOldDocument()
        {
            MaterialsHelper.UpdateMaterialTemplates(Get.Document);
            // 2400 is the mounting-height threshold; lights at or above it become recessed
            // sources.
            EnableRecessedLightPropertyForLightsAboveSpecificHeight(Get.Document, 2400);
            ConvertSoftnessOfSunIfItsZero(Get.Document);
        }

        private static void ConvertSoftnessOfSunIfItsZero(Priteza.Datamodel.Document.Document inputDocument)
        {
            //Downloaded documents have sun softness = 0, but it's wrong because the new framework version has the possibility to change the value
            //in the Sun settings form, so before the value of the software was hardcode to the value 10.
            if (inputDocument.Sun.ShadowSoftness.Equals(0d))
            {
                inputDocument.Sun.ShadowSoftness = 10;
            }
        }

        public static void EnableRecessedLightPropertyForLightsAboveSpecificHeight(Priteza.Datamodel.Document.Document inputDocument, int inputHeightThreshold)
        {
            foreach (var light in inputDocument.Lights)
            {
                // The comparison is inclusive, so a light at exactly the threshold is also
                // switched.
                if (light.MountingHeight >= inputHeightThreshold)
                {
                    light.IsRecessedSource = true;
                }
            }
        }

        /// <summary>
        /// Empty on purpose: calling it forces the static constructor to run and subscribe the load
        /// handler.
        /// </summary>
        public static void Initialize()
        { }
    }
}
