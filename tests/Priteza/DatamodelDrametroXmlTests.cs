/*
 * Each test writes a VAR and a GEO XML text for manufacturer TST under a fresh DrametroDBManager
 * root, builds a DrametroDBXml over them and checks what its read methods produce. ReadMainTree is
 * always called first; ReadGeometryData then resolves the GEO elements and links assemblies to
 * geometries, materials, sub-assemblies, variations and point groups by their IDs. The last test
 * needs no files: it checks CompileTransform on a variation that carries a rotation.
 */
using System;
using System.IO;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.drametro.Geo;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Xunit;

namespace Program.Tests.Priteza
{
    /// <summary>
    /// XML catalogue: the geometry part (assemblies, geometries, variations, point types and
    /// groups) is read from the layout the database writes, also again after an unload; option
    /// values are read, and the variations built from it keep their handedness.
    /// </summary>
    public class DatamodelDrametroXmlTests
    {
        /// <summary>
        /// The minimal VAR text: only manufacturer TST, the ID that WithCatalogue uses to name both
        /// files.
        /// </summary>
        private const string VarXml = "<VAR><Hersteller><Hersteller_ID>TST</Hersteller_ID><Name>Test</Name></Hersteller></VAR>";

        /// <summary>
        /// Material 5 on definition 1, geometry 10, variations 3 and 4, point types 1 and 2 (2
        /// links to 1), point group 7, assembly 1 referencing geometry 10 with material 5, assembly
        /// 2 and both variations, and assembly 2 referencing point group 7.
        /// </summary>
        private const string GeoXml = @"<GEO>
  <Materialien>
    <Materialdefinition MaterialDef_ID='1'><INFOTEXT>White</INFOTEXT><DiffuseR>0.2</DiffuseR><DiffuseG>0</DiffuseG><DiffuseB>1</DiffuseB></Materialdefinition>
    <Material Material_ID='5'><Materialdefinition_REF MaterialDef_ID='1' MaterialTyp_ID='2'/><Bezeichnung><Text Sprache='de'>Weiss</Text></Bezeichnung></Material>
  </Materialien>
  <Geometrien><Geometrie Geometrie_ID='10'><GeometrieTyp>1</GeometrieTyp><INFOTEXT>Body</INFOTEXT><WrlDatei>body.wrl</WrlDatei></Geometrie></Geometrien>
  <Variationen>
    <Variation Variation_ID='3'><Bezeichnung><Text Sprache='de'>Breite</Text></Bezeichnung><VariationsTyp>BR</VariationsTyp><Vorschrift>7</Vorschrift><WertX>1.5</WertX><Korrekturfaktor>2</Korrekturfaktor></Variation>
    <Variation Variation_ID='4'><Vorschrift>4</Vorschrift></Variation>
  </Variationen>
  <Punktgruppen>
    <PunktTyp PunktTyp='1'><INFOTEXT>Pin</INFOTEXT></PunktTyp>
    <PunktTyp PunktTyp='2'><INFOTEXT>Socket</INFOTEXT><Verknuepfung>1</Verknuepfung><VarAuswahl>L</VarAuswahl></PunktTyp>
    <Punktgruppe Punktgruppe_ID='7'><INFOTEXT>AKR</INFOTEXT><Punkte>
      <Punkt><Punkt_REFS><PunktTyp_REF PunktTyp='1'/></Punkt_REFS><KoordinateX>100</KoordinateX><Vektor1X>1</Vektor1X><Vektor2Z>1</Vektor2Z></Punkt>
      <Punkt><Punkt_REFS><PunktTyp_REF PunktTyp='2'/></Punkt_REFS><KoordinateY>50</KoordinateY><Vektor1X>1</Vektor1X><Vektor2Z>1</Vektor2Z></Punkt>
    </Punkte></Punktgruppe>
  </Punktgruppen>
  <Baugruppen>
    <Baugruppe Baugruppe_ID='1'><INFOTEXT>Body</INFOTEXT><Auspraegung_Key>4</Auspraegung_Key><Baugruppe_REFS>
      <Geometrie_REF Geometrie_ID='10' Material_ID='5'><TranslationY>5</TranslationY></Geometrie_REF>
      <Baugruppe_REF Baugruppe_ID='2'><SkalierungZ>2</SkalierungZ></Baugruppe_REF>
      <Variation_REF Variation_ID='3'/><Variation_REF Variation_ID='4'/>
    </Baugruppe_REFS></Baugruppe>
    <Baugruppe Baugruppe_ID='2'><INFOTEXT>Pins</INFOTEXT><Baugruppe_REFS><Punktgruppe_REF Punktgruppe_ID='7'/></Baugruppe_REFS></Baugruppe>
  </Baugruppen>
</GEO>";

