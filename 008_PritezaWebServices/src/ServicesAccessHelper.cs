/*
 * Builds WCF client proxies for a family of services under one base address: each method appends
 * its own .svc path to the caller's host-and-port string, hand-builds a binding, contract and
 * ServiceEndpoint, and wraps them in a disposable client. Every method picks its configuration by
 * testing whether the lowercased address contains "https:". Plain addresses get message-level
 * security or basic HTTP with MTOM; HTTPS addresses switch to transport security. Some services
 * log in with caller-supplied user names and passwords, others with the product name and the value
 * from StringCoderHelper.GetHardwareID. The methods share no state, so every call yields an
 * independent endpoint, binding and credential set.
 */
using System;
using System.Net.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Xml;

using Priteza.Framework;
using Priteza.Framework.Coding;
using Priteza.Web.Services.Helper;

namespace Priteza.Web.Services
{
    /// <summary>
    /// Holds only static factory methods and no fields, so calls never interfere with each other
    /// and every returned client belongs to the caller.
    /// </summary>
    public static class ServicesAccessHelper
    {
        /// <summary>
        /// Method used for connecting to the Users Service.
        /// </summary>
        /// <param name="hostAndPort">String containing the host and port for connecting to the service. 
        /// <example>http://localhost:8999</example></param>
        /// <param name="dnsIdentity">DNSidentity.</param>
        public static DisposableUsersServiceClient ConnectToUsersService(string hostAndPort, string dnsIdentity)
        {
            // These quotas cap what the client will deserialize from a reply: nesting 32 elements
            // deep, strings of 8192 characters, arrays of 65536 items, 4096 bytes per read and
            // 16384 characters of element and attribute names. A reply that exceeds any of them
            // fails while being read, not when it is sent.
            XmlDictionaryReaderQuotas readerQuotas = new XmlDictionaryReaderQuotas()
                                                         {
                                                             MaxDepth = 32,
                                                             MaxStringContentLength = 8192,
                                                             MaxArrayLength = 65536,
                                                             MaxBytesPerRead = 4096,
                                                             MaxNameTableCharCount = 16384,
                                                         };
            // Only the reader quotas are changed here; message size and timeouts keep the
            // WSHttpBinding defaults, so large user replies can still be rejected by size.
            WSHttpBinding binding = new WSHttpBinding {ReaderQuotas = readerQuotas};
            // Over plain HTTP the SOAP messages themselves are signed and encrypted with the
            // service's certificate. With ClientCredentialType None the client stays anonymous.
            binding.Security.Mode = SecurityMode.Message;
            binding.Security.Message.ClientCredentialType = MessageCredentialType.None;
            // The contract is read from the attributes on the interface type, so the operations
            // this client can call are exactly those declared on IUsersService.
            var contract = ContractDescription.GetContract(typeof(IUsersService));
            // Over plain HTTP this identity is what the service certificate must match. The HTTPS
            // branch below drops it.
            EndpointIdentity dNSIdentity = EndpointIdentity.CreateDnsIdentity(dnsIdentity);
            Uri serviceUri = new Uri(hostAndPort + @"/UserService.svc");
            var address = new EndpointAddress(serviceUri, dNSIdentity);
            bool useHttps = hostAndPort.ToLower().Contains("https:");
            if (useHttps)
            {
                // Under HTTPS the TLS certificate authenticates the host, so the address is
                // rebuilt without the DNS identity.
                address = new EndpointAddress(serviceUri);
                // TLS protects the channel, and the credentials travel inside the SOAP header.
                // That is why the credential type switches to UserName on the next line, and why a
                // user name and password must be supplied further down.
                binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
                binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            }
            var endpoint = new ServiceEndpoint(contract, binding, address);
            var localClientCredentials = new ClientCredentials();
            // PeerOrChainTrust accepts a service certificate either found in the trusted people
            // store or chaining to a trusted root. It matters mainly for the message-security
            // path, where the certificate is checked outside TLS.
            localClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.PeerOrChainTrust;
            if (useHttps)
            {
                // These values are set only in the HTTPS branch, matching the UserName credential
                // type chosen above. The account is the product name and the password is whatever
                // GetHardwareID returns for this machine, so the service identifies the
                // installation rather than a person.
                localClientCredentials.UserName.UserName = ProductVersionInfo.ProductName;
                localClientCredentials.UserName.Password = StringCoderHelper.GetHardwareID();
            }
            // The channel built from this endpoint reads its credentials and certificate checks
            // from this behavior. Adding it after the user name is filled in means the endpoint
            // carries the final values.
            endpoint.Behaviors.Add(localClientCredentials);
            // The client is handed a fully configured endpoint, so no configuration file section
            // is needed for this service.
            return new DisposableUsersServiceClient(endpoint);
        }

