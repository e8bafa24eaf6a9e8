using System;

namespace Priteza.Datamodel.Priteza7.Structures
{
    #region Typenzuordnung

    /// <summary>
    /// The numeric value of each member follows its position, so inserting or reordering members
    /// changes the value of every later one.
    /// </summary>
    public enum TypesEnum
    {
        BYTE,
        INT,
        SHORT,
        LONG,
        FLOAT,
        DOUBLE,
        WAND,
        RW3D,
        BEREICH,
        BEREICHALT,
        BEREICHALT1,
        CAMPO,
        CAMPOWA,
        CAMPOWAOLD,
        D_MOE,
        D_SAN,
        DEKO,
        DEKOT,
        ECK,
        FLHS,
        FLIESEN1,
        FLN,
        FLSTACK,
        LICHT1,
        Linef,
        MAT,
        MAUER,
        MOEBEL,
        MOEBT,
        OBJECTDATA,
        P3D,
        POINTF,
        PROJEKT,
        RwCamera,
        RwClump,
        RwLight,
        RwMaterial,
        RwScene,
        SAN,
        SANI,
        TF,
        TFE,
        WTAFEL,
        BTAFEL,
        NTEX,
        NFUGFARB,
        NFUG,
        FARB,
        FARBI,
        FFLN,
        ARGESAN,
        PBOX,
        WMSEL,
        POVPROCESS,
        RwPolygon3d,
        ULA1,
        BBTAFEL,
        VARIANTENDATEN,
        OBJEKTVARIANTEN,
        OBJEKTPARENT,
        VARDATMINOBJVAR
    }

    #endregion Typenzuordnung

    /// <summary>
    /// Collects one record of each kind together with the count and current-index fields for walls,
    /// wall slabs, doors, sanitary, deco, furniture and areas.
    /// </summary>
    public struct ULA1
    {
        public Structures.WAND wand;
        public Structures.MAUER mauer;
        public Structures.TF tf;
        public Structures.SANI sani;
        public Structures.OBJECTDATA drametro1;
        public Structures.MOEBEL moeb;
        public Structures.DEKO deko;
        public Structures.BEREICH bereich;
        public Structures.WTAFEL wtafel;
        public Structures.BTAFEL btafel;
        // !!! Entsprechende Strukturen werden in einer extra Datei angelegt !!!
        public Structures.RwScene Scene;
        public Structures.RwCamera Camera;
        public Structures.RwLight[] Light;
        // !!! Entsprechende Strukturen werden in einer extra Datei angelegt !!!
        public byte gpfad;      // Pfaduebergabe von OpenGlCom
        public byte fpfad;
        public byte spfad;
        public byte tpfad;
        public byte bbpfad;
        /// <summary>
        /// Wall and area counters are short, the other counters are byte, so those hold at most
        /// 255.
        /// </summary>
        public short wa_max;    // Gesamtzahl Waende
        public byte ma_max;     // Gesamtzahl Mauerscheiben
        public byte tf_max;     // Gesamtzahl Tuerabhaengigkeiten
        public byte s_max;      // Gesamtzahl San.-Objekte
        public byte d_max;      // Gesamtzahl Deko-Objekte
        public byte mo_max;     // Gesamtzahl Moebel-Objekte
        public short be_max;    // Gesamtzahl Bereiche
        public short wa_curr;   // Aktuelle Wand
        public byte ma_curr;    // Aktuelle Mauerscheibe
        public byte tf_curr;    // Aktuelle Tuer
        public byte s_curr;     // Aktuelles San.-Objekt
        public byte d_curr;     // Aktuelles Deko-Objekt
        public byte mo_curr;    // Aktuelles Moebel-Objekt
        public short be_curr;   // Aktuelles Bereich
        /// <summary>
        /// Spare fields with no use in the shown code; keep them so the record layout stays
        /// unchanged.
        /// </summary>
        public short sdummy1;   // Dummy-Felder
        public short sdummy2;
        public short sdummy3;
        public short sdummy4;
        public short sdummy5;
        public double ddummy1;
        public double ddummy2;
        public double ddummy3;
        public double ddummy4;
        public double ddummy5;
        public object dummy1;   // Dummy-Felder
        public object dummy2;
        public object dummy3;
        public object dummy4;
        public object dummy5;
    }


    #region Subklassen

    [Serializable]
    public struct pointf
    {
        public double X;
        public double Y;
    }

    [Serializable]
    public struct WMSEL
    {
        public short flag;
        public byte[] wm;
    }

    /// <summary>
    /// Wall record; nam is a raw byte array, not a string, and w is an untyped list.
    /// </summary>
    [Serializable]
    public struct WAND
    {
        public byte num;
        public byte flags;
        public byte mode;
        public byte cnt;
        public long farbe;
        public byte[] nam;
        public double dicke;
        public double laenge;
        public double hoehe;
        public double hoehe1;
        public double winkel;
        public double dwinkel;
        /// <summary>
        /// Untyped list, so every element needs a cast when read.
        /// </summary>
        public System.Collections.ArrayList w;
        public double dr1, dr2, dr3, dr4;
        public short ds1, ds2, ds3, ds4;
        public object dp1, dp2;

        // Vorletztes Element mit Wandabhängigkeiten
        // fuer TN beim lesen von altem Dateiformat nicht belegt,
        // da unbekannt.
        // Abhaengigkeiten muessen in uns ganz am Ende nachgesetzt
        // werden.
        // Das zuletzt angefuegte Element im Container w stellt die Schablonenversion
        // der Wand an.
        public static System.Collections.ArrayList allWands = new System.Collections.ArrayList();
    }


    [Serializable]
    public struct WTAFEL
    {
        public short num;  //nummer des Wandtafeln
        public byte flies;
        public byte typ;
        public byte typ1;
        public byte typ2;
        /// <summary>
        /// Only the codes named in the comment are listed; 1 is not among them.
        /// </summary>
        public byte mode;    //0=Olam 2=dimen 3=einzel 4=wand 5=monta
        public byte cnt;    //count
        public double winkel;
        public double bwinkel;
        public double dwinkel;
        public double laenge;
        public double hoehe;
        public double einbh;    //einbausteine hoehe fuer tafel
        public double abstandl;
        public double fugei;
        public double fugel;     //fugenlaenge
        public double fuger;
        public double fugeu;
        public double fugeo;
        public byte[] tnam;     //tafelname
        public double fdicke;   //Fliesentafel
        public double fbreite;
        public double fhoehe;
        /// <summary>
        /// Tile panel start point as a 3D point.
        /// </summary>
        public Structures.P3D start;        //start der tafel
        public short rassetz;      //raster
        public double dr1;        //phantom daten
        public double dr2;
        public double dr3;
        public double dr4;
        public short ds1;
        public short ds2;
        public short ds3;
        public short ds4;
        public object dp1;
        public object dp2;
    }
    #endregion Subklassen
}
