/*
 * Builds the ultimate welcome panel from two project lists. The main list always holds eight fixed
 * room templates, with the open project added in front of them when there is one. The sample list
 * holds projects found in a folder and is shown only in fast ultimate mode. Both lists share one
 * selection handler, which keeps at most one of them selected, and GetSelectedProject reads the
 * main list first. After construction, callers set skins and strings and call UpdateControl to
 * fill the lists. Clicking the configurator border raises OpenConfigurator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.MiroTo;
using Priteza.MiroTo.WelcomeScreen.ProjetcsControl;
using Priteza.Utils.WPF;

namespace Priteza.MiroTo.WelcomeScreenNew
{
	/// <summary>
	/// Interaction logic for UltimateControl.xaml
	/// </summary>
	public partial class UltimateControl : System.Windows.Controls.UserControl
	{
		public UltimateControl()
		{
			InitializeComponent();
			// The lists share one handler, which tells them apart by sender. Selection must be on
			// for GetSelectedProject to return anything.
			m_projectsControl.OnSelectionChanged += OnProjectsControl_OpenProject;
			m_projectsControl.UseSelection = true;

			m_sampleProjectsControl.OnSelectionChanged += OnProjectsControl_OpenProject;
			m_sampleProjectsControl.UseSelection = true;
		}

        public void InitSkinResources()
		{
			m_imageLogo.Source = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("WellcomeScreen\\Logo_sign.png")) ;
		}

		public void InitStringResources()
		{
			m_projectsControl.SetHeaderText(ControlsStrings.SELECTED_ROOM);
			m_projectsControl.InitStringResources();

			m_sampleProjectsControl.SetHeaderText(ControlsStrings.SAMPLE_PROJECTS);
			m_sampleProjectsControl.InitStringResources();

			m_startUltimateTextBlock.Text = ControlsStrings.START_ULTIMATE;
		}

        /// <summary>
        /// The main list is rebuilt on every call. The sample list is hidden, and left unrefreshed,
        /// unless FastUltimateMode is on.
        /// </summary>
        internal void UpdateControl()
		{
			RefreshProjectsList();

			m_sampleProjectsControl.Visibility = Get.UIManager.FastUltimateMode ? Visibility.Visible : Visibility.Collapsed;
			if (Get.UIManager.FastUltimateMode)
				RefreshSampleProjectsList();
		}

		/// <summary>
		/// The sample list is cleared and then filled through two dispatcher posts. Both are queued
		/// at the same priority, so they run in order: first empty, then records. Even on the UI
		/// thread the clear only runs after this method returns.
		/// </summary>
		private void RefreshSampleProjectsList()
		{
			// This concatenation needs ProjectsPath to end with a separator. A non-empty
			// UltimateProjectsSamplePath replaces the default folder entirely.
			string projectPath = Get.PritezaSettings.ProjectsPath + @"Ultimate\";
            if (!String.IsNullOrEmpty(ModuleProperties.Instance.UltimateProjectsSamplePath))
                projectPath = ModuleProperties.Instance.UltimateProjectsSamplePath;

            List<Framework.Document.ProjectRecord> records = null;
			this.Dispatcher.BeginInvoke( new Action(()=> {
				m_sampleProjectsControl.SetProjectRecords(new List<Framework.Document.ProjectRecord>());
				m_sampleProjectsControl.ShowList(1);
			}));

			try
			{
                // When the folder is missing, the finally block still posts. Records stay null, so
                // the list stays empty from the first post.
                if (!Directory.Exists(projectPath)) return;
                records = Framework.Document.ProjectFolderProcessor.GetFolderProjectList(projectPath);
            }
			finally
            {
				this.Dispatcher.BeginInvoke(new Action(()=> {

					// An empty or null result leaves the cleared list as it is, with nothing
					// re-set.
					bool hasRecords = records != null && records.Count > 0;

					if (hasRecords)
					{
						m_sampleProjectsControl.SetProjectRecords(records);
						m_sampleProjectsControl.ShowList(1);
					}		
				}));
			}
		}

		/// <summary>
		/// The open project, when there is one, goes first so that SetSelectedProject(0) selects
		/// it. Otherwise index 0 is the first large template.
		/// </summary>
		private void RefreshProjectsList()
		{
			List<ProjectListItem> items = new List<ProjectListItem>();
			if (Get.Document != null && Get.CurRoom != null) items.Add(new ProjectListItem(ControlsStrings.CURRENT_PROJECT, null, string.Empty, true));

			ImageSource image = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("QuickRoom\\" + "Large 1" + ".png")) ;
			string item = "Large 1";
			// For item "Small 2" this gives PritezaDataPath + "ProjectTemplates\Small 2\Small
			// 2.vpr". The template folder name comes from item, and the image comes from its own
			// id string.
			string projectFilePath = Get.PritezaSettings.PritezaDataPath + @"ProjectTemplates\" + item + @"\" + item + @".vpr";
			items.Add(new ProjectListItem(ControlsStrings.LARGE_1, image, projectFilePath));

			image = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("QuickRoom\\" + "Large 2" + ".png")) ;
			item = "Large 2";
			projectFilePath = Get.PritezaSettings.PritezaDataPath + @"ProjectTemplates\" + item + @"\" + item + @".vpr";
			items.Add(new ProjectListItem(ControlsStrings.LARGE_2, image, projectFilePath));

			image = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("QuickRoom\\" + "Large3" + ".png")) ;
			item = "Large 3";
			projectFilePath = Get.PritezaSettings.PritezaDataPath + @"ProjectTemplates\" + item + @"\" + item + @".vpr";
			items.Add(new ProjectListItem(ControlsStrings.LARGE_3, image, projectFilePath));

			image = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("QuickRoom\\" + "Medium 1" + ".png")) ;
			// From here on the folder names use "Middle", while the image ids and strings use
			// "Medium".
			item = "Middle 1";
			projectFilePath = Get.PritezaSettings.PritezaDataPath + @"ProjectTemplates\" + item + @"\" + item + @".vpr";
			items.Add(new ProjectListItem(ControlsStrings.MEDIUM_1, image, projectFilePath));

			image = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("QuickRoom\\" + "Medium 2" + ".png")) ;
			item = "Middle 2";
			projectFilePath = Get.PritezaSettings.PritezaDataPath + @"ProjectTemplates\" + item + @"\" + item + @".vpr";
			items.Add(new ProjectListItem(ControlsStrings.MEDIUM_2, image, projectFilePath));

			image = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("QuickRoom\\" + "Medium 3" + ".png")) ;
			item = "Middle 3";
			projectFilePath = Get.PritezaSettings.PritezaDataPath + @"ProjectTemplates\" + item + @"\" + item + @".vpr";
			items.Add(new ProjectListItem(ControlsStrings.MEDIUM_3, image, projectFilePath));

			image = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("QuickRoom\\" + "Small 1" + ".png")) ;
			item = "Small 1";
			projectFilePath = Get.PritezaSettings.PritezaDataPath + @"ProjectTemplates\" + item + @"\" + item + @".vpr";
			items.Add(new ProjectListItem(ControlsStrings.SMALL_1, image, projectFilePath));

			image = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("QuickRoom\\" + "Small 2" + ".png")) ;
			item = "Small 2";
			projectFilePath = Get.PritezaSettings.PritezaDataPath + @"ProjectTemplates\" + item + @"\" + item + @".vpr";
			items.Add(new ProjectListItem(ControlsStrings.SMALL_2, image, projectFilePath));

			m_projectsControl.SetProjectItems(items);
			m_projectsControl.ShowList(1);
			m_projectsControl.SetSelectedProject(0);
		}

		/// <summary>
		/// The main list wins when both return an item. The sample list is only read when the main
		/// list returns null.
		/// </summary>
		internal ProjectListItem GetSelectedProject()
		{
			ProjectListItem item = m_projectsControl.GetSelectedItem();
			if (item == null) item = m_sampleProjectsControl.GetSelectedItem();
			return item;
		}

		public event EventHandler OpenConfigurator = null;
		private void BorderConfigurator_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// The event is raised with a null check, so nothing happens if no one subscribed.
			if (OpenConfigurator != null) OpenConfigurator(this, new EventArgs());
		}

		private void OnProjectsControl_OpenProject(object sender, EventArgs e)
		{
			// Choosing in one list passes -1 to the other list's SetSelectedProject. The selection
			// in the other list must not stay set, because GetSelectedProject would otherwise
			// prefer a stale main-list item.
			if (sender == m_sampleProjectsControl) m_projectsControl.SetSelectedProject(-1);
			if (sender == m_projectsControl) m_sampleProjectsControl.SetSelectedProject(-1);
		}

	}
}