        /// <summary>
        /// Unlike the users service, this connects as a named user. The caller's user name and
        /// password are sent in both transport modes.
        /// </summary>
        public static DisposableUserPanoramaServiceClient ConnectToPanoramaService(string hostAndPort, string dnsIdentity, string username, string password)
        {
            WSHttpBinding binding = new WSHttpBinding();
            binding.Security.Mode = SecurityMode.Message;
            // UserName is set for plain HTTP too. Message security then encrypts the user name and
            // password with the service certificate, which is why the DNS identity and certificate
            // validation below still apply.
            binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            var contract = ContractDescription.GetContract(typeof(IUserPanoramaService));
            EndpointIdentity dNSIdentity = EndpointIdentity.CreateDnsIdentity(dnsIdentity);
            Uri serviceUri = new Uri(hostAndPort + @"/UserPanoramaService.svc");
            var address = new EndpointAddress(serviceUri, dNSIdentity);
            // Same substring test as elsewhere. Only the security mode changes here, because the
            // credential type is already UserName.
            if (hostAndPort.ToLower().Contains("https:"))
            {
                // The address is rebuilt without the DNS identity, and TLS certificate validation
                // takes over the job of identifying the host.
                address = new EndpointAddress(serviceUri);
                binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
            }
            var endpoint = new ServiceEndpoint(contract, binding, address);
            var localClientCredentials = new ClientCredentials();
            // The caller's credentials are copied in unchanged. An empty or null name is passed on
            // as given, and any rejection shows up when an operation is first called.
            localClientCredentials.UserName.UserName = username;
            localClientCredentials.UserName.Password = password;
            // Same certificate policy as every other WSHttpBinding client here, so all services
            // must present certificates trusted by the same stores.
            localClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.PeerOrChainTrust;
            endpoint.Behaviors.Add(localClientCredentials);
            return new DisposableUserPanoramaServiceClient(endpoint);
        }

        /// <summary>
        /// Follows the same pattern as the panorama client, but targets the picture contract and
        /// UserPictureService.svc with the caller's credentials.
        /// </summary>
        public static DisposableUserPictureServiceClient ConnectToUserPictureService(string hostAndPort, string dnsIdentity,string username,string password)
        {
            WSHttpBinding binding = new WSHttpBinding();
            binding.Security.Mode = SecurityMode.Message;
            binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            var contract = ContractDescription.GetContract(typeof(IUserPictureService));
            EndpointIdentity dNSIdentity = EndpointIdentity.CreateDnsIdentity(dnsIdentity);
            Uri serviceUri = new Uri(hostAndPort + @"/UserPictureService.svc");
            var address = new EndpointAddress(serviceUri, dNSIdentity);
            // A match switches this endpoint to TransportWithMessageCredential and drops the DNS
            // identity. Without a match it keeps message security.
            if (hostAndPort.ToLower().Contains("https:"))
            {
                address = new EndpointAddress(serviceUri);
                binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
            }            
            var endpoint = new ServiceEndpoint(contract, binding, address);
            var localClientCredentials = new ClientCredentials();
            localClientCredentials.UserName.UserName = username;
            localClientCredentials.UserName.Password = password;
            localClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.PeerOrChainTrust;
            endpoint.Behaviors.Add(localClientCredentials);

            return new DisposableUserPictureServiceClient(endpoint);
        }

