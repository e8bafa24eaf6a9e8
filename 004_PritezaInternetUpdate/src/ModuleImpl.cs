/*
 * Module entry point that the framework finds through the assembly attribute. It offers loading of
 * available updates as a named operation. The resource initialization hooks are empty; only
 * ResourceInitCompleted does work, registering the operation after the base class has finished.
 */
using System;
using System.Windows.Forms;
using Priteza.Framework;

using Priteza.Framework.Module;

using static Priteza.Framework.Get;
using System.Collections.Generic;
using Priteza.Framework.Module.Operations;
using Priteza.CommonInternet;
using Priteza.CommonInternet.TransferData;
using Priteza.ItemProcessor;

[assembly: Priteza.Framework.Module.ModuleType(typeof(global::Priteza.InternetUpdate.ModuleImpl))]

namespace Priteza.InternetUpdate
{	
	public class ModuleImpl : AbstractModule
	{
        #region constructor

		/// <summary>
		/// The module is identified by a fixed GUID, version 1.0 and the assembly path lower-cased
		/// with the invariant culture.
		/// </summary>
		public ModuleImpl()
			: base(new Guid("{5D6467A4-23CC-11DC-8314-0800200C9A66}"), new System.Version(1, 0), typeof(ModuleImpl).Assembly.Location.ToLower(System.Globalization.CultureInfo.InvariantCulture))
		{
            this.DisplayName = "Internet update";
		}
        #endregion

        #region initialization

		// Initialize resources
		protected override void Initialize(IFramework framework)
		{
		}

		private static void InitMenuResources()
		{
		}
				
        private void InitControlResources()
		{
			
		}

        private void InitPropertiesResources()
        {
        }

        private void InitFormResources()
        {
        }

        private void InitStringResources()
        {
        }

        private void RegisterViewPanels()
        {
        }

        public override void ResourceInitCompleted()
        {
            base.ResourceInitCompleted();
            RegisterViewPanels();

            RegisterOperations();
        }
        #endregion

        #region Operations

        /// <summary>
        /// Called once, from ResourceInitCompleted.
        /// </summary>
        static void RegisterOperations()
        {
            // Callers find the operation by this signature string. It returns a
            // List<LocalUpdateItem> or null.
            Get.OperationManager.Register(new Operation("List<LocalUpdateItem> InternetUpdate::LoadAvailableUpdates(void)", LoadAvailableUpdates, ""));
        }

        /// <summary>
        /// Authenticates first and returns null on any authentication error or exception, so null
        /// stands for both kinds of failure. Demo mode is always passed as true, and the result
        /// also includes items already stored locally.
        /// </summary>
        static object LoadAvailableUpdates(params object[] parameters)
        {
            try
            {
                CustomerInfo customerInfo = ItemManagerEx.GetCustomerInfo();
                VersionInfo versionInfo = ItemManagerEx.GetVersionInfo();
                AuthenticationError error = ItemManagerEx.Authentication(customerInfo, versionInfo);
                if (error != null)
                    return null;

                return ItemManagerEx.LoadAllItems(VersionManager.GetVersions(), true);
            }
            catch
            {
                return null;
            }
        }
        #endregion Operations

    }
}
