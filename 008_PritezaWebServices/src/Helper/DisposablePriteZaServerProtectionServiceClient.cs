/*
 * Wraps a WCF client for the server protection service so callers can use it in a using block. The
 * constructor builds a ClientBase over the given endpoint. Every operation forwards its arguments
 * unchanged to the channel and returns the service's reply, and Dispose shuts the connection down.
 * Requests carry geometry, tile settings and serialized byte buffers, and most replies are byte
 * buffers. Nothing is cached or changed locally, so each call is one round trip on the same
 * channel, and calls must come before Dispose.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Tiling;
using Priteza.Geom2D.Shapes;

using Priteza.Geom3D;
using Point2D = Priteza.Geom2D.Point2D;
using Priteza.Framework.UI.Auxiliary;

namespace Priteza.Web.Services.Helper
{
  public class DisposablePriteZaServerProtectionServiceClient : IDisposablePriteZaServerProtectionServiceClient
  {
    /// <summary>
    /// The single client for this wrapper's lifetime. It is created once in the constructor and
    /// closed or aborted in Dispose.
    /// </summary>
    private readonly PriteZaServerProtectionServiceClient m_client;

    /// <summary>
    /// ClientBase exposes Channel only as protected, so this nested subclass makes it public and
    /// lets the outer class invoke service operations.
    /// </summary>
    private class PriteZaServerProtectionServiceClient : ClientBase<IPriteZaServerProtectionService>
    {
      public PriteZaServerProtectionServiceClient(System.ServiceModel.Description.ServiceEndpoint endpoint)
          : base(endpoint)
      {
      }

      public IPriteZaServerProtectionService Channel
      {
        get { return base.Channel; }
      }
    }

    /// <summary>
    /// Internal, so only code in this assembly that supplies a configured endpoint can create
    /// instances.
    /// </summary>
    internal DisposablePriteZaServerProtectionServiceClient(System.ServiceModel.Description.ServiceEndpoint endpoint)
    {
      m_client = new PriteZaServerProtectionServiceClient(endpoint);
    }

    /// <summary>
    /// Close waits for a graceful shutdown and throws on a faulted channel or a timeout. Those
    /// cases fall back to Abort, which tears the channel down at once so its resources are still
    /// released.
    /// </summary>
    public void Dispose()
    {
      try
      {
        m_client.Close();
      }
      catch (CommunicationException)
      {
        m_client.Abort();
      }
      catch (TimeoutException)
      {
        m_client.Abort();
      }
      catch (Exception)
      {
        // Any other exception also aborts the channel and is then rethrown, so the caller sees the
        // unexpected failure after cleanup.
        m_client.Abort();
        throw;
      }
    }

    public void CalculateTilesRange(string token, Rectangle2D rect, double width, double height, double joint, double bandage, out int xTilesBeforeStartingPoint, out int xTilesAfterStartingPoint, out int yTilesBeforeStartingPoint, out int yTilesAfterStartingPoint, out double xBandage, out double yBandage)
    {
      // The four tile counts and the two bandage values are filled straight from the service
      // reply, with no local calculation.
      m_client.Channel.CalculateTilesRange(token, rect, width, height, joint, bandage, out xTilesBeforeStartingPoint, out xTilesAfterStartingPoint, out yTilesBeforeStartingPoint, out yTilesAfterStartingPoint, out xBandage, out yBandage);
    }

    public List<Tuple<int, string>> GetMaterialTexture(string token, List<Tuple<int, string, string, string>> parameters)
    {
      return m_client.Channel.GetMaterialTexture(token, parameters);
    }

    public byte[] CreateTile(string token, int measurementSystemID)
    {
      return m_client.Channel.CreateTile(token, measurementSystemID);
    }

    public byte[] CreateSaniObject(string token, string orderNumber, string name, string description, uint objectTypeID)
    {
      return m_client.Channel.CreateSaniObject(token, orderNumber, name, description, objectTypeID);
    }

    public byte[] CreateSideSurfaces(string token, byte[] basePlaneAreaBuffer, Plane bottomPlane)
    {
      return m_client.Channel.CreateSideSurfaces(token, basePlaneAreaBuffer, bottomPlane);
    }

    public byte[] ConstructFaces(string token, byte[] shapeBuff)
    {
      return m_client.Channel.ConstructFaces(token, shapeBuff);
    }

    public byte[] GetLandArea(string token, byte[] versionBuff)
    {
      return m_client.Channel.GetLandArea(token, versionBuff);
    }

    /// <summary>
    /// The tiled region, area and tiling scheme travel as serialized buffers alongside plain
    /// values. The reply is also a buffer that the caller must deserialize.
    /// </summary>
    public byte[] GetOptimizationVariants(string token, byte[] tiledRegionBuff, double tileGridAngle, byte[] areaBuff, List<Tuple<Point2D, bool>> points, byte[] tilingSchemeBuff, JointSettings js, bool enableCut)
    {
      return m_client.Channel.GetOptimizationVariants(token, tiledRegionBuff, tileGridAngle, areaBuff, points, tilingSchemeBuff, js, enableCut);
    }

    public byte[] CreateMural(string token, CreateMuralType muralType)
    {
      return m_client.Channel.CreateMural(token, muralType);
    }
  }
}