        /// <summary>
        /// Same construction as the picture client, but for the project contract at
        /// UserProjectService.svc.
        /// </summary>
        public static DisposableUserProjectServiceClient ConnectToUserProjectService(string hostAndPort, string dnsIdentity, string username, string password)
        {
            WSHttpBinding binding = new WSHttpBinding();
            binding.Security.Mode = SecurityMode.Message;
            binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            var contract = ContractDescription.GetContract(typeof(IUserProjectService));
            EndpointIdentity dNSIdentity = EndpointIdentity.CreateDnsIdentity(dnsIdentity);
            Uri serviceUri = new Uri(hostAndPort + @"/UserProjectService.svc");
            var address = new EndpointAddress(serviceUri, dNSIdentity);
            if (hostAndPort.ToLower().Contains("https:"))
            {
                address = new EndpointAddress(serviceUri);
                binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
            }
            var endpoint = new ServiceEndpoint(contract, binding, address);
            var localClientCredentials = new ClientCredentials();
            localClientCredentials.UserName.UserName = username;
            localClientCredentials.UserName.Password = password;
            localClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.PeerOrChainTrust;
            endpoint.Behaviors.Add(localClientCredentials);

            return new DisposableUserProjectServiceClient(endpoint);
        }

        /// <summary>
        /// Same construction for the 3D model contract. It keeps the default binding quotas, so
        /// large model payloads are bounded by the WSHttpBinding defaults.
        /// </summary>
        public static DisposableUserProjectModel3DServiceClient ConnectToUserProjectModel3DService(string hostAndPort, string dnsIdentity, string username, string password)
        {
            WSHttpBinding binding = new WSHttpBinding();
            binding.Security.Mode = SecurityMode.Message;
            binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            var contract = ContractDescription.GetContract(typeof(IUserProjectModel3DService));
            EndpointIdentity dNSIdentity = EndpointIdentity.CreateDnsIdentity(dnsIdentity);
            Uri serviceUri = new Uri(hostAndPort + @"/UserProjectModel3DService.svc");
            var address = new EndpointAddress(serviceUri, dNSIdentity);
            if (hostAndPort.ToLower().Contains("https:"))
            {
                address = new EndpointAddress(serviceUri);
                binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
            }
            var endpoint = new ServiceEndpoint(contract, binding, address);
            var localClientCredentials = new ClientCredentials();
            localClientCredentials.UserName.UserName = username;
            localClientCredentials.UserName.Password = password;
            localClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.PeerOrChainTrust;
            endpoint.Behaviors.Add(localClientCredentials);

            return new DisposableUserProjectModel3DServiceClient(endpoint);
        }

        /// <summary>
        /// Same construction for the IUserVeltaZaObjectService contract at
        /// UserVeltaZaObjectService.svc.
        /// </summary>
        public static DisposableUserVeltaZaObjectServiceClient ConnectToUserVeltaZaObjectService(string hostAndPort, string dnsIdentity, string username, string password)
        {
            WSHttpBinding binding = new WSHttpBinding();
            binding.Security.Mode = SecurityMode.Message;
            binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            var contract = ContractDescription.GetContract(typeof(IUserVeltaZaObjectService));
            EndpointIdentity dNSIdentity = EndpointIdentity.CreateDnsIdentity(dnsIdentity);
            Uri serviceUri = new Uri(hostAndPort + @"/UserVeltaZaObjectService.svc");
            var address = new EndpointAddress(serviceUri, dNSIdentity);
            if (hostAndPort.ToLower().Contains("https:"))
            {
                address = new EndpointAddress(serviceUri);
                binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
            }
            var endpoint = new ServiceEndpoint(contract, binding, address);
            var localClientCredentials = new ClientCredentials();
            localClientCredentials.UserName.UserName = username;
            localClientCredentials.UserName.Password = password;
            localClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.PeerOrChainTrust;
            endpoint.Behaviors.Add(localClientCredentials);

            return new DisposableUserVeltaZaObjectServiceClient(endpoint);
        }

