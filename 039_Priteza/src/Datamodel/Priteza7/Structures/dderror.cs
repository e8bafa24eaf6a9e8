/*
 * Declares serializable structs made only of public fields, with no methods or constructors, so
 * all setup and consistency are left to the code that fills them. Numbers are bytes, shorts,
 * longs, floats or doubles. Text is held as byte[] or sbyte[], collections as arrays or untyped
 * ArrayLists, and the Rw structs each wrap one object reference. Several structs keep a static
 * ArrayList or a static instance of themselves; these are shared process-wide and are not part of
 * what serialization writes for an instance. As value types, copies duplicate scalar and
 * nested-struct fields but share every array, list and object reference.
 */
using System;
using System.Collections;

namespace Priteza.Datamodel.Priteza7.Structures
{
    /// <summary>
    /// Holds four byte-array text fields plus a short and a double; on a default instance all four
    /// arrays are null until assigned.
    /// </summary>
    [Serializable]
    public struct ARGESAN
    {
        public short num;
        public byte[] n;
        public byte[] herst;
        public byte[] serie;
        public byte[] bestn;
        public double preis;
    }

    /// <summary>
    /// Unlike ARGESAN, serie and bestn here are single bytes rather than arrays. Like BEREICH, DEKO
    /// and others in this file, it ends with four doubles (dr1–dr4), four shorts (ds1–ds4) and two
    /// object fields (dp1, dp2).
    /// </summary>
    [Serializable]
    public struct BBTAFEL
    {
        public short num;
        public byte[] herst;
        public byte serie;
        public byte bestn;
        public double breite;
        public double hoehe;
        public short typ;
        public pointf offsetf;
        public pointf fugenf;
        public double wink;
        public short zufall;
        public short schnitt;
        public short flag1;
        public short flag2;
        public double dr1;
        public double dr2;
        public double dr3;
        public double dr4;
        public short ds1;
        public short ds2;
        public short ds3;
        public short ds4;
        public object dp1;
        public object dp2;
    };

    /// <summary>
    /// Compared with BEREICHALT and BEREICHALT1, num through mnum are all short here and b, bf and
    /// fl are ArrayLists, whereas the other two hold single P3D and FLIESEN1 values in those
    /// fields. Copying a BEREICH copies the scalars, but the three lists, the name arrays and the
    /// object fields stay shared between copies.
    /// </summary>
    [Serializable]
    public struct BEREICH
    {
        /// <summary>
        /// Because this list is static, one list is shared by all code. A struct added to an
        /// ArrayList is boxed, and changing a field of a value read back from it changes only a
        /// copy, so the changed value must be stored back into the list.
        /// </summary>
        public static ArrayList allBereiches = new ArrayList();
        public short num;
        public short snum;
        public short snum1;
        public short wnum;
        public short mnum;
        public byte flies;
        public byte blend;
        public byte neu;
        public byte typ;
        public byte typ1;
        public byte typ2;
        public byte mode;
        public byte cnt;
        public double winkel;
        public double bwinkel;
        public double dwinkel;
        public double laenge;
        public double hoehe;
        public double einbh;
        public double abstandl;
        public double fugei;
        public double fugel;
        public double fuger;
        public double fugeu;
        public double fugeo;
        public double fugem;
        public double fugetf;
        /// <summary>
        /// nam and tnam are sbyte[], so a byte above 127 reads back as a negative value, and moving
        /// data to or from the byte[] fields used elsewhere needs an unchecked cast per element.
        /// </summary>
        public sbyte[] nam;
        public sbyte[] tnam;
        public ArrayList b;
        public ArrayList bf;
        public ArrayList fl;
        /// <summary>
        /// flcnt is a separate long; nothing in the struct ties it to fl.Count.
        /// </summary>
        public long flcnt;
        public double fdicke;
        public double fbreite;
        public double fhoehe;
        public P3D start;
        public RwClump clump;
        public RwMaterial mat;
        public double dr1;
        public double dr2;
        public double dr3;
        public double dr4;
        public short ds1;
        public short ds2;
        public short ds3;
        public short ds4;
        public object dp1;
        public object dp2;
    };

