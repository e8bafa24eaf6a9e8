/*
 * Declares the WCF contract for premium content and telemetry: fetching projects, video-channel
 * data, splash-screen items, welcome-screen information and messages, and sending errors, actions
 * and statistics back to the server. No session mode is set, so the default applies and each call
 * carries the caller in its own parameters. Most calls pass a CustomerInformation, while
 * ReportStatistic sends only an AnonimusInstallationInfo with a raw byte payload.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using Priteza.Web.Services.Model;

namespace Priteza.Web.Services
{
    [ServiceContract]
    public interface IPriteZaPremiumService
    {
        [OperationContract]
        List<ProjectInfo> GetPriteZaProjects(CustomerInformation customer, int countProjects);

        [OperationContract]
        VideoChannelInfo GetVideoChannelInfo(CustomerInformation customer);

        [OperationContract]
        String GetYTVideoCredential(CustomerInformation customer);

        /// <summary>
        /// The report operations return void but are not marked IsOneWay, so each is still
        /// request-reply and the client waits for the server's reply.
        /// </summary>
        [OperationContract]
        void ReportUnhandledError(CustomerInformation customerInfo, DateTime dateOccur, string description);

        [OperationContract]
        void ReportError(CustomerInformation customerInfo, ErrorInfo errorInfo);

        [OperationContract]
        void ReportAction(CustomerInformation customerInfo, int actionID, string description);

        [OperationContract]
        void ReportStatistic(AnonimusInstallationInfo installationInfo, byte[] data);

        [OperationContract]
        List<PublishingInfo> GetItemsForSplashScreen(CustomerInformation customer);

        [OperationContract]
        WelcomeScreenInfo GetWelcomeScreenInformation(CustomerInformation customer);
                
        [OperationContract]
        List<PriteZaMessage> GetPriteZaMessages(CustomerInformation customerInfo, DateTime maxUpdateDate);
    }
}