        /// <summary>
        /// Same construction for the video contract. Message sizes stay at the WSHttpBinding
        /// defaults here too.
        /// </summary>
        public static DisposableUserVideoServiceClient ConnectToUserVideoService(string hostAndPort, string dnsIdentity, string username, string password)
        {
            WSHttpBinding binding = new WSHttpBinding();
            binding.Security.Mode = SecurityMode.Message;
            binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            var contract = ContractDescription.GetContract(typeof(IUserVideoService));
            EndpointIdentity dNSIdentity = EndpointIdentity.CreateDnsIdentity(dnsIdentity);
            Uri serviceUri = new Uri(hostAndPort + @"/UserVideoService.svc");
            var address = new EndpointAddress(serviceUri, dNSIdentity);
            if (hostAndPort.ToLower().Contains("https:"))
            {
                address = new EndpointAddress(serviceUri);
                binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
            }
            var endpoint = new ServiceEndpoint(contract, binding, address);
            var localClientCredentials = new ClientCredentials();
            localClientCredentials.UserName.UserName = username;
            localClientCredentials.UserName.Password = password;
            localClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.PeerOrChainTrust;
            endpoint.Behaviors.Add(localClientCredentials);

            return new DisposableUserVideoServiceClient(endpoint);
        }

        /// <summary>
        /// Same construction for the PDF contract at UserPdfService.svc.
        /// </summary>
        public static DisposableUserPdfServiceClient ConnectToUserPdfService(string hostAndPort, string dnsIdentity, string username, string password)
        {
            WSHttpBinding binding = new WSHttpBinding();
            binding.Security.Mode = SecurityMode.Message;
            binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            var contract = ContractDescription.GetContract(typeof(IUserPdfService));
            EndpointIdentity dNSIdentity = EndpointIdentity.CreateDnsIdentity(dnsIdentity);
            Uri serviceUri = new Uri(hostAndPort + @"/UserPdfService.svc");
            var address = new EndpointAddress(serviceUri, dNSIdentity);
            if (hostAndPort.ToLower().Contains("https:"))
            {
                address = new EndpointAddress(serviceUri);
                binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
            }
            var endpoint = new ServiceEndpoint(contract, binding, address);
            var localClientCredentials = new ClientCredentials();
            localClientCredentials.UserName.UserName = username;
            localClientCredentials.UserName.Password = password;
            localClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.PeerOrChainTrust;
            endpoint.Behaviors.Add(localClientCredentials);

            return new DisposableUserPdfServiceClient(endpoint);
        }

