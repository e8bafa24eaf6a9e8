/*
 * Lets the user choose part lists, a plan configuration and viewpoint pictures, then sends them to
 * the request linked to the main document's project. OnLoad fills the configuration combo box and
 * restores the checkbox states from the project's stored info. OnShown then fills the picture list
 * and sets the request links. The upload button renders the selected pictures on the UI thread,
 * builds an UploadBriraLixsCenterItem, and runs the upload service on a background task. That
 * task's events report progress back through BeginInvoke. The cancel button shares the token
 * source with that task: it cancels a running upload, or hides the form when none is running.
 */
#region 

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Priteza.MiroTo.ProjectBrowser;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Settings;
using Priteza.Framework.Util;
using Priteza.MiroTo;
using System.ComponentModel;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;


#endregion


namespace Priteza.MiroTo.BriraLixsCenter
{
	public partial class UploadingDataToBriraLixCenterForm : Form
	{
		#region Fields

		/// <summary>
		/// The running upload task. The cancel button checks whether it is still running to decide
		/// between cancelling and hiding the form.
		/// </summary>
		private Task m_task;
		/// <summary>
		/// Taken from m_cancellationTokenSource and handed to the upload service. A new pair is
		/// created for each upload.
		/// </summary>
		private CancellationToken m_cancellationToken;
		private CancellationTokenSource m_cancellationTokenSource;
		private bool m_cancelRequested;

		private IContainer components;
		private SeparatedGroupBox m_separetedGroupBoxAnfrageID;
		private SeparatedGroupBox m_separetedGroupBoxPartListSelectItems;
		private AdvancedCheckBox m_checkBoxFliesen;
		private AdvancedCheckBox m_checkBoxSanitar;
		private AdvancedButton m_buttonUploadData;
		private SeparatedGroupBox m_separatedGroupBoxMediaItems;
		private AdvancedCheckBox m_checkBoxARCodeLinkUnd3DLinkErstellen;
		private AdvancedButton m_buttonCancel;
		private Label m_labelWelche_Stucklisten_sollen_exportiert_werden;
		private AdvancedCheckBox m_checkBoxMateriallen;
		private SeparatedGroupBox m_separatedGroupBoxPlansConfigured;
		private Label m_labelWhich_plans_should_be_onfigured;
		private AdvancedComboBox m_comboBoxPlansConfigured;
		private Label m_labelSynchronisations_Details_anzeigen;
		private LinkLabel m_linkLabelAnfrageErstellen;
		private LinkLabel m_linkLabelAnfrage_Suchen_Anzeigen;
		private ProgressBar m_progressBar;
		private Panel m_panelMediaBottom;
		private Panel m_panelMediaTop;
		private Label m_labellhre_letzte_Auswahl_wurde_ubemommem;
		private Label m_labelWelche_Medien_sollen_ubertragen_werden;
		protected ImageListView m_listViewMedia;
		private AdvancedCheckBox m_checkBoxPanorama360AnsichtErstellen;
		private ContextMenuStrip m_contextMenuStrip;
		private ToolStripMenuItem m_menuItemRefreshViewpoint;
		private ToolStripMenuItem m_menuItemOpen;
		private Label m_labelProjectIsNotAssinedInfo;

		#endregion

		#region Constructors

