/*
 * Builds clients for the licensing, update, server-protection, premium and publishing services
 * from host and DNS-identity settings. Two private converters choose the addresses, one for
 * application services and one for publishing services. Both switch to the fixed hosts when
 * transport mode is enabled in settings or through SecurityModeTransportWithMessageCredential.
 * Each connector calls its converter and creates a new client, which the caller owns and disposes.
 */
using System;
using System.ServiceModel.Channels;
using System.ServiceModel;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Web.Services.Helper;
using Priteza.Web.Services.Helper.Proxy;

namespace Priteza.MiroTo.OnlineServices
{
	public class ProxyServicesAccessHelper
	{
		/// <summary>
		/// Fixed hosts that replace the configured ones whenever transport mode is on.
		/// </summary>
		private const string PUBLISH_SERVICES_HOST = "https://services.example";
		private const string PUBLISH_SERVICES_HOST_SECONDARY = "https://services2.example";

		/// <summary>
		/// Process-wide switch that both converters read on every connect, so changing it affects
		/// only clients created afterwards.
		/// </summary>
		public static bool SecurityModeTransportWithMessageCredential { get; set; }

		#region Converters

		private static void ConvertServicesHosts(out string primaryHost, out string primaryDns, out string secondaryHost, out string secondaryDns)
		{
			primaryHost = Get.PritezaSettings.PritezaApplicationServicesHost;
			primaryDns = Get.PritezaSettings.PritezaPublishingDnsIdentity;
			secondaryHost = Get.PritezaSettings.PritezaApplicationServicesHostSecondary;
			secondaryDns = Get.PritezaSettings.PritezaPublishingDnsIdentitySecondary;

			if (Get.PritezaSettings.EnableTransportModeForWCFServices || SecurityModeTransportWithMessageCredential)
			{
				primaryHost = PUBLISH_SERVICES_HOST;
				secondaryHost = PUBLISH_SERVICES_HOST_SECONDARY;
				return;
			}

			if (primaryHost.ToLower().Trim().StartsWith("https")) primaryHost = primaryHost.ToLower().Replace("https", "http");
			if (secondaryHost.ToLower().Trim().StartsWith("https")) secondaryHost = secondaryHost.ToLower().Replace("https", "http");
		}

		/// <summary>
		/// Takes both primary and secondary host from the same publishing-host setting. Unlike
		/// ConvertServicesHosts, it keeps https when transport mode is off; only the fixed-host
		/// override applies.
		/// </summary>
		private static void ConvertPublishServicesHosts(out string primaryHost, out string primaryDns, out string secondaryHost, out string secondaryDns)
		{
			primaryHost = Get.PritezaSettings.PritezaPublishingServicesHost;
			primaryDns = Get.PritezaSettings.PritezaPublishingDnsIdentity;
			secondaryHost = Get.PritezaSettings.PritezaPublishingServicesHost;
			secondaryDns = Get.PritezaSettings.PritezaPublishingDnsIdentitySecondary;

			if (Get.PritezaSettings.EnableTransportModeForWCFServices || SecurityModeTransportWithMessageCredential)
			{
				primaryHost = PUBLISH_SERVICES_HOST;
				secondaryHost = PUBLISH_SERVICES_HOST_SECONDARY;
			}
		}

		#endregion

		#region Connectors

		/// <summary>
		/// Application-service clients receive both host and DNS pairs from ConvertServicesHosts.
		/// </summary>
		public static IDisposablePritezaActivationServiceClient ConnectToPritezaActivationService()
		{
			string hostAddress1 = null, dnsIdentity1 = null, hostAddress2 = null, dnsIdentity2 = null;
			ConvertServicesHosts(out hostAddress1, out dnsIdentity1, out hostAddress2, out dnsIdentity2);
			var client = new ProxyPritezaActivationService(hostAddress1, dnsIdentity1, hostAddress2, dnsIdentity2);
			return client;
		}

