/*
 * Disposable WCF client for the generator service. It builds a ClientBase over the endpoint,
 * forwards thumbnail and GLB generation requests for a file path, and closes or aborts the
 * connection on Dispose. Because it implements IGeneratorService itself, it can be used wherever
 * that contract is expected.
 */
using System;
using System.ServiceModel;
using System.Net.Cache;
using Priteza.Web.Services.Model;

namespace Priteza.Web.Services.Helper
{
  public class PreviewClient : IDisposable, IGeneratorService
  {
    /// <summary>
    /// Makes the protected ClientBase.Channel public so the outer class can forward calls to it.
    /// </summary>
    private class UserPreviewClient : ClientBase<IGeneratorService>
    {
      public UserPreviewClient(System.ServiceModel.Description.ServiceEndpoint endpoint)
          : base(endpoint)
      {
      }

      public IGeneratorService Channel
      {
        get { return base.Channel; }
      }
    }

    #region Private fields

    private readonly UserPreviewClient m_client;
    #endregion

    #region Public constructors

    public PreviewClient(System.ServiceModel.Description.ServiceEndpoint endpoint)
    {
      m_client = new UserPreviewClient(endpoint);
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Close throws on faulted or timed-out channels, and those fall back to Abort. Any other error
    /// aborts the channel and is rethrown.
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
        m_client.Abort();
        throw;
      }
    }

    public void GenerateThumbnails(string pathToFile)
    {
      // Only the path string is sent, not the file contents, and nothing is returned.
      m_client.Channel.GenerateThumbnails(pathToFile);
    }

    public void GenerateGLB(string pathToFile)
    {
      m_client.Channel.GenerateGLB(pathToFile);
    }
    #endregion
  }
}
