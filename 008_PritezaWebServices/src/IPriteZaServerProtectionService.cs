/*
 * Declares a WCF contract through which geometry and tiling work is done on the server. Every
 * operation takes a token string as its first argument. Model data arrives either as typed
 * parameters or as serialized byte buffers, and most results go back as byte arrays that the
 * client must decode in the matching format. The session mode is left at its default.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

using Priteza.Datamodel.Document;
using Priteza.Datamodel.Tiling;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Web.Services
{
    [ServiceContract]
    public interface IPriteZaServerProtectionService
    {
        [OperationContract]
        byte[] CreateTile(string token, int measurementSystemID);

        [OperationContract]
        byte[] CreateSaniObject(string token, string orderNumber, string name, string description, uint objectTypeID);

        [OperationContract]
        byte[] CreateSideSurfaces(string token, byte[] basePlaneAreaBuffer, Plane bottomPlane);

        [OperationContract]
        byte[] ConstructFaces(string token, byte[] shapeBuff);

        [OperationContract]
        byte[] GetLandArea(string token, byte[] versionBuff);

        [OperationContract]
        List<System.Tuple<int, string>> GetMaterialTexture(string token, List<System.Tuple<int, string, string, string>> parameters);

        /// <summary>
        /// This call mixes byte buffers with typed arguments, so Point2D, JointSettings and the
        /// point-flag tuples must all be serializable by WCF for the request to go through.
        /// </summary>
        [OperationContract]
        byte[] GetOptimizationVariants(string token, byte[] tiledRegionBuff, double tileGridAngle, byte[] areaBuff, List<Tuple<Point2D, bool>> points, byte[] tilingSchemeBuff, JointSettings js, bool enableCut);

        [OperationContract]
        byte[] CreateMural(string token, CreateMuralType MuralType);

        /// <summary>
        /// Results come back only through the six out parameters, which WCF carries in the reply
        /// message; the method itself returns nothing.
        /// </summary>
        [OperationContract]
        void CalculateTilesRange(string token, Rectangle2D rect, double width, double height, double joint, double bandage, out int xTilesBeforeStartingPoint, out int xTilesAfterStartingPoint, out int yTilesBeforeStartingPoint, out int yTilesAfterStartingPoint, out double xBandage, out double yBandage);
    }
}
