/*
 * Wraps a WCF client for the update service. Update queries and details, tile map root URLs,
 * prices and price route configs, download start and finish reports, and tile brand registration
 * calls are each passed unchanged to the channel, and the reply is returned. The client is built
 * once from an endpoint and shared by all calls until Dispose. State exposes the connection state.
 * Dispose uses that state to abort a faulted channel, skip any channel that is not opened, and
 * close an opened one gracefully.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Net.Cache;
using System.Collections.Generic;
using Priteza.CommonInternet.TransferData;
using Priteza.Web.Services.Model;
using Priteza.Datamodel.Details;

namespace Priteza.Web.Services.Helper
{
  public class DisposableUpdateServiceClient : IDisposableUpdateServiceClient
  {
    /// <summary>
    /// Single client created in the constructor. Every operation and the State property read it.
    /// </summary>
    private readonly UpdateService m_client;

    public DisposableUpdateServiceClient(ServiceEndpoint endpoint)
    {
      m_client = new UpdateService(endpoint);
    }

    /// <summary>
    /// Subclass that republishes the protected ClientBase.Channel so the wrapper can invoke
    /// IUpdateService operations.
    /// </summary>
    private class UpdateService : ClientBase<IUpdateService>
    {
      public UpdateService(ServiceEndpoint endpoint)
          : base(endpoint)
      {
      }

      public IUpdateService Channel
      {
        get { return base.Channel; }
      }
    }

    /// <summary>
    /// A null client reads as Faulted. Otherwise the value comes directly from the WCF client's
    /// state.
    /// </summary>
    public CommunicationState State
    {
      get
      {
        if (m_client == null)
        {
          return CommunicationState.Faulted;
        }

        return m_client.State;
      }
    }

    public void Dispose()
    {
      // Aborting a faulted channel moves it to Closed, so the opened check below then returns
      // without calling Close.
      if (m_client.State == CommunicationState.Faulted)
      {
        m_client.Abort();
      }

      // Only an Opened channel gets a graceful Close. For example, a client that never made a call
      // stays Created and is left alone.
      if (m_client.State != CommunicationState.Opened)
      {
        return;
      }

      // If Close fails on a communication error or a timeout, Abort still releases the channel.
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
        // Any other failure aborts first and is then rethrown, so the caller still sees it.
        m_client.Abort();
        throw;
      }
    }

    public UpdateItemInfo GetLastUpdate(VersionInfo versionInfo, CustomerInformation customerInfo)
    {
      return m_client.Channel.GetLastUpdate(versionInfo, customerInfo);
    }

    public UpdateItemInfo GetFullInformationOfUpdate(UpdateItemInfo clientUpdateInfo, CustomerInformation customerInfo)
    {
        return m_client.Channel.GetFullInformationOfUpdate(clientUpdateInfo, customerInfo);
    }

    public List<UpdateItemInfo> GetLatestUpdates(CustomerInformation customerInfo)
    {
      return m_client.Channel.GetLatestUpdates(customerInfo);
    }

    public TileMapsRootUrl GetTileMapsRootUrl(CustomerInformation customerInfo)
    {
      return m_client.Channel.GetTileMapsRootUrl(customerInfo);
    }

    /// <summary>
    /// Unlike GetTileMapsRootUrl, this returns the service's dictionary of root URLs keyed by uint.
    /// </summary>
    public Dictionary<uint, TileMapsRootUrl> GetTileMapsRootUrls(CustomerInformation customerInfo)
    {
      return m_client.Channel.GetTileMapsRootUrls(customerInfo);
    }

    /// <summary>
    /// Returns nothing, so a failure shows up only as an exception from the channel. The finish
    /// report is a separate operation below.
    /// </summary>
    public void ReportStartDownloadUpdate(CustomerInformation customerInfo, UpdateItemInfo updateItem)
    {
      m_client.Channel.ReportStartDownloadUpdate(customerInfo, updateItem);
    }

    public void ReportFinishDownloadUpdate(CustomerInformation customerInfo, UpdateItemInfo updateItem)
    {
      m_client.Channel.ReportFinishDownloadUpdate(customerInfo, updateItem);
    }

    public List<PriceItemInfo> GetPrices(CustomerInformation customerInfo, int databaseTypeID, string brandID, string seriesID)
    {
      return m_client.Channel.GetPrices(customerInfo, databaseTypeID, brandID, seriesID);
    }

    public List<PriceItemInfo> GetPriceItems(CustomerInformation customerInfo, List<PriceItemInfo> itemsToProcess)
    {
      return m_client.Channel.GetPriceItems(customerInfo, itemsToProcess);
    }

    public List<DatabasePriceRouteConfig> GetDatabasePriceRouteConfigs(CustomerInformation customerInfo)
    {
      return m_client.Channel.GetDatabasePriceRouteConfigs(customerInfo);
    }

    /// <summary>
    /// The parameter and return types are fully qualified but are the same model types used by the
    /// other operations.
    /// </summary>
    public UpdateItemInfo GetFullInformationOfUpdateByID(Priteza.Web.Services.Model.UpdateItemInfo clientUpdateInfo, Priteza.Web.Services.Model.CustomerInformation customerInfo)
    {
        return m_client.Channel.GetFullInformationOfUpdateByID(clientUpdateInfo, customerInfo);
    }

    /// <summary>
    /// The brand registration operations take the customer and an update item and return the
    /// service's updated item, or its list of items, without any local processing.
    /// </summary>
    public Priteza.Web.Services.Model.UpdateItemInfo RegisterTileBrand(Priteza.Web.Services.Model.CustomerInformation customerInfo, Priteza.Web.Services.Model.UpdateItemInfo updateItem)
    {
        return m_client.Channel.RegisterTileBrand(customerInfo,updateItem);
    }

    public List<Priteza.Web.Services.Model.UpdateItemInfo> GetRegisterTileBrands(Priteza.Web.Services.Model.CustomerInformation customerInfo)
    {
        return m_client.Channel.GetRegisterTileBrands( customerInfo);
    }

    public Priteza.Web.Services.Model.UpdateItemInfo CanModifyRegisterTileBrand(Priteza.Web.Services.Model.CustomerInformation customerInfo, Priteza.Web.Services.Model.UpdateItemInfo updateItem)
    {
        return m_client.Channel.CanModifyRegisterTileBrand(customerInfo, updateItem);
    }

    public Priteza.Web.Services.Model.UpdateItemInfo RenameRegisterTileBrand(Priteza.Web.Services.Model.CustomerInformation customerInfo, Priteza.Web.Services.Model.UpdateItemInfo updateItem)
    {
        return m_client.Channel.RenameRegisterTileBrand(customerInfo, updateItem);
    }
  }
}
