using System;
using System.Collections.Generic;
using System.ServiceModel;
using Priteza.Web.Services.Model;

namespace Priteza.Web.Services.Helper.Proxy
{
    /// <summary>
    ///     Класс предоставляет доступ к методам сервиса ВИСОФТ, к вебсервису PriteZaPremium.
    /// </summary>
    public class ProxyPriteZaPremiumServiceClien : IDisposablePriteZaPremiumServiceClient
    {
        #region private members

        /// <summary>
        /// Credentials are stored so the lazily created backup client can authenticate the same way
        /// as the primary.
        /// </summary>
        private string m_username;
        private string m_password;

        private string m_secondaryHost;
        private string m_secondaryDnsIdentity;

        /// <summary>
        ///   Основной сервис
        /// </summary>
        private readonly IDisposablePriteZaPremiumServiceClient m_primaryService;

        /// <summary>
        ///   Резервный сервис
        /// </summary>
        private IDisposablePriteZaPremiumServiceClient m_secondaryService;

        #endregion private members

        #region public methods

        /// <summary>
        /// The primary connection is opened immediately with the credentials; errors from that step
        /// reach the caller of the constructor.
        /// </summary>
        public ProxyPriteZaPremiumServiceClien(string host, string dnsIdentity, string username, string password, string secondaryHost, string secondaryDnsIdentity)
        {
            m_primaryService = ServicesAccessHelper.ConnectToPriteZaPremiumService(host, dnsIdentity, username, password);
            m_username = username;
            m_password = password;

            m_secondaryHost = secondaryHost;
            m_secondaryDnsIdentity = secondaryDnsIdentity;
        }

        /// <summary>
        ///   Резервный сервис
        /// </summary>
        private IDisposablePriteZaPremiumServiceClient SecondaryService
        {
            get
            {
                // The backup is connected on first failover only and then reused for later calls;
                // creation is not synchronised between threads.
                if (m_secondaryService == null)
                {
                    // The backup uses its own host and identity but the same username and password
                    // as the primary.
                    m_secondaryService = ServicesAccessHelper.ConnectToPriteZaPremiumService(m_secondaryHost, m_secondaryDnsIdentity, m_username, m_password);
                }

                return m_secondaryService;
            }
        }

        private bool TryExecuteAction(ProxyServiceClientHelper.ServiceActionDelegate action)
        {
            return ProxyServiceClientHelper.TryExecuteAction(action);
        }

        #region IDisposablePriteZaPremiumServiceClient Members

        public void Dispose()
        {
            m_primaryService?.Dispose();
            m_secondaryService?.Dispose();
        }

        /// <summary>
        /// Возвращает данные о видео уроках c видеохостинга
        /// </summary>
        /// <param name="customer">Информация о клиенте</param>
        /// <param name="countProjects">Количество видеороликов</param>
        /// <returns></returns>
        public List<ProjectInfo> GetPriteZaProjects(CustomerInformation customer, int countProjects)
        {
            List<ProjectInfo> result = null;

            // If the primary fails with a handled transport error, the same count is requested
            // from the backup.
            if (!TryExecuteAction(() => result = m_primaryService.GetPriteZaProjects(customer, countProjects)))
            {
                result = SecondaryService.GetPriteZaProjects(customer, countProjects);
            }

            return result;
        }

        /// <summary>
        /// сервиса для получения данных о видео уроках
        /// </summary>
        /// <param name="customer">Информация о клиенте</param>
        /// <returns></returns>
        public VideoChannelInfo GetVideoChannelInfo(CustomerInformation customer)
        {
            VideoChannelInfo result = null;

            if (!TryExecuteAction(() => result = m_primaryService.GetVideoChannelInfo(customer)))
            {
                result = SecondaryService.GetVideoChannelInfo(customer);
            }

            return result;
        }

        public string GetYTVideoCredential(CustomerInformation customer)
        {
            string result = null;

            // The returned string travels back unchanged from whichever server answered.
            if (!TryExecuteAction(() => result = m_primaryService.GetYTVideoCredential(customer)))
            {
                result = SecondaryService.GetYTVideoCredential(customer);
            }

            return result;
        }