		public static IDisposableUpdateServiceClient ConnectToUpdateServiceClient()
		{
			string hostAddress1 = null, dnsIdentity1 = null, hostAddress2 = null, dnsIdentity2 = null;
			ConvertServicesHosts(out hostAddress1, out dnsIdentity1, out hostAddress2, out dnsIdentity2);
			var client = new GlobalUpdateManagerProxyServiceClient(hostAddress1, dnsIdentity1, hostAddress2, dnsIdentity2);
			return client;
		}

		/// <summary>
		/// Passes the license account name and password from settings between the primary and
		/// secondary pairs.
		/// </summary>
		public static IDisposablePriteZaServerProtectionServiceClient ConnectToPriteZaServerProtectionService()
		{
			string hostAddress1 = null, dnsIdentity1 = null, hostAddress2 = null, dnsIdentity2 = null;
			ConvertServicesHosts(out hostAddress1, out dnsIdentity1, out hostAddress2, out dnsIdentity2);

			var client = new ProxyPriteZaServerProtectionServiceClient(
				hostAddress1,
				dnsIdentity1,
				PritezaSettings.LicenseAccountName,
				PritezaSettings.LicenseAccountPassword,
				hostAddress2,
				dnsIdentity2);
			return client;
		}

		/// <summary>
		/// Uses the Priteza360 license account credentials instead of the plain license account.
		/// </summary>
		public static IDisposablePriteZaPremiumServiceClient ConnectToPriteZaPremiumService()
		{
			string hostAddress1 = null, dnsIdentity1 = null, hostAddress2 = null, dnsIdentity2 = null;
			ConvertServicesHosts(out hostAddress1, out dnsIdentity1, out hostAddress2, out dnsIdentity2);

			var client = new ProxyPriteZaPremiumServiceClien(
				hostAddress1,
				dnsIdentity1,
				PritezaSettings.GetLicensePriteza360AccountName(),
				PritezaSettings.GetLicensePriteza360AccountPassword(),
				hostAddress2,
				dnsIdentity2);

			return client;
		}

		/// <summary>
		/// Publishing connectors pass only the primary host and DNS identity with the Priteza360
		/// account credentials; the secondary values from the converter are not passed on.
		/// </summary>
		public static Web.Services.DisposableUserVideoServiceClient ConnectToUserVideoService()
		{
			string hostAddress1 = null, dnsIdentity1 = null, hostAddress2 = null, dnsIdentity2 = null;
			ConvertPublishServicesHosts(out hostAddress1, out dnsIdentity1, out hostAddress2, out dnsIdentity2);

			return Web.Services.ServicesAccessHelper.ConnectToUserVideoService(
				hostAddress1,
				dnsIdentity1,
				PritezaSettings.GetPriteza360AccountName(),
				PritezaSettings.GetPriteza360AccountPassword());
		}

		public static Web.Services.Helper.DisposableUserPdfServiceClient ConnectToUserPdfService()
		{
			string hostAddress1 = null, dnsIdentity1 = null, hostAddress2 = null, dnsIdentity2 = null;
			ConvertPublishServicesHosts(out hostAddress1, out dnsIdentity1, out hostAddress2, out dnsIdentity2);

			return Web.Services.ServicesAccessHelper.ConnectToUserPdfService(
				hostAddress1,
				dnsIdentity1,
				PritezaSettings.GetPriteza360AccountName(),
				PritezaSettings.GetPriteza360AccountPassword());
		}

		public static Web.Services.DisposableUserPanoramaServiceClient ConnectToPanoramaService()
		{
			string hostAddress1 = null, dnsIdentity1 = null, hostAddress2 = null, dnsIdentity2 = null;
			ConvertPublishServicesHosts(out hostAddress1, out dnsIdentity1, out hostAddress2, out dnsIdentity2);

			return Web.Services.ServicesAccessHelper.ConnectToPanoramaService(
				hostAddress1,
				dnsIdentity1,
				PritezaSettings.GetPriteza360AccountName(),
				PritezaSettings.GetPriteza360AccountPassword());
		}