        /// <summary>
        /// Chooses the binding family from the address. HTTPS addresses get a transport-secured
        /// basic binding, and anything else gets plain basic HTTP with MTOM. Both paths attach no
        /// ClientCredentials behavior, so the album service is reached without message-level
        /// credentials.
        /// </summary>
        public static DisposableUserAlbumServiceClient ConnectToUserAlbumService(string hostAndPort, string dnsIdentity, string username, string password)
        {
            if (hostAndPort.ToLower().Contains("https:"))
            {
                return ConnectToUserAlbumServiceNew(hostAndPort, dnsIdentity);
            }
            return ConnectToUserAlbumServiceOld(hostAndPort, dnsIdentity);
        }
        /// <summary>
        /// Security here comes only from TLS: no DNS identity and no message-level credentials are
        /// configured.
        /// </summary>
        private static DisposableUserAlbumServiceClient ConnectToUserAlbumServiceNew(string hostAndPort, string dnsIdentity)
        {                        
            // Same deserialization limits as the users service: 8192-character strings and
            // 65536-item arrays. These bound each XML value even though the total message size
            // below is unbounded.
            XmlDictionaryReaderQuotas readerQuotas = new XmlDictionaryReaderQuotas()
            {
                MaxDepth = 32,
                MaxStringContentLength = 8192,
                MaxArrayLength = 65536,
                MaxBytesPerRead = 4096,
                MaxNameTableCharCount = 16384,
            };

            // Buffered basic bindings require MaxBufferSize to equal MaxReceivedMessageSize, so
            // both are raised to int.MaxValue together. Text encoding is kept, so the service
            // endpoint must also use text, not MTOM.
            BasicHttpsBinding binding = new BasicHttpsBinding
            {
                ReaderQuotas = readerQuotas,
                AllowCookies = false,
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue
            };                        
            // Transport mode makes the binding use TLS only. The address must therefore be https,
            // which the dispatcher guarantees.
            binding.Security.Mode = BasicHttpsSecurityMode.Transport;

            var contract = ContractDescription.GetContract(typeof(IUserAlbumService));
            Uri serviceUri = new Uri(hostAndPort + @"/UserAlbumService.svc");            
            var address = new EndpointAddress(serviceUri);            
            var endpoint = new ServiceEndpoint(contract, binding, address);            
            return new DisposableUserAlbumServiceClient(endpoint);
        }
        private static DisposableUserAlbumServiceClient ConnectToUserAlbumServiceOld(string hostAndPort, string dnsIdentity)
        {
            XmlDictionaryReaderQuotas readerQuotas = new XmlDictionaryReaderQuotas()
            {
                MaxDepth = 32,
                MaxStringContentLength = 8192,
                MaxArrayLength = 65536,
                MaxBytesPerRead = 4096,
                MaxNameTableCharCount = 16384,
            };

            // Plain-HTTP counterpart with no security. It uses MTOM encoding, so binary album
            // content travels as attachments and the service endpoint must be configured for MTOM
            // as well.
            BasicHttpBinding binding = new BasicHttpBinding
            {
                ReaderQuotas = readerQuotas,
                AllowCookies = false,
                MessageEncoding = WSMessageEncoding.Mtom,
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue
            };            

            // Same contract as the HTTPS path, so callers see one client type whichever transport
            // was chosen.
            var contract = ContractDescription.GetContract(typeof(IUserAlbumService));
            hostAndPort = hostAndPort.Replace("https:", "http:");
            Uri serviceUri = new Uri(hostAndPort + @"/UserAlbumService.svc");
            EndpointAddress address = new EndpointAddress(serviceUri);            
            var endpoint = new ServiceEndpoint(contract, binding, address);                        

            return new DisposableUserAlbumServiceClient(endpoint);
        }

        /// <summary>
        /// Connects anonymously over message security on plain HTTP. Over HTTPS it logs in as the
        /// product with the hardware-derived password, like the users service.
        /// </summary>
        public static DisposablePritezaActivationServiceClient ConnectToPritezaActivationService(string hostAndPort, string dnsIdentity)
        {
            WSHttpBinding binding = new WSHttpBinding();
            binding.Security.Mode = SecurityMode.Message;
            binding.Security.Message.ClientCredentialType = MessageCredentialType.None;
            // Raises the send timeout to 90 seconds (0 h, 1 min, 30 s), which covers opening the
            // channel and waiting for each reply.
            binding.SendTimeout = new TimeSpan(0, 1, 30);
            var contract = ContractDescription.GetContract(typeof(IPritezaActivationService));
            EndpointIdentity dNSIdentity = EndpointIdentity.CreateDnsIdentity(dnsIdentity);
            Uri serviceUri = new Uri(hostAndPort + @"/PritezaActivationService.svc");
            var address = new EndpointAddress(serviceUri, dNSIdentity);
            // One test decides both the security mode and whether product credentials are filled
            // in. The two branches must stay in step, because UserName mode without a user name
            // cannot authenticate.
            bool useHttps = hostAndPort.ToLower().Contains("https:");
            if (useHttps)
            {
                address = new EndpointAddress(serviceUri);
                binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
                binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            }
            var endpoint = new ServiceEndpoint(contract, binding, address);
            ClientCredentials localClientCredentials = new ClientCredentials();
            if (useHttps)
            {
                localClientCredentials.UserName.UserName = ProductVersionInfo.ProductName;
                localClientCredentials.UserName.Password = StringCoderHelper.GetHardwareID();
            }
            // Set after the credentials but before the behavior is added, so the endpoint sees
            // both settings.
            localClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.PeerOrChainTrust;
            endpoint.Behaviors.Add(localClientCredentials);
            return new DisposablePritezaActivationServiceClient(endpoint);
        }