    /// <summary>
    /// All of num through cnt are bytes, each limited to 0–255, while BEREICH widens the first five
    /// to short. It has its own static list, separate from BEREICH.allBereiches.
    /// </summary>
    [Serializable]
    public struct BEREICHALT
    {
        public static ArrayList allBer = new ArrayList();
        public byte num;
        public byte snum;
        public byte snum1;
        public byte wnum;
        public byte mnum;
        public byte flies;
        public byte blend;
        public byte neu;
        public byte typ;
        public byte typ1;
        public byte typ2;
        public byte mode;
        public byte cnt;
        public double winkel;
        public double bwinkel;
        public double dwinkel;
        public double laenge;
        public double hoehe;
        public double einbh;
        public double abstandl;
        public double fugei;
        public double fugel;
        public double fuger;
        public double fugeu;
        public double fugeo;
        public double fugem;
        public double fugetf;
        public sbyte[] nam;
        public sbyte[] tnam;
        public P3D b;
        public P3D bf;
        public FLIESEN1 fl;
        public long flcnt;
        public double fdicke;
        public double fbreite;
        public double fhoehe;
        public P3D start;
        public RwClump clump;
        public RwMaterial mat;
        public double dr1;
        public double dr2;
        public double dr3;
        public double dr4;
        public short ds1;
        public short ds2;
        public short ds3;
        public short ds4;
        public object dp1;
        public object dp2;
    };

    /// <summary>
    /// Sits between the other two layouts: num, snum and snum1 are short as in BEREICH, wnum and
    /// mnum stay byte as in BEREICHALT, and b, bf and fl are single values. It has no static list.
    /// </summary>
    [Serializable]
    public struct BEREICHALT1
    {
        public short num;
        public short snum;
        public short snum1;
        public byte wnum;
        public byte mnum;
        public byte flies;
        public byte blend;
        public byte neu;
        public byte typ;
        public byte typ1;
        public byte typ2;
        public byte mode;
        public byte cnt;
        public double winkel;
        public double bwinkel;
        public double dwinkel;
        public double laenge;
        public double hoehe;
        public double einbh;
        public double abstandl;
        public double fugei;
        public double fugel;
        public double fuger;
        public double fugeu;
        public double fugeo;
        public double fugem;
        public double fugetf;
        public sbyte[] nam;
        public sbyte[] tnam;
        public P3D b;
        public P3D bf;
        public FLIESEN1 fl;
        public long flcnt;
        public double fdicke;
        public double fbreite;
        public double fhoehe;
        public P3D start;
        public RwClump clump;
        public RwMaterial mat;
        public double dr1;
        public double dr2;
        public double dr3;
        public double dr4;
        public short ds1;
        public short ds2;
        public short ds3;
        public short ds4;
        public object dp1;
        public object dp2;
    };

    /// <summary>
    /// Embeds a whole BBTAFEL in b, so copying a BTAFEL copies that nested struct too, while reg
    /// stays a shared array. count is a byte, so it cannot exceed 255, and nothing links it to
    /// reg.Length.
    /// </summary>
    [Serializable]
    public struct BTAFEL
    {
        public short num;
        public double version;
        public pointf[] reg;
        public byte count;
        public byte name;
        public byte bem;
        public BBTAFEL b;
        public pointf offsetr;
        public pointf fugenr;
        public pointf offsets;
        public pointf fugens;
        public double dr1;
        public double dr2;
        public double dr3;
        public double dr4;
        public short ds1;
        public short ds2;
        public short ds3;
        public short ds4;
        public object dp1;
        public object dp2;
    };

    /// <summary>
    /// All camera fields are float rather than double, with two short fields at the end; allCampos
    /// is a single static list for all code.
    /// </summary>
    [Serializable]
    public struct CAMPO
    {
        public static ArrayList allCampos = new ArrayList();
        public float camview;
        public float campan;
        public float camtilt;
        public float camhoehe;
        public float camposx;
        public float camposy;
        public float camposz;
        public float camproj;
        public short boffset;
        public short decke;
    };

    /// <summary>
    /// CAMPOWA keeps wand as short[], while CAMPOWAOLD below keeps it as byte[], so values above
    /// 255 fit only in CAMPOWA. Each has its own static list.
    /// </summary>
    [Serializable]
    public struct CAMPOWA
    {
        public static ArrayList allCampowa = new ArrayList();
        public short[] wand;
    };

    [Serializable]
    public struct CAMPOWAOLD
    {
        public static ArrayList allCamWld = new ArrayList();
        public byte[] wand;
    };

