/*
 * Wraps two connections to the server protection service, a primary and a secondary, behind one
 * client interface. Each call runs first on the primary through
 * ProxyServiceClientHelper.TryExecuteAction. When the helper reports failure, that host's failure
 * count rises and the same call is made once, directly, on the secondary. The secondary connection
 * opens only when first needed and is then reused. Failure counts live in a static dictionary
 * shared by every instance, and each constructor reads them to decide which of its two hosts to
 * try first, so a host that has failed more often is tried second by later instances.
 */
using System;
using System.Collections.Generic;
using Priteza.CommonInternet;
using Priteza.Datamodel;
using Priteza.Datamodel.Tiling;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Web.Services.Helper.Proxy
{
    public class ProxyPriteZaServerProtectionServiceClient : IDisposablePriteZaServerProtectionServiceClient
    {
        /// <summary>
        /// Opened in the constructor to whichever host won the error-count comparison, and never
        /// replaced afterwards.
        /// </summary>
        private readonly DisposablePriteZaServerProtectionServiceClient m_primaryService;
        /// <summary>
        /// Null until the first fallback, when SecondaryService fills it; Dispose skips it while it
        /// is still null.
        /// </summary>
        private DisposablePriteZaServerProtectionServiceClient m_secondaryService;
        
        /// <summary>
        /// Kept only so SecondaryService can later open the secondary connection with the same
        /// credentials as the primary.
        /// </summary>
        private string m_username;
        private string m_password;
        /// <summary>
        /// After the constructor runs, these hold the host actually connected as primary, possibly
        /// swapped with the secondary pair, so TryExecuteAction charges each failure to the host
        /// that was really called.
        /// </summary>
        private string m_primaryHost;
        private string m_primaryDnsIdentity;
        private string m_secondaryHost;
        private string m_secondaryDnsIdentity;

        /// <summary>
        /// Opens the secondary connection on first read and caches it in m_secondaryService, so
        /// later reads return the same client without reconnecting. A failure to connect here
        /// reaches the caller of the proxy method that needed the fallback.
        /// </summary>
        private IDisposablePriteZaServerProtectionServiceClient SecondaryService
        {
            get
            {
                if (m_secondaryService == null)
                {
                    m_secondaryService = ServicesAccessHelper.ConnectToPriteZaServerProtectionService(m_secondaryHost, m_secondaryDnsIdentity, m_username, m_password);
                }
                return m_secondaryService;
            }
        }

        /// <summary>
        /// Static, so counts are per process and shared by all instances. Keys are host strings
        /// exactly as passed in. Only failures on the primary path are added, and nothing in this
        /// class resets them.
        /// </summary>
        private static Dictionary<string, int> m_HostErrorCount = new Dictionary<string, int>();

        public ProxyPriteZaServerProtectionServiceClient(
            string host,
            string dnsIdentity,
            string username,
            string password,
            string secondaryHost,
            string secondaryDnsIdentity)
        {
            m_username = username;
            m_password = password;
            m_primaryHost = host;
            m_primaryDnsIdentity = dnsIdentity;
            m_secondaryHost = secondaryHost;
            m_secondaryDnsIdentity = secondaryDnsIdentity;

            // A host with no entry yet counts as zero errors.
            int hostErrors       = 0;
            int secondHostErrors = 0;

            // Dictionary lookups throw on a null key, so both host and secondaryHost must be
            // non-null.
            if (m_HostErrorCount.ContainsKey(host)) { hostErrors = m_HostErrorCount[host]; }
            if (m_HostErrorCount.ContainsKey(secondaryHost)) { secondHostErrors = m_HostErrorCount[secondaryHost]; }
            // Swaps only when the primary has strictly more errors. With host at 3 and
            // secondaryHost at 1, secondaryHost becomes primary and host becomes the fallback; at
            // 2 and 2 the given order stays.
            if (hostErrors > secondHostErrors)
            {
                m_primaryHost = secondaryHost;
                m_primaryDnsIdentity   = secondaryDnsIdentity;

                m_secondaryHost        = host;
                m_secondaryDnsIdentity = dnsIdentity;
            }

            m_primaryService = ServicesAccessHelper.ConnectToPriteZaServerProtectionService(m_primaryHost, m_primaryDnsIdentity, username, password);
        }

        /// <summary>
        /// Adds 1 to the host's count each time the helper reports failure, creating the entry at 1
        /// on the first failure. throwException is passed through unchanged, and no caller here
        /// sets it.
        /// </summary>
        private static bool TryExecuteAction(ProxyServiceClientHelper.ServiceActionDelegate action, string host, bool throwException = false)
        {
            bool result = ProxyServiceClientHelper.TryExecuteAction(action, throwException);

            if (!result)
            {
                if (!m_HostErrorCount.ContainsKey(host))
                {
                    m_HostErrorCount.Add(host, 1);
                }
                else
                {
                    ++m_HostErrorCount[host];
                }
            }

            return result;
        }

        public void Dispose()
        {
            // The null-conditional calls let Dispose run whether or not the secondary was ever
            // opened.
            m_primaryService?.Dispose();
            m_secondaryService?.Dispose();
        }

        /// <summary>
        /// Every public method follows the same pattern. The primary call runs inside a lambda that
        /// writes a captured local. Only when TryExecuteAction returns false is the secondary
        /// called, directly, with no error counting and no further retry, so an exception from the
        /// secondary reaches the caller.
        /// </summary>
        public byte[] CreateTile(string token, int measurementSystemID)
        {
            byte[] resultBuff = null;

            if (!TryExecuteAction(
                () =>
                {
                    // The lambda assigns the outer resultBuff; if the primary fails, the
                    // secondary's result replaces it.
                    resultBuff = m_primaryService.CreateTile(token, measurementSystemID);
                }, m_primaryHost))
            {
                resultBuff = SecondaryService.CreateTile(token, measurementSystemID);
            }

            return resultBuff;
        }

        public byte[] CreateSaniObject(string token, string orderNumber, string name, string description, uint objectTypeID)
        {
            byte[] resultBuff = null;

            if (!TryExecuteAction(
                () =>
                {
                    resultBuff = m_primaryService.CreateSaniObject(token, orderNumber, name, description, objectTypeID);
                }, m_primaryHost))
            {
                resultBuff = SecondaryService.CreateSaniObject(token, orderNumber, name, description, objectTypeID);
            }

            return resultBuff;
        }

        public byte[] CreateSideSurfaces(string token, byte[] basePlaneAreaBuffer, Plane bottomPlane)
        {
            byte[] resultBuff = null;

            if (!TryExecuteAction(
                () =>
                {
                    resultBuff = m_primaryService.CreateSideSurfaces(token, basePlaneAreaBuffer, bottomPlane);
                }, m_primaryHost))
            {
                resultBuff = SecondaryService.CreateSideSurfaces(token, basePlaneAreaBuffer, bottomPlane);
            }

            return resultBuff;
        }
        public byte[] ConstructFaces(string token, byte[] shapeBuff)
        {
            byte[] resultBuff = null;

            if (!TryExecuteAction(
                () =>
                {
                    resultBuff = m_primaryService.ConstructFaces(token, shapeBuff);
                }, m_primaryHost))
            {
                resultBuff = SecondaryService.ConstructFaces(token, shapeBuff);
            }

            return resultBuff;
        }

        public byte[] GetLandArea(string token, byte[] versionBuff)
        {
            byte[] resultBuff = null;

            if (!TryExecuteAction(
                () =>
                {
                    resultBuff = m_primaryService.GetLandArea(token, versionBuff);
                }, m_primaryHost))
            {
                resultBuff = SecondaryService.GetLandArea(token, versionBuff);
            }

            return resultBuff;
        }

        public List<Tuple<int, string>> GetMaterialTexture(string token, List<Tuple<int, string, string, string>> parameters)
        {
            List<Tuple<int, string>> resultBuff = null;

            if (!TryExecuteAction(
                () =>
                {
                    resultBuff = m_primaryService.GetMaterialTexture(token, parameters);
                }, m_primaryHost))
            {
                resultBuff = SecondaryService.GetMaterialTexture(token, parameters);
            }

            return resultBuff;
        }

        public byte[] GetOptimizationVariants(string token,
                                              byte[] tiledRegionBuff,
                                              double tileGridAngle,
                                              byte[] areaBuff,
                                              List<Tuple<Point2D, bool>> points,
                                              byte[] tilingSchemeBuff,
                                              JointSettings js,
                                              bool enableCut)
        {
            byte[] resultBuff = null;

            if (!TryExecuteAction(
                () =>
                {
                    // Every argument is forwarded unchanged to both hosts, so a fallback sends the
                    // secondary the same token, buffers, points and joint settings as the failed
                    // primary call.
                    resultBuff = m_primaryService.GetOptimizationVariants(token, tiledRegionBuff, tileGridAngle, areaBuff, points, tilingSchemeBuff, js, enableCut);
                }, m_primaryHost))
            {
                resultBuff = SecondaryService.GetOptimizationVariants(token, tiledRegionBuff, tileGridAngle, areaBuff, points, tilingSchemeBuff, js, enableCut);
            }

            return resultBuff;
        }

        public byte[] CreateMural(string token, CreateMuralType MuralType)
        {
            byte[] resultBuff = null;

            if (!TryExecuteAction(
                () =>
                {
                    resultBuff = m_primaryService.CreateMural(token, MuralType);
                }, m_primaryHost))
            {
                resultBuff = SecondaryService.CreateMural(token, MuralType);
            }

            return resultBuff;
        }

        public void CalculateTilesRange(string token, Rectangle2D rect, double width, double height, double joint, double bandage, out int xTilesBeforeStartingPoint, out int xTilesAfterStartingPoint, out int yTilesBeforeStartingPoint, out int yTilesAfterStartingPoint, out double xBandage, out double yBandage)
        {
            // C# lambdas cannot use out parameters, so the primary call writes into these locals
            // instead. The zero initializers are needed because assignments inside the lambda do
            // not count toward definite assignment for the reads below.
            int _xTilesBeforeStartingPoint = 0;
            int _xTilesAfterStartingPoint = 0;
            int _yTilesBeforeStartingPoint = 0;
            int _yTilesAfterStartingPoint = 0;
            double _xBandage = 0;
            double _yBandage = 0;

            bool primarySucceeded = TryExecuteAction(
                () =>
                {
                    m_primaryService.CalculateTilesRange(token, rect, width, height, joint, bandage, out _xTilesBeforeStartingPoint, out _xTilesAfterStartingPoint, out _yTilesBeforeStartingPoint, out _yTilesAfterStartingPoint, out _xBandage, out _yBandage);
                }, m_primaryHost);

            // The copy happens before the fallback check so that every out parameter is assigned
            // on both paths. After a failure, the secondary call overwrites these copies.
            xTilesBeforeStartingPoint = _xTilesBeforeStartingPoint;
            xTilesAfterStartingPoint = _xTilesAfterStartingPoint;
            yTilesBeforeStartingPoint = _yTilesBeforeStartingPoint;
            yTilesAfterStartingPoint = _yTilesAfterStartingPoint;
            xBandage = _xBandage;
            yBandage = _yBandage;

            if (!primarySucceeded)
            {
                // No lambda is involved here, so the secondary writes the caller's out parameters
                // directly.
                SecondaryService.CalculateTilesRange(token, rect, width, height, joint, bandage, out xTilesBeforeStartingPoint, out xTilesAfterStartingPoint, out yTilesBeforeStartingPoint, out yTilesAfterStartingPoint, out xBandage, out yBandage);
            }
        }
    }
}