        [Fact]
        public void ReadGeometryData_BuildsAssembliesWithGeometryVariationsAndPoints()
        {
            WithCatalogue(VarXml, GeoXml, db =>
            {
                db.ReadMainTree();
                db.ReadGeometryData();

                // Baugruppes is keyed by Baugruppe_ID.
                Baugruppe body = db.Baugruppes[1], pins = db.Baugruppes[2];
                Assert.Equal("Body", body.InfoText);
                Assert.Equal(4u, body.Auspraegung_Key);

                HatGeometrie geometry = body.Geometries[0];
                Assert.Equal("body.wrl", geometry.Geometrie.WrmFileName);
                Assert.Equal(5u, geometry.Material.MaterialID);
                // The Geometrie_REF names no group, and the read gives it "NONVARIANT".
                Assert.Equal("NONVARIANT", geometry.Geometriegruppe);
                Assert.Equal(5.0, geometry.Translation.Y);
                // The reference has no Skalierung elements, so its scale reads as 1.
                Assert.Equal(1.0, geometry.Skalierung.X);

                // The reference to assembly 2 resolves to the same object, not a copy, and keeps
                // its own SkalierungZ of 2.
                Assert.Same(pins, body.Baugruppes[0].Baugruppe);
                Assert.Equal(2.0, body.Baugruppes[0].Skalierung.Z);

                // Only the translation (Vorschrift 7) is applied, the scaling (4) is not.
                Assert.Single(body.Variations);
                // WertX 1.5 of variation 3 becomes PosX.
                Assert.Equal(1.5, body.Variations[0].PosX);
                Assert.Equal("Breite", db.GeoVariations[3].Description);

                // Point type 1, which has no Verknuepfung, is read as a pin; type 2 is read as a
                // socket linked to type 1.
                Assert.IsType<PinTyp>(db.MapPunktTyps[1]);
                var socketTyp = Assert.IsType<SocketTyp>(db.MapPunktTyps[2]);
                Assert.Equal(1u, socketTyp.Verknuepfung.TypId);
                Assert.Equal("L", socketTyp.VarAuswahl);

                // Group 7 has one point of each type; the pin sits at KoordinateX 100.
                Assert.Equal(1, pins.Pins.Count);
                Assert.Equal(100.0, pins.Pins[0].Location.X);
                Assert.Equal(1, pins.Sockets.Count);
                Assert.Equal("AKR", pins.Punktgruppes[0].INFOTEXT);
                Assert.True(pins.HasPins);
            });
        }

        /// <summary>
        /// A catalogue with an optional assembly variation (KG) and an assembly chosen by its value.
        /// </summary>
        private const string OptionsVarXml = @"<VAR><Hersteller><Hersteller_ID>TST</Hersteller_ID><Name>Test</Name></Hersteller>
  <Objekte><Objekt Objekt_ID='TAP' ObjektTyp='BG'><Bezeichnung><Text Sprache='de'>TAP</Text></Bezeichnung></Objekt></Objekte>
  <Merkmale_Auspraegungen><Merkmal Merkmal_ID='KG'><Version Version='1'>
    <Auspraegung Code='A'><Auswahl>TAP</Auswahl></Auspraegung>
  </Version></Merkmal></Merkmale_Auspraegungen>
</VAR>";