    /// <summary>
    /// farbe and farbe1 are long, which is 64 bits in C#. dg and df are Linef values, each holding
    /// two x/y points that are copied with the struct.
    /// </summary>
    [Serializable]
    public struct DEKO
    {
        public static ArrayList alldekos = new ArrayList();
        public byte num;
        public byte snum;
        public byte typ;
        public byte blend;
        public byte flag;
        public double breite;
        public double dicke;
        public double hoehe;
        public double einbh;
        public double abstandl;
        public double abstandw;
        public double winkel;
        public double winkeld;
        public double scx;
        public double scy;
        public double scz;
        public long farbe;
        public long farbe1;
        public byte[] nam;
        public byte[] tnam;
        public short cnt;
        public short cntf;
        public Linef dg;
        public Linef df;
        public RwMaterial mat;
        public RwClump clump;
        public double dr1;
        public double dr2;
        public double dr3;
        public double dr4;
        public short ds1;
        public short ds2;
        public short ds3;
        public short ds4;
        public object dp1;
        public object dp2;
    };

    /// <summary>
    /// Carries a subset of DEKO's fields with the same names and types (typ, breite, dicke, hoehe,
    /// einbh, abstandw, farbe, nam), so values can be copied field by field without conversion; nam
    /// stays a shared array reference.
    /// </summary>
    [Serializable]
    public struct DEKOT
    {
        public byte typ;
        public double breite;
        public double dicke;
        public double hoehe;
        public double einbh;
        public double abstandw;
        public long farbe;
        public byte[] nam;
    };

    /// <summary>
    /// D_MOE and D_SAN share one layout under the prefixes mo_ and sa_. They differ only in the
    /// fourth array, mo_material versus sa_farbe.
    /// </summary>
    [Serializable]
    public struct D_MOE
    {
        public static ArrayList alldMoe = new ArrayList();
        /// <summary>
        /// dmoe is a static field of the struct's own type, which is allowed because it is static.
        /// Writing D_MOE.dmoe.flag changes the shared instance, but a local copied from it changes
        /// only the copy.
        /// </summary>
        public static D_MOE dmoe = new D_MOE();
        public int flag;
        public byte[] mo_herst;
        public byte[] mo_serie;
        public byte[] mo_type;
        public byte[] mo_material;
        public byte[] mo_nummer;
        public double mo_breite;
        public double mo_tiefe;
        public double mo_hoehe;
        public double mo_ebhoehe;
        public byte[] mo_format;
        public double mo_winkel;
        public short mo_typ1;
        public short mo_mode;
        public short mo_gruppe;
    };

    [Serializable]
    public struct D_SAN
    {
        public static ArrayList alldSans = new ArrayList();
        /// <summary>
        /// The same rule as D_MOE.dmoe applies: assign through D_SAN.dsan itself to change the
        /// shared value.
        /// </summary>
        public static D_SAN dsan = new D_SAN();
        public int flag;
        public byte[] sa_herst;
        public byte[] sa_serie;
        public byte[] sa_type;
        public byte[] sa_farbe;
        public byte[] sa_nummer;
        public double sa_breite;
        public double sa_tiefe;
        public double sa_hoehe;
        public double sa_ebhoehe;
        public byte[] sa_format;
        public double sa_winkel;
        public short sa_typ1;
        public short sa_mode;
        public short sa_gruppe;
    };

    /// <summary>
    /// cnt is a short kept apart from eck and uv. The struct neither makes it equal to either
    /// array's length nor makes the two arrays the same length.
    /// </summary>
    [Serializable]
    public struct ECK
    {
        public P3D[] eck;
        public pointf[] uv;
        public short cnt;
    };

    /// <summary>
    /// FARB stores r, g and b as double, while FARBI below stores them as long, so moving a value
    /// from FARB to FARBI needs an explicit cast that drops any fraction.
    /// </summary>
    [Serializable]
    public struct FARB
    {
        public byte num;
        public double r;
        public double g;
        public double b;
    };

    [Serializable]
    public struct FARBI
    {
        public byte num;
        public long r;
        public long g;
        public long b;
    };

    [Serializable]
    public struct FFLN
    {
        public short num;
        public byte[] n;
    };

    [Serializable]
    public struct FLHS
    {
        public static ArrayList allFLHS = new ArrayList();
        public byte[] herst;
        public byte[] serie;
        public byte[] farbe;
        public byte[] bnum;
        public byte[] typ;
    };

