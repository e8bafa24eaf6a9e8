using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;


namespace Priteza.Framework.UI.Auxiliary
{
    /// <summary>
    /// Static helpers only; the private constructor keeps the class from being instantiated.
    /// </summary>
    public class FaceShell
    {
        private FaceShell()
        {
        }

        // Metodo che torna i mural disegnati su una faccia
        public static List<MuralOnFace> GetMuralsOnFace(ConstructionFace face)
        {
            // A null face or a face without a room gives an empty list, never null.
            List<MuralOnFace> muralsOnFace = new List<MuralOnFace>();

            if (face == null || face.Room == null)
                return muralsOnFace;

            // Each connected surface yields at most one entry: the break stops at the first mural
            // in room order that contains it, so a surface shared by two murals is credited only
            // to the first.
            foreach (Surface connectedSurface in face.GetAllConnectionSurfaces())
            {
                foreach (Mural mural in face.Room.Murals)
                {
                    if (mural.ContainsSurface(connectedSurface))
                    {
                        // The full area of the connected surface is projected onto this face's
                        // surface, so the shape is in the face's own 2D coordinates.
                        Area projectedMuralArea = face.Surface.Project(connectedSurface.MainRegion.FullArea, connectedSurface, true);
                        muralsOnFace.Add(new MuralOnFace(mural, connectedSurface, projectedMuralArea, face));
                        break;
                    }
                }
            }
            return muralsOnFace;
        }


        // metodo che mi torna il mural in grado di essere aperturable 
        public static List<MuralOnFace> GetAperturableMurals(List<MuralOnFace> muralsOnFace, OpeningType openingType)
        {
            List<MuralOnFace> aperturableMuralsOnFace = new List<MuralOnFace>();

            foreach (MuralOnFace muralOnFace in muralsOnFace)
            {
                if (IsAperturable(muralOnFace.Mural, openingType))
                {
                    aperturableMuralsOnFace.Add(muralOnFace);
                }
            }
            return aperturableMuralsOnFace;
        }


        public static MuralCollection GetAperturableMurals(MuralCollection murals, OpeningType openingType)
        {
            MuralCollection aperturableMurals = new MuralCollection();

            foreach (Mural mural in murals)
            {
                if (IsAperturable(mural, openingType))
                {
                    aperturableMurals.Add(mural);
                }
            }
            return aperturableMurals;
        }

        /// <summary>
        /// A mural qualifies only if it implements IAperturable and enables a vertical aperture for
        /// the given opening type.
        /// </summary>
        private static bool IsAperturable(Mural mural, OpeningType openingType)
        {
            IAperturable aperturable = mural as IAperturable;
            if (aperturable == null)
                return false;
            if (!aperturable.IsEnabledVerticalAperture(openingType))
                return false;
            return true;
        }



        //metodo che ritorna i mural in crossing con la mainFaccia o con eventuali slaveFace
        public static MuralCollection GetConnectedMurals(ConstructionFace face)
        {
            MuralCollection connectedMurals = new MuralCollection();

            // Only a null face is guarded here; a face with a null Room throws on the loop below,
            // unlike GetMuralsOnFace.
            if (face == null)
                return connectedMurals;

            // Unlike GetMuralsOnFace there is no break, so every mural containing a surface is
            // collected, each once thanks to the Contains check.
            foreach (Surface connectedSurface in face.GetAllConnectionSurfaces())
            {
                foreach (Mural mural in face.Room.Murals)
                {
                    if (mural.ContainsSurface(connectedSurface))
                    {
                        if (!connectedMurals.Contains(mural))
                            connectedMurals.Add(mural);
                    }
                }
            }
            return connectedMurals;
        }




        // Metodo che torna i roomObjects disegnati su una faccia
        public static List<RoomObjectOnFace> GetRoomObjectsOnFace(ConstructionFace face, RoomObject.ViewModes viewMode)
        {
            List<RoomObjectOnFace> roomObjectsOnFace = new List<RoomObjectOnFace>();

            if (face == null)
                return roomObjectsOnFace;

            foreach (RoomObject roomObject in GetShowedObject(face))
            {
                // The surface test does not depend on the object, so a face whose surface is not a
                // PlaneSurface always gives an empty list.
                if (face.Surface is PlaneSurface)
                {
                    roomObjectsOnFace.Add(new RoomObjectOnFace(roomObject, face, viewMode));
                }
            }
            return roomObjectsOnFace;
        }

