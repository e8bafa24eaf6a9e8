namespace Priteza.Datamodel.Drametro.Geo
{
    using System;
    using global::Priteza.Datamodel.Architect.SanitaryObjects;
    using static global::Priteza.Datamodel.ExternalManagment.ExternalManagers;
    using global::Priteza.Datamodel.Materials;

    //
    // Summary:
    //     Repräsentiert ein im Hintergrund liegendes Material
    public class Material
    {
        /// <summary>
        /// Held readonly so the definition a Material points to stays fixed for its lifetime. The
        /// Definition getter is the only way to reach it, and IsEqual compares it field by field.
        /// </summary>
        private readonly Materialdefinition m_matDefinition;
        private string m_texture;

        public Material(uint materialID, uint materialTyp_ID, Materialdefinition matDefinition,
            string texture, string bezeichnung, bool repeatS, bool repeatT)
        {
            m_matDefinition = matDefinition;

            // An empty texture name is stored as null. Because of this, "" and null compare equal
            // in IsEqual, and ToDatamodelMaterial attaches no diffuse map for either.
            m_texture = (((texture != null) && (texture.Length > 0)) ? texture : null);

            MaterialID = materialID;
            RepeatT = repeatT;
            RepeatS = repeatS;
            Bezeichnung = bezeichnung;
            MaterialTyp_ID = materialTyp_ID;
        }

        #region variables

        //
        // Summary:
        //     Standard-Value:0
        public uint MaterialID { get; set; }

        //
        // Summary:
        //     Standard-Value:0
        public uint MaterialTyp_ID { get; set; }

        //
        // Summary:
        //     Standard-Value:""
        public string Bezeichnung { get; set; }

        //
        // Summary:
        //     Standard-Value:false
        public bool RepeatS { get; set; }

        //
        // Summary:
        //     Standard-Value:false
        public bool RepeatT { get; set; }

        //
        // Summary:
        //     Standard-Value:null
        public string BrandID { get; set; }

        #endregion variables
        //
        // Summary:
        //     Prüfung auf gleiche Werte
        //
        // Parameters:
        //   material:
        //     Zu vergleichendes Material
        public bool IsEqual(Material material)
        {
            // The MaterialID is deliberately not compared. Two materials with different IDs but
            // the same type, name, repeat flags, brand, texture and definition count as equal.
            if (material == null)
            {
                return false;
            }

            if (MaterialTyp_ID != material.MaterialTyp_ID)
            {
                return false;
            }

            if (Bezeichnung != material.Bezeichnung)
            {
                return false;
            }

            if (RepeatS != material.RepeatS)
            {
                return false;
            }

            if (RepeatT != material.RepeatT)
            {
                return false;
            }

            if (BrandID != material.BrandID)
            {
                return false;
            }

            if (Texture != material.Texture)
            {
                return false;
            }

            // Two null definitions count as equal, but one null and one set do not.
            // Definition.IsEqual returns false when it is given null.
            if (Definition != null)
            {
                if (!Definition.IsEqual(material.Definition))
                {
                    return false;
                }
            }
            else if (material.Definition != null)
            {
                return false;
            }

            return true;
        }
        //
        // Summary:
        //     Gibt das Materialdefinition-Objekt mit den Parameter/Materialeigenschaften zurück
        public Materialdefinition Definition
        {
            get
            {
                return m_matDefinition;
            }
        }
        //
        // Summary:
        //     Gibt den Namen des Bildes für die Textur zurück
        public string Texture
        {
            get
            {
                return m_texture;
            }

            set
            {
                m_texture = value;
            }
        }

        //
        // Summary:
        //     Konvertiert das DRAMETRO-Material in ein Datamodel-Material
        //
        // Parameters:
        //   buildData:
        //     Daten des Objekts, zu dem das Material gehört.
        //
        // Returns:
        //     Das Material als Material-Objekt
        public global::Priteza.Datamodel.Materials.Material ToDatamodelMaterial(BuildData buildData)
        {
            global::Priteza.Datamodel.Materials.Material outMat;

            // The lookup order decides the result. An object-specific template wins over a
            // material template, which wins over auto-detection by definition name and maker.
            // Later stages run only while hasProp is still false.
            DrametroObject drametroObject = buildData.DrametroObject;

            // Block, das nur für Sanitäroobjekte angewendet wird
            DrametroObjectData data = new DrametroObjectData(drametroObject, true);
            // The sanitary subcategory is read further down, so the object data must be loaded
            // before GetObjectSubcategory is called.
            if (!data.IsInitialized())
            {
                data.LoadRequiredData();
            }

            SanitarySubCategoryTypes objectSanitarySubcategory = data.GetObjectSubcategory();
            bool isBath = objectSanitarySubcategory == SanitarySubCategoryTypes.Bath;
            bool isBidet = objectSanitarySubcategory == SanitarySubCategoryTypes.Bidet;
            bool isWashBasin = objectSanitarySubcategory == SanitarySubCategoryTypes.WashBasin;
            bool isWc = objectSanitarySubcategory == SanitarySubCategoryTypes.WC;

            // DB may be null. In that case both template names are null and the code falls through
            // to auto-detection by name. Note that this uses buildData.DB, not drametroObject.DB.
            string matTemplate = drametroObject.DB?.GetMaterialTemplateName(Definition.Name);
            string objMatTemplate = drametroObject.DB?.GetObjectMaterialTemplateName(drametroObject.ID, Definition.Name);

            bool hasProp = false;
            if (!string.IsNullOrEmpty(objMatTemplate))
            {
                hasProp = MaterialManager.GetPredefinedMaterial(objMatTemplate, out outMat);
            }
            else if (!string.IsNullOrEmpty(matTemplate))
            {
                hasProp = MaterialManager.GetPredefinedMaterial(matTemplate, out outMat);
            }
            else
            {
                //Die langen Namen bleiben drin, da man damit in DRAMETRO gute
                //Bezeichnungen konvertieren kann. z.B. MESSING, SPIEGEL etc.
                hasProp = MaterialManager.TryAutoDetectDrametroMaterial(Definition.Name, buildData.DB.HerstellerName, out outMat);
            }

            // This is a second pass over the same template names, this time deriving a material
            // from the template rather than taking a predefined one. If the object template is
            // set, the material template is skipped even when the object template fails. After
            // that, the definition name itself is still tried as a template.
            if (!hasProp)
            {
                //Die Materialbezeichnung entspricht keinem vordefinierten Material.
                //Für alle anderen Materialien wird jetzt versucht, es von den Material-Templates abzuleiten.
                bool bolAutoDetectMaterial = false;

                //1) Objekt-Template
                if (!string.IsNullOrEmpty(objMatTemplate))
                {
                    hasProp = MaterialManager.TryAutoDetectDrametroTemplateMaterial(objMatTemplate, out outMat, out bolAutoDetectMaterial);
                }
                //2) Material-Template
                else if (!string.IsNullOrEmpty(matTemplate))
                {
                    hasProp = MaterialManager.TryAutoDetectDrametroTemplateMaterial(matTemplate, out outMat, out bolAutoDetectMaterial);
                }
                //3) Materialdefinitionsname ( GLAS, METALL, TEXTIL, OHNE usw. )
                //Der MatDef Name ist auch ein Template z.B. OHNE TEMPLATE ...
                if (!hasProp)
                {
                    hasProp = MaterialManager.TryAutoDetectDrametroTemplateMaterial(Definition.Name, out outMat, out bolAutoDetectMaterial);
                }

                // The definition's diffuse colour is copied only when the template asked for
                // auto-detection. Otherwise the template's own colour is kept.
                if (hasProp && bolAutoDetectMaterial)
                {
                    outMat.Diffuse = Definition.Diffuse;
                }
            }

            if (!hasProp)
            {
                //auch kein passendes MaterialTemplate gefunden

                //Derweil wird ein Spiegel als Chrom oder Ideale Reflexion 1 definiert
                //hier sind auch Wanne, Waschtisch, Bidet und WC manuelle definiert

                if (string.IsNullOrWhiteSpace(Definition.TemplateName)
                    || !MaterialManager.GetPredefinedMaterial(Definition.TemplateName, out outMat))
                {
                    if (Definition.IsChrome)
                    {
                        outMat = MaterialManager.GetPredefinedMaterial("CHROME");
                        outMat.Diffuse = Definition.Diffuse;
                    }
                    else if (Definition.IdealeReflexion.Equals(1.0))
                    {
                        outMat = MaterialManager.GetPredefinedMaterial("MIRROR");
                    }
                    else if (isBath || isBidet || isWashBasin || isWc)
                    {
                        outMat = MaterialManager.GetPredefinedMaterial("CERAMICS_WHITE");
                        outMat.Diffuse = Definition.Diffuse;
                    }
                    else
                    {
                        outMat = MaterialManager.GetPredefinedMaterial("DEFAULT");

                        // Glossiness is taken from IdealeReflexion only for mostly opaque
                        // materials. For transparency of 0.5 or more it stays at the template's
                        // value.
                        if (Definition.Transparency < 0.5)
                        {
                            outMat.Glossiness = (float)Definition.IdealeReflexion;
                        }

                        outMat.Reflectivity = (float)Definition.Shininess;

                        // Reflectivity is damped by squaring below 0.85. For example, shininess
                        // 0.6 gives reflectivity 0.36, while 0.9 is kept as 0.9. The result jumps
                        // at the threshold: 0.84 becomes about 0.71.
                        if (Definition.Shininess < 0.85)
                        {
                            // Korrektur, damit Reflektionsbild nicht so stark die Farbe überstrahlt
                            outMat.Reflectivity = (float)(Definition.Shininess * Definition.Shininess);
                        }

                        outMat.Diffuse = Definition.Diffuse;

                        // A glossiness of 0 is replaced with 0.7. This covers the case where
                        // either DEFAULT or the reflection value produced 0.
                        if (outMat.Glossiness == 0)
                        {
                            outMat.Glossiness = 0.7f;
                        }
                    }
                }

                // Transparency is copied only on this fallback path. Materials found by template
                // or predefined name keep their own transparency.
                outMat.Transparency = (float)Definition.Transparency;
            }
            else if (outMat.TemplateName == "GLASS")
            {
                // für Glas muss ich der einfache Weise räumliche Wirkung erzielt werden
                outMat.Diffuse = Definition.Diffuse;
            }

            // A texture is attached on every path, and it overrides any diffuse map the template
            // had.
            if (!string.IsNullOrWhiteSpace(Texture))
            {
                outMat.DiffuseMap = new global::Priteza.Datamodel.Materials.Textures.DrametroTextureSource(Texture);
            }

            // Every transparent result is marked thin_walled, whichever path produced it.
            if (outMat.Transparency > 0)
            {
                outMat.SetParameter("thin_walled", true);
            }

            return outMat;
        }

        public override string ToString()
        {
            return MaterialID + " " + Bezeichnung + "; tex: " + Texture + "typ: " + MaterialTyp_ID;
        }
    }

    //
    // Summary:
    //     Repräsentiert ein Materialdefinitions-Objekt
    //
    // Remarks:
    //     Ein Materialdefinitions-Objekt ist für die Erstellung der Parameter zuständig,
    //     die in ein Material-Objekt verknüpft werden können (n:1). Das Materialdefintion
    //     Objekt enthält alle Paramter, die zur Generierung der Oberflächenbeschaffenheit
    //     relevant sind.
    public class Materialdefinition
    {
        /// <summary>
        /// These are substring matches against the upper-cased definition name. For example,
        /// "GOLDBRAUN" or "CHROMSTAHL" is also treated as chrome.
        /// </summary>
        static readonly string[] CHROME_MATERIALS = new string[] { "MESSING", "BRASS", "CHROM", "CHROME", "GOLD" };

        System.Drawing.Color m_diffuse;

        double m_transparency;

        System.Drawing.Color m_specular;

        System.Drawing.Color m_emissive;

        double m_ambientIntensity;

        double m_idealeReflexion;

        double m_shininess;

        readonly bool m_isChrome;
        string m_name;

        readonly string m_templateName;

        //
        // Summary:
        //     Der Konstructor des Materialsobjekts
        public Materialdefinition(uint materialDefID, string name, string templateName,
            double diffuseR, double diffuseG, double diffuseB,
            double specularR, double specularG, double specularB,
            double emissiveR, double emissiveG, double emissiveB,
            double transparency, double ambientIntensity, double shininess, double idealeReflexion)
        {
            // Components are clamped to 0..1 before being scaled to 0..255 and truncated. For
            // example, 0.5 becomes 127, and 1.2 becomes 255. A null name throws in the chrome
            // check below.
            m_diffuse = System.Drawing.Color.FromArgb(
                (int)(Fix(diffuseR) * 255),
                (int)(Fix(diffuseG) * 255),
                (int)(Fix(diffuseB) * 255));
            m_specular = System.Drawing.Color.FromArgb(
                (int)(Fix(specularR) * 255),
                (int)(Fix(specularG) * 255),
                (int)(Fix(specularB) * 255));
            m_emissive = System.Drawing.Color.FromArgb(
                (int)(Fix(emissiveR) * 255),
                (int)(Fix(emissiveG) * 255),
                (int)(Fix(emissiveB) * 255));
            m_name = name;
            m_templateName = templateName;
            m_transparency = Fix(transparency);

            m_ambientIntensity = Fix(ambientIntensity);

            m_idealeReflexion = Fix(idealeReflexion);

            m_shininess = Fix(shininess);

            bool isChrome = false;
            foreach (string s in CHROME_MATERIALS)
            {
                if (name.ToUpper().IndexOf(s) >= 0)
                {
                    isChrome = true;
                    break;
                }
            }
            m_isChrome = isChrome;
            MaterialDefID = materialDefID;
        }

        /// <summary>
        /// Here the colours are taken as they are, without clamping. The scalar values are still
        /// clamped to 0..1.
        /// </summary>
        public Materialdefinition(uint materialDefID, string matDeffName, string templateName,
            System.Drawing.Color diffuse,
            System.Drawing.Color specular,
            System.Drawing.Color emissive,
            double transparency, double ambientIntensity, double shininess, double idealeReflexion)
        {
            m_diffuse = diffuse;
            m_specular = specular;
            m_emissive = emissive;
            m_name = matDeffName;
            m_templateName = templateName;
            m_transparency = Fix(transparency);

            m_ambientIntensity = Fix(ambientIntensity);

            m_idealeReflexion = Fix(idealeReflexion);

            m_shininess = Fix(shininess);

            bool isChrome = false;
            foreach (string s in CHROME_MATERIALS)
            {
                if (matDeffName.ToUpper().IndexOf(s) >= 0)
                {
                    isChrome = true;
                    break;
                }
            }
            m_isChrome = isChrome;
            MaterialDefID = materialDefID;
        }

        /// <summary>
        /// This copies the source's already stored values without clamping them again, and
        /// recomputes IsChrome from the copied name.
        /// </summary>
        public Materialdefinition(uint materialDefID, Materialdefinition mDefinition)
        {
            m_diffuse = mDefinition.Diffuse;
            m_specular = mDefinition.Specular;
            m_emissive = mDefinition.Emissive;
            m_name = mDefinition.Name;
            m_templateName = mDefinition.TemplateName;
            m_transparency = mDefinition.Transparency;

            m_ambientIntensity = mDefinition.AmbientIntensity;

            m_idealeReflexion = mDefinition.IdealeReflexion;

            m_shininess = mDefinition.Shininess;

            // IsChrome is fixed at construction. Changing Name later does not update it.
            bool isChrome = false;
            foreach (string s in CHROME_MATERIALS)
            {
                if (m_name.ToUpper().IndexOf(s) >= 0)
                {
                    isChrome = true;
                    break;
                }
            }
            m_isChrome = isChrome;
            MaterialDefID = materialDefID;
        }

        #region variables

        //
        // Summary:
        //     Standard-Value:0
        public uint MaterialDefID { get; set; }

        #endregion variables
        //
        // Summary:
        //     Gibt an, ob ein anderes Materialdefinitionsobjekt gleich ist (in allen Parametern
        //     gleich hat)
        //
        // Parameters:
        //   materialDeff:
        //     Zu vergleichendes Materialdefinitionsobjekt.
        public bool IsEqual(Materialdefinition materialDeff)
        {
            if (materialDeff == null)
            {
                return false;
            }

            // TemplateName and MaterialDefID are not compared, so definitions that differ only in
            // those count as equal.
            if (m_diffuse != materialDeff.Diffuse)
            {
                return false;
            }

            if (m_specular != materialDeff.Specular)
            {
                return false;
            }

            if (m_emissive != materialDeff.Emissive)
            {
                return false;
            }

            if (m_name != materialDeff.Name)
            {
                return false;
            }

            if (m_transparency != materialDeff.Transparency)
            {
                return false;
            }

            if (m_ambientIntensity != materialDeff.AmbientIntensity)
            {
                return false;
            }

            if (m_idealeReflexion != materialDeff.IdealeReflexion)
            {
                return false;
            }

            if (m_shininess != materialDeff.Shininess)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clamps to the range [0, 1]. NaN passes through unchanged, because both comparisons are
        /// false.
        /// </summary>
        private static double Fix(double val)
        {
            return val > 1.0 ? 1 : val < 0 ? 0 : val;
        }

        //
        // Summary:
        //     Gibt die Farbe mit seinen R-, G- und B- Anteilen zurück
        public System.Drawing.Color Diffuse
        {
            get
            {
                return m_diffuse;
            }

            set
            {
                m_diffuse = value;
            }
        }
        //
        // Summary:
        //     Gibt den Anteil die Transparenz des Materials zurück
        public double Transparency
        {
            get
            {
                return m_transparency;
            }

            // The setter does not clamp, so values assigned after construction can lie outside
            // 0..1.
            set
            {
                m_transparency = value;
            }
        }
        //
        // Summary:
        //     Gibt die Farbe mit seinen R-, G- und B- Anteilen zurück
        public System.Drawing.Color Specular
        {
            get
            {
                return m_specular;
            }

            set
            {
                m_specular = value;
            }
        }
        //
        // Summary:
        //     Gibt die Farbe mit seinen R-, G- und B- Anteilen zurück
        public System.Drawing.Color Emissive
        {
            get
            {
                return m_emissive;
            }

            set
            {
                m_emissive = value;
            }
        }
        //
        // Summary:
        //     Gibt den Anteil die die Umgebungsbeleuchtung des Materials zurück
        public double AmbientIntensity
        {
            get
            {
                return m_ambientIntensity;
            }

            set
            {
                m_ambientIntensity = value;
            }
        }
        //
        // Summary:
        //     Skaliert die zurückgeworfene Lichtstrahle
        public double IdealeReflexion
        {
            get
            {
                return m_idealeReflexion;
            }

            set
            {
                m_idealeReflexion = value;
            }
        }
        //
        // Summary:
        //     Gibt die Härte einer Beleuchtung des Materials zurück
        public double Shininess
        {
            get
            {
                return m_shininess;
            }

            set
            {
                m_shininess = value;
            }
        }

        //
        // Summary:
        //     Ist das Material ein Chrom-Material
        public bool IsChrome
        {
            get
            {
                return m_isChrome;
            }
        }
        //
        // Summary:
        //     Gibt den Namen des Materialdefinitionsobjekts zurück
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }
        public string TemplateName
        {
            get
            {
                return m_templateName;
            }
        }

        public override string ToString()
        {
            return MaterialDefID + " " + Name + " Trans:" + Transparency +
                " Ref:" + IdealeReflexion + " Shain:" + Shininess + " Amb:" + AmbientIntensity;
        }
    }
    //
    // Summary:
    //     Eine Kollektion enthält alle Materialdefintionsobjekte
    public class MaterialdefinitionMap : System.Collections.DictionaryBase
    {
        //
        // Summary:
        //     Defaultkonstruktor
        public MaterialdefinitionMap()
        {
        }

        //
        // Summary:
        //     Holt einen Wert aus der Collection oder schreibt einen Wert in die Collection.
        //
        // Parameters:
        //   key:
        //     MaterialDefID (Key des Materialdefintion Objekt)
        //
        // Value:
        //     Gibt ein Materialdefinitions-Objekt zurück bzw.schreibt diesen in die Collection
        public Materialdefinition this[uint key]
        {
            get
            {
                return (Materialdefinition)(Dictionary[key]);
            }
            set
            {
                Dictionary[key] = value;
            }
        }

        //
        // Summary:
        //     Fügt ein Materialdefintion-Objekt der Collection hinzu
        //
        // Parameters:
        //   key:
        //     MaterialDefID (Key der Collection)
        //
        //   value:
        //     Materialdefintion-Objekt
        public void Add(uint key, Materialdefinition value)
        {
            // Adding an existing key throws. The indexer setter overwrites instead.
            Dictionary.Add(key, value);
        }

        //
        // Summary:
        //     Angabe, ob der Key in der Collection enthalten ist.
        //
        // Parameters:
        //   key:
        //     MaterialDefID (Key der Collection)
        public bool Contains(uint key) => Dictionary.Contains(key);
        //
        // Summary:
        //     Löscht einen Datensatz aus der Collection
        //
        // Parameters:
        //   key:
        //     MaterialDefID (Key der Collection)
        public void Remove(uint key)
        {
            Dictionary.Remove(key);
        }
        //
        // Summary:
        //     Liste aller Keys der Collection
        public System.Collections.ICollection Keys
        {
            get
            {
                return Dictionary.Keys;
            }
        }
        //
        // Summary:
        //     Liste aller Werte der Collection
        public System.Collections.ICollection Values
        {
            get
            {
                return Dictionary.Values;
            }
        }
    }
    //
    // Summary:
    //     Repräsentiert eine Kollektion zu allen Material-Objecten
    [Serializable]
    public class MaterialMap : System.Collections.DictionaryBase
    {
        //
        // Summary:
        //     Defaultkonstruktor
        public MaterialMap()
        {
        }

        //
        // Summary:
        //     Holt etwas aus der Collection oder schreibt etwas in die Collection
        //
        // Parameters:
        //   key:
        //     MaterialID (Key des Materialien)
        //
        // Value:
        //     Gibt ein Material-Objekt zurück bzw.schreibt diesen in die Collection
        public Material this[uint key]
        {
            get
            {
                return (Material)(Dictionary[key]);
            }
            set
            {
                Dictionary[key] = value;
            }
        }

        //
        // Summary:
        //     Fügt ein Datensatz zu Material-Objecten hinzu
        //
        // Parameters:
        //   key:
        //     MaterialID (Key der Collection)
        //
        //   value:
        //     Material-Objekt
        public void Add(uint key, Material value)
        {
            // Adding an existing key throws. The indexer setter overwrites instead. Reading a
            // missing key through the indexer returns null.
            Dictionary.Add(key, value);
        }

        //
        // Summary:
        //     Angabe, ob der Key in der Collection enthalten ist.
        //
        // Parameters:
        //   key:
        //     MaterialID (Key der Collection)
        public bool Contains(uint key) => Dictionary.Contains(key);
        //
        // Summary:
        //     Löscht einen Datensatz aus der Collection
        //
        // Parameters:
        //   key:
        //     MaterialID (Key der Collection)
        public void Remove(uint key)
        {
            Dictionary.Remove(key);
        }
        //
        // Summary:
        //     Liste aller Keys der Collection
        public System.Collections.ICollection Keys
        {
            get
            {
                return Dictionary.Keys;
            }
        }
        //
        // Summary:
        //     Liste aller Werte der Collection
        public System.Collections.ICollection Values
        {
            get
            {
                return Dictionary.Values;
            }
        }
    }
}