    /// <summary>
    /// f and uv are ArrayLists, unlike ECK's typed arrays, so their elements come back as object
    /// and need a cast. cnt is a byte count separate from both lists.
    /// </summary>
    [Serializable]
    public struct FLIESEN1
    {
        public long num;
        public byte bnum;
        public byte flags;
        public byte mode;
        public byte cnt;
        public long farbe;
        public byte[] nam;
        public double winkel;
        public ArrayList f;
        public ArrayList uv;
        public RwPolygon3d fp;
        public double dr1;
        public double dr2;
        public double dr3;
        public double dr4;
        public short ds1;
        public short ds2;
        public short ds3;
        public short ds4;
        public object dp1;
        public object dp2;
    };

    /// <summary>
    /// Mixes short, long, double and byte[] fields, with no static list and none of the dr/ds/dp
    /// tail.
    /// </summary>
    [Serializable]
    public struct FLN
    {
        public short typ;
        public short typ1;
        public short wnum;
        public short mnum;
        public long count;
        public long schnitt;
        public double hoehe;
        public double breite;
        public double dicke;
        public double area;
        public double fug;
        public double qmeter;
        public byte[] n;
        public byte[] herst;
        public byte[] serie;
        public byte[] bestn;
        public byte[] type;
        public byte flag;
        public double preis;
    };

    /// <summary>
    /// Keeps two static lists, fstackn and fstackb, both shared by all code. Its tail keeps only
    /// ds1, ds2, dp1 and dp2.
    /// </summary>
    [Serializable]
    public struct FLSTACK
    {
        public static ArrayList fstackn = new ArrayList();
        public static ArrayList fstackb = new ArrayList();
        public byte bel;
        public double breite;
        public double hoehe;
        public double dicke;
        public byte[] nam;
        public byte[] herst;
        public byte[] serie;
        public byte[] farbe;
        public byte[] best;
        public byte[] typ;
        public short ds1;
        public short ds2;
        public object dp1;
        public object dp2;
    };

    /// <summary>
    /// pos and lookat are P3D values. Here the four shorts come before the four doubles, the
    /// reverse of the tail order in BEREICH or MAUER.
    /// </summary>
    [Serializable]
    public struct LICHT1
    {
        public static ArrayList allLic1 = new ArrayList();
        public byte typ;
        public P3D pos;
        public P3D lookat;
        public double br;
        public double angle;
        public double cone;
        public double radius;
        public short ds1;
        public short ds2;
        public short ds3;
        public short ds4;
        public double dr1;
        public double dr2;
        public double dr3;
        public double dr4;
        public object dp1;
        public object dp2;
    };

    /// <summary>
    /// Holds two 2D points as doubles, (x1, y1) and (x2, y2).
    /// </summary>
    [Serializable]
    public struct Linef
    {
        public double x1;
        public double y1;
        public double x2;
        public double y2;
    };

    /// <summary>
    /// num is a byte and the other four fields are byte[] that start null.
    /// </summary>
    [Serializable]
    public struct MAT
    {
        public byte num;
        public byte[] wa;
        public byte[] ma;
        public byte[] tf;
        public byte[] de;
    };

    /// <summary>
    /// m is an ArrayList, so its elements come back as object and need a cast; nam is sbyte[] as in
    /// BEREICH.
    /// </summary>
    [Serializable]
    public struct MAUER
    {
        public static ArrayList allMauers = new ArrayList();
        public byte num;
        public byte subnum;
        public byte snuml;
        public byte snumr;
        public byte flags;
        public byte sicht1;
        public byte mode;
        public byte blend;
        public byte cnt;
        public sbyte[] nam;
        public long farbe;
        public double laenge;
        public double dicke;
        public double hoehe;
        public double hoehe1;
        public double einbh;
        public double abstandl;
        public double abstandw;
        public double winkel;
        public ArrayList m;
        public double dr1;
        public double dr2;
        public double dr3;
        public double dr4;
        public short ds1;
        public short ds2;
        public short ds3;
        public short ds4;
        public object dp1;
        public object dp2;
    };

