using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime;

using Priteza.Framework.Diagnostics;
using Priteza.Framework.Exceptions;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Resource;
using Priteza.Framework.Skin;
using Priteza.Framework.Archive;

namespace Priteza.Framework.Edition
{
	/// <summary>
	/// Priteza framework edition.
	/// </summary>
	public class Edition
	{
		/// <summary>
		/// Edition's version.
		/// </summary>
		private string version;

        /// <summary>
        /// Cleared and refilled by each Init, so it holds only the modules of the last edition
        /// node. Entries may be uninitialized when Init ran with initModules false.
        /// </summary>
        private ArrayList editionModules = new ArrayList();//all modules of the edition. Modules may or may not be inited
          // and the collection is no changing till next calling of Init

		/// <summary>
		/// The forms of the edition.
		/// </summary>
		private Form[] forms;

		/// <summary>
		/// All modules of the edition.
		/// </summary>
		public ICollection Modules
		{
			get
			{
				return editionModules;
			}
		}

		/// <summary>
		/// Initialize a new instance of the Edition.
		/// </summary>
		public Edition()
		{
		}

		/// <summary>
		/// Initialize the selected edition.
		/// </summary>
		/// <param name="node">Element <editionName\> of EDT archive.</param>
		public void Init(ArchiveNode node, bool initModules)
		{
			try
			{
				ModuleManager mm = Framework.Instance.ModuleManager;
                
				ArchiveNodeCollection modules = node.SubNodes["modules"].SubNodes;

                #region load_info_report
                DateTime builds = DateTime.Now;
                #endregion

	            TimeProfiler.Start("Edition.Init: read Modules");
                // Clearing first keeps a repeated Init from adding the same modules twice.
                editionModules.Clear();
				foreach (ArchiveNode nodeModule in modules)
				{
					// initModules is passed through, so these modules are initialized only when
					// the caller asked for it.
					IModule module = mm.GetModule(nodeModule.Attributes["id"], initModules);
                    editionModules.Add(module);
				}   
                TimeProfiler.End();


                #region load_info_report
                DateTime buildsEnd = DateTime.Now;
                #endregion

                // Resources are read in a second pass, after every module of the edition has been
                // obtained. A failure here is reported for that one module and the loop goes on
                // with the next.
                foreach (ArchiveNode nodeModule in modules)
                {
                    try
                    {
	                    IModule module = null;

						// Finds the module whose descriptor text equals the node id. If none
						// matches, module stays null, the next line throws, and the catch below
						// reports it.
						foreach (IModule m in editionModules)
						{
							if (m.Descriptor.ToString() == nodeModule.Attributes["id"])
							{
								module = m;
								break;
							}
						}

                        TimeProfiler.Start("Edition.Init: Module.Resources - " + module.DisplayName);

	                    foreach (ArchiveNode nodeResource in nodeModule.SubNodes)
						{
                            // Resource ids the module does not have are skipped, so extra entries
                            // in the file do nothing.
                            try
                            {
                                module.Resources[nodeResource.Attributes["id"]].ReadStateFromArchive(nodeResource);
                            }
                            catch (ResourceNotFoundException)
                            {//skip it, do nothing at all, except skipping, ha-ha
                            }
						}

                        //notify user interface that resource are loaded
                        if (initModules)
                        {
                            // Only initialized modules are told that their resources are in place.
                            module.ResourceInitCompleted();
                        }

                        TimeProfiler.End();
                    }
                    catch (Exception ex)
                    {
                        ErrorManager.Report("Init edition", ex);
                    }
                }
    
			    ArchiveNodeCollection forms = node.SubNodes["visibleForms"].SubNodes;


	            // The array has one slot per form node, so each "no" must lie in 0..Count-1. For
	            // example, three forms must use 0, 1 and 2. An out-of-range or non-numeric value
	            // throws and is wrapped as EditionLoadException below.
	            this.forms = new Form[forms.Count];

				foreach (ArchiveNode nodeForm in forms)
				{
					// The module that owns a visible form is always requested initialized, even
					// when initModules is false.
					IModule module = mm.GetModule(nodeForm.Attributes["module"], true);

					int formNo = Int32.Parse(nodeForm.Attributes["no"]);

				    // A repeated number would silently replace a form, so it is rejected instead.
				    if (this.forms[formNo] != null)
				    {
				        throw new ArchiveFormatException("duplicated no in visible forms (" + formNo + ")");
				    }

					this.forms[formNo] = 
                        module.FormResources[nodeForm.Attributes["id"]].Form;
				}

				try
				{
					// A missing or unreadable version node falls back to the fixed name below.
					this.version = node.SubNodes["version"].Value;
				}
				catch
				{
					this.version = "Unnamed 0.0";
				}

			    #region SkinUp Stuff
                    DateTime skinUpBegin = DateTime.Now;

                    // Skinning runs only after the modules and forms are set up, so it reaches the
                    // controls of every edition module.
                    SkinUpControls(Get.SkinManager.Skin);

                    DateTime skinUpEnd = DateTime.Now;
                    #endregion

                    #region Error-reporting
                // The timing log is written only in developers mode, and a failed write is ignored
                // so it cannot break the load.
                if (Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                {
                    try
                    {
                        string s = String.Format("start: InitModules {0} \n end: {1} \n duration: {2}", builds.ToLongTimeString(),
                                                 buildsEnd.ToLongTimeString(), buildsEnd - builds);

                        s += String.Format("\nstart: SkinUp {0} \n end: {1} \n duration: {2}", skinUpBegin.ToLongTimeString(),
                                           skinUpEnd.ToLongTimeString(), skinUpEnd - skinUpBegin);

                        File.WriteAllText(Path.Combine(Get.PritezaSettings.UserDataPath,"EditionInitLog.txt"), s);
                    }
                    catch
                    {
                    }
                }
                #endregion
			}
            catch (Device3DCreationFail exc)
            {
                // This exception is passed on unwrapped, so callers can catch it by its own type.
                throw exc;
            }
			catch(Exception ex)
			{
				// Every other failure reaches the caller as EditionLoadException, with the
				// original as the inner exception.
				throw new EditionLoadException("Fail to init edition because of: " + ex.Message + " in module" + ex.Source, ex);
			}
		}

        /// <summary>
        /// Module controls are skinned first; subscribers are notified afterwards with the skin as
        /// sender.
        /// </summary>
        public void SkinUpControls(Skin.Skin skin)
        {
            foreach(IModule module in Modules)
            {
                module.ProcessControls(skin);
            }

            if (OnSkinUpControls != null)
            {
                OnSkinUpControls(skin, EventArgs.Empty);
            }
        }

        public event System.EventHandler OnSkinUpControls;

		/// <summary>
		/// Control resources are hard-invalidated through their whole subtree. Forms invalidate
		/// only their direct child controls.
		/// </summary>
		public void InvalidateControls()
		{
			foreach (IModule module in Modules)
			{
				foreach (ControlResource control in module.ControlResources)
				{
                    HardInvalidateRecursive(control.Control);

					control.Control.Invalidate();
				}

				foreach (FormResource form in module.FormResources)
				{
					foreach (Control c in form.Form.Controls)
					{
						c.Invalidate();
					}
				}
			}
		}

		private void HardInvalidateRecursive(Control obj)
		{
			// Only View controls get HardInvalidate; every control's children are still visited.
			if (obj is Priteza.Framework.UI.View)
			{
				(obj as Priteza.Framework.UI.View).HardInvalidate();
			}

			foreach (Control nextC in obj.Controls)
			{
				this.HardInvalidateRecursive(nextC);
			}
		}

		/// <summary>
		/// Edition's version.
		/// </summary>
		public string Version { get { return version; } }

		/// <summary>
		/// The main form of the edition.
		/// </summary>
		public Form MainForm
		{
			get
			{
				// The main form is form number 0. It is null before Init, or when the edition has
				// no visible forms.
				if (this.Forms == null || this.Forms.Length == 0)
					return null;

				return this.Forms[0];
			}
		}

		/// <summary>
		/// The forms of the edition.
		/// </summary>
		public Form[] Forms
		{
			get
			{
				return this.forms;
			}
		}

		/// <summary>
		/// Replaces every edition form with this single form, which then becomes MainForm.
		/// </summary>
		public void SetForm(Form form)
		{
			this.forms = new Form[1];
			this.forms[0] = form;
		}
	}

	/// <summary>
	/// Exception class for displaying and controlling errors of loading the edition.
	/// </summary>
	public class EditionLoadException : Exception
	{
		/// <summary>
		/// Initialize a new instance of the EditionLoadException class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public EditionLoadException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initialize a new instance of the EditionLoadException class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="exc">The inner exception.</param>
		public EditionLoadException(string message, Exception exc)
			: base
			(
			message + "\nbecause of " + exc.GetType().Name + " : " + exc.Message,
			exc)
		{
		}
	}

	/// <summary>
	/// Exception class for errors of the edition.
	/// </summary>
	public class EditionException : Exception
	{
		/// <summary>
		/// Initialize a new instance of the EditionException class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public EditionException(string message)
			: base(message)
		{
		}
	}
}