        /// <summary>
        /// сервиса для фиксирования исключительных состояний
        /// </summary>
        /// <param name="customerInfo">Информация о клиенте.</param>
        /// <param name="dateOccur">Дата возникновения ошибки.</param>
        /// <param name="description">Описание.</param>
        public void ReportUnhandledError(CustomerInformation customerInfo, DateTime dateOccur, String description)
        {
            // An error report that reached the primary before a transport failure may be recorded
            // twice once the backup is tried.
            if (!TryExecuteAction(() => m_primaryService.ReportUnhandledError(customerInfo, dateOccur, description)))
            {
                SecondaryService.ReportUnhandledError(customerInfo, dateOccur, description);
            }
        }

        /// <summary>
        /// Отчеты о действиях клиента
        /// </summary>
        /// <param name="customerInfo">Информация о клиенте.</param>
        /// <param name="actionID">ID действия.</param>
        /// <param name="description">Описание.</param>
        public void ReportAction(CustomerInformation customerInfo, Int32 actionID, String description)
        {
            // Action reports follow the same failover and may also be sent twice.
            if (!TryExecuteAction(() => m_primaryService.ReportAction(customerInfo, actionID, description)))
            {
                SecondaryService.ReportAction(customerInfo, actionID, description);
            }
        }

        /// <summary>
        /// Возвращает актуальные сообщения для отображения при запуске программы PriteZa. 
        /// </summary>
        /// <param name="customer">Информация о клиенте.</param>
        /// <returns>Актуальных сообщения для отображения при запуске программы PriteZa</returns>
        public List<PublishingInfo> GetItemsForSplashScreen(CustomerInformation customer)
        {
            List<PublishingInfo> result = null;

            if (!TryExecuteAction(() => result = m_primaryService.GetItemsForSplashScreen(customer)))
            {
                result = SecondaryService.GetItemsForSplashScreen(customer);
            }

            return result;
        }

        /// <summary>
        /// Возвращает собщения при запуске программы PriteZa Premium.
        /// </summary>
        /// <param name="customer">Информация о клиенте.</param>
        /// <returns>Собщения при запуске программы.</returns>
        public WelcomeScreenInfo GetWelcomeScreenInformation(CustomerInformation customer)
        {
            WelcomeScreenInfo result = null;

            if (!TryExecuteAction(() => result = m_primaryService.GetWelcomeScreenInformation(customer)))
            {
                result = SecondaryService.GetWelcomeScreenInformation(customer);
            }

            return result;
        }

        /// <summary>
        /// Возвращает актуальные сообщения ВИСОФТа.
        /// </summary>
        /// <param name="customerInfo">Информация о клиенте</param>
        /// <param name="maxUpdateDate">Максимальная дата обновления сообщения</param>
        /// <returns>Сообщения ВИСОФТа</returns>
        public List<PriteZaMessage> GetPriteZaMessages(CustomerInformation customerInfo, DateTime maxUpdateDate)
        {
            List<PriteZaMessage> result = null;

            // The same cut-off date goes to both servers.
            if (!TryExecuteAction(() => result = m_primaryService.GetPriteZaMessages(customerInfo, maxUpdateDate)))
            {
                result = SecondaryService.GetPriteZaMessages(customerInfo, maxUpdateDate);
            }

            return result;
        }

        /// <summary>
        /// Отчет об изменениях, используется для множества программ ВИСОФТа.
        /// </summary>
        /// <param name="installationInfo">Информация об установке.</param>
        /// <param name="data">Данные статистики.</param>
        public void ReportStatistic(AnonimusInstallationInfo installationInfo, Byte[] data)
        {
            // The same byte array is sent to the backup if the primary attempt fails.
            if (!TryExecuteAction(() => m_primaryService.ReportStatistic(installationInfo, data)))
            {
                SecondaryService.ReportStatistic(installationInfo, data);
            }
        }

        /// <summary>
        /// Отчет об ошибках
        /// </summary>
        /// <param name="customerInfo">Информация о клиенте</param>
        /// <param name="errorInfo">Считанные ошибки</param>
        public void ReportError(CustomerInformation customerInfo, ErrorInfo errorInfo)
        {
            // A failure on the backup is not caught and reaches the caller.
            if (!TryExecuteAction(() => m_primaryService.ReportError(customerInfo, errorInfo)))
            {
                SecondaryService.ReportError(customerInfo, errorInfo);
            }
        }

        #endregion IDisposablePriteZaPremiumServiceClient Members

        #endregion public methods
    }
}
