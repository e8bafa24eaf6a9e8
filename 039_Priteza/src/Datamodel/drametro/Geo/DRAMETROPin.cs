namespace Priteza.Datamodel.Drametro.Geo
{
    using System;
    using System.Runtime.Serialization;
    using global::Priteza.Datamodel.Details.Common;
    using global::Priteza.Geom3D;
    //
    // Summary:
    //     Repräsentiert ein Datensatz eines Pins
    [Serializable]
    public class Pin : Punkt
    {
        /// <summary>
        /// The pin type is not serialized. After deserialization PunktTyp is null, because the
        /// serialization constructor does not restore it.
        /// </summary>
        [NonSerialized]
        private PinTyp m_punktTyp;

        //
        // Summary:
        //     Konstruktor.
        //
        // Parameters:
        //   punktTyp:
        //     Punktart des Punktes, z.B. Drehpunkt, Steckdose, Wärmeäquivalent etc.
        //
        //   coordX:
        //     X-Koordinate des Pointes.
        //
        //   coordY:
        //     Y-Koordinate des Pointes.
        //
        //   coordZ:
        //     Z-Koordinate des Pointes.
        //
        //   v1X:
        //     X-Koordinate der X-Achsenorientierung des Koordinatensystems.
        //
        //   v1Y:
        //     Y-Koordinate der X-Achsenorientierung des Koordinatensystems.
        //
        //   v1Z:
        //     Z-Koordinate der X-Achsenorientierung des Koordinatensystems.
        //
        //   v2X:
        //     X-Koordinate der Z-Achsenorientierung des Koordinatensystems.
        //
        //   v2Y:
        //     Y-Koordinate der Z-Achsenorientierung des Koordinatensystems.
        //
        //   v2Z:
        //     Z-Koordinate der Z-Achsenorientierung des Koordinatensystems.
        internal Pin(PinTyp punktTyp,
            double coordX, double coordY, double coordZ,
            double v1X, double v1Y, double v1Z,
            double v2X, double v2Y, double v2Z)
            : base(coordX, coordY, coordZ, v1X, v1Y, v1Z, v2X, v2Y, v2Z)
        {
            m_punktTyp = punktTyp;
        }
        //
        // Summary:
        //     Konstruktor.
        //
        // Parameters:
        //   punktTyp:
        //     Punktart des Punktes, z.B. Drehpunkt, Steckdose, Wärmeäquivalent etc.
        //
        //   location:
        //     Punkt im Raum mit dreidimensionalen Koordinaten (X-, Y- und Z-Koordinate).
        //
        //   vectorOrtX:
        //     X-Achsenorientierung des Koordinatensystems.
        //
        //   vectorOrtZ:
        //     Z-Achsenorientierung des Koordinatensystems.
        public Pin(PinTyp punktTyp, Point3D location, Vector3D vectorOrtX, Vector3D vectorOrtZ)
            : base(location.X, location.Y, location.Z,
            vectorOrtX.X, vectorOrtX.Y, vectorOrtX.Z,
            vectorOrtZ.X, vectorOrtZ.Y, vectorOrtZ.Z)
        {
            m_punktTyp = punktTyp;
        }
        //
        // Summary:
        //     Konstruktor.
        //
        // Parameters:
        //   punktTyp:
        //     Punktart des Punktes, z.B. Drehpunkt, Steckdose, Wärmeäquivalent etc.
        //
        //   punktTypID:
        //     ID zum PunktTyp Objekt des DRAMETRO-Objekts (DEPRECATED).
        //
        //   punkt:
        //     Punkt-Datensatz.
        public Pin(PinTyp punktTyp, uint punktTypID, Punkt punkt)
            : base(punktTypID, punkt)
        {
            m_punktTyp = punktTyp;
        }

        //
        // Summary:
        //     Punktart eines Punktes.
        public PinTyp PunktTyp
        {
            get
            {
                return m_punktTyp;
            }
        }

        /// <summary>
        /// This is a shallow copy. The location, axes and room object reference are shared with the
        /// original, unlike DeepCloneHelper.
        /// </summary>
        public Pin Clone()
        {
            return (Pin)MemberwiseClone();
        }

        protected Pin(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new Pin(this, mapDict);
        }
        private Pin(Pin s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_punktTyp = CopyIfNotNull(s.m_punktTyp, mapDict);
        }
    }
    //
    // Summary:
    //     Eine Kollektion enthält alle Pin-Datensätze (oder Pin-Objekte).
    [Serializable]
    public class PinCollection : System.Collections.CollectionBase
    {
        public PinCollection()
        {
        }

        public Pin this[int index]
        {
            get
            {
                return (Pin)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        //
        // Summary:
        //     Hinzufügen eines Pinobjektes in die Collection
        //
        // Parameters:
        //   item:
        //     Pin-Datensatz bzw. Pin-Objekt
        public int Add(Pin item)
        {
            return List.Add(item);
        }

        /// <summary>
        /// AddRange writes to InnerList, which bypasses CollectionBase validation and the On*
        /// hooks. Items are not checked to be Pins, so the indexer cast can fail later.
        /// </summary>
        public void AddRange(System.Collections.ICollection collection)
        {
            InnerList.AddRange(collection);
        }
        //
        // Summary:
        //     Angabe, ob der Pin-Datensatz in der Collection enthalten ist.
        //
        // Parameters:
        //   value:
        //     Pin-Datensatz bzw. Pin-Objekt
        public bool Contains(Pin value) => List.Contains(value);
        //
        // Summary:
        //     Gibt den Index (im Array) des Pin-Datensatzes zurück.
        //
        // Parameters:
        //   value:
        //     Pin-Datensatz bzw. Pin-Objekt
        //
        // Returns:
        //     IndexNummer
        public int IndexOf(Pin value) => List.IndexOf(value);
        //
        // Summary:
        //     Fügt der Collection ein Pin-Datensatz bzw. ein Pin-Objekt an einer bestimmten
        //     Stelle hinzu.
        //
        // Parameters:
        //   index:
        //     IndexNummer
        //
        //   value:
        //     Pin-Datensatz bzw. Pin-Objekt
        public void Insert(int index, Pin value)
        {
            List.Insert(index, value);
        }
        //
        // Summary:
        //     Löscht den Datensatz aus der Collection.
        //
        // Parameters:
        //   value:
        //     Pin-Datensatz bzw. Pin-Objekt
        public void Remove(Pin value)
        {
            List.Remove(value);
        }
    }
    //
    // Summary:
    //     Repräsentiert einen Pin-Typ. Pin bedeutet: An diesem Punkt ist die Eigenschaft des Objektes zugeordnet.
    public class PinTyp : PunktTyp
    {
        public PinTyp()
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="typId">Die ID des PIN-Typs</param>
        public PinTyp(uint typId)
        {
            TypId = typId;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="pinTyp">Der PIN-Typ der compiert wird</param>
        public PinTyp(PinTyp pinTyp)
        {
            TypId = pinTyp.TypId;
        }

        public override string ToString()
        {
            return "PIN - " + TypId;
        }

        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new PinTyp(this, mapDict);
        }
        private PinTyp(PinTyp s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {

        }
    }
    //
    // Summary:
    //     Repräsentiert einen Punkt bzw. Point3D. Dieser ist die Basisklasse der Socket-
    //     und Pin-Klasse.
    [Serializable]
    public abstract class Punkt : DeepCloneable
    {
        Point3D m_location;

        Vector3D m_ortZ;

        Vector3D m_ortX;

        private global::Priteza.Datamodel.Architect.RoomObject m_roomObject;

        //
        // Summary:
        //     Konstruktor.
        //
        // Parameters:
        //   coordX:
        //     X-Koordinate des Pointes.
        //
        //   coordY:
        //     Y-Koordinate des Pointes.
        //
        //   coordZ:
        //     Z-Koordinate des Pointes.
        //
        //   v1X:
        //     X-Koordinate der X-Achsenorientierung des Koordinatensystems.
        //
        //   v1Y:
        //     Y-Koordinate der X-Achsenorientierung des Koordinatensystems.
        //
        //   v1Z:
        //     Z-Koordinate der X-Achsenorientierung des Koordinatensystems.
        //
        //   v2X:
        //     X-Koordinate der Z-Achsenorientierung des Koordinatensystems.
        //
        //   v2Y:
        //     Y-Koordinate der Z-Achsenorientierung des Koordinatensystems.
        //
        //   v2Z:
        //     Z-Koordinate der Z-Achsenorientierung des Koordinatensystems.
        protected Punkt(double coordX, double coordY, double coordZ,
            double v1X, double v1Y, double v1Z,
            double v2X, double v2Y, double v2Z)
        {
            m_location = new Point3D(coordX, coordY, coordZ);
            m_ortX = new Vector3D(v1X, v1Y, v1Z);
            m_ortZ = new Vector3D(v2X, v2Y, v2Z);
        }
        //
        // Summary:
        //     Konstruktor.
        //
        // Parameters:
        //   punktTyp:
        //     ID zum PunktTyp Objekt des DRAMETRO-Objekts.
        //
        //   punkt:
        //     Punkt-Datensatz.
        public Punkt(uint punktTyp, Punkt punkt)
        {
            // Readonly is not copied and stays false. The other data comes from the given point.
            this.PunktTypID = punktTyp;

            this.INFOTEXT = punkt.INFOTEXT;
            this.m_location = punkt.Location;
            this.m_ortX = punkt.OrtX;
            this.m_ortZ = punkt.OrtZ;
        }

        #region variables

        //
        // Summary:
        //     Standard-Value:0
        public uint PunktTypID { get; set; }

        //
        // Summary:
        //     Gibt weitere Informationen zu den Punktdaten (Punkttypen) wie z.B. AKR, UPR,
        //     17 l/min, 56 l/min, usw.
        public string INFOTEXT { get; set; }

        //
        // Summary:
        //     Ist die Punktart in DRAMETRO editierbar (Readonly = false); oder nicht editierbar
        //     (Readonly = true)
        public bool Readonly { get; set; }

        #endregion variables

        //
        // Summary:
        //     Punkt im Raum mit dreidimensionalen Koordinaten (X-, Y- und Z-Koordinate).
        public Point3D Location
        {
            get
            {
                return m_location;
            }
            set
            {
                m_location = value;
            }
        }
        //
        // Summary:
        //     Achsenorientierung in Z.
        public Vector3D OrtZ
        {
            get
            {
                return m_ortZ;
            }
            set
            {
                m_ortZ = value;
            }
        }
        //
        // Summary:
        //     Achsenorientierung in X.
        public Vector3D OrtX
        {
            get
            {
                return m_ortX;
            }
            set
            {
                m_ortX = value;
            }
        }

        //
        // Summary:
        //     Berechnet Transformationsmatrix um Pin zu Socket zu transformieren.
        //
        // Parameters:
        //   pin:
        //     Pin-Objekt.
        //
        //   socket:
        //     Socket-Objekt.
        //
        // Returns:
        //     Transformationsmatrix.
        public static Matrix4D BuildTransform(Pin pin, Socket socket)
        {
            double[] trans = InternalBuildTransform(pin, socket);
            // The 4x4 matrix is read from the solver output in column-major order and becomes a
            // 3x4 affine matrix. The row holding trans[12..15] is dropped.
            return new Matrix4D(
                trans[0], trans[4], trans[8], trans[1],
                trans[5], trans[9], trans[2], trans[6],
                trans[10], trans[3], trans[7], trans[11]);
        }
        //
        // Summary:
        //     Berechnet Transformationsmatrix um Pin zu Socket zu transformieren.
        //
        // Parameters:
        //   pin:
        //     Pin-Objekt.
        //
        //   socket:
        //     Socket-Objekt.
        //
        // Returns:
        //     Transformationsmatrix.
        public static Matrix4D BuildTransform(Punkt pin, Punkt socket)
        {
            double[] trans = InternalBuildTransform(pin, socket);
            return new Matrix4D(
                trans[0], trans[4], trans[8], trans[1],
                trans[5], trans[9], trans[2], trans[6],
                trans[10], trans[3], trans[7], trans[11]);
        }

        /// <summary>
        /// Builds a 4x4 system in which each column is one homogeneous point: the origin, origin+X,
        /// origin+Z and origin+Y, with w=1. Y = X × Z. If X and Z are parallel, Y is zero and the
        /// system becomes singular.
        /// </summary>
        private static double[] BuildU(Punkt p)
        {
            double[] U = new double[16];
            Point3D pt = p.Location;
            Vector3D ortX = p.OrtX;
            Vector3D ortZ = p.OrtZ;
            Vector3D ortY = ortX.VectorProduct(ortZ);
            Point3D x = pt + ortX;
            Point3D z = pt + ortZ;
            Point3D y = pt + ortY;
            U[0] = pt.X;
            U[1] = x.X;
            U[2] = z.X;
            U[3] = y.X;
            U[4] = pt.Y;
            U[5] = x.Y;
            U[6] = z.Y;
            U[7] = y.Y;
            U[8] = pt.Z;
            U[9] = x.Z;
            U[10] = z.Z;
            U[11] = y.Z;
            U[12] = 1;
            U[13] = 1;
            U[14] = 1;
            U[15] = 1;
            return U;
        }

        /// <summary>
        /// Solves uPin^T · x = row i of uSocket for each row. The result maps the pin's four frame
        /// points onto the socket's four frame points, so a matching origin and axes follow from a
        /// single affine transform.
        /// </summary>
        private static double[] InternalBuildTransform(Pin pin, Socket socket)
        {
            // Pin + Trans = Socket
            int i, j;
            double[] uPin = BuildU(pin);
            double[] uSocket = BuildU(socket);
            double[] uCol = new double[4];
            double[] x = new double[4];
            double[] uRow = new double[16];
            double[] u = new double[16];

            // This transposes uPin so that Gauss, which pivots along row k, sees the pin's points
            // as columns.
            for (i = 0; i < 4; i++)
            {
                for (j = 0; j < 4; j++)
                {
                    uRow[i * 4 + j] = uPin[j * 4 + i];
                }
            }

            for (i = 0; i < 4; i++)
            {
                for (j = 0; j < 4; j++)
                {
                    uCol[j] = uSocket[i * 4 + j];
                }

                Gauss(uRow, uCol, x);
                for (j = 0; j < 4; j++)
                {
                    u[i * 4 + j] = x[j];
                }
            }

            return u;
        }

        private static double[] InternalBuildTransform(Punkt pin, Punkt socket)
        {
            // Pin + Trans = Socket
            int i, j;
            double[] uPin = BuildU(pin);
            double[] uSocket = BuildU(socket);
            double[] uCol = new double[4];
            double[] x = new double[4];
            double[] uRow = new double[16];
            double[] u = new double[16];

            for (i = 0; i < 4; i++)
            {
                for (j = 0; j < 4; j++)
                {
                    uRow[i * 4 + j] = uPin[j * 4 + i];
                }
            }

            for (i = 0; i < 4; i++)
            {
                for (j = 0; j < 4; j++)
                {
                    uCol[j] = uSocket[i * 4 + j];
                }

                Gauss(uRow, uCol, x);
                for (j = 0; j < 4; j++)
                {
                    u[i * 4 + j] = x[j];
                }
            }

            return u;
        }

        /// <summary>
        /// Gaussian elimination on a 4x4 system stored row-major, with column pivoting: columns are
        /// swapped and the permutation is recorded in order. It always returns true. A zero pivot,
        /// which happens with degenerate frames, yields Infinity or NaN instead of an error.
        /// </summary>
        private static bool Gauss(double[] a, double[] b, double[] res)
        {
            int i, j, k, change;
            int[] order = new int[4];
            double t;

            double[] a_tbl = new double[16];
            double[] x = new double[4];

            for (i = 0; (i < 4); i++)
            {
                order[i] = i;
            }

            for (i = 0; (i < 16); i++)
            {
                a_tbl[i] = a[i];
            }

            for (i = 0; (i < 4); i++)
            {
                res[i] = b[i];
            }

            for (k = 0; (k < 4); k++)
            {
                t = 0;
                change = k;
                for (j = k; (j < 4); j++)
                {
                    if (System.Math.Abs(a_tbl[k * 4 + j]) > t)
                    {
                        t = System.Math.Abs(a_tbl[k * 4 + j]);
                        change = j;
                    }
                }

                // Swapping columns permutes the unknowns. The final loop undoes this by writing
                // x[i] back to res[order[i]].
                i = order[k];
                order[k] = order[change];
                order[change] = i;

                for (i = 0; (i < 4); i++)
                {
                    t = a_tbl[i * 4 + k];
                    a_tbl[i * 4 + k] = a_tbl[i * 4 + change];
                    a_tbl[i * 4 + change] = t;
                }

                for (j = (k + 1); (j < 4); j++)
                {
                    // The row is normalised so the diagonal becomes 1. k*5 is the diagonal index
                    // k*4+k.
                    a_tbl[k * 4 + j] = a_tbl[k * 4 + j] / a_tbl[k * 5];
                }

                res[k] = res[k] / a_tbl[k * 5];
                for (i = (k + 1); (i < 4); i++)
                {
                    for (j = (k + 1); (j < 4); j++)
                    {
                        a_tbl[i * 4 + j] = a_tbl[i * 4 + j] - (a_tbl[k * 4 + j] * a_tbl[i * 4 + k]);
                    }

                    res[i] = res[i] - (res[k] * a_tbl[i * 4 + k]);
                }
            }

            // Back substitution. The diagonal is implicitly 1 because of the normalisation above.
            for (k = 3; k >= 0; k--)
            {
                t = res[k];
                for (j = (k + 1); (j < 4); j++)
                {
                    t = t - (a_tbl[k * 4 + j] * x[j]);
                }

                x[k] = t;
            }

            for (i = 0; (i < 4); i++)
            {
                res[order[i]] = x[i];
            }

            return true;
        }

        //
        // Summary:
        //     Rotation um die angegebene Achse (sollte in dieser Achse blockiert sein).
        //
        // Parameters:
        //   rotateVector:
        //     Achse in der der Pin rotieren soll.
        //
        //   angle:
        //     Winkel der Rotation.
        public void Rotate(Vector3D rotateVector, double angle)
        {
            // An axis that is not exactly OrtX, OrtY or OrtZ leaves the matrix as constructed,
            // with no rotation set. The angle is given in degrees.
            Matrix4D rotation = new Matrix4D();

            if (rotateVector == Vector3D.OrtX)
            {
                rotation.RotateX(angle * (System.Math.PI / 180));
            }
            else if (rotateVector == Vector3D.OrtY)
            {
                rotation.RotateY(angle * (System.Math.PI / 180));
            }
            else if (rotateVector == Vector3D.OrtZ)
            {
                rotation.RotateZ(angle * (System.Math.PI / 180));
            }

            // Only the location and the X axis are rotated. OrtZ is left unchanged, so it stays
            // correct only when the rotation axis is Z.
            Location = rotation.Transform(Location);
            OrtX = rotation.Transform(OrtX);

            OrtX.Normalize();
        }
        //
        // Summary:
        //     Invertierung (Spiegeln) der angegebenen Achse (sollte in dieser Achse blockiert
        //     sein).
        //
        // Parameters:
        //   rotateVector:
        //     Achse in der der Pin rotieren soll.
        public void Flip(Vector3D rotateVector)
        {
            // Mirroring about X negates the location's X but the axis's Y component. Mirroring
            // about Y does the reverse. Mirroring about Z leaves the X axis unchanged, and OrtZ is
            // never changed.
            if (rotateVector == Vector3D.OrtX)
            {
                Location = new Point3D(-Location.X, Location.Y, Location.Z);
                OrtX = new Vector3D(OrtX.X, -OrtX.Y, OrtX.Z);
            }
            else if (rotateVector == Vector3D.OrtY)
            {
                Location = new Point3D(Location.X, -Location.Y, Location.Z);
                OrtX = new Vector3D(-OrtX.X, OrtX.Y, OrtX.Z);
            }
            else if (rotateVector == Vector3D.OrtZ)
            {
                Location = new Point3D(Location.X, Location.Y, -Location.Z);
            }
        }

        public global::Priteza.Datamodel.Architect.RoomObject RoomObject
        {
            get
            {
                return this.m_roomObject;
            }
        }

        internal void SetRoomObject(global::Priteza.Datamodel.Architect.RoomObject roomObject)
        {
            this.m_roomObject = roomObject;
        }

        #region ISerializable member

        protected Punkt(SerializationInfo info, StreamingContext context)
        {
            // Readonly, PunktTypID and INFOTEXT are read with defaults, so streams without these
            // entries still deserialize.
            this.m_location = (Point3D)info.GetValue("m_location", typeof(Point3D));
            this.m_ortX = (Vector3D)info.GetValue("m_ortX", typeof(Vector3D));
            this.m_ortZ = (Vector3D)info.GetValue("m_ortZ", typeof(Vector3D));
            this.m_roomObject = (global::Priteza.Datamodel.Architect.RoomObject)info.GetValue("m_roomObject", typeof(global::Priteza.Datamodel.Architect.RoomObject));

            global::Priteza.Datamodel.Util.SerializationInfoEx infoEx = new global::Priteza.Datamodel.Util.SerializationInfoEx(info);
            this.Readonly = infoEx.GetValue<bool>("Readonly", false);
            this.PunktTypID = infoEx.GetValue<uint>("PunktTypID", 0u);
            this.INFOTEXT = infoEx.GetValue<string>("INFOTEXT", String.Empty);
        }

        virtual public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_location", this.m_location);
            info.AddValue("m_ortX", this.m_ortX);
            info.AddValue("m_ortZ", this.m_ortZ);
            info.AddValue("m_roomObject", this.m_roomObject);
            info.AddValue("Readonly", this.Readonly);
            info.AddValue("PunktTypID", this.PunktTypID);
            info.AddValue("INFOTEXT", this.INFOTEXT);
        }
        #endregion

        protected Punkt(Punkt s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            this.m_location = s.m_location;
            this.m_ortX = s.m_ortX;
            this.m_ortZ = s.m_ortZ;
            // The room object is a back reference and is mapped through mapDict rather than being
            // cloned further.
            this.m_roomObject = CopyIfNotNull(s.m_roomObject, mapDict); // Rückreferenz, das tiefe Kopieren endet hier
            this.Readonly = s.Readonly;
            this.PunktTypID = s.PunktTypID;
            this.INFOTEXT = s.INFOTEXT;
        }
    }
    //
    // Summary:
    //     Eine Kollektion zu den Punkt-Datensätzen.
    [Serializable]
    public class PunktCollection : System.Collections.CollectionBase
    {
        public PunktCollection()
        {
        }

        public Punkt this[int index]
        {
            get
            {
                return (Punkt)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        //
        // Summary:
        //     Hinzufügen eines Punkt-Objektes in die Collection
        //
        // Parameters:
        //   item:
        //     Punkt-Datensatz bzw. Punkt-Objekt
        public int Add(Punkt item)
        {
            return List.Add(item);
        }

        public void AddRange(System.Collections.ICollection collection)
        {
            InnerList.AddRange(collection);
        }
        //
        // Summary:
        //     Angabe, ob der Punkt-Datensatz in der Collection enthalten ist.
        //
        // Parameters:
        //   value:
        //     Punkt-Datensatz bzw. Punkt-Objekt
        public bool Contains(Punkt value) => List.Contains(value);
        //
        // Summary:
        //     Gibt den Index (im Array) des Punkt-Datensatzes zurück.
        //
        // Parameters:
        //   value:
        //     Punkt-Datensatz bzw. Punkt-Objekt
        //
        // Returns:
        //     IndexNummer
        public int IndexOf(Punkt value) => List.IndexOf(value);
        //
        // Summary:
        //     Fügt der Collection ein Punkt-Datensatz bzw. ein Punkt-Objekt an einer bestimmten
        //     Stelle hinzu.
        //
        // Parameters:
        //   index:
        //     IndexNummer
        //
        //   value:
        //     Punkt-Datensatz bzw. Punkt-Objekt
        public void Insert(int index, Punkt value)
        {
            List.Insert(index, value);
        }
        //
        // Summary:
        //     Löscht den Datensatz aus der Collection.
        //
        // Parameters:
        //   value:
        //     Punkt-Datensatz bzw. Punkt-Objekt
        public void Remove(Punkt value)
        {
            List.Remove(value);
        }
    }
    //
    // Summary:
    //     Repräsentiert einen Punktgruppen. Gruppiert Punkte zu einemModel unter Punktgruppe.
    //
    // Remarks:
    //     Mit der Punktgruppen können Pins zusammengefasst dargestellt werden.
    public class Punktgruppe
    {
        public System.Collections.Generic.List<Punkt> Punkts { get; set; } = new System.Collections.Generic.List<Punkt>();

        public Punktgruppe(uint id, string infotext)
        {
            this.Punktgruppe_ID = id;
            this.INFOTEXT = infotext;
        }
        /// <summary>
        /// Only the INFOTEXT is taken over. Punkts starts out empty and is not copied.
        /// </summary>
        public Punktgruppe(uint id, Punktgruppe punktgruppe)
        {
            this.Punktgruppe_ID = id;
            this.INFOTEXT = punktgruppe.INFOTEXT;
        }

        //
        // Summary:
        //     Standard-Value:0
        public uint Punktgruppe_ID { get; set; }

        //
        // Summary:
        //     Gibt weitere Informationen zu den Punktdaten (Punkttypen) wie z.B. AKR, UPR,
        //     17 l/min, 56 l/min, usw.
        public string INFOTEXT { get; set; }
    }
    //
    // Summary:
    //     Eine Kollektion enthält alle Punktgruppe-Datensätze bzw. Objekte
    [Serializable]
    public class PunktgruppeCollection : System.Collections.CollectionBase
    {
        public PunktgruppeCollection()
        {
        }

        public Punktgruppe this[int index]
        {
            get
            {
                return (Punktgruppe)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        //
        // Summary:
        //     Hinzufügen eines Punktgruppe-Objektes in die Collection
        //
        // Parameters:
        //   item:
        //     Punktgruppe-Datensatz bzw. Punktgruppe-Objekt
        public int Add(Punktgruppe item)
        {
            return List.Add(item);
        }

        public void AddRange(System.Collections.ICollection collection)
        {
            InnerList.AddRange(collection);
        }
        //
        // Summary:
        //     Angabe, ob der Punktgruppe-Datensatz in der Collection enthalten ist.
        //
        // Parameters:
        //   value:
        //     Punktgruppe-Datensatz bzw. Punktgruppe-Objekt
        public bool Contains(Punktgruppe value) => List.Contains(value);
        //
        // Summary:
        //     Gibt den Index (im Array) des Punktgruppe-Datensatzes zurück.
        //
        // Parameters:
        //   value:
        //     Punktgruppe-Datensatz bzw. Punktgruppe-Objekt
        //
        // Returns:
        //     IndexNummer
        public int IndexOf(Punktgruppe value) => List.IndexOf(value);
        //
        // Summary:
        //     Fügt der Collection ein Punktgruppe-Datensatz bzw. ein Punktgruppe-Objekt an
        //     einer bestimmten Stelle hinzu.
        //
        // Parameters:
        //   index:
        //     IndexNummer
        //
        //   value:
        //     Punktgruppe-Datensatz bzw. Punktgruppe-Objekt
        public void Insert(int index, Punktgruppe value)
        {
            List.Insert(index, value);
        }
        //
        // Summary:
        //     Löscht den Datensatz aus der Collection.
        //
        // Parameters:
        //   value:
        //     Punktgruppe-Datensatz bzw. Punktgruppe-Objekt
        public void Remove(Punktgruppe value)
        {
            List.Remove(value);
        }
    }
    //
    // Summary:
    //     Eine Kollektion enthält alle Punktgruppen-Datensätze.
    [Serializable]
    public class PunktgruppeMap : System.Collections.DictionaryBase
    {
        public PunktgruppeMap()
        {
        }

        public Punktgruppe this[uint key]
        {
            get
            {
                return (Punktgruppe)(Dictionary[key]);
            }
            set
            {
                Dictionary[key] = value;
            }
        }
        //
        // Summary:
        //     Fügt ein Datensatz zu Punktgruppen hinzu
        //
        // Parameters:
        //   key:
        //     Punktgruppen_ID (Key der Collection)
        //
        //   value:
        //     Punktgruppen-Datensatz bzw. Punktgruppen-Objekt
        public void Add(uint key, Punktgruppe value)
        {
            Dictionary.Add(key, value);
        }
        //
        // Summary:
        //     Angabe, ob der Key in der Collection enthalten ist.
        //
        // Parameters:
        //   key:
        //     Punktgruppen_ID (Key der Collection)
        //
        // Returns:
        //     True/False
        public bool Contains(uint key) => Dictionary.Contains(key);
        //
        // Summary:
        //     Löscht einen Datensatz aus der Collection
        //
        // Parameters:
        //   key:
        //     Punktgruppen_ID (Key der Collection)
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