		public UploadingDataToBriraLixCenterForm()
		{
			InitializeComponent();

			this.m_listViewMedia.ImagesLoaded += this.OnlistViewImagesLoaded;
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Switches the request controls on whether the project has a SharedProcessId. A null info
		/// object counts as having none. Without one, the link reads "Anfrage suchen" and both the
		/// create link and the not-assigned hint are shown. With one, the link reads "Anfrage
		/// anzeigen" and both are hidden.
		/// </summary>
		public void RefreshAnfrageIdInControls()
		{
			if (string.IsNullOrEmpty(Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo?.SharedProcessId))
			{
				this.m_linkLabelAnfrage_Suchen_Anzeigen.Text = "Anfrage suchen";
			}
			else
			{
				this.m_linkLabelAnfrage_Suchen_Anzeigen.Text = "Anfrage anzeigen";
			}

			this.m_linkLabelAnfrageErstellen.Visible = string.IsNullOrEmpty(Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo?.SharedProcessId);
			// The hint label is always shown or hidden together with the create link.
			this.m_labelProjectIsNotAssinedInfo.Visible= this.m_linkLabelAnfrageErstellen.Visible;
		}

		#endregion

		#region Private Functions

		/// <summary>
		/// Replaces the designer's items with the XML files in the Configurations folder, followed
		/// by a final "Keine" entry. "Alles" is added up front only when Alles.xml is missing, so
		/// it appears exactly once either way. For example, with Alles.xml and Kunden Ansicht.xml
		/// present and "Kunden Ansicht" stored, the items are [Alles, Kunden Ansicht, Keine] and
		/// index 1 is selected.
		/// </summary>
		private void FillComboBoxConfigurations()
		{
			this.m_comboBoxPlansConfigured.Items.Clear();

			string path = System.IO.Path.Combine(AllUsersDataPaths.OutputDirectoryPath, "Configurations");

			string pathAlle= System.IO.Path.Combine(path, "Alles.xml");

			if (!System.IO.File.Exists(pathAlle))
			{
				this.m_comboBoxPlansConfigured.Items.Add("Alles");
			}

			if (System.IO.Directory.Exists(path))
			{
				string[] files = Directory.GetFiles(path, "*.xml");
				foreach (string file in files)
				{
					string fileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(file);

					this.m_comboBoxPlansConfigured.Items.Add(fileNameWithoutExtension);

					if (Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo != null)
					{
						// Exact, case-sensitive match against the file name without extension. A
						// later match overwrites an earlier selection.
						if (Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SelectedOutputConfiguration == fileNameWithoutExtension)
						{
							this.m_comboBoxPlansConfigured.SelectedIndex = this.m_comboBoxPlansConfigured.Items.Count-1;
						}
					}
				}
			}

			this.m_comboBoxPlansConfigured.Items.Add("Keine");

			if (Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo != null)
			{
				if (Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SelectedOutputConfiguration == "Keine")
				{
					this.m_comboBoxPlansConfigured.SelectedIndex = this.m_comboBoxPlansConfigured.Items.Count - 1;
				}
			}

			// When no stored value matched, or there is no stored info, the first entry is
			// selected, so the combo box is never left without a selection.
			if (this.m_comboBoxPlansConfigured.SelectedIndex == -1)
			{
				this.m_comboBoxPlansConfigured.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Builds the path from the selected display text, whether or not the file exists. "Kunden
		/// Ansicht" gives "&lt;output&gt;\Configurations\Kunden Ansicht.xml". "Keine", or "Alles"
		/// without a file, also yields a path to a file that may not exist. A null selection yields
		/// "...\Configurations\.xml".
		/// </summary>
		private string GetSelectedOutputConfiguration()
		{
			string path = System.IO.Path.Combine(AllUsersDataPaths.OutputDirectoryPath, "Configurations");

			string configurationItem = m_comboBoxPlansConfigured.SelectedItem?.ToString();

			string fullPath=path+"\\"+ configurationItem+".xml";

			return fullPath;
		}

		/// <summary>
		/// Sorts the document's viewpoints into standard views and user views, dropping any that
		/// fit neither. Standard views are listed first, followed by user views. Each item carries
		/// its viewpoint in Tag, which the upload and open actions read back later.
		/// </summary>
		private void FillListPictures()
		{
			this.m_listViewMedia.Items.Clear();

			this.m_listViewMedia.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(100, 100)));
			this.m_listViewMedia.InitStandardImages();

			// Items anlegen
			List<ImageListViewItemProjectMedia> imageListViewImageListViewItemProjectMediaList = new List<ImageListViewItemProjectMedia>();


			List<Viewpoint> userViewpoint = new List<Viewpoint>();

			List<Viewpoint> standartPictureViewpoint = new List<Viewpoint>();

			// Benutzeransichten
			foreach (Viewpoint vp in Get.Document.Viewpoints)
			{
				// The type checks run before the Favorite check, so a standard view marked as
				// favorite still counts as standard.
				if (vp is CatViewFromDoorViewpoint)
				{
					standartPictureViewpoint.Add(vp);
					continue;
				}

				if (vp is FromDoorViewpoint)
				{
					standartPictureViewpoint.Add(vp);
					continue;
				}

				if (vp is TopViewpoint)
				{
					standartPictureViewpoint.Add(vp);
					continue;
				}

				if (vp is SideViewOfBathViewpoint)
				{
					standartPictureViewpoint.Add(vp);
					continue;
				}

				if (vp is SideViewOfToiletViewpoint)
				{
					standartPictureViewpoint.Add(vp);
					continue;
				}

				// benutzeransichten (Favoriten)
				if (vp.Favorite)
				{
					userViewpoint.Add(vp);
					continue;
				}

				// benutzeransichten (ohne Favoriten)
				if (vp is CustomViewpoint)
				{
					userViewpoint.Add(vp);
					continue;
				}
			}

			// kombiniere benutzeransichten, mit standard...
			List<Viewpoint> combinedViewpoint = new List<Viewpoint>();

			combinedViewpoint.AddRange(standartPictureViewpoint);
			combinedViewpoint.AddRange(userViewpoint);

			// Sorting is turned off so the standard-then-user order built below is kept.
			this.m_listViewMedia.Sorting = SortOrder.None;

			foreach (Viewpoint vp in combinedViewpoint)
			{
				if (vp is EmptyViewpoint)
				{
					continue;
				}

				// ignoriere, wenn nicht aktiv
				AutoViewpointEx avp = vp as AutoViewpointEx;
				// Auto viewpoints that are disabled for the current room are left out of the list
				// entirely.
				if (avp != null)
				{
					if (!avp.IsEnabled(Get.CurRoom))
						continue;
				}

				string fileNameViewpoint =
				RenderViewpointsHelper.GetViewpointPictureFileName(vp);

				ImageListViewItemProjectMediaDalvaza item = new ImageListViewItemProjectMediaDalvaza(vp.Description, fileNameViewpoint);

				imageListViewImageListViewItemProjectMediaList.Add(item);

				item.Tag = vp;
				item.SetImageSize(DpiCompensateHelper.CompensateDpi(new Size(256,256)));


				// With no stored info or no stored list, only the standard views start selected.
				// Otherwise an item is selected only when its picture file name, without
				// extension, is in the stored list.
				if(Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo==null||Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SelectedViewpointsRenders==null)
				{
					// select the standard views if no project info
					if (standartPictureViewpoint.Contains(vp))
					{
						item.Selected = true;
					}
				}
				else
				{
				string fileNameViewpointWithoutExtension =
					Path.GetFileNameWithoutExtension(fileNameViewpoint);

					
					item.Selected = Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SelectedViewpointsRenders != null && Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SelectedViewpointsRenders.Contains(fileNameViewpointWithoutExtension);
				}
			}

			// Items are added in one batch after the loop, rather than one at a time.
			this.m_listViewMedia.Items.AddRange(imageListViewImageListViewItemProjectMediaList.ToArray());

			this.m_listViewMedia.Refresh();
		}

		/// <summary>
		/// Fills the combo box before the form is shown. Each checkbox is first set to checked,
		/// then overridden only by a stored value that HasValue, so a missing setting keeps the box
		/// checked.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// A failure to load the icon is ignored, so the form still opens.
			try
			{
				this.Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
			}
			catch (Exception)
			{
			}

			this.FillComboBoxConfigurations();

			m_listViewMedia.BorderStyle = BorderStyle.None;

			Get.SkinManager.SkinThemeChanged += new EventHandler(OnSkinThemeChanged);

			m_checkBoxARCodeLinkUnd3DLinkErstellen.Checked = true;
			m_checkBoxPanorama360AnsichtErstellen.Checked = true;

			m_checkBoxFliesen.Checked = true;
			m_checkBoxSanitar.Checked = true;
			m_checkBoxMateriallen.Checked = true;

			if(Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo!=null)
			{
				if (Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.AR_Link.HasValue)
				{
					m_checkBoxARCodeLinkUnd3DLinkErstellen.Checked = Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.AR_Link.Value;
				}
				if(Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.Panorama_Link.HasValue)
				{
					m_checkBoxPanorama360AnsichtErstellen.Checked = Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.Panorama_Link.Value;
				}
				if (Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SelectedOutputTiles.HasValue)
				{
					m_checkBoxFliesen.Checked = Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SelectedOutputTiles.Value;
				}
				if (Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SelectedOutputSanitary.HasValue)
				{
					m_checkBoxSanitar.Checked = Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SelectedOutputSanitary.Value;
				}
				if(Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SelectedOutputMaterials.HasValue)
				{
					m_checkBoxMateriallen.Checked = Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SelectedOutputMaterials.Value;
				}
			}
		}

		/// <summary>
		/// Filling the picture list here rather than in OnLoad means it is rebuilt each time the
		/// form is shown. It also resets the upload controls to their idle state and applies the
		/// orange accent, overriding the designer colours.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			this.FillListPictures();

			this.RefreshAnfrageIdInControls();

			Color customOrange = System.Drawing.Color.FromArgb(232, 100, 30);

			m_labelSynchronisations_Details_anzeigen.ForeColor=customOrange;

			m_linkLabelAnfrage_Suchen_Anzeigen.LinkColor=customOrange;
			m_linkLabelAnfrageErstellen.LinkColor = customOrange;
			m_buttonUploadData.ForeColor=customOrange;
			m_buttonUploadData.Enabled = true;
			m_progressBar.Visible=false;
			m_labelSynchronisations_Details_anzeigen.Visible = false;
		}

		private void OnSkinThemeChanged(object sender, EventArgs e)
		{
			m_listViewMedia.BorderStyle = BorderStyle.None;
		}

		public void OnlistViewImagesLoaded(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Hiding the form clears the cancel flag, so the next showing starts without it.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			if (!Visible)
				m_cancelRequested = false;
		}

