/*
 * Wraps a WCF client for the activation service behind a disposable interface. Trial codes,
 * activation codes, login, logout and heartbeat calls, and licence queries are each forwarded
 * unchanged to the channel, and the reply is returned. The State property reports the underlying
 * connection state so callers can tell whether the client is still usable. Dispose checks that
 * state first and only attempts a graceful Close on an opened channel.
 */
using System;
using System.ServiceModel;
using System.Net.Cache;
using System.Collections.Generic;
using Priteza.Web.Services.Model;
using Activation = Priteza.Web.Services.Model.Activation;
using Phototuning = Priteza.Web.Services.Model.Phototuning;

namespace Priteza.Web.Services.Helper
{
  public class DisposablePritezaActivationServiceClient : IDisposablePritezaActivationServiceClient
  {
    /// <summary>
    /// Created once in the constructor and shared by every operation until Dispose.
    /// </summary>
    private readonly PritezaActivationService m_client;

    #region Public constructor

    public DisposablePritezaActivationServiceClient(System.ServiceModel.Description.ServiceEndpoint endpoint)
    {
      m_client = new PritezaActivationService(endpoint);
    }

    /// <summary>
    /// Subclass that makes the protected ClientBase.Channel public so the outer wrapper can call
    /// the contract's operations.
    /// </summary>
    private class PritezaActivationService : ClientBase<IPritezaActivationService>
    {
      public PritezaActivationService(System.ServiceModel.Description.ServiceEndpoint endpoint)
          : base(endpoint)
      {
      }

      public IPritezaActivationService Channel
      {
        get { return base.Channel; }
      }
    }

    #endregion

    /// <summary>
    /// Returns Faulted when there is no client, so a missing client is treated as unusable.
    /// Otherwise it mirrors the WCF state.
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
      // A faulted channel cannot be closed gracefully, so it is aborted. Abort leaves it Closed,
      // which makes the next check return early.
      if (m_client.State == CommunicationState.Faulted)
      {
        m_client.Abort();
      }

      // Created, Opening, Closing and Closed channels are left as they are, and only an opened
      // channel is closed. For example, a client that never made a call is still Created and
      // returns here without contacting the service.
      if (m_client.State != CommunicationState.Opened)
      {
        return;
      }

      // Close can still throw if the connection drops during shutdown. Communication and timeout
      // errors are absorbed by aborting.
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
        // Other errors abort the channel and then propagate to the caller.
        m_client.Abort();
        throw;
      }
    }

    public string GetTrialCode(CustomerInformation customerInfo, string productName)
    {
      return m_client.Channel.GetTrialCode(customerInfo, productName);
    }

    public string GetRelatedCustomerID(CustomerInformation customerInfo)
    {
      return m_client.Channel.GetRelatedCustomerID(customerInfo);
    }

    public void SendMailBuyLicense(CustomerInformation customerInfo)
    {
      m_client.Channel.SendMailBuyLicense(customerInfo);
    }

    public Activation.ActivationCodeInfo GetActivationCode(CustomerInformation customerInfo, uint addOnID)
    {
      return m_client.Channel.GetActivationCode(customerInfo, addOnID);
    }

    public Activation.TrialInfo CanRunTrialApplication(CustomerInformation customerInfo, string trialCode)
    {
      return m_client.Channel.CanRunTrialApplication(customerInfo, trialCode);
    }

    public void ReportTrialError(CustomerInformation customerInfo, string description)
    {
      m_client.Channel.ReportTrialError(customerInfo, description);
    }

    /// <summary>
    /// The login and password are sent with the customer list in the same request, and the integer
    /// result is passed back unchanged.
    /// </summary>
    public int UpdateCustomers(List<Activation.CustomerInfo> customerInfos, string login, string password)
    {
      return m_client.Channel.UpdateCustomers(customerInfos, login, password);
    }

    public DateTime GetSupportExpirationDate(CustomerInformation customerInfo)
    {
      return m_client.Channel.GetSupportExpirationDate(customerInfo);
    }

    public LoginInfo Login(CustomerInformation customerInfo, string login, string password)
    {
        return m_client.Channel.Login(customerInfo, login, password);
    }
    
    public void LogOut(CustomerInformation customerInfo)
    {
        m_client.Channel.LogOut(customerInfo);
    }

    public LoginInfo SetHeartbeat(CustomerInformation customerInfo)
    {
        return m_client.Channel.SetHeartbeat(customerInfo);
    }

    /// <summary>
    /// The dictionary returned by the service is keyed by a uint per entry and handed back as is.
    /// </summary>
    public Dictionary<uint, Activation.ActivationCodeInfo> GetActivationCodes(CustomerInformation customerInfo, List<uint> addOnIDs, string description)
    {
        return m_client.Channel.GetActivationCodes(customerInfo, addOnIDs, description);
    }

    public Phototuning.PhototuningLicenseInfo GetPhototuningLicenseInfo(CustomerInformation customerInfo)
    {
        return m_client.Channel.GetPhototuningLicenseInfo(customerInfo);
    }


    public LoginInfo CanWorkConcurrentSession(CustomerInformation customerInfo)
    {
        return m_client.Channel.CanWorkConcurrentSession(customerInfo);
    }
  }
}