        // Metodo che torna i roomObjectVisibles su una faccia
        public static List<RoomObjectOnFace> GetRoomObjectsOnFace(ConstructionFace face, double distanceToMainFace = double.NaN)
        {
            List<RoomObjectOnFace> roomObjectsOnFace = new List<RoomObjectOnFace>();

            if (face == null)
                return roomObjectsOnFace;

            foreach (RoomObject roomObject in GetShowedObject(face, distanceToMainFace))
            {
                if (face.Surface is PlaneSurface)
                {
                    RoomObjectOnFace roomObjectOnFace = new RoomObjectOnFace(roomObject, face);
                    roomObjectsOnFace.Add(roomObjectOnFace);
                }
            }
            return roomObjectsOnFace;
        }

        /// <summary>
        /// Face is dereferenced without a null check. Objects directly connected to this face are
        /// added; a connected group contributes all its member objects instead of itself.
        /// </summary>
        public static RoomObjectCollection GetChildrenRoomObject(ConstructionFace face)
        {
            RoomObjectCollection roomObjectCollection = new RoomObjectCollection();
            List<RoomElement> children = ConnectorUtil.GetConnectedElements(face.Construction, face.Room);
            foreach (RoomElement roomElement in children)
            {
                if (roomElement.Connector is FaceConnector && face == ((FaceConnector)roomElement.Connector).Face)
                {
                    if (roomElement is RoomObject)
                    {
                        roomObjectCollection.Add(roomElement as RoomObject);
                        continue;
                    }
                    if (roomElement is GroupObject)
                    {
                        foreach (RoomObject obj in ((GroupObject)roomElement).RoomObjects)
                        {
                            roomObjectCollection.Add(obj);
                        }
                    }
                }
            }
            return roomObjectCollection;
        }


        // Metodo che torna la lista delle sockets dove poter agganciare il pin in base all'info tra i doppi
        public static SocketCollection GetAvailableSockets(ConstructionFace face, Pin pin)
        {
            // Lista dove inserire roomObject che posso agganciare
            SocketCollection availableSockets = new SocketCollection();
            // Itero su tutti i roomObject visibili sulla faccia
            foreach (RoomObject roomObject in GetShowedObject(face))
            {
                // Se non ho un gruppo (mi serve socket riferito all'elemento perchè il roomObject deve avere gli 
                // stessi orientamenti del gruppo nella posizione rispetto l'altro oggetto) verifico se l'oggetto
                // ha delle socket
                if (roomObject.Group == null)
                {
                    // Only ungrouped objects offer sockets, since a grouped object must keep the
                    // group's orientation relative to the other object; a null pin yields no
                    // sockets at all.
                    foreach (Socket socket in roomObject.Sockets)
                    {
                        // Puo far scattare l'evento (nel caso in cui il magnete punti ad una superficie
                        if (pin != null)
                        {
                            // Controllo che i tipi della socket siano compatibili con quelli dei doppi del magnete
                            if (ConnectorUtil.IsCompatible(socket, pin))
                            {
                                availableSockets.Add(socket);
                            }
                        }
                    }
                }
            }
            return availableSockets;
        }

        // Metodo che torna la shape della socket sulla faccia
        public static Shape GetShapeOnFace(ConstructionFace face, Socket socket)
        {
            Point2D socketLocation = face.Surface.Project(ConnectorUtil.GetGlobalLocation(socket));
            // Circle of diameter 80 centred on the projected socket, e.g. a socket at (100, 200)
            // gives the box from (60, 160) to (140, 240).
            return new Area(new Ellipse2D(socketLocation.X - 40, socketLocation.Y - 40, 80, 80));
        }


        // Metodo che torna la socket sulla faccia più vicina al punto
        public static AbstractConnector GetNearestConnector(ConstructionFace face, Point2D p, Pin pin)
        {
            // The first compatible socket whose circle contains the point wins, in socket order,
            // not the geometrically nearest; with no hit the face side itself is the connector.
            foreach (Socket socket in FaceShell.GetAvailableSockets(face, pin))
            {
                if (GetShapeOnFace(face, socket).Contains(p))
                {
                    return new SocketConnector(socket);
                }
            }
            return new SideFaceConnector(face);
        }


