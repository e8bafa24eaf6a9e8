/*
 * Models an assembly as a tree: each Baugruppe holds geometries and child assemblies through link
 * objects, sockets and pins, plus an optional list of alternative variants. Build first resolves
 * which variant the current BuildData selection picks (GetCurrentBaugrupe) and then builds that
 * variant's child assemblies, geometries and socket-attached pin assemblies into one
 * Object3DGroup. While resolving, pin-bearing sub-assemblies of a chosen variant are added to the
 * shared GeoObject.OptionalPinBaugruppes list. Assemblies listed in GeoObject.AllPinBaugruppes are
 * skipped as ordinary children and are instead placed at matching active sockets by
 * GetPunktBaugrupes. The collection and map classes at the end hold Baugruppe objects by index, by
 * string key or by numeric ID.
 */
using System;
using System.Collections.Generic;

using Priteza.Datamodel.drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Drametro.Geo
{
	/// <summary>
	/// Class for a geometric structure, enthaelt <see cref="Baugruppe"/> and  <see cref="Geometrie"/> objects
	/// </summary>
	[Serializable]
	public class Baugruppe
	{
		#region Geometrische Auspraegungen

		/// <summary>
		/// These selection strings are marked NonSerialized, so they are not kept through
		/// serialization; the copy constructor carries them over to a new ID.
		/// </summary>
		[NonSerialized]
		public string BadAuswahl;

		[NonSerialized]
		public string VarAuswahl;

		/// <summary>
		/// When non-empty, GetCurrentBaugrupe only accepts optional variants whose VarVersion
		/// equals this value; ToString also prints it.
		/// </summary>
		[NonSerialized]
		public string VarVersion;

		[NonSerialized]
		public string VarGeometryGroup;

		[NonSerialized]
		public string SelZiel;

		[NonSerialized]
		public string SelProduktgruppe;

		#endregion

		#region Private Fields

		/// <summary>
		/// Child geometries and child assemblies are held through HatGeometrie and HatBaugruppe
		/// links, whose own Build methods produce the 3D children.
		/// </summary>
		HatGeometrieCollection m_geomerties		= new HatGeometrieCollection();
		HatBaugruppeCollection m_Baugruppes		= new HatBaugruppeCollection();

		[NonSerialized]
		List<GeoVariation> m_variations			= new List<GeoVariation>();
        /// <summary>
        /// Enumerates SocketCollection groups rather than single sockets; GetPunktBaugrupes and
        /// HasSelectivePunkts walk both levels.
        /// </summary>
        SocketsCollection m_sockets             = new SocketsCollection();
		PinCollection m_pins                    = new PinCollection();
        private List<Punktgruppe> m_Punktgruppes = new List<Punktgruppe>();
		#endregion

		#region Constructors

		/// <summary>
		/// Leaves BaugruppeID at 0 and all collections empty.
		/// </summary>
		internal Baugruppe() { }

		public Baugruppe(uint id)
		{
			BaugruppeID = id;
		}

		/// <summary>
		/// Copies the info text, the Auspraegung_Key and the selection strings only; the new
		/// instance starts with its own empty geometry, child, socket and pin collections, and PG,
		/// BG, VariationPropertyItems, OptionalBaugruppes and BrandID stay unset.
		/// </summary>
		public Baugruppe(uint id, Baugruppe baugruppe)
		{
			BaugruppeID = id;
			InfoText = baugruppe.InfoText;
			Auspraegung_Key = baugruppe.Auspraegung_Key;
			this.BadAuswahl = baugruppe.BadAuswahl;
			this.VarAuswahl = baugruppe.VarAuswahl;
			this.VarVersion = baugruppe.VarVersion;
			this.VarGeometryGroup = baugruppe.VarGeometryGroup;
			this.SelZiel = baugruppe.SelZiel;
			this.SelProduktgruppe = baugruppe.SelProduktgruppe;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns the utility group ID designated in the Instance Share Group.
		/// </summary>
		public uint BaugruppeID { get; private set; }

		public string InfoText { get; set; }

		/// <summary>
		/// Returns a <see cref="HatGeometrieCollection"/> containing the geometries 
		/// in this utility group.
		/// </summary>
		public HatGeometrieCollection Geometries
		{
			get { return m_geomerties; }
		}

		/// <summary>
		/// Returns a <see cref="HatBaugruppeCollection"/> containing the <see cref="Baugruppe"/>
		/// objects this utility group contains.
		/// </summary>
		public HatBaugruppeCollection Baugruppes
		{
			get { return m_Baugruppes; }
		}

		/// <summary>
		/// Returns a list containing the <see cref="GeoVariation"/> 
		/// objects that can affect this utility group.
		/// </summary>
		public List<GeoVariation> Variations
		{
			get { return m_variations; }
		}

        /// <summary>
        /// Returns a <see cref="SocketsCollection"/> containing the <see cref="Socket"/> 
        /// objects that can affect this utility group.
        /// </summary>
        public SocketsCollection Sockets
        {
            get { return m_sockets; }
        }

        /// <summary>
        /// Returns a <see cref="PinCollection"/> containing the <see cref="Pin"/> 
        /// objects that can affect this utility group.
        /// </summary>
        public PinCollection Pins
        {
            get { return m_pins; }
        }

        public List<Punktgruppe> Punktgruppes
        {
            get { return m_Punktgruppes; }
        }

        /// <summary>
        /// On an optional variant, a non-null PG restricts selection to the case where it equals
        /// DrametroObject.SelectedPG.
        /// </summary>
        public VarObject PG { get; set; }
		/// <summary>
		/// Collected by GetAllVarBGs from the resolved variant of each assembly in the tree.
		/// </summary>
		public VarObject BG { get; set; }

        /// <summary>
        /// On an optional variant, it is selected if at least one of these items is among the
        /// DrametroObject's selected items; the second BuildThisBaugruppe overload also uses it to
        /// decide connected-part registration.
        /// </summary>
        public List<OptionalBaugruppeVariationItem> VariationPropertyItems { get; set; }
		/// <summary>
		/// Null means this assembly has no alternatives and GetCurrentBaugrupe returns the assembly
		/// itself.
		/// </summary>
		public BaugruppeCollection OptionalBaugruppes { get; set; }


		/// <summary>
		/// 0 means the assembly is built unconditionally; any other value must be matched by a
		/// variation item before BuildThisBaugruppe produces content.
		/// </summary>
		public uint Auspraegung_Key { get; set; }

		public string BrandID { get; set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns the first optional variant that passes the PG, version and variation-item
		/// checks, or this instance when there are no variants, no DrametroObject or no match.
		/// </summary>
		public Baugruppe GetCurrentBaugrupe(BuildData data)
		{
			if(OptionalBaugruppes == null)
				return this;

			DrametroObject drametroObject = data.DrametroObject;
			if(drametroObject == null)
				return this;

			// Order matters: the first variant passing all checks wins, so later matching variants
			// are never reached.
			foreach(Baugruppe bg in OptionalBaugruppes)
			{
				//PG ?
				if(bg.PG == null && bg.VariationPropertyItems == null)
					continue;

				//Check selected PG
				if(bg.PG != null && bg.PG != drametroObject.SelectedPG)
					continue;

                //Check var version
                if (!string.IsNullOrEmpty(this.VarVersion) && bg.VarVersion != this.VarVersion)
                    continue;

                //Check selected variation property
                if (bg.VariationPropertyItems != null)
				{
					bool found = false;
                    foreach (OptionalBaugruppeVariationItem vsi in bg.VariationPropertyItems)
					{
						if(drametroObject.OptionalBaugruppeVariationItems.Contains(vsi))
						{
							found = true;
							break;
						}
					}

					if(!found)
						continue;
                }

				// Before returning the chosen variant, its pin-bearing sub-assemblies are added to
				// the GeoObject's shared list so they can later be placed at sockets rather than
				// built as normal children.
				List<Baugruppe> pinBGs = bg.GetPinBaugruppes();
				if(pinBGs.Count > 0 && data.GeoObject != null)
				{
                    foreach (Baugruppe ag in pinBGs)
                    {
                        if (!data.GeoObject.OptionalPinBaugruppes.Contains(ag))
                        {
                            // The list is shared through BuildData, so additions are made under a
                            // lock on the list itself; the Contains check keeps each assembly from
                            // being added twice in a single pass.
                            lock (data.GeoObject.OptionalPinBaugruppes)
                                data.GeoObject.OptionalPinBaugruppes.Add(ag);
                        }
                    }
                }
				return bg;
			}
			return this;
		}

        /// <summary>
        /// Builds this exact instance without resolving variants; Build calls it after
        /// GetCurrentBaugrupe. Keyed assemblies are checked against the passed key and then three
        /// variation lists before any content is added.
        /// </summary>
        public Object3D BuildThisBaugruppe(BuildData data, uint auspraegung_Key = 0)
        {
            Object3DGroup object3D = new Object3DGroup();

            if (this.Auspraegung_Key != 0)
            {
                //constructve variation
                bool found = this.Auspraegung_Key == auspraegung_Key && auspraegung_Key != 0;

                //check constructive variations to be built
                if (!found)
                {
                    foreach (object vItem in data.DrametroObject.PrimaryVariationsItems)
                    {
                        OptionalBaugruppeVariationItem oVi = vItem as OptionalBaugruppeVariationItem;
                        if (oVi == null)
                            continue;

                        if (oVi.HasAuspraegung_Key(this.Auspraegung_Key))
                        {
                            found = true;
                            break;
                        }
                    }

                    //check material variations to be built
                    if (!found)
                    {
                        foreach (object vItem in data.DrametroObject.PrimaryVariationsItems)
                        {
                            MaterialVariationItem oVi = vItem as MaterialVariationItem;
                            if (oVi == null)
                                continue;

                            if (oVi.HasAuspraegung_Key(this.Auspraegung_Key))
                            {
                                found = true;
                                break;
                            }
                        }
                    }

                    //check details to be built
                    if (!found)
                    {
                        // Unlike the two checks above, this one searches AllVariationsItems, not
                        // only the primary items.
                        foreach (object vItem in data.DrametroObject.AllVariationsItems)
                        {
                            OptionalBaugruppeVariationItem oVi = vItem as OptionalBaugruppeVariationItem;
                            if (oVi == null)
                                continue;

                            if (oVi.HasAuspraegung_Key(this.Auspraegung_Key))
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                }
                // An unmatched keyed assembly still yields an empty group tagged with its
                // description, so callers always receive a non-null object.
                if (!found)
                {
                    object3D.Tag = this.ToString();
                    return object3D;
                }
            }

            //weitere Baugruppen (Inhalt von Baugruppen) in der Gruppe speichern
            foreach (HatBaugruppe hatBaugruppe in this.Baugruppes)
            {
                // Pin assemblies are left out here because GetPunktBaugrupes places them at their
                // sockets.
                if (data.GeoObject != null && data.GeoObject.AllPinBaugruppes != null &&
                    data.GeoObject.AllPinBaugruppes.Contains(hatBaugruppe.Baugruppe))
                    continue;

                // A child whose resolved variant carries this assembly's own ID is not built, so a
                // group does not nest a second copy of itself.
                if (hatBaugruppe.Baugruppe.GetCurrentBaugrupe(data).BaugruppeID != this.BaugruppeID)
                {
                    Object3D big = hatBaugruppe.Build(data);
                    object3D.Children.Add(big);
                }
            }

            //Geometrie
            foreach (HatGeometrie geometry in this.Geometries)
            {
                Object3D geo = geometry.Build(data);
                object3D.Children.Add(geo);
            }

            // Punktobjekte (z.B. Rohrbaugruppe an Anschlusspunkt) speichern (Socket and Pin)
            List<PunktBaugruppe> punktBaugruppes = this.GetPunktBaugrupes(data);

            // Each attached assembly is built through its own Build, so its variant is resolved
            // too, and then positioned by the transform derived from its pin and this assembly's
            // socket.
            foreach (PunktBaugruppe socketBaugruppe in punktBaugruppes)
            {
                Object3D big = socketBaugruppe.Baugruppe.Build(data);
                big.Transform = Punkt.BuildTransform(socketBaugruppe.Pin, socketBaugruppe.Socket);
                object3D.Children.Add(big);
            }

            object3D.Tag = this.ToString();
            return object3D;
        }

        /// <summary>
        /// Variant used by the geometry builder: no Auspraegung_Key argument is taken, so a keyed
        /// assembly is only built when a variation item lists its key, and child assemblies are
        /// built without the own-ID check of the other overload.
        /// </summary>
        public Object3D BuildThisBaugruppe(BuildData data, TransformableObject3DPart parent, Matrix4D transform, int sign, List<GeoVariation> geoVariations)
        {
            Object3DGroup object3D = new Object3DGroup();
            OptionalBaugruppeVariationItem vsi;

            if (this.Auspraegung_Key != 0)
            {
                //check constructive variations to be built
                bool found = false;
                foreach (object vItem in data.DrametroObject.PrimaryVariationsItems)
                {
                    OptionalBaugruppeVariationItem oVi = vItem as OptionalBaugruppeVariationItem;
                    if (oVi == null)
                        continue;

                    if (oVi.HasAuspraegung_Key(this.Auspraegung_Key))
                    {
                        found = true;
                        break;
                    }
                }

                //check material variations to be built
                if (!found)
                {
                    foreach (object vItem in data.DrametroObject.PrimaryVariationsItems)
                    {
                        MaterialVariationItem oVi = vItem as MaterialVariationItem;
                        if  (oVi == null)
                            continue;

                        if (oVi.HasAuspraegung_Key(this.Auspraegung_Key))
                        {
                            found = true;
                            break;
                        }
                    }
                }

                //check details to be built
                if (!found)
                {
                    foreach (object vItem in data.DrametroObject.AllVariationsItems)
                    {
                        OptionalBaugruppeVariationItem oVi = vItem as OptionalBaugruppeVariationItem;
                        if (oVi == null)
                            continue;

                        if (oVi.HasAuspraegung_Key(this.Auspraegung_Key))
                        {
                            found = true;
                            break;
                        }
                    }
                }

                if (!found)
                {
                    object3D.Tag = this.ToString();
                    return object3D;
                }
            }

            //weitere Baugruppen (Inhalt von Baugruppen) in der Gruppe speichern
            foreach (HatBaugruppe hatBaugruppe in this.Baugruppes)
            {
                // Pin assemblies are skipped here because they are built at their sockets.
                if (data.GeoObject != null && data.GeoObject.AllPinBaugruppes != null && data.GeoObject.AllPinBaugruppes.Contains(hatBaugruppe.Baugruppe))
                    continue;
                // Parent, transform, sign and variation list are passed only to child assemblies;
                // geometries and socket assemblies below are built with BuildData alone.
                object3D.Children.Add(hatBaugruppe.Build(data, parent, transform, sign, geoVariations));
            }

            //Geometrie
            foreach (HatGeometrie geometry in this.Geometries)
            {
                Object3D geo = geometry.Build(data);
                object3D.Children.Add(geo);
            }

            // Ends up holding the first variation item of the last socket assembly that has any,
            // or null if none does.
            vsi = null;
            // Punktobjekte (z.B. Rohrbaugruppe an Anschlusspunkt) speichern
            foreach (PunktBaugruppe socketBaugruppe in this.GetPunktBaugrupes(data))
            {
                Object3D big = socketBaugruppe.Baugruppe.Build(data);
                big.Transform = Punkt.BuildTransform(socketBaugruppe.Pin, socketBaugruppe.Socket);
                object3D.Children.Add(big);

                if (data.DrametroObject.AllowAddConnectedPart)
                {
                    // With connected parts enabled, each socket-placed assembly is recorded with
                    // its socket, pin and built object, and that record replaces the object's Tag.
                    ConnectedPartData cpd = new ConnectedPartData(ConnectedPartDataTypes.PunktGeometry, object3D, socketBaugruppe.Socket,
                        socketBaugruppe.Pin, socketBaugruppe.Baugruppe, big);

                    big.Tag = cpd;
                    cpd.CompileTransform(transform); // inside the group, hence use group transform
                    data.DrametroObject.ConnectedParts.Add(cpd);
                }

                if (socketBaugruppe.Baugruppe.VariationPropertyItems != null && socketBaugruppe.Baugruppe.VariationPropertyItems.Count > 0)
                    vsi = socketBaugruppe.Baugruppe.VariationPropertyItems[0];
            }

            // ConnectedPart der Gruppe speichern
            if ( data.DrametroObject.AllowAddConnectedPart && VariationPropertyItems != null && VariationPropertyItems.Contains(vsi) )
            {
                // The group itself is registered only when its own variation items contain the
                // item taken from the socket assemblies; in that case its Tag becomes the record
                // instead of the ToString text.
                ConnectedPartData cpd = new ConnectedPartData(ConnectedPartDataTypes.Geometry, object3D, null, null, this, object3D);
                object3D.Tag = cpd;
                data.DrametroObject.ConnectedParts.Add(cpd);
            }

            return object3D;
        }

		/// <summary>
		/// Resolves the selected variant first, then builds it; e.g. if an optional variant's PG
		/// equals the selected PG, that variant's content is built instead of this instance's.
		/// </summary>
		public Object3D Build(BuildData data, uint auspraegung_Key = 0)
		{
			Baugruppe bg = this.GetCurrentBaugrupe(data);
			return bg.BuildThisBaugruppe(data, auspraegung_Key);
		}

        /* The overloaded build method is for Geometry Builder
         * @para (TransformableObject3DPart) parent - the parent object
         * @para (Matrix4D) transform - transformation of the current object
         * @para (int sign) sign = 1 for positive object like Hull, -1 for negative object like InteractionSpace
         */
        public Object3D Build(BuildData data, TransformableObject3DPart parent, Matrix4D transform, int sign, List<GeoVariation> geoVariations)
        {
            // Same resolve-then-build order as the simpler overload, forwarding the
            // geometry-builder arguments.
            Baugruppe bg = this.GetCurrentBaugrupe(data);
            return bg.BuildThisBaugruppe(data, parent, transform, sign, geoVariations);
        }

        /// <summary>
        /// Returns the first pin whose PunktTyp equals the requested type, or null when none
        /// matches.
        /// </summary>
        public Pin GetPin(PinTyp type, BuildData data)
        {
            foreach (Pin aPin in this.Pins)
            {
                if (aPin.PunktTyp == type)
                    return aPin;
            }
            return null;
        } // GetPin

        /// <summary>
        /// Collects pin-bearing assemblies depth first across all children, also searching the
        /// optional variants of each child and their nested sub-assemblies; the same assembly can
        /// appear more than once if it is reached on several paths.
        /// </summary>
        public List<Baugruppe> GetPinBaugruppes()
        {
            List<Baugruppe> baugruppes = new List<Baugruppe>();

            foreach (HatBaugruppe hatBaugruppe in this.Baugruppes)
            {
                if (hatBaugruppe.Baugruppe.HasPins)
                    baugruppes.Add(hatBaugruppe.Baugruppe);

                if (hatBaugruppe.Baugruppe.Baugruppes.Count > 0)
                    baugruppes.AddRange(hatBaugruppe.Baugruppe.GetPinBaugruppes());

                if(hatBaugruppe.Baugruppe.OptionalBaugruppes != null)
                {
                    foreach (Baugruppe baugruppe in hatBaugruppe.Baugruppe.OptionalBaugruppes)
                    {
                        if (baugruppe.HasPins)
                            baugruppes.Add(hatBaugruppe.Baugruppe);

                        if (baugruppe.Baugruppes.Count > 0)
                            baugruppes.AddRange(baugruppe.GetPinBaugruppes());
                    }
                }
            }
            return baugruppes;
        } // GetPinBaugruppes

        public bool HasPins
        {
            get
            {
                return this.Pins.Count > 0;
            }
        }

        /// <summary>
        /// False when there are no optional variants; true as soon as one variant has at least one
        /// pin.
        /// </summary>
        public bool HasPinsOptionalBaugruppes
        {
            get
            {
                if (this.OptionalBaugruppes == null)
                    return false;
                foreach (Baugruppe bg1 in this.OptionalBaugruppes)
                {
                    if (bg1.HasPins)
                        return true;
                }
                return false;
            }
        }

		/// <summary>
		/// Searches own geometries first, then the resolved variant of each child, then the
		/// resolved variant of each socket-attached assembly, stopping at the first group name that
		/// matches by ordinal string equality.
		/// </summary>
		public bool HasGeometriegruppe(string geometriegruppe, BuildData data)
		{
			foreach(HatGeometrie geometrie in this.Geometries)
			{
				if(geometrie.Geometriegruppe == geometriegruppe)
					return true;
			}
			foreach(HatBaugruppe baugruppe in this.Baugruppes)
			{
				Baugruppe bg = baugruppe.Baugruppe.GetCurrentBaugrupe(data);
				if(bg.HasGeometriegruppe(geometriegruppe, data))
					return true;
			}
			foreach(PunktBaugruppe socketBaugruppe in this.GetPunktBaugrupes(data))
			{
				Baugruppe bg = socketBaugruppe.Baugruppe.GetCurrentBaugrupe(data);
				if(bg.HasGeometriegruppe(geometriegruppe, data))
					return true;
            }
			return false;
		}
		/// <summary>
		/// True if any socket group here is non-empty or any resolved child has one; socket
		/// activity is not checked here.
		/// </summary>
		public bool HasSelectivePunkts(BuildData data)
		{
            foreach (SocketCollection sockets in Sockets)
			{
                if (sockets.Count > 0)
					return true;
			}
            foreach (HatBaugruppe baugruppe in this.Baugruppes)
            {
                Baugruppe bg = baugruppe.Baugruppe.GetCurrentBaugrupe(data);
                if (bg.HasSelectivePunkts(data))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Shared by all instances as the result for the no-socket and no-GeoObject cases, so no
        /// list is allocated then.
        /// </summary>
        private static List<PunktBaugruppe> s_emptyCollection = new List<PunktBaugruppe>();
        /// <summary>
        /// For each active socket, asks the GeoObject for assemblies whose pins fit the socket's
        /// link type and attaches at most one of them.
        /// </summary>
        private List<PunktBaugruppe> GetPunktBaugrupes(BuildData data)
        {
            if (this.Sockets.Count == 0)
                return s_emptyCollection;

            if (data.GeoObject == null)
                return s_emptyCollection;

            List<PunktBaugruppe> socketBaugruppes = new List<PunktBaugruppe>();

            foreach(SocketCollection sockets in this.Sockets)
            {
                foreach (Socket socket in sockets)
                {
                    if (socket.IsActive(data))
                    {
                        Dictionary<Baugruppe, Pin> baugruppes = null;
                        // Candidates come back keyed by assembly with the matching pin and are
                        // tried in the order the dictionary enumerates them.
                        if (data.GeoObject.GetPinBaugruppe(socket.PunktTyp.Verknuepfung, data, out baugruppes))
                        {
                            int countBefore = socketBaugruppes.Count;
                            foreach (KeyValuePair<Baugruppe, Pin> kv in baugruppes)
                            {
                                // A keyed candidate is accepted only if a primary
                                // OptionalBaugruppeVariationItem lists its key; material and
                                // detail items are not consulted here. Example: candidates A with
                                // key 5 (not selected) and B with key 0 give B.
                                if (kv.Key.Auspraegung_Key != 0)
                                {
                                    foreach (object vItem in data.DrametroObject.PrimaryVariationsItems)
                                    {
                                        OptionalBaugruppeVariationItem oVi = vItem as OptionalBaugruppeVariationItem;
                                        if (oVi == null)
                                            continue;

                                        if (oVi.HasAuspraegung_Key(kv.Key.Auspraegung_Key))
                                        {
                                            socketBaugruppes.Add(new PunktBaugruppe(kv.Key, kv.Value, socket));
                                            break;
                                        }
                                    }
                                }
                                else
                                    socketBaugruppes.Add(new PunktBaugruppe(kv.Key, kv.Value, socket));

                                // Once an assembly is found for this socket, the inner loop stops,
                                // so each socket adds at most one.
                                if (socketBaugruppes.Count > countBefore)
                                    break;
                            }
                        }
                    }
                }
            }

            return socketBaugruppes;
        }

		/// <summary>
		/// Immutable triple pairing an attached assembly with its pin and with the socket on the
		/// host assembly, used to build the placement transform.
		/// </summary>
		public struct PunktBaugruppe
		{
			Baugruppe m_bg;
			Pin m_pin;
			Socket m_socket;

            public PunktBaugruppe(Baugruppe Baugruppe, Pin Pin, Socket Socket)
            {
                m_bg = Baugruppe;
                m_pin = Pin;
                m_socket = Socket;
            }

			public Baugruppe Baugruppe { get { return m_bg; } }
			public Pin Pin { get { return m_pin; } }
			public Socket Socket { get { return m_socket; } }
		}

        /// <summary>
        /// Adds the BG of this assembly's resolved variant, then recurses into this instance's own
        /// children, not the resolved variant's.
        /// </summary>
        internal void GetAllVarBGs(System.Collections.ArrayList result, BuildData data)
        {
            Baugruppe bg = this.GetCurrentBaugrupe(data);
            if (bg.BG != null)
                result.Add(bg.BG);

            foreach (HatBaugruppe hatBaugruppe in this.Baugruppes)
            {
                hatBaugruppe.Baugruppe.GetAllVarBGs(result, data);
            }
        }

        /// <summary>
        /// Looks for the variation property in the optional variants' items here, then recursively
        /// in every child link; child variants are not resolved first.
        /// </summary>
        internal bool HasOptionalBaugruppe(OptionalBaugruppeVariation variation)
        {
            if (this.OptionalBaugruppes != null)
            {
                foreach (Baugruppe baugruppe in this.OptionalBaugruppes)
                {
                    if (baugruppe.VariationPropertyItems != null)
                    {
                        foreach (OptionalBaugruppeVariationItem item in baugruppe.VariationPropertyItems)
                        {
                            if (item.VariationProperty == variation)
                                return true;
                        }
                    }
                }
            }

            foreach (HatBaugruppe hatBaugruppe in this.Baugruppes)
            {
                if (hatBaugruppe.Baugruppe.HasOptionalBaugruppe(variation))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Used as the Tag of built groups, so it identifies the source assembly of each 3D object.
        /// </summary>
        public override string ToString()
        {
            return "Baugruppe: " + this.BaugruppeID + "; VarAusw:" + this.VarAuswahl + "; VarVesion:" + this.VarVersion + "; VarGeom:" + this.VarGeometryGroup + "; Auspraegung_Key:" + this.Auspraegung_Key;
        }
        #endregion
    }

	/// <summary>
	/// Class to maintain a list of <see cref="Baugruppe"/> objects
	/// </summary>
	[Serializable]
	public class BaugruppeCollection : System.Collections.CollectionBase
	{
		public BaugruppeCollection() {}

		/// <summary>
		/// The getter casts, so every stored element must be a Baugruppe.
		/// </summary>
		public Baugruppe this[int index]
		{
			get
			{
				return ((Baugruppe) List[index]);
			}
			set
			{
				List[index] = value;
			}
		}
		public int Add(Baugruppe item)
		{
			return (List.Add(item));
		}
		/// <summary>
		/// Appends straight to the inner list without a per-element type check, so the collection
		/// passed must hold only Baugruppe objects for the indexer cast to succeed.
		/// </summary>
		public void AddRange(System.Collections.ICollection collection)
		{
			this.InnerList.AddRange(collection);
		}
		public bool Contains(Baugruppe value)
		{
			return (List.Contains(value));
		}
		public int IndexOf(Baugruppe value)
		{
			return (List.IndexOf(value));
		}
		public void Insert(int index, Baugruppe value)
		{
			List.Insert(index, value);
		}
		public void Remove(Baugruppe value)
		{
			List.Remove(value);
		}
	}

	/// <summary>
	/// Class to provide a map of string keys to <see cref="BaugruppeCollection"/>
	/// </summary>
	public class BaugruppeCollectionMap : System.Collections.DictionaryBase
	{
		public BaugruppeCollectionMap(){}

		public BaugruppeCollection this[string key]
		{
			get
			{
				// A missing key returns null rather than throwing.
				return (BaugruppeCollection) Dictionary[key];
			}
			set
			{
				Dictionary[key] = value;
			}
		}
		/// <summary>
		/// Adding a key that already exists throws; use the indexer to overwrite.
		/// </summary>
		public void Add(string key, BaugruppeCollection value)
		{
            Dictionary.Add(key, value);
		}
		public bool Contains(string key)
		{
			return (Dictionary.Contains(key)); 
		}
		public void Remove(string key)
		{
            Dictionary.Remove(key);
		}
		public System.Collections.ICollection Keys
		{
			get {return(Dictionary.Keys);}
		}
		public System.Collections.ICollection Values
		{
			get {return(Dictionary.Values);}
		}
	}

	public class BaugruppeMap
	{
        #region Private Fields

        /// <summary>
        /// Thread-safe ID lookup backed by a concurrent dictionary.
        /// </summary>
        private readonly System.Collections.Concurrent.ConcurrentDictionary<uint, Baugruppe> m_dictionary = new System.Collections.Concurrent.ConcurrentDictionary<uint,Baugruppe>();

        #endregion
        #region Constructors

        public BaugruppeMap()
        {
        }

        #endregion
        #region Properties

        /// <summary>
        /// Get returns null for an unknown ID; set inserts or overwrites.
        /// </summary>
        public Baugruppe this[uint key]
        {
            get
            {
                Baugruppe baugruppe;
                m_dictionary.TryGetValue(key, out baugruppe);
                return baugruppe;
            }
            set
            {
                m_dictionary[key] = value; 
            }
        }

        public int Count
        {
            get
            {
                return m_dictionary.Count;
            }
        }
        
        #endregion

        #region Public Methods

        /// <summary>
        /// If the ID already exists, the call is ignored and the first stored assembly is kept.
        /// </summary>
        public void Add(uint key, Baugruppe value)
        {
            m_dictionary.TryAdd(key, value);
        }

        public bool Contains(uint key)
        {
            return m_dictionary.ContainsKey(key);
        }

        /// <summary>
        /// Removing an unknown ID does nothing.
        /// </summary>
        public void Remove(uint key)
        {
            Baugruppe baugruppe;
            m_dictionary.TryRemove(key, out baugruppe);
        }

        public System.Collections.Generic.ICollection<uint> Keys
        {
            get
            {
                // Returns a snapshot, so later adds or removes are not reflected in it.
                return m_dictionary.Keys;
            }
        }

        public System.Collections.Generic.ICollection<Baugruppe> Values
        {
            get
            {
                return m_dictionary.Values;
            }
        }

        #endregion
    }
}