        /// <summary>
        /// Each call initialises the manager on a new temporary root, so files from other tests are
        /// never found, and removes the two files in finally even when the constructor or the check
        /// throws.
        /// </summary>
        private static void WithCatalogue(string varXml, string geoXml, Action<DrametroDBXml> check)
        {
            DrametroDBManager.Initialise(Path.Combine(Path.GetTempPath(), "dmxml" + Guid.NewGuid().ToString("N")));
            string rootDir = DrametroDBManager.Instance.RootDir;
            // The names are appended to the root directly; the geometry file's directory is
            // created first because it may lie below the root.
            string varFile = rootDir + DrametroCommon.DrametroDBName.GetXmlVarName("TST");
            string geoFile = rootDir + DrametroCommon.DrametroDBName.GetXmlGeoName("TST");
            Directory.CreateDirectory(Path.GetDirectoryName(geoFile));
            File.WriteAllText(varFile, varXml);
            File.WriteAllText(geoFile, geoXml);
            try
            {
                check(new DrametroDBXml("TST", DrametroDBManager.Instance));
            }
            finally
            {
                File.Delete(varFile);
                File.Delete(geoFile);
            }
        }

        /// <summary>
        /// The value refers to a secondary value of a kind that is not read (BR).
        /// </summary>
        [Fact]
        public void ReadMainTree_ValueReferringToAnUnreadSecondaryKind_KeepsTheValueWithoutSecondary()
        {
            // Value A gets a reference to a secondary value of kind BR.
            string varXml = OptionsVarXml.Replace("</Auswahl>", "</Auswahl><Auspraegung_REF SekMerkmal_ID='BR' SekVersion='1' SekCode='X'/>");
            WithCatalogue(varXml, GeoXml, db =>
            {
                db.ReadMainTree();

                // The variation is looked up under "1" and its value under code "A"; the value is
                // kept and its Secondary is null.
                Assert.Null(db.OptionalBaugruppeVariations["1"].Values["A"].Secondary);
            });
        }

        /// <summary>
        /// The geometry is unloaded and read again: an object's pin assembly is listed once, and the
        /// assembly chosen by the value still finds its article assembly by description.
        /// </summary>
        [Fact]
        public void UnloadIfPossible_ThenReadGeometryData_GivesTheSameAssemblyLinks()
        {
            // Assembly 3 chooses TAP, which names the object in OptionsVarXml, and object 20
            // references assembly 2, the one that holds the pin group.
            string geoXml = GeoXml.Replace("</Baugruppen>",
                "<Baugruppe Baugruppe_ID='3'><VarianteBaugruppe><VarVersion>1</VarVersion><VarAuswahl>TAP</VarAuswahl></VarianteBaugruppe></Baugruppe></Baugruppen>"
                + "<Objekte><Objekt Objekt_ID='20'><Objekt_REFS><Baugruppe_REF Baugruppe_ID='2'/></Objekt_REFS></Objekt></Objekte>");
            WithCatalogue(OptionsVarXml, geoXml, db =>
            {
                db.ReadMainTree();
                db.ReadGeometryData();
                // The geometry is read twice around an unload; Single fails if the second read
                // adds the pin assembly again.
                db.UnloadIfPossible();
                db.ReadGeometryData();

                Assert.Same(db.Baugruppes[2], Assert.Single(db.GeoObjects[20].PinBaugruppes));
                Assert.NotNull(db.Baugruppes[3].BG);
            });
        }

        /// <summary>
        /// A size variation compiled with a rotation (a third of a turn about a diagonal axis, whose
        /// diagonal holds a negative entry) keeps its handedness.
        /// </summary>
        [Fact]
        public void CompileTransform_Rotation_KeepsTheVariationSign()
        {
            // The variation matches variation 3 of GeoXml: kind BR, Vorschrift "7", value 1.5; the
            // rotation axis is (1,1,0).
            var group = new Object3DGroup
            {
                GeoVariation = new GeoVariation(3, "Breite", "BR", "", "7", 1.5, 0, 0, 0, 0, 1, 0, 1),
                Transform = Matrix4D.BuildRotation(new Vector3D(1, 1, 0), 2 * Math.PI / 3)
            };

            group.CompileTransform();

            // After compiling, the sign is still 1.
            Assert.Equal(1, group.GeoVariation.Sign);
        }
    }
}
