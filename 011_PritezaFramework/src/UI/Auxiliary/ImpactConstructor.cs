using System;
using System.Collections;
using System.IO;
using System.Xml;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Settings;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;


namespace Priteza.Framework.UI.Auxiliary
{
    public class ImpactConstructor
    {
        /// <summary>
        /// Shared cache keyed by type name; never evicted, so images stay loaded for the process
        /// lifetime.
        /// </summary>
        private static readonly Hashtable impactImages = new Hashtable();
        private static Object3D impactSource3DObject;


        private ImpactConstructor()
        {
        }


        public static Hashtable ImpactImages
        {
            get
            {
                return impactImages;
            }
        }

        public static Object3D ImpactSourseObject3D
        {
            get
            {
                return impactSource3DObject;
            }
            set
            {
                impactSource3DObject = value;
            }
        }

        public static Impact Construct(string type)
        {
            // Crea l'impact settando dimensioni 3d e object 3d
            try
            {
                // Creo object3D da passare al costruttore di impact
                Object3D ob3D;
                // The source object is cloned so the transform below does not alter the shared
                // template.
                if (ImpactSourseObject3D != null)
                    ob3D = ImpactSourseObject3D.Clone();
                else
                    ob3D = new Object3DGroup();

                // The whole object is scaled by 0.5 before being handed to the Impact.
                Matrix4D m = new Matrix4D(0.5);
                
                ob3D.CompileTransform(m);

                // Pass the object3D to impact constructor
                Impact impact = new Impact(type, ob3D);

                
                // Imposta l'altezza di montaggio e il tipo di oggetto
                LoadImpactSettingsFromXml(impact);

                // Carica l'immagine equivalente all'impact se non e' gia stata letta
                GetImpactImage(type);

                return impact;
            }
            catch (Exception)
            {
            }
            // Any failure during construction is swallowed and yields null, so callers must check
            // the result.
            return null;
        }

        /// <summary>
        /// Aggiunge l'immagine dell'impact a impactImages, se non e' gia stata aggiunta,
        /// e la ritorna
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static System.Drawing.Image GetImpactImage(string type)
        {
            // Caso in cui l'immagine e' gia stata aggiunta a impactImages
            if (ImpactImages.ContainsKey(type))
                return ImpactImages[type] as System.Drawing.Image;
            // Directories are searched in the order returned by the file system; the first PNG
            // whose file name equals the type exactly is used.
            try
            { 
                // Cerca se e' presente un file che abbia come nome type in ogni cartella dentro Impacts (sottocartelle di tipi impact xml)
                foreach (String dir in Directory.GetDirectories(Get.PritezaSettings.ImpactsPath))
                {
                    foreach (String imp in Directory.GetFiles(dir, "*.png"))
                    {
                        if (type == Path.GetFileNameWithoutExtension(imp))
                        {
                            System.Drawing.Image img;
                            // Crea l'immagine
                            img = new System.Drawing.Bitmap(imp);
                            // Se impactimages non contiene type aggiunge impact con nome type e img
                            if (!ImpactImages.ContainsKey(type))
                            {
                                ImpactImages.Add(type, img);
                            }
                            return img;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ImpactConstructor::GetImpactImage", ex);
            }
            return null;
        }


        /// <summary>
        /// Imposta nell'impact le impostazioni di montaggio lette dal file xml, se non e' impostata la property altezza di montaggio
        /// </summary>
        /// <param name="impact"></param>
        public static void LoadImpactSettingsFromXml(Impact impact)
        {
            // Cerca il file xml di nome type
            string filename = GetImpactXmlFile(impact.Type);
            if (filename == null)
            {
                return;
            }
            if (!File.Exists(filename))
            {
                return;
            }

            Stream fs = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external entities and DTDs referenced by the file are not
                // fetched.
                doc.XmlResolver = null;
                fs = File.OpenRead(filename);
                doc.Load(fs);
                // Only the first Impact element is read; if none exists Item(0) is null and the
                // outer catch reports it.
                foreach (XmlNode node in doc.GetElementsByTagName("Impact").Item(0).ChildNodes)
                {
                    // Per-node catch lets a malformed value be reported without abandoning the
                    // remaining nodes.
                    try
                    {
                        // Imposta l'altezza di montaggio se esiste la propety DefaultMountingHeight
                        if (node.Name == "DefaultMountingHeight")
                        {
                            // The file value is multiplied by 10, e.g. 120 in the XML becomes
                            // 1200, the same scale as the ExtraType defaults.
                            impact.SetDefaultMountingHeight(int.Parse(node.InnerText) * 10);
                        }

                        // Altrimenti imposta l'altezza di montaggio partendo dal ExtraType (SantaryPlug|SantarySwitch)
                        if (node.Name == "ExtraType")
                        {
                            // Whichever of the two nodes appears later in the file decides the
                            // final height, since both set the same value.
                            impact.SetDefaultMountingHeight(GetDefaultMountingHeight(node.InnerText));
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorManager.Report("ImpactConstructor::LoadImpactSettingsFromXml", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ImpactConstructor::LoadImpactSettingsFromXml", ex);
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Ritorna il file xml dell'impact di quel tipo
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetImpactXmlFile(string type)
        {
            try
            {
                foreach (String dir in Directory.GetDirectories(Get.PritezaSettings.ImpactsPath))
                {
                    foreach (String imp in Directory.GetFiles(dir, "*.xml"))
                    {
                        if (type == Path.GetFileNameWithoutExtension(imp))
                        {
                            return imp;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ImpactConstructor::GetImpactXmlFile", ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the height above the floor for the specified type.
        /// </summary>
        /// <param name="extraType"></param>
        private static int GetDefaultMountingHeight(string extraType)
        {
            switch (extraType)
            {
                case "switch":
                    return 1200;

                case "plug":
                    return 300;

                default:
                    // Unknown extra types are reported and give height 0 rather than throwing.
                    ErrorManager.Report("ImpactConstructor::GetDefaultMountingHeight", "Unknown extraType = " + extraType, true, true, "");
                    return 0;
            }
        }
    }
}