    /// <summary>
    /// ico and next are typed object, so reading them needs a cast to whatever type was stored.
    /// </summary>
    [Serializable]
    public struct MENU1
    {
        public rect_t mr;
        public byte sp;
        public byte ou;
        public byte used;
        public byte typ;
        public byte block;
        public byte fnt;
        public byte txt_len;
        public byte txt_typ;
        public long backcolu;
        public long backcold;
        public long textcol;
        public long textcold;
        public byte[] txt;
        public byte[] tga;
        public object ico;
        public object next;
    };

    /// <summary>
    /// Has two sets of scale fields, scx/scy/scz and scx1/scy1/scz1, and cntt as a byte beside the
    /// short cnt and cntf.
    /// </summary>
    [Serializable]
    public struct MOEBEL
    {
        public static ArrayList allMoebels = new ArrayList();
        public byte num;
        public byte snum;
        public byte typ;
        public byte blend;
        public byte flag;
        public byte flag1;
        public byte cntt;
        public double breite;
        public double dicke;
        public double hoehe;
        public double einbh;
        public double abstandl;
        public double abstandw;
        public double winkel;
        public double winkeld;
        public double scx;
        public double scy;
        public double scz;
        public double scx1;
        public double scy1;
        public double scz1;
        public byte[] nam;
        public short cnt;
        public short cntf;
        public Linef sg;
        public Linef sf;
        public RwClump clump;
        public ArrayList mo;
        public double dr1;
        public double dr2;
        public double dr3;
        public double dr4;
        public short ds1;
        public short ds2;
        public short ds3;
        public short ds4;
        public object dp1;
        public object dp2;
    };

    /// <summary>
    /// gpos is a P3D value and mat an RwMaterial wrapper, both copied with the struct; tnam and
    /// gnam stay shared arrays.
    /// </summary>
    [Serializable]
    public struct MOEBT
    {
        public byte typ;
        public byte tag;
        public byte flag1;
        public byte flag2;
        public long farbe;
        public byte[] tnam;
        public RwMaterial mat;
        public byte[] gnam;
        public P3D gpos;
    };

    /// <summary>
    /// count is a short separate from fug. fug holds NFUGFARB values, each with its own byte[] txt
    /// that copies share.
    /// </summary>
    [Serializable]
    public struct NFUG
    {
        public byte[] txt;
        public short count;
        public NFUGFARB[] fug;
    };

    [Serializable]
    public struct NFUGFARB
    {
        public byte[] txt;
        public long farbe;
    };

    /// <summary>
    /// Holds a single byte txt, not an array as in NFUG.
    /// </summary>
    [Serializable]
    public struct NTEX
    {
        public byte txt;
    };

    /// <summary>
    /// Bounds and offsets are float, unlike the double sizes in most structs here; pClump wraps an
    /// object in RwClump.
    /// </summary>
    [Serializable]
    public struct OBJECTDATA
    {
        public static ArrayList allObjData = new ArrayList();
        public RwClump pClump;
        public float fMinX;
        public float fMinY;
        public float fMinZ;
        public float fMaxX;
        public float fMaxY;
        public float fMaxZ;
        public float fEinbauhoehe;
        public float fBezugshoehe;
        public float fWandabstand;
        public byte[] szSchema;
        public byte[] szBezeichnung;
        public byte[] szName;
        public byte[] szPathToImage;
    };

    /// <summary>
    /// Holds three doubles. RW3D below holds the same three axes as float, so converting from P3D
    /// to RW3D narrows and can lose precision.
    /// </summary>
    [Serializable]
    public struct P3D
    {
        public double X;
        public double Y;
        public double Z;
    };

    [Serializable]
    public struct PBOX
    {
        public int xst;
        public int yst;
        public int xlen;
        public int ylen;
    };

    [Serializable]
    public struct POVPROCESS
    {
        public byte cam;
        public byte ready;
    };

    /// <summary>
    /// prj is a single static instance of the struct itself; as with D_MOE.dmoe, assignments must
    /// go through PROJEKT.prj to change it. All text fields are byte[] and start null.
    /// </summary>
    [Serializable]
    public struct PROJEKT
    {
        public static PROJEKT prj = new PROJEKT();
        public long num;
        public byte typ;
        public byte[] pname;
        public byte[] vname;
        public byte[] nname;
        public byte[] stras;
        public byte[] plz;
        public byte[] ort;
        public byte[] tel;
        public byte[] fax;
        public byte[] datum;
        public byte[] bem1;
        public byte[] bem2;
        public byte[] bem3;
        public byte[] fname;
        public object next;
    };