        // Metodo che torna i roomObjects visibili su una faccia
        public static RoomObjectCollection GetShowedObject(ConstructionFace face, double distanceToMainFace = double.NaN)
        {
            // Lista dove inserire roomObject visibili sulla faccia
            RoomObjectCollection showedObjects = new RoomObjectCollection();

            if (face == null)
                return new RoomObjectCollection();

            // Faces of a mural or of a HalfAperture use the mural mode of the nearest-object
            // search and skip the distance filter below.
            bool mural = ((face.Parent is Mural) || (face.Parent is HalfAperture));

            // Inserisco nella lista i roomObject connessi alla mainFace
            foreach (RoomObject nearestRoomObject in RoomShell.GetNearestRoomObjects(face, mural))
            {
                showedObjects.Add(nearestRoomObject);
            }

            // Calcolo normale della mainFace e la porto sullo steso piano
            Vector2D mainFaceNormal = face.GlobalDirection.Normal();
            // Rounding to 9 decimals removes floating noise so that near-perpendicular normals
            // give a dot product of exactly zero instead of a tiny negative that would skip the
            // face.
            mainFaceNormal = new Vector2D(Math.Round(mainFaceNormal.X, 9), Math.Round(mainFaceNormal.Y, 9));

            // Itero sui mural connessi alla mainFace
            foreach (Mural o in GetShowedMurals(face))
            {
                // Itero sulle slaveFace
                foreach (ConstructionFace sf in o.AllFaces)
                {
                    // Non considero plane opposti
                    if (sf.Surface.GetOrientationType() == SurfaceOrientationType.Plane)
                    {
                        // Calcola normale della slaveFace e la porto sullo steso piano
                        Vector2D slaveFaceNormal = sf.GlobalDirection.Normal();
                        slaveFaceNormal = new Vector2D(Math.Round(slaveFaceNormal.X, 9), Math.Round(slaveFaceNormal.Y, 9));

                        // Se le normali sono opposte non considero draw sulla faccia
                        if (mainFaceNormal * slaveFaceNormal < 0)
                            continue;
                    }

                    // Inserisco nella lista i roomObject collegati alle slaveFaces
                    if (mural == false)
                    {
                        AddNearestRoomObjects(face, sf, showedObjects, mural, distanceToMainFace);
                    }
                    else
                    {
                        // Mural mode uses a fixed 20 as the third argument and applies no distance
                        // check against the main face.
                        foreach (RoomObject roomObject in RoomShell.GetNearestRoomObjects(sf, true, 20))
                        {
                            if (!showedObjects.Contains(roomObject))
                            {
                                showedObjects.Add(roomObject);
                            }
                        }
                    }
                }
            }

            // Itero sulle slaveFaces
            foreach (ConstructionFace slaveFace in GetShowedSlaveFaces(face))
            {
                AddNearestRoomObjects(face, slaveFace, showedObjects, mural, distanceToMainFace);
            }

            // Itero sui roomObject per disegnare i roomObject contenuti nei gruppi
            RoomObjectCollection toAdd = new RoomObjectCollection();
            // Only group members whose IDM base type is LavaBoccaL or LavaBoccaS are pulled in;
            // other members of the group are not shown by this step.
            foreach (RoomObject roomObject in showedObjects)
            {
                // Se il roomObject ha un gruppo
                if (roomObject.Group != null)
                {
                    // Inserisco i roomObject contenuti nel gruppo (che non siano nella lista)
                    foreach (RoomObject ro in roomObject.Group.RoomObjects)
                    {
                        var idmData = ro.SanitaryObject?.GetIDMObjectData();
                        if (idmData?.IDMObject == null)
                            continue;
                        var idmType = idmData.IDMObject.BaseType;
                        if ((idmType != Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.LavaBoccaL) && (idmType != Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.LavaBoccaS))
                            continue;
                        // Members are gathered in a separate list because showedObjects cannot be
                        // changed while it is being enumerated.
                        if (!showedObjects.Contains(ro) && (toAdd.Contains(ro) == false))
                        {
                            toAdd.Add(ro);
                        }
                    }
                }
            }

            showedObjects.AddRange(toAdd);

            return showedObjects;
        }