		/// <summary>
		/// Only exceptions raised before the background task starts land in this catch. A failure
		/// inside Task.Run is stored in m_task instead. The catch restores the same idle state as
		/// OnUploadFinished.
		/// </summary>
		private void m_buttonUploadData_Click(object sender, EventArgs e)
		{
			using (WaitCursor waitCursor = new WaitCursor())
			{
				try
				{
					this.UploadAndCreatePlanCopy();
				}
				catch (Exception ex)
				{
					this.m_buttonUploadData.Enabled = true;
					this.m_progressBar.Visible = false;
					this.m_labelSynchronisations_Details_anzeigen.Visible = false;

					ErrorManager.Report("UploadingDataToBriraLixCenterForm::OnButtonUploadData_Click ", ex);

					PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error);
				}
			}
		}

		/// <summary>
		/// Sends the chosen part lists and viewpoint pictures to the request of the project. The
		/// pictures of the selected viewpoints are rendered first where they are missing.
		/// </summary>
		private void UploadAndCreatePlanCopy()
		{
			// Without a SharedProcessId a message is shown and nothing is rendered or uploaded.
			// The controls stay idle.
			var info = Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo;
			if (string.IsNullOrEmpty(info?.SharedProcessId))
			{
				PritezaMessageBox.Show(this, "Mit diesem Projekt ist aktuell keine Anfrage zugewiesen. Bitte verknüpfen Sie eine neue oder bestehende Anfrage über das Beratungscenter.", PritezaMessageBoxTypes.Info);
				return;
			}
			var settings = BriraLixCenterSettings.LoadBeratungCenterSettings(true);
			// The selected items are taken once. The same snapshot is used both for rendering and
			// for MediaFiles.
			var selectedItems = this.m_listViewMedia.SelectedItems.ToList();
			// Rendering runs synchronously on the UI thread, before any control is disabled and
			// before the task starts.
			RenderViewpointsHelper.RenderViewpoits(selectedItems, settings.GetRenderResolution(), false);
			// MediaFiles keeps only items whose Tag is a Viewpoint and whose picture file exists
			// on disk, so a picture that was not produced is silently left out.
			var uploadData = new UploadBriraLixsCenterItem
			{
				SharedProcessId = info.SharedProcessId,
				ProjectName = Get.Document.FileName,
				ProjectId = Get.DocumentManager.GetProjectID(),
				IncludeOutputTiles = this.m_checkBoxFliesen.Checked,
				IncludeOutputSanitary = this.m_checkBoxSanitar.Checked,
				IncludeOutputMaterials = this.m_checkBoxMateriallen.Checked,
				PlaneSollenKonfiguriert = GetSelectedOutputConfiguration(),
				MediaFiles = selectedItems.Select(item => item.Tag).OfType<Viewpoint>().Select(RenderViewpointsHelper.GetViewpointPictureFileName).Where(File.Exists).ToList()
			};

			// The upload button stays disabled until OnUploadFinished or the catch in the click
			// handler enables it again, which prevents a second concurrent upload.
			this.m_buttonUploadData.Enabled = false;
			this.m_progressBar.Visible = true;
			this.m_labelSynchronisations_Details_anzeigen.Visible = true;
			m_cancellationTokenSource = new CancellationTokenSource();
			m_cancellationToken = m_cancellationTokenSource.Token;
			// The service raises its events from the background thread, which is why every handler
			// below marshals through BeginInvoke. The service is disposed once UploadingData
			// completes or throws.
			m_task = Task.Run(async () =>
			{
				using (var service = new UploadDalvazaService(settings))
				{
					service.UploadProcessingEvent += OnUploadProcessing;
					service.UpdateProgressBarEvent += Service_UpdateProgressBarEvent;
					service.UploadFinishedEvent += OnUploadFinished;
					await service.UploadingData(uploadData, this, m_cancellationToken).ConfigureAwait(false);
				}
			});
		}

		/// <summary>
		/// While the task is running, this only signals cancellation and leaves the form open. The
		/// controls return to idle only when the service raises its finish event. Once the task has
		/// completed, or if none was ever started, the form is hidden rather than closed.
		/// </summary>
		private void m_buttonCancel_Click(object sender, EventArgs e)
		{
			if (m_task != null && !m_task.IsCompleted)
			{
				m_cancellationTokenSource?.Cancel();
			}
			else
			{
				Hide();
			}
		}

		/// <summary>
		/// Switches the bar to marquee style for stretches where the service reports no measurable
		/// progress.
		/// </summary>
		private void OnUploadProcessing(object o, EventArgs ea)
		{
			this.m_progressBar.BeginInvoke(new Action(() =>
			{
				this.m_progressBar.Style = ProgressBarStyle.Marquee;
			}));
		}

		/// <summary>
		/// Restores the idle state on the UI thread. This mirrors the catch block in the upload
		/// click handler.
		/// </summary>
		private void OnUploadFinished(object sender, EventArgs e)
		{
			this.BeginInvoke(new Action(() =>
			{
				this.m_buttonUploadData.Enabled = true;
				this.m_progressBar.Visible = false;
				this.m_labelSynchronisations_Details_anzeigen.Visible = false;

			}));
		}

		/// <summary>
		/// Values outside Minimum..Maximum are ignored because setting Value out of range throws.
		/// With the default 0..100, e=40 switches the bar to blocks showing 40, while e=150 leaves
		/// both the style and the value unchanged.
		/// </summary>
		private void Service_UpdateProgressBarEvent(object o, int e)
		{
			this.m_progressBar.BeginInvoke(new Action(() =>
			{
				if (e >= this.m_progressBar.Minimum && e <= this.m_progressBar.Maximum)
				{
					this.m_progressBar.Style = ProgressBarStyle.Blocks;

					this.m_progressBar.Value = e;
				}
			}));
		}

		private void m_listViewMedia_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Rendering with true is the only path here that passes that flag. Each selected thumbnail
		/// is then refreshed so the list shows the new picture.
		/// </summary>
		private void MenuItemRefreshViewpoint_Click(object sender, EventArgs e)
		{
			if (this.m_listViewMedia.SelectedItems.Count > 0)
			{
				using (WaitCursor waitCursor = new WaitCursor())
				{
					BriraLixCenterSettings settings = BriraLixCenterSettings.LoadBeratungCenterSettings();

					RenderViewpointsHelper.RenderViewpoits(this.m_listViewMedia.SelectedItems.ToList(),settings.GetRenderResolution(),true);

					foreach (ImageListViewItem item in this.m_listViewMedia.SelectedItems)
					{
						this.m_listViewMedia.RefreshSingleItem(item);
					}
				}
			}
		}

		private void MenuItemOpen_Click(object sender, EventArgs e)
		{
			using (WaitCursor waitCursor = new WaitCursor())
			{
				this.OpenItem();
			}
		}

		private void m_listViewMedia_DoubleClick(object sender, EventArgs e)
		{
			using (WaitCursor waitCursor = new WaitCursor())
			{
				this.OpenItem();
			}
		}

		/// <summary>
		/// Renders the selected pictures, then opens the media viewer on their file names, starting
		/// at the first one. Items whose Tag is not a Viewpoint are skipped, and the viewer opens
		/// only if at least one file name remains. All selected thumbnails are refreshed
		/// afterwards.
		/// </summary>
		private void OpenItem()
		{
			if (this.m_listViewMedia.SelectedItems.Count > 0)
			{
				BriraLixCenterSettings settings = BriraLixCenterSettings.LoadBeratungCenterSettings();

				RenderViewpointsHelper.RenderViewpoits(this.m_listViewMedia.SelectedItems.ToList(), 
					settings.GetRenderResolution(),false);


				ArrayList arrayList = new ArrayList();

				foreach (ImageListViewItem item in this.m_listViewMedia.SelectedItems)
				{
					Viewpoint vp = item.Tag as Viewpoint;
					if (vp == null)
						continue;

					string fileNameViewpoint =
						RenderViewpointsHelper.GetViewpointPictureFileName(vp);
					arrayList.Add(fileNameViewpoint);
				}

				if (arrayList.Count > 0)
				{
					SystemDialogController.Instance.MediaView.Init(arrayList, arrayList[0].ToString(), false);

					SystemDialogController.Instance.MediaView.ShowDialog(this);
				}

				foreach (ImageListViewItem item in this.m_listViewMedia.SelectedItems)
				{
					this.m_listViewMedia.RefreshSingleItem(item);
				}
			}
		}

		/// <summary>
		/// Wired to the "Anfrage erstellen" link and opens BC_Anfrage_Erstellen_Url through the
		/// shell. Any failure, including a settings load error, is shown to the user rather than
		/// thrown.
		/// </summary>
		private void linkLabelAnfrageSuchen_Click(object sender, EventArgs e)
		{
			try
			{
				BriraLixCenterSettings settings = BriraLixCenterSettings.LoadBeratungCenterSettings();

				ProcessStartInfo processStartInfo = new ProcessStartInfo(settings.BC_Anfrage_Erstellen_Url);

				Process.Start(processStartInfo);
			}
			catch (Exception ex)
			{
				PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error);
			}
		}

		private void linkLabelAnfrageAnzeigen_Click(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				BriraLixCenterSettings settings = BriraLixCenterSettings.LoadBeratungCenterSettings();

				var url = settings.BC_Anfrage_Suchen_Url;
				if (!string.IsNullOrEmpty(Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo?.SharedProcessId))
				{
					url = settings.BC_Anfrage_Details_Url;

					if (url.EndsWith("/"))
					{
						url += Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo?.SharedProcessId;
					}
					else
					{
						url = url + "/" + Get.DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo?.SharedProcessId;
					}
				}


				ProcessStartInfo processStartInfo = new ProcessStartInfo(url);

				Process.Start(processStartInfo);
			}
			catch (Exception ex)
			{
				PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error);
			}
		}

		#endregion

		#region Designer

		/// <summary>
		/// Disposes the designer container, which owns the group boxes and the context menu created
		/// with it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The combo box items set here are replaced in OnLoad. The form's Cancel button is
		/// m_buttonCancel, so Escape triggers its click handler. The request box is docked at the
		/// top, the part-list and plan boxes at the bottom, and the media box fills the remaining
		/// space, so the media list is the part that grows or shrinks when the form is resized.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_separetedGroupBoxAnfrageID = new SeparatedGroupBox(this.components);
			this.m_labelProjectIsNotAssinedInfo = new Label();
			this.m_linkLabelAnfrageErstellen = new LinkLabel();
			this.m_linkLabelAnfrage_Suchen_Anzeigen = new LinkLabel();
			this.m_separetedGroupBoxPartListSelectItems = new SeparatedGroupBox(this.components);
			this.m_progressBar = new ProgressBar();
			this.m_labelSynchronisations_Details_anzeigen = new Label();
			this.m_labelWelche_Stucklisten_sollen_exportiert_werden = new Label();
			this.m_checkBoxMateriallen = new AdvancedCheckBox();
			this.m_buttonCancel = new AdvancedButton();
			this.m_checkBoxFliesen = new AdvancedCheckBox();
			this.m_checkBoxSanitar = new AdvancedCheckBox();
			this.m_buttonUploadData = new AdvancedButton();
			this.m_separatedGroupBoxMediaItems = new SeparatedGroupBox(this.components);
			this.m_listViewMedia = new ImageListView();
			this.m_contextMenuStrip = new ContextMenuStrip(this.components);
			this.m_menuItemRefreshViewpoint = new AdvancedToolStripMenuItem();
			this.m_menuItemOpen = new AdvancedToolStripMenuItem();
			this.m_panelMediaBottom = new Panel();
			this.m_checkBoxPanorama360AnsichtErstellen = new AdvancedCheckBox();
			this.m_checkBoxARCodeLinkUnd3DLinkErstellen = new AdvancedCheckBox();
			this.m_panelMediaTop = new Panel();
			this.m_labellhre_letzte_Auswahl_wurde_ubemommem = new Label();
			this.m_labelWelche_Medien_sollen_ubertragen_werden = new Label();
			this.m_separatedGroupBoxPlansConfigured = new SeparatedGroupBox(this.components);
			this.m_comboBoxPlansConfigured = new AdvancedComboBox();
			this.m_labelWhich_plans_should_be_onfigured = new Label();
			this.m_separetedGroupBoxAnfrageID.SuspendLayout();
			this.m_separetedGroupBoxPartListSelectItems.SuspendLayout();
			this.m_separatedGroupBoxMediaItems.SuspendLayout();
			this.m_contextMenuStrip.SuspendLayout();
			this.m_panelMediaBottom.SuspendLayout();
			this.m_panelMediaTop.SuspendLayout();
			this.m_separatedGroupBoxPlansConfigured.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_separetedGroupBoxAnfrageID
			// 
			this.m_separetedGroupBoxAnfrageID.BackColor = Color.FromArgb(250, 250, 250);
			this.m_separetedGroupBoxAnfrageID.BoldHeader = true;
			this.m_separetedGroupBoxAnfrageID.BottomBorderImage = null;
			this.m_separetedGroupBoxAnfrageID.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
			this.m_separetedGroupBoxAnfrageID.Checked = false;
			this.m_separetedGroupBoxAnfrageID.Controls.Add(this.m_labelProjectIsNotAssinedInfo);
			this.m_separetedGroupBoxAnfrageID.Controls.Add(this.m_linkLabelAnfrageErstellen);
			this.m_separetedGroupBoxAnfrageID.Controls.Add(this.m_linkLabelAnfrage_Suchen_Anzeigen);
			this.m_separetedGroupBoxAnfrageID.Dock = DockStyle.Top;
			this.m_separetedGroupBoxAnfrageID.DrawLeftLine = false;
			this.m_separetedGroupBoxAnfrageID.Location = new Point(0, 0);
			this.m_separetedGroupBoxAnfrageID.Name = "m_separetedGroupBoxAnfrageID";
			this.m_separetedGroupBoxAnfrageID.Size = new Size(551, 66);
			this.m_separetedGroupBoxAnfrageID.TabIndex = 3;
			this.m_separetedGroupBoxAnfrageID.TabStop = false;
			this.m_separetedGroupBoxAnfrageID.TextLocationX = 180;
			this.m_separetedGroupBoxAnfrageID.TextLocationY = 56;
			this.m_separetedGroupBoxAnfrageID.TopBorderImage = null;
			this.m_separetedGroupBoxAnfrageID.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
			this.m_separetedGroupBoxAnfrageID.VisibleCheckbox = false;
			// 
			// m_labelProjectIsNotAssinedInfo
			// 
			this.m_labelProjectIsNotAssinedInfo.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.m_labelProjectIsNotAssinedInfo.Location = new Point(297, 4);
			this.m_labelProjectIsNotAssinedInfo.Margin = new Padding(2, 0, 2, 0);
			this.m_labelProjectIsNotAssinedInfo.Name = "m_labelProjectIsNotAssinedInfo";
			this.m_labelProjectIsNotAssinedInfo.Size = new Size(248, 59);
			this.m_labelProjectIsNotAssinedInfo.TabIndex = 22;
			this.m_labelProjectIsNotAssinedInfo.Text = "Diesem Projekt ist aktuell keine Anfrage zugewiesen. Bitte verknüpfen Sie eine neue oder bestehende Anfrage über das Beratungscenter.";
			this.m_labelProjectIsNotAssinedInfo.TextAlign = ContentAlignment.MiddleLeft;
			this.m_labelProjectIsNotAssinedInfo.Visible = false;
			// 
			// m_linkLabelAnfrageErstellen
			// 
			this.m_linkLabelAnfrageErstellen.AutoSize = true;
			this.m_linkLabelAnfrageErstellen.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.m_linkLabelAnfrageErstellen.LinkColor = Color.Gray;
			this.m_linkLabelAnfrageErstellen.Location = new Point(165, 26);
			this.m_linkLabelAnfrageErstellen.Margin = new Padding(2, 0, 2, 0);
			this.m_linkLabelAnfrageErstellen.Name = "m_linkLabelAnfrageErstellen";
			this.m_linkLabelAnfrageErstellen.Size = new Size(103, 13);
			this.m_linkLabelAnfrageErstellen.TabIndex = 21;
			this.m_linkLabelAnfrageErstellen.TabStop = true;
			this.m_linkLabelAnfrageErstellen.Text = "Anfrage erstellen";
			this.m_linkLabelAnfrageErstellen.Visible = false;
			this.m_linkLabelAnfrageErstellen.Click += new EventHandler(this.linkLabelAnfrageSuchen_Click);
			// 
			// m_linkLabelAnfrage_Suchen_Anzeigen
			// 
			this.m_linkLabelAnfrage_Suchen_Anzeigen.AutoSize = true;
			this.m_linkLabelAnfrage_Suchen_Anzeigen.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.m_linkLabelAnfrage_Suchen_Anzeigen.LinkColor = Color.FromArgb(255, 128, 0);
			this.m_linkLabelAnfrage_Suchen_Anzeigen.Location = new Point(22, 26);
			this.m_linkLabelAnfrage_Suchen_Anzeigen.Margin = new Padding(2, 0, 2, 0);
			this.m_linkLabelAnfrage_Suchen_Anzeigen.Name = "m_linkLabelAnfrage_Suchen_Anzeigen";
			this.m_linkLabelAnfrage_Suchen_Anzeigen.Size = new Size(96, 13);
			this.m_linkLabelAnfrage_Suchen_Anzeigen.TabIndex = 19;
			this.m_linkLabelAnfrage_Suchen_Anzeigen.TabStop = true;
			this.m_linkLabelAnfrage_Suchen_Anzeigen.Text = "Anfrage suchen";
			this.m_linkLabelAnfrage_Suchen_Anzeigen.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelAnfrageAnzeigen_Click);
			// 
			// m_separetedGroupBoxPartListSelectItems
			// 
			this.m_separetedGroupBoxPartListSelectItems.BackColor = Color.FromArgb(250, 250, 250);
			this.m_separetedGroupBoxPartListSelectItems.BoldHeader = true;
			this.m_separetedGroupBoxPartListSelectItems.BottomBorderImage = null;
			this.m_separetedGroupBoxPartListSelectItems.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
			this.m_separetedGroupBoxPartListSelectItems.Checked = false;
			this.m_separetedGroupBoxPartListSelectItems.Controls.Add(this.m_progressBar);
			this.m_separetedGroupBoxPartListSelectItems.Controls.Add(this.m_labelSynchronisations_Details_anzeigen);
			this.m_separetedGroupBoxPartListSelectItems.Controls.Add(this.m_labelWelche_Stucklisten_sollen_exportiert_werden);
			this.m_separetedGroupBoxPartListSelectItems.Controls.Add(this.m_checkBoxMateriallen);
			this.m_separetedGroupBoxPartListSelectItems.Controls.Add(this.m_buttonCancel);
			this.m_separetedGroupBoxPartListSelectItems.Controls.Add(this.m_checkBoxFliesen);
			this.m_separetedGroupBoxPartListSelectItems.Controls.Add(this.m_checkBoxSanitar);
			this.m_separetedGroupBoxPartListSelectItems.Controls.Add(this.m_buttonUploadData);
			this.m_separetedGroupBoxPartListSelectItems.Dock = DockStyle.Bottom;
			this.m_separetedGroupBoxPartListSelectItems.DrawLeftLine = false;
			this.m_separetedGroupBoxPartListSelectItems.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.m_separetedGroupBoxPartListSelectItems.Location = new Point(0, 447);
			this.m_separetedGroupBoxPartListSelectItems.Name = "m_separetedGroupBoxPartListSelectItems";
			this.m_separetedGroupBoxPartListSelectItems.Size = new Size(551, 232);
			this.m_separetedGroupBoxPartListSelectItems.TabIndex = 15;
			this.m_separetedGroupBoxPartListSelectItems.TabStop = false;
			this.m_separetedGroupBoxPartListSelectItems.TextLocationX = 360;
			this.m_separetedGroupBoxPartListSelectItems.TextLocationY = 10;
			this.m_separetedGroupBoxPartListSelectItems.TopBorderImage = null;
			this.m_separetedGroupBoxPartListSelectItems.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
			this.m_separetedGroupBoxPartListSelectItems.VisibleCheckbox = false;
			// 
			// m_progressBar
			// 
			this.m_progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.m_progressBar.Location = new Point(24, 141);
			this.m_progressBar.Margin = new Padding(2);
			this.m_progressBar.Name = "m_progressBar";
			this.m_progressBar.Size = new Size(509, 5);
			this.m_progressBar.TabIndex = 19;
			this.m_progressBar.Visible = false;
			// 
			// m_labelSynchronisations_Details_anzeigen
			// 
			this.m_labelSynchronisations_Details_anzeigen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.m_labelSynchronisations_Details_anzeigen.AutoSize = true;
			this.m_labelSynchronisations_Details_anzeigen.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.m_labelSynchronisations_Details_anzeigen.ForeColor = Color.FromArgb(255, 128, 0);
			this.m_labelSynchronisations_Details_anzeigen.Location = new Point(21, 119);
			this.m_labelSynchronisations_Details_anzeigen.Margin = new Padding(2, 0, 2, 0);
			this.m_labelSynchronisations_Details_anzeigen.Name = "m_labelSynchronisations_Details_anzeigen";
			this.m_labelSynchronisations_Details_anzeigen.Size = new Size(229, 15);
			this.m_labelSynchronisations_Details_anzeigen.TabIndex = 18;
			this.m_labelSynchronisations_Details_anzeigen.Text = "Synchronisations-Details anzeigen";
			// 
			// m_labelWelche_Stucklisten_sollen_exportiert_werden
			// 
			this.m_labelWelche_Stucklisten_sollen_exportiert_werden.AutoSize = true;
			this.m_labelWelche_Stucklisten_sollen_exportiert_werden.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.m_labelWelche_Stucklisten_sollen_exportiert_werden.Location = new Point(22, 15);
			this.m_labelWelche_Stucklisten_sollen_exportiert_werden.Margin = new Padding(2, 0, 2, 0);
			this.m_labelWelche_Stucklisten_sollen_exportiert_werden.Name = "m_labelWelche_Stucklisten_sollen_exportiert_werden";
			this.m_labelWelche_Stucklisten_sollen_exportiert_werden.Size = new Size(219, 13);
			this.m_labelWelche_Stucklisten_sollen_exportiert_werden.TabIndex = 17;
			this.m_labelWelche_Stucklisten_sollen_exportiert_werden.Text = "Welche Stücklisten sollen exportiert werden?";
			// 
			// m_checkBoxMateriallen
			// 
			this.m_checkBoxMateriallen.AutoSize = true;
			this.m_checkBoxMateriallen.Checked = true;
			this.m_checkBoxMateriallen.CheckState = CheckState.Checked;
			this.m_checkBoxMateriallen.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.m_checkBoxMateriallen.Location = new Point(22, 86);
			this.m_checkBoxMateriallen.Name = "m_checkBoxMateriallen";
			this.m_checkBoxMateriallen.Size = new Size(75, 17);
			this.m_checkBoxMateriallen.TabIndex = 16;
			this.m_checkBoxMateriallen.Text = "Materialen";
			this.m_checkBoxMateriallen.UseVisualStyleBackColor = true;
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.ActiveTextColor = false;
			this.m_buttonCancel.AdvancedMode = false;
			this.m_buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.m_buttonCancel.AutoCheck = false;
			this.m_buttonCancel.AutoScaleIcon = false;
			this.m_buttonCancel.BackColor = Color.Transparent;
			this.m_buttonCancel.BackColorGradient = Color.White;
			this.m_buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_buttonCancel.BorderStyleLeft = BorderStyles.None;
			this.m_buttonCancel.BorderStyleRight = BorderStyles.None;
			this.m_buttonCancel.BottomColorGradient = Color.Empty;
			this.m_buttonCancel.Checked = false;
			this.m_buttonCancel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonCancel.Description = "";
			this.m_buttonCancel.DialogResult = DialogResult.Cancel;
			this.m_buttonCancel.DisabledIcon = null;
			this.m_buttonCancel.FlatStyle = FlatStyle.Popup;
			this.m_buttonCancel.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_buttonCancel.Icon = null;
			this.m_buttonCancel.IconMouseDown = null;
			this.m_buttonCancel.IconMouseOver = null;
			this.m_buttonCancel.Id = null;
			this.m_buttonCancel.IgnoreSkin = false;
			this.m_buttonCancel.Location = new Point(217, 173);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.OneLine = false;
			this.m_buttonCancel.Orientation = Orientation.Horizontal;
			this.m_buttonCancel.ShowDialogIndicator = false;
			this.m_buttonCancel.ShowMenuIndicator = false;
			this.m_buttonCancel.ShowSettingsIndicator = false;
			this.m_buttonCancel.Size = new Size(141, 36);
			this.m_buttonCancel.Style = ButtonStyles.Flat;
			this.m_buttonCancel.TabIndex = 15;
			this.m_buttonCancel.Text = "Abbrechen";
			this.m_buttonCancel.TextAntiAlias = false;
			this.m_buttonCancel.TextOffset = 0;
			this.m_buttonCancel.UseOverline = false;
			this.m_buttonCancel.UseRightLine = false;
			this.m_buttonCancel.UseVisualStyleBackColor = false;
			this.m_buttonCancel.Click += new EventHandler(this.m_buttonCancel_Click);
			// 
			// m_checkBoxFliesen
			// 
			this.m_checkBoxFliesen.AutoSize = true;
			this.m_checkBoxFliesen.Checked = true;
			this.m_checkBoxFliesen.CheckState = CheckState.Checked;
			this.m_checkBoxFliesen.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.m_checkBoxFliesen.Location = new Point(22, 38);
			this.m_checkBoxFliesen.Name = "m_checkBoxFliesen";
			this.m_checkBoxFliesen.Size = new Size(59, 17);
			this.m_checkBoxFliesen.TabIndex = 10;
			this.m_checkBoxFliesen.Text = "Fliesen";
			this.m_checkBoxFliesen.UseVisualStyleBackColor = true;
			// 
			// m_checkBoxSanitar
			// 
			this.m_checkBoxSanitar.AutoSize = true;
			this.m_checkBoxSanitar.Checked = true;
			this.m_checkBoxSanitar.CheckState = CheckState.Checked;
			this.m_checkBoxSanitar.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.m_checkBoxSanitar.Location = new Point(22, 62);
			this.m_checkBoxSanitar.Name = "m_checkBoxSanitar";
			this.m_checkBoxSanitar.Size = new Size(59, 17);
			this.m_checkBoxSanitar.TabIndex = 10;
			this.m_checkBoxSanitar.Text = "Sanitär";
			this.m_checkBoxSanitar.UseVisualStyleBackColor = true;
			// 
			// m_buttonUploadData
			// 
			this.m_buttonUploadData.ActiveTextColor = false;
			this.m_buttonUploadData.AdvancedMode = false;
			this.m_buttonUploadData.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.m_buttonUploadData.AutoCheck = false;
			this.m_buttonUploadData.AutoScaleIcon = false;
			this.m_buttonUploadData.BackColor = Color.Transparent;
			this.m_buttonUploadData.BackColorGradient = Color.White;
			this.m_buttonUploadData.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_buttonUploadData.BorderStyleLeft = BorderStyles.None;
			this.m_buttonUploadData.BorderStyleRight = BorderStyles.None;
			this.m_buttonUploadData.BottomColorGradient = Color.Empty;
			this.m_buttonUploadData.Checked = false;
			this.m_buttonUploadData.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonUploadData.Description = "";
			this.m_buttonUploadData.DisabledIcon = null;
			this.m_buttonUploadData.FlatStyle = FlatStyle.Popup;
			this.m_buttonUploadData.ForeColor = Color.FromArgb(255, 125, 0);
			this.m_buttonUploadData.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_buttonUploadData.Icon = null;
			this.m_buttonUploadData.IconMouseDown = null;
			this.m_buttonUploadData.IconMouseOver = null;
			this.m_buttonUploadData.Id = null;
			this.m_buttonUploadData.IgnoreSkin = false;
			this.m_buttonUploadData.Location = new Point(370, 173);
			this.m_buttonUploadData.Name = "m_buttonUploadData";
			this.m_buttonUploadData.OneLine = false;
			this.m_buttonUploadData.Orientation = Orientation.Horizontal;
			this.m_buttonUploadData.ShowDialogIndicator = false;
			this.m_buttonUploadData.ShowMenuIndicator = false;
			this.m_buttonUploadData.ShowSettingsIndicator = false;
			this.m_buttonUploadData.Size = new Size(165, 36);
			this.m_buttonUploadData.Style = ButtonStyles.Flat;
			this.m_buttonUploadData.TabIndex = 14;
			this.m_buttonUploadData.Text = "Planung exportieren";
			this.m_buttonUploadData.TextAntiAlias = false;
			this.m_buttonUploadData.TextOffset = 0;
			this.m_buttonUploadData.UseOverline = false;
			this.m_buttonUploadData.UseRightLine = false;
			this.m_buttonUploadData.UseVisualStyleBackColor = false;
			this.m_buttonUploadData.Click += new EventHandler(this.m_buttonUploadData_Click);
			// 
			// m_separatedGroupBoxMediaItems
			// 
			this.m_separatedGroupBoxMediaItems.BackColor = Color.FromArgb(250, 250, 250);
			this.m_separatedGroupBoxMediaItems.BoldHeader = true;
			this.m_separatedGroupBoxMediaItems.BottomBorderImage = null;
			this.m_separatedGroupBoxMediaItems.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
			this.m_separatedGroupBoxMediaItems.Checked = false;
			this.m_separatedGroupBoxMediaItems.Controls.Add(this.m_listViewMedia);
			this.m_separatedGroupBoxMediaItems.Controls.Add(this.m_panelMediaBottom);
			this.m_separatedGroupBoxMediaItems.Controls.Add(this.m_panelMediaTop);
			this.m_separatedGroupBoxMediaItems.Dock = DockStyle.Fill;
			this.m_separatedGroupBoxMediaItems.DrawLeftLine = false;
			this.m_separatedGroupBoxMediaItems.Location = new Point(0, 66);
			this.m_separatedGroupBoxMediaItems.Name = "m_separatedGroupBoxMediaItems";
			this.m_separatedGroupBoxMediaItems.Size = new Size(551, 296);
			this.m_separatedGroupBoxMediaItems.TabIndex = 16;
			this.m_separatedGroupBoxMediaItems.TabStop = false;
			this.m_separatedGroupBoxMediaItems.TextLocationX = 360;
			this.m_separatedGroupBoxMediaItems.TextLocationY = 10;
			this.m_separatedGroupBoxMediaItems.TopBorderImage = null;
			this.m_separatedGroupBoxMediaItems.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
			this.m_separatedGroupBoxMediaItems.VisibleCheckbox = false;
			// 
			// m_listViewMedia
			// 
			this.m_listViewMedia.Alignment = ListViewAlignment.Top;
			this.m_listViewMedia.AllowColumnReorder = false;
			this.m_listViewMedia.AllowDrop = true;
			this.m_listViewMedia.AscendingSortedImg = null;
			this.m_listViewMedia.AutoFocusWhileDragItem = false;
			this.m_listViewMedia.BorderStyle = BorderStyle.Fixed3D;
			this.m_listViewMedia.CellSelectionColor = Color.FromArgb(235, 93, 11);
			this.m_listViewMedia.ContextMenuStrip = this.m_contextMenuStrip;
			this.m_listViewMedia.CorruptImg = null;
			this.m_listViewMedia.DescendingSortedImg = null;
			this.m_listViewMedia.Dock = DockStyle.Fill;
			this.m_listViewMedia.EditMode = true;
			this.m_listViewMedia.FullRowSelect = true;
			this.m_listViewMedia.HideSelectionAdvanced = true;
			this.m_listViewMedia.IsLastColumnFill = true;
			this.m_listViewMedia.LabelEdit = false;
			this.m_listViewMedia.LoadingImg = null;
			this.m_listViewMedia.Location = new Point(3, 59);
			this.m_listViewMedia.MultiSelect = true;
			this.m_listViewMedia.NAImg = null;
			this.m_listViewMedia.Name = "m_listViewMedia";
			this.m_listViewMedia.OverrideZoomingOnMouseWheel = false;
			this.m_listViewMedia.RowSelectionColor = Color.FromArgb(235, 235, 235);
			this.m_listViewMedia.ShowProgressBar = true;
			this.m_listViewMedia.Size = new Size(545, 160);
			this.m_listViewMedia.SizeImageOfBothMode = new Size(150, 150);
			this.m_listViewMedia.Sorted = SortOrder.None;
			this.m_listViewMedia.SortedColumn = -1;
			this.m_listViewMedia.Sorting = SortOrder.None;
			this.m_listViewMedia.TabIndex = 13;
			this.m_listViewMedia.ViewMode = ImageListViewMode.LargeIcon;
			this.m_listViewMedia.SelectedIndexChanged += new EventHandler(this.m_listViewMedia_SelectedIndexChanged);
			this.m_listViewMedia.DoubleClick += new EventHandler(this.m_listViewMedia_DoubleClick);
			// 
			// m_contextMenuStrip
			// 
			this.m_contextMenuStrip.ImageScalingSize = new Size(32, 32);
			this.m_contextMenuStrip.Items.AddRange(new ToolStripItem[] {
			this.m_menuItemRefreshViewpoint,
			this.m_menuItemOpen});
			this.m_contextMenuStrip.Name = "m_contextMenuStrip";
			this.m_contextMenuStrip.Size = new Size(114, 48);
			// 
			// m_menuItemRefreshViewpoint
			// 
			this.m_menuItemRefreshViewpoint.Name = "m_menuItemRefreshViewpoint";
			this.m_menuItemRefreshViewpoint.Size = new Size(113, 22);
			this.m_menuItemRefreshViewpoint.Text = "Refresh";
			this.m_menuItemRefreshViewpoint.Click += new EventHandler(this.MenuItemRefreshViewpoint_Click);
			// 
			// m_menuItemOpen
			// 
			this.m_menuItemOpen.Name = "m_menuItemOpen";
			this.m_menuItemOpen.Size = new Size(113, 22);
			this.m_menuItemOpen.Text = "Open";
			this.m_menuItemOpen.Click += new EventHandler(this.MenuItemOpen_Click);
			// 
			// m_panelMediaBottom
			// 
			this.m_panelMediaBottom.Controls.Add(this.m_checkBoxPanorama360AnsichtErstellen);
			this.m_panelMediaBottom.Controls.Add(this.m_checkBoxARCodeLinkUnd3DLinkErstellen);
			this.m_panelMediaBottom.Dock = DockStyle.Bottom;
			this.m_panelMediaBottom.Location = new Point(3, 219);
			this.m_panelMediaBottom.Margin = new Padding(2);
			this.m_panelMediaBottom.Name = "m_panelMediaBottom";
			this.m_panelMediaBottom.Size = new Size(545, 74);
			this.m_panelMediaBottom.TabIndex = 12;
			// 
			// m_checkBoxPanorama360AnsichtErstellen
			// 
			this.m_checkBoxPanorama360AnsichtErstellen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.m_checkBoxPanorama360AnsichtErstellen.AutoSize = true;
			this.m_checkBoxPanorama360AnsichtErstellen.Checked = true;
			this.m_checkBoxPanorama360AnsichtErstellen.CheckState = CheckState.Checked;
			this.m_checkBoxPanorama360AnsichtErstellen.Location = new Point(19, 43);
			this.m_checkBoxPanorama360AnsichtErstellen.Name = "m_checkBoxPanorama360AnsichtErstellen";
			this.m_checkBoxPanorama360AnsichtErstellen.Size = new Size(175, 17);
			this.m_checkBoxPanorama360AnsichtErstellen.TabIndex = 11;
			this.m_checkBoxPanorama360AnsichtErstellen.Text = "Panorama 360 Ansicht erstellen";
			this.m_checkBoxPanorama360AnsichtErstellen.UseVisualStyleBackColor = true;
			// 
			// m_checkBoxARCodeLinkUnd3DLinkErstellen
			// 
			this.m_checkBoxARCodeLinkUnd3DLinkErstellen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.m_checkBoxARCodeLinkUnd3DLinkErstellen.AutoSize = true;
			this.m_checkBoxARCodeLinkUnd3DLinkErstellen.Checked = true;
			this.m_checkBoxARCodeLinkUnd3DLinkErstellen.CheckState = CheckState.Checked;
			this.m_checkBoxARCodeLinkUnd3DLinkErstellen.Location = new Point(19, 17);
			this.m_checkBoxARCodeLinkUnd3DLinkErstellen.Name = "m_checkBoxARCodeLinkUnd3DLinkErstellen";
			this.m_checkBoxARCodeLinkUnd3DLinkErstellen.Size = new Size(208, 17);
			this.m_checkBoxARCodeLinkUnd3DLinkErstellen.TabIndex = 10;
			this.m_checkBoxARCodeLinkUnd3DLinkErstellen.Text = "AR Label und 3D Webprojekt erstellen";
			this.m_checkBoxARCodeLinkUnd3DLinkErstellen.UseVisualStyleBackColor = true;
			// 
			// m_panelMediaTop
			// 
			this.m_panelMediaTop.Controls.Add(this.m_labellhre_letzte_Auswahl_wurde_ubemommem);
			this.m_panelMediaTop.Controls.Add(this.m_labelWelche_Medien_sollen_ubertragen_werden);
			this.m_panelMediaTop.Dock = DockStyle.Top;
			this.m_panelMediaTop.Location = new Point(3, 3);
			this.m_panelMediaTop.Margin = new Padding(2);
			this.m_panelMediaTop.Name = "m_panelMediaTop";
			this.m_panelMediaTop.Size = new Size(545, 56);
			this.m_panelMediaTop.TabIndex = 11;
			// 
			// m_labellhre_letzte_Auswahl_wurde_ubemommem
			// 
			this.m_labellhre_letzte_Auswahl_wurde_ubemommem.AutoSize = true;
			this.m_labellhre_letzte_Auswahl_wurde_ubemommem.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.m_labellhre_letzte_Auswahl_wurde_ubemommem.Location = new Point(20, 37);
			this.m_labellhre_letzte_Auswahl_wurde_ubemommem.Margin = new Padding(2, 0, 2, 0);
			this.m_labellhre_letzte_Auswahl_wurde_ubemommem.Name = "m_labellhre_letzte_Auswahl_wurde_ubemommem";
			this.m_labellhre_letzte_Auswahl_wurde_ubemommem.Size = new Size(191, 13);
			this.m_labellhre_letzte_Auswahl_wurde_ubemommem.TabIndex = 19;
			this.m_labellhre_letzte_Auswahl_wurde_ubemommem.Text = "lhre letzte Auswahl wurde übernommen";
			// 
			// m_labelWelche_Medien_sollen_ubertragen_werden
			// 
			this.m_labelWelche_Medien_sollen_ubertragen_werden.AutoSize = true;
			this.m_labelWelche_Medien_sollen_ubertragen_werden.Font = new Font("Microsoft Sans Serif", 10.125F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.m_labelWelche_Medien_sollen_ubertragen_werden.Location = new Point(19, 16);
			this.m_labelWelche_Medien_sollen_ubertragen_werden.Margin = new Padding(2, 0, 2, 0);
			this.m_labelWelche_Medien_sollen_ubertragen_werden.Name = "m_labelWelche_Medien_sollen_ubertragen_werden";
			this.m_labelWelche_Medien_sollen_ubertragen_werden.Size = new Size(278, 17);
			this.m_labelWelche_Medien_sollen_ubertragen_werden.TabIndex = 18;
			this.m_labelWelche_Medien_sollen_ubertragen_werden.Text = "Welche Medien sollen übertragen werden?";
			// 
			// m_separatedGroupBoxPlansConfigured
			// 
			this.m_separatedGroupBoxPlansConfigured.BackColor = Color.FromArgb(250, 250, 250);
			this.m_separatedGroupBoxPlansConfigured.BoldHeader = true;
			this.m_separatedGroupBoxPlansConfigured.BottomBorderImage = null;
			this.m_separatedGroupBoxPlansConfigured.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
			this.m_separatedGroupBoxPlansConfigured.Checked = false;
			this.m_separatedGroupBoxPlansConfigured.Controls.Add(this.m_comboBoxPlansConfigured);
			this.m_separatedGroupBoxPlansConfigured.Controls.Add(this.m_labelWhich_plans_should_be_onfigured);
			this.m_separatedGroupBoxPlansConfigured.Dock = DockStyle.Bottom;
			this.m_separatedGroupBoxPlansConfigured.DrawLeftLine = false;
			this.m_separatedGroupBoxPlansConfigured.Location = new Point(0, 362);
			this.m_separatedGroupBoxPlansConfigured.Name = "m_separatedGroupBoxPlansConfigured";
			this.m_separatedGroupBoxPlansConfigured.Size = new Size(551, 85);
			this.m_separatedGroupBoxPlansConfigured.TabIndex = 17;
			this.m_separatedGroupBoxPlansConfigured.TabStop = false;
			this.m_separatedGroupBoxPlansConfigured.TextLocationX = 16;
			this.m_separatedGroupBoxPlansConfigured.TextLocationY = 10;
			this.m_separatedGroupBoxPlansConfigured.TopBorderImage = null;
			this.m_separatedGroupBoxPlansConfigured.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
			this.m_separatedGroupBoxPlansConfigured.VisibleCheckbox = false;
			// 
			// m_comboBoxPlansConfigured
			// 
			this.m_comboBoxPlansConfigured.BackColor = Color.FromArgb(215, 215, 215);
			this.m_comboBoxPlansConfigured.DrawMode = DrawMode.OwnerDrawFixed;
			this.m_comboBoxPlansConfigured.DrawText = true;
			this.m_comboBoxPlansConfigured.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_comboBoxPlansConfigured.FlatStyle = FlatStyle.Flat;
			this.m_comboBoxPlansConfigured.Font = new Font("Microsoft Sans Serif", 8.25F);
			this.m_comboBoxPlansConfigured.ItemImageShift = 0;
			this.m_comboBoxPlansConfigured.Items.AddRange(new object[] {
			"Alles",
			"Kunden Ansicht",
			"MachbarMacher Ansicht"});
			this.m_comboBoxPlansConfigured.ItemTextShift = 0F;
			this.m_comboBoxPlansConfigured.Location = new Point(24, 43);
			this.m_comboBoxPlansConfigured.Name = "m_comboBoxPlansConfigured";
			this.m_comboBoxPlansConfigured.Size = new Size(204, 21);
			this.m_comboBoxPlansConfigured.TabIndex = 19;
			// 
			// m_labelWhich_plans_should_be_onfigured
			// 
			this.m_labelWhich_plans_should_be_onfigured.AutoSize = true;
			this.m_labelWhich_plans_should_be_onfigured.Location = new Point(22, 20);
			this.m_labelWhich_plans_should_be_onfigured.Margin = new Padding(2, 0, 2, 0);
			this.m_labelWhich_plans_should_be_onfigured.Name = "m_labelWhich_plans_should_be_onfigured";
			this.m_labelWhich_plans_should_be_onfigured.Size = new Size(203, 13);
			this.m_labelWhich_plans_should_be_onfigured.TabIndex = 18;
			this.m_labelWhich_plans_should_be_onfigured.Text = "Welche Pläne sollen konfiguriert werden?";
			// 
			// UploadingDataToBriraLixCenterForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new Size(551, 799);
			this.Controls.Add(this.m_separatedGroupBoxMediaItems);
			this.Controls.Add(this.m_separatedGroupBoxPlansConfigured);
			this.Controls.Add(this.m_separetedGroupBoxPartListSelectItems);
			this.Controls.Add(this.m_separetedGroupBoxAnfrageID);
			this.Margin = new Padding(2);
			this.Name = "UploadingDataToBriraLixCenterForm";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Planung ins Beratungscenter exportieren";
			this.m_separetedGroupBoxAnfrageID.ResumeLayout(false);
			this.m_separetedGroupBoxAnfrageID.PerformLayout();
			this.m_separetedGroupBoxPartListSelectItems.ResumeLayout(false);
			this.m_separetedGroupBoxPartListSelectItems.PerformLayout();
			this.m_separatedGroupBoxMediaItems.ResumeLayout(false);
			this.m_contextMenuStrip.ResumeLayout(false);
			this.m_panelMediaBottom.ResumeLayout(false);
			this.m_panelMediaBottom.PerformLayout();
			this.m_panelMediaTop.ResumeLayout(false);
			this.m_panelMediaTop.PerformLayout();
			this.m_separatedGroupBoxPlansConfigured.ResumeLayout(false);
			this.m_separatedGroupBoxPlansConfigured.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

	}
}