    [Serializable]
    public struct RW3D
    {
        public float X;
        public float Y;
        public float Z;
    };

    /// <summary>
    /// Each Rw struct below wraps one object field, rs0. A default instance holds null, and copies
    /// of the struct refer to the same object.
    /// </summary>
    [Serializable]
    public struct RwCamera
    {
        public object rs0;
    };

    [Serializable]
    public struct RwClump
    {
        public object rs0;
    };

    [Serializable]
    public struct RwLight
    {
        public object rs0;
    };

    [Serializable]
    public struct RwMaterial
    {
        public object rs0;
    };

    [Serializable]
    public struct RwPolygon3d
    {
        public object rs0;
    };

    [Serializable]
    public struct RwScene
    {
        public object rs0;
    };

    /// <summary>
    /// Has the same byte[] text fields and double preis as ARGESAN, without its short num.
    /// </summary>
    [Serializable]
    public struct SAN
    {
        public byte[] n;
        public byte[] herst;
        public byte[] serie;
        public byte[] bestn;
        public double preis;
    };

    /// <summary>
    /// Has the same fields as DEKO, except that the two Linef fields are sg and sf instead of dg
    /// and df and there is no farbe1.
    /// </summary>
    [Serializable]
    public struct SANI
    {
        public static ArrayList allsanies = new ArrayList();
        public byte num;
        public byte snum;
        public byte typ;
        public byte blend;
        public byte flag;
        public double breite;
        public double dicke;
        public double hoehe;
        public double einbh;
        public double abstandl;
        public double abstandw;
        public double winkel;
        public double winkeld;
        public double scx;
        public double scy;
        public double scz;
        public long farbe;
        public byte[] nam;
        public byte[] tnam;
        public short cnt;
        public short cntf;
        public Linef sg;
        public Linef sf;
        public RwMaterial mat;
        public RwClump clump;
        public double dr1;
        public double dr2;
        public double dr3;
        public double dr4;
        public short ds1;
        public short ds2;
        public short ds3;
        public short ds4;
        public object dp1;
        public object dp2;
    };

    /// <summary>
    /// tm and tc are P3D arrays and tf is an ArrayList; all three are shared by reference between
    /// copies of a TF.
    /// </summary>
    [Serializable]
    public struct TF
    {
        public static ArrayList alltfs = new ArrayList();
        public byte num;
        public byte subnum;
        public byte mode;
        public byte blend;
        public byte cnt;
        public byte[] nam;
        public long farbe;
        public double breite;
        public double dicke;
        public double hoehe;
        public double hoehe1;
        public double einbh;
        public double abstandl;
        public double abstandw;
        public double winkel;
        public P3D[] tm;
        public P3D[] tc;
        public ArrayList tf;
        public RwMaterial mat;
        public RwClump clump;
        public double dr1;
        public double dr2;
        public double dr3;
        public double dr4;
        public short ds1;
        public short ds2;
        public short ds3;
        public short ds4;
        public object dp1;
        public object dp2;
    };

    /// <summary>
    /// The name fields bnam, fnam and gnam are sbyte[]. The eleven byte fields from bild to riegel
    /// are each limited to 0–255.
    /// </summary>
    [Serializable]
    public struct TFE
    {
        public static ArrayList alltfe = new ArrayList();
        public byte num;
        public byte subnum;
        public byte mode;
        public sbyte[] bnam;
        public sbyte[] fnam;
        public sbyte[] gnam;
        public byte bild;
        public byte anschlag;
        public byte beschlag;
        public byte ausinnen;
        public byte fbank;
        public byte rahmen;
        public byte bruest;
        public byte oeffnung;
        public byte buendig;
        public byte pfosten;
        public byte riegel;
        public double pfostenb;
        public double riegelb;
        public double pfostend;
        public double riegeld;
        public double rahmenb;
        public double rahmend;
        public double frahmenb;
        public double frahmend;
        public double versatz;
        public double stich;
        public double bankd;
        public double bankt;
        public double brhoehe;
        public double grhoehe;
        public long bfarbe;
        public RwMaterial mat;
        public double dr1;
        public double dr2;
        public double dr3;
        public double dr4;
        public short ds1;
        public short ds2;
        public short ds3;
        public short ds4;
        public object dp1;
        public object dp2;
    };
}