        // Inserisce i roomObject collegati alla slaveFace; se non su mural solo quelli entro la distanza dalla mainFace
        private static void AddNearestRoomObjects(ConstructionFace mainFace, ConstructionFace slaveFace, RoomObjectCollection showedObjects, bool mural, double distance = double.NaN)
        {
            // NaN means no caller limit and defaults to 500, so only explicitly passed distances
            // override it.
            if (double.IsNaN(distance))
                distance = 500;

            foreach (RoomObject roomObject in mural ? RoomShell.GetNearestRoomObjects(slaveFace, true) : RoomShell.GetNearestRoomObjects(slaveFace, false))
            {
                if (!showedObjects.Contains(roomObject))
                {
                    if (mural)
                        showedObjects.Add(roomObject);
                    else
                    {
                        // Distance is measured to the main face, not the slave face the object
                        // hangs on.
                        if (RoomShell.CalculateDistanceToFace(roomObject, mainFace, false) <= distance)
                            showedObjects.Add(roomObject);
                    }
                }
            }
        }


        // Metodo che torna i mural visibili su una faccia
        public static MuralCollection GetShowedMurals(ConstructionFace face)
        {
            if (face == null || face.Room == null)
                return new MuralCollection();

            // Lista dove inserire mural visibili sulla faccia
            MuralCollection showedMurals = new MuralCollection();

            foreach (Surface connectedSurface in face.GetAllConnectionSurfaces())
            {
                foreach (Mural mural in face.Room.Murals)
                {
                    if (mural.ContainsSurface(connectedSurface))
                    {
                        // Breaks in both branches, so each surface is matched at most to its first
                        // containing mural and duplicates are not added.
                        if (showedMurals.Contains(mural))
                            break;

                        showedMurals.Add(mural);
                        break;
                    }
                }
            }
            return showedMurals;
        }


        // metodo per vedere con che mural e faceside di masterFace c'e collegamento
        public static FaceCollection GetShowedSlaveFaces(ConstructionFace face)
        {
            if (face == null)
                return new FaceCollection();
            // Lista dove inserire le facce visibili sulla faccia
            FaceCollection showedfaces = new FaceCollection();

            foreach (MainRegion mainRegion in face.Surface.MainRegion.Slaves)
            {
                // Only slave regions whose surface belongs to a room mural count; face.Room is
                // assumed non-null here.
                if (face.Room.Murals.Any(mural => mural.ContainsSurface(mainRegion.Surface)))
                {
                    if (!showedfaces.Contains(mainRegion.Surface.Face))
                    {
                        showedfaces.Add(mainRegion.Surface.Face);
                    }
                }
            }
            return showedfaces;
        }



        // Metodo che torna la shape sulla faccia di un gruppo
        public static Area GetGroupShapeOnFace(GroupObject group, ICollection<RoomObjectOnFace> roomObjectsOnFace, ICollection<MuralOnFace> muralsOnFace, ICollection<MuralOnFaceEx> muralsOnFaceEx)
        {
            Area area = new Area();
            foreach (RoomObjectOnFace roomObjectOnFace in roomObjectsOnFace)
            {
                if (roomObjectOnFace.RoomObject.GetRootParentGroup() == group)
                {
                    area.Add(roomObjectOnFace.ShapeOnFace);
                }
            }
            foreach (MuralOnFace muralOnFace in muralsOnFace)
            {
                if (muralOnFace.Mural.GetRootParentGroup() == group)
                {
                    area.Add(muralOnFace.ShapeOnPlane);
                }
            }
            foreach (MuralOnFaceEx muralOnFaceEx in muralsOnFaceEx)
            {
                // Unlike the two loops above, this matches the mural's direct group rather than
                // its root parent group, so nested groups are not included here.
                if (muralOnFaceEx.Mural.Group == group)
                {
                    area.Add(muralOnFaceEx.ShapeOnPlane);
                }
            }
            return area;
        }
    }
}