		public static Web.Services.DisposableUserPictureServiceClient ConnectToUserPictureService()
		{
			string hostAddress1 = null, dnsIdentity1 = null, hostAddress2 = null, dnsIdentity2 = null;
			ConvertPublishServicesHosts(out hostAddress1, out dnsIdentity1, out hostAddress2, out dnsIdentity2);

			return Web.Services.ServicesAccessHelper.ConnectToUserPictureService(
				hostAddress1,
				dnsIdentity1,
				PritezaSettings.GetPriteza360AccountName(),
				PritezaSettings.GetPriteza360AccountPassword());
		}

		public static Web.Services.Helper.DisposableUserProjectModel3DServiceClient ConnectToUserProjectModel3DService()
		{
			string hostAddress1 = null, dnsIdentity1 = null, hostAddress2 = null, dnsIdentity2 = null;
			ConvertPublishServicesHosts(out hostAddress1, out dnsIdentity1, out hostAddress2, out dnsIdentity2);

			return Web.Services.ServicesAccessHelper.ConnectToUserProjectModel3DService(
			hostAddress1,
			dnsIdentity1,
			PritezaSettings.GetPriteza360AccountName(),
			PritezaSettings.GetPriteza360AccountPassword());
		}


		public static Web.Services.DisposableUserProjectServiceClient ConnectToUserProjectService()
		{
			string hostAddress1 = null, dnsIdentity1 = null, hostAddress2 = null, dnsIdentity2 = null;
			ConvertPublishServicesHosts(out hostAddress1, out dnsIdentity1, out hostAddress2, out dnsIdentity2);

			return Web.Services.ServicesAccessHelper.ConnectToUserProjectService(
				hostAddress1,
				dnsIdentity1,
				PritezaSettings.GetPriteza360AccountName(),
				PritezaSettings.GetPriteza360AccountPassword());
		}

		public static Web.Services.DisposableUserVeltaZaObjectServiceClient ConnectToUserVeltaZaObjectService()
		{
			string hostAddress1 = null, dnsIdentity1 = null, hostAddress2 = null, dnsIdentity2 = null;
			ConvertPublishServicesHosts(out hostAddress1, out dnsIdentity1, out hostAddress2, out dnsIdentity2);

			return Web.Services.ServicesAccessHelper.ConnectToUserVeltaZaObjectService(
				hostAddress1,
				dnsIdentity1,
				PritezaSettings.GetPriteza360AccountName(),
				PritezaSettings.GetPriteza360AccountPassword());
		}

		public static Web.Services.DisposableUserAlbumServiceClient ConnectToUserAlbumService()
		{
			string hostAddress1 = null, dnsIdentity1 = null, hostAddress2 = null, dnsIdentity2 = null;
			ConvertPublishServicesHosts(out hostAddress1, out dnsIdentity1, out hostAddress2, out dnsIdentity2);

			return Web.Services.ServicesAccessHelper.ConnectToUserAlbumService(
				hostAddress1,
				dnsIdentity1,
				PritezaSettings.GetPriteza360AccountName(),
				PritezaSettings.GetPriteza360AccountPassword());
		}

		/// <summary>
		/// Unlike the other publishing connectors, this one passes no account credentials.
		/// </summary>
		public static Web.Services.DisposableUsersServiceClient ConnectToUsersService()
		{
			string hostAddress1 = null, dnsIdentity1 = null, hostAddress2 = null, dnsIdentity2 = null;
			ConvertPublishServicesHosts(out hostAddress1, out dnsIdentity1, out hostAddress2, out dnsIdentity2);

			return Web.Services.ServicesAccessHelper.ConnectToUsersService(
				hostAddress1,
				dnsIdentity1);
		}
		#endregion
	}
}