        /// <summary>
        /// Dispatches on the same "https:" substring test. Both targets are public, so callers may
        /// also pick a transport directly without the check.
        /// </summary>
        public static DisposableUpdateServiceClient ConnectToUpdateService(string hostAndPort, string dnsIdentity)
        {
            if (hostAndPort.ToLower().Contains("https:"))
            {
                return ConnectToUpdateServiceNew(hostAndPort, dnsIdentity);
            }
            return ConnectToUpdateServiceOld(hostAndPort, dnsIdentity);
        }
        /// <summary>
        /// TLS-only basic binding with unbounded message and buffer sizes, which lets update
        /// payloads of any size through. Reader quotas stay at their defaults.
        /// </summary>
        public static DisposableUpdateServiceClient ConnectToUpdateServiceNew(string hostAndPort, string dnsIdentity)
        {

            BasicHttpsBinding binding = new BasicHttpsBinding
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                AllowCookies = false
            };
            // Requires an https address. Called directly with http, this endpoint will not match
            // the binding's scheme.
            binding.Security.Mode = BasicHttpsSecurityMode.Transport;
            var contract = ContractDescription.GetContract(typeof(IUpdateService));
            Uri serviceUri = new Uri(hostAndPort + @"/UpdateService.svc");
            var address = new EndpointAddress(serviceUri);
            var endpoint = new ServiceEndpoint(contract, binding, address);
            return new DisposableUpdateServiceClient(endpoint);
        }
        /// <summary>
        /// Plain-HTTP, MTOM-encoded basic binding for update downloads. It has no security and no
        /// credentials behavior.
        /// </summary>
        public static DisposableUpdateServiceClient ConnectToUpdateServiceOld(string hostAndPort, string dnsIdentity)
        {

            BasicHttpBinding binding = new BasicHttpBinding
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                AllowCookies = false,
                MessageEncoding = WSMessageEncoding.Mtom
            };                        
            // Uses the same IUpdateService contract as the HTTPS path, and also as
            // ConnectToUpdateManagerService.
            var contract = ContractDescription.GetContract(typeof(IUpdateService));
            hostAndPort = hostAndPort.Replace("https:", "http:");
            Uri serviceUri = new Uri(hostAndPort + @"/UpdateService.svc");
            var address = new EndpointAddress(serviceUri);
            var endpoint = new ServiceEndpoint(contract, binding, address);            
            return new DisposableUpdateServiceClient(endpoint);
        }
        /// <summary>
        /// Targets UpdateManagerService.svc but with the IUpdateService contract, so it returns the
        /// same client type as ConnectToUpdateService over a WSHttpBinding with message or
        /// transport-with-credential security.
        /// </summary>
        public static DisposableUpdateServiceClient ConnectToUpdateManagerService(string hostAndPort, string dnsIdentity)
        {
            XmlDictionaryReaderQuotas readerQuotas = new XmlDictionaryReaderQuotas()
                                                         {
                                                             MaxDepth = 32,
                                                             MaxStringContentLength = 8192,
                                                             MaxArrayLength = 65536,
                                                             MaxBytesPerRead = 4096,
                                                             MaxNameTableCharCount = 16384,
                                                         };
            
            
            // Unbounded received-message and buffer-pool sizes let large update responses through.
            // The 90-second send timeout matches the activation client, and cookies are disabled.
            WSHttpBinding binding = new WSHttpBinding {MaxReceivedMessageSize = int.MaxValue, MaxBufferPoolSize = int.MaxValue, SendTimeout = new TimeSpan(0, 1, 30), AllowCookies = false}
                                        ;
            // Plain HTTP uses anonymous message security tied to the DNS identity below, like the
            // activation and users clients.
            binding.Security.Mode = SecurityMode.Message;
            binding.Security.Message.ClientCredentialType = MessageCredentialType.None;
            var contract = ContractDescription.GetContract(typeof(IUpdateService));
            EndpointIdentity dNSIdentity = EndpointIdentity.CreateDnsIdentity(dnsIdentity);
            Uri serviceUri = new Uri(hostAndPort + @"/UpdateManagerService.svc");            
            var address = new EndpointAddress(serviceUri, dNSIdentity);
            // On HTTPS this endpoint switches to TransportWithMessageCredential and logs in with
            // the product name and hardware-derived password set further down.
            bool useHttps = hostAndPort.ToLower().Contains("https:");
            if (useHttps)
            {
                address = new EndpointAddress(serviceUri);
                binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
                binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            }
            var endpoint = new ServiceEndpoint(contract, binding, address);
            var localClientCredentials = new ClientCredentials();
            localClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.PeerOrChainTrust;
            if (useHttps)
            {
                // These credentials exist only on the HTTPS path. On the plain path the anonymous
                // message security needs none.
                localClientCredentials.UserName.UserName = ProductVersionInfo.ProductName;
                localClientCredentials.UserName.Password = StringCoderHelper.GetHardwareID();
            }
            endpoint.Behaviors.Add(localClientCredentials);
            return new DisposableUpdateServiceClient(endpoint);
        }

        /// <summary>
        /// Same dispatch scheme as the album and update services: HTTPS chooses a TLS basic
        /// binding, anything else plain MTOM basic HTTP.
        /// </summary>
        public static DisposablePriteZaPremiumServiceClient ConnectToPriteZaPremiumService(string hostAndPort, string dnsIdentity, string username, string password)
        {
            if (hostAndPort.ToLower().Contains("https:"))
            {
                return ConnectToPriteZaPremiumServiceNew(hostAndPort, dnsIdentity, username, password);
            }
            return ConnectToPriteZaPremiumServiceOld(hostAndPort, dnsIdentity, username, password);
        }
        /// <summary>
        /// Uses default message sizes and quotas, so responses larger than the BasicHttpsBinding
        /// defaults are rejected. No ClientCredentials behavior is attached.
        /// </summary>
        private static DisposablePriteZaPremiumServiceClient ConnectToPriteZaPremiumServiceNew(string hostAndPort, string dnsIdentity, string username, string password)
        {
            BasicHttpsBinding binding = new BasicHttpsBinding
            {
                AllowCookies = false
            };
            // TLS-only mode requires an https address, which the dispatcher ensures.
            binding.Security.Mode = BasicHttpsSecurityMode.Transport;
            var contract = ContractDescription.GetContract(typeof(IPriteZaPremiumService));
            Uri serviceUri = new Uri(hostAndPort + @"/PriteZaPremiumService.svc");
            var address = new EndpointAddress(serviceUri);
            var endpoint = new ServiceEndpoint(contract, binding, address);
            return new DisposablePriteZaPremiumServiceClient(endpoint);
        }
        /// <summary>
        /// Plain-HTTP MTOM counterpart with default size limits. The service side must also use
        /// MTOM for messages to decode.
        /// </summary>
        private static DisposablePriteZaPremiumServiceClient ConnectToPriteZaPremiumServiceOld(string hostAndPort, string dnsIdentity, string username, string password)
        {
            BasicHttpBinding binding = new BasicHttpBinding
            {
                AllowCookies = false,
                MessageEncoding = WSMessageEncoding.Mtom
            };
            
            var contract = ContractDescription.GetContract(typeof(IPriteZaPremiumService));            
            hostAndPort = hostAndPort.Replace("https:", "http:");
            EndpointIdentity dNSIdentity = EndpointIdentity.CreateDnsIdentity(dnsIdentity);
            Uri serviceUri = new Uri(hostAndPort + @"/PriteZaPremiumService.svc");
            EndpointAddress address = new EndpointAddress(serviceUri);
            var endpoint = new ServiceEndpoint(contract, binding, address);
            return new DisposablePriteZaPremiumServiceClient(endpoint);
        }

        /// <summary>
        /// Chooses between a TLS and a plain-HTTP basic binding for this service. Both paths lift
        /// nearly every size limit.
        /// </summary>
        public static DisposablePriteZaServerProtectionServiceClient ConnectToPriteZaServerProtectionService(string hostAndPort, string dnsIdentity, string username, string password)
        {
            if (hostAndPort.ToLower().Contains("https:"))
            {
                return ConnectToPriteZaServerProtectionServiceNew(hostAndPort, dnsIdentity, username, password);
            }
            return ConnectToPriteZaServerProtectionServiceOld(hostAndPort, dnsIdentity, username, password);
        }
        /// <summary>
        /// The quotas below raise string, array, per-read and name-table limits to int.MaxValue.
        /// MaxDepth is not set and stays at its default, so very deeply nested XML can still be
        /// rejected.
        /// </summary>
        private static DisposablePriteZaServerProtectionServiceClient ConnectToPriteZaServerProtectionServiceNew(string hostAndPort, string dnsIdentity, string username, string password)
        {
            // MaxBufferSize and MaxReceivedMessageSize are both int.MaxValue, keeping them equal
            // as buffered basic bindings require.
            BasicHttpsBinding binding = new BasicHttpsBinding
            {
                AllowCookies = false,
                MaxReceivedMessageSize = int.MaxValue,                
                MaxBufferSize = int.MaxValue,
                MaxBufferPoolSize = int.MaxValue,
                ReaderQuotas = new XmlDictionaryReaderQuotas
                {
                    MaxStringContentLength = int.MaxValue,
                    MaxArrayLength = int.MaxValue,
                    MaxBytesPerRead = int.MaxValue,
                    MaxNameTableCharCount = int.MaxValue
                }
            };
            var contract = ContractDescription.GetContract(typeof(IPriteZaServerProtectionService));
            EndpointIdentity dNSIdentity = EndpointIdentity.CreateDnsIdentity(dnsIdentity);
            Uri serviceUri = new Uri(hostAndPort + @"/PriteZaServerProtectionService.svc");
            // The security mode is set after the URI is built but before the endpoint is created.
            // The binding is shared by reference, so the endpoint uses Transport mode either way.
            binding.Security.Mode = BasicHttpsSecurityMode.Transport;
            var address = new EndpointAddress(serviceUri);
            var endpoint = new ServiceEndpoint(contract, binding, address);
            return new DisposablePriteZaServerProtectionServiceClient(endpoint);
        }
        /// <summary>
        /// Plain-HTTP, MTOM-encoded variant with the same lifted limits as the HTTPS path, so both
        /// transports accept the same message sizes.
        /// </summary>
        private static DisposablePriteZaServerProtectionServiceClient ConnectToPriteZaServerProtectionServiceOld(string hostAndPort, string dnsIdentity, string username, string password)
        {
            // Because these limits are all int.MaxValue, a reply's size is bounded only by what
            // the client can hold in memory.
            BasicHttpBinding binding = new BasicHttpBinding
            {
                AllowCookies = false,
                MessageEncoding = WSMessageEncoding.Mtom,
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                MaxBufferPoolSize = int.MaxValue,
                ReaderQuotas = new XmlDictionaryReaderQuotas
                {
                    MaxStringContentLength = int.MaxValue,
                    MaxArrayLength = int.MaxValue,
                    MaxBytesPerRead = int.MaxValue,
                    MaxNameTableCharCount = int.MaxValue
                }
            };
            
            var contract = ContractDescription.GetContract(typeof(IPriteZaServerProtectionService));
            hostAndPort = hostAndPort.Replace("https:", "http:");
            EndpointIdentity dNSIdentity = EndpointIdentity.CreateDnsIdentity(dnsIdentity);
            Uri serviceUri = new Uri(hostAndPort + @"/PriteZaServerProtectionService.svc");
            EndpointAddress address = new EndpointAddress(serviceUri);
            var endpoint = new ServiceEndpoint(contract, binding, address);
            return new DisposablePriteZaServerProtectionServiceClient(endpoint);
        }

        
    }
}
