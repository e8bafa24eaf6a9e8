/*
 * Disposable WCF client for the premium service. It fetches projects, video channel details,
 * splash and welcome screen content, and messages. It also reports errors, actions and statistics.
 * Each call forwards its arguments unchanged to one channel. The internal constructor builds the
 * client from an endpoint, and Dispose closes it, falling back to Abort on failure.
 */
using System;
using System.ServiceModel;
using System.Net.Cache;
using System.Collections.Generic;
using Priteza.Web.Services.Model;


namespace Priteza.Web.Services.Helper
{
  public class DisposablePriteZaPremiumServiceClient : IDisposablePriteZaPremiumServiceClient
  {
    #region Private fields

    /// <summary>
    /// Created once in the constructor and used by every operation until Dispose.
    /// </summary>
    private readonly PriteZaPremiumServiceClient m_client;

    /// <summary>
    /// Subclass that republishes the protected Channel so the outer wrapper can invoke the
    /// contract's operations.
    /// </summary>
    private class PriteZaPremiumServiceClient : ClientBase<IPriteZaPremiumService>
    {
      public PriteZaPremiumServiceClient(System.ServiceModel.Description.ServiceEndpoint endpoint)
        : base(endpoint)
      {
      }

      public IPriteZaPremiumService Channel
      {
        get { return base.Channel; }
      }
    }

    #endregion

    #region Public constructor

    /// <summary>
    /// Internal, so only code in this assembly can create instances, and it must supply the
    /// endpoint.
    /// </summary>
    internal DisposablePriteZaPremiumServiceClient(System.ServiceModel.Description.ServiceEndpoint endpoint)
    {
      m_client = new PriteZaPremiumServiceClient(endpoint);
    }

    #endregion

    /// <summary>
    /// Close fails on a faulted channel or a timeout, and those cases are absorbed by Abort so the
    /// channel is still released.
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
        // Unexpected errors abort the channel and are then rethrown to the caller.
        m_client.Abort();
        throw;
      }
    }

    /// <summary>
    /// countProjects is passed through as is. The size of the returned list is decided by the
    /// service.
    /// </summary>
    public List<ProjectInfo> GetPriteZaProjects(Model.CustomerInformation customer, int countProjects)
    {
      return m_client.Channel.GetPriteZaProjects(customer, countProjects);
    }

    public VideoChannelInfo GetVideoChannelInfo(CustomerInformation customer)
    {
      return m_client.Channel.GetVideoChannelInfo(customer);
    }

    public string GetYTVideoCredential(CustomerInformation customer)
    {
      return m_client.Channel.GetYTVideoCredential(customer);
    }

    public void ReportUnhandledError(Model.CustomerInformation customerInfo, DateTime dateOccur, string description)
    {
      m_client.Channel.ReportUnhandledError(customerInfo, dateOccur, description);
    }

    public void ReportAction(Model.CustomerInformation customerInfo, int actionID, string description)
    {
      m_client.Channel.ReportAction(customerInfo, actionID, description);
    }

    public List<PublishingInfo> GetItemsForSplashScreen(CustomerInformation customer)
    {
      return m_client.Channel.GetItemsForSplashScreen(customer);
    }

    public WelcomeScreenInfo GetWelcomeScreenInformation(CustomerInformation customer)
    {
      return m_client.Channel.GetWelcomeScreenInformation(customer);
    }

    public List<PriteZaMessage> GetPriteZaMessages(CustomerInformation customerInfo, DateTime maxUpdateDate)
    {
      return m_client.Channel.GetPriteZaMessages(customerInfo, maxUpdateDate);
    }




    /// <summary>
    /// Takes an AnonimusInstallationInfo instead of customer information and sends the statistics
    /// as raw bytes.
    /// </summary>
    public void ReportStatistic(AnonimusInstallationInfo installationInfo, byte [] data)
    {
      m_client.Channel.ReportStatistic(installationInfo, data);
    }


    /// <summary>
    /// The error details go as an ErrorInfo object, unlike ReportUnhandledError, which sends a date
    /// and a description string.
    /// </summary>
    public void ReportError(CustomerInformation customerInfo, ErrorInfo errorInfo)
    {
      m_client.Channel.ReportError(customerInfo, errorInfo);
    }

  }
}
