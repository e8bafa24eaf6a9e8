/*
 * Packages a sanitary object database into a zipped .visdb setup file and can also upload it. Both
 * public entry points go through CreateDatabaseSetupZip. That method copies the brand folder into
 * a temporary tree under _TempSetups, prepares the copy according to the database type, writes
 * install parameters, zips the tree and then deletes it. Two AdvancedProgressBar fields, one for
 * the overall count and one for steps, are shared by every helper and changed only through
 * BeginInvoke on the bars. Status text goes out through ProcessinStatus. Each database branch
 * forces the read-only flag on while copying and restores the original value in a finally block.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Priteza.CommonInternet.TransferData;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.DB.Sani;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.Util.ZipCompression.Zip;

namespace SanitaryBrowser
{
	internal class SanitarySetupBuilder
	{
		/// <summary>
		/// Both bars are replaced by the caller's bars at the start of each public method; these
		/// initial instances are only placeholders until then.
		/// </summary>
		private AdvancedProgressBar m_progressBarProcessCount = new AdvancedProgressBar();

		private AdvancedProgressBar m_progressBarProcessStep = new AdvancedProgressBar();

		/// <summary>
		/// Number of files in the temporary tree, used as the count bar's maximum while non-.mdb
		/// zip entries are compressed.
		/// </summary>
		private int m_absoluteProcessCount;

		/// <summary>
		/// Count bar value saved when the bar switches to a 0–100 scale for an .mdb entry, so file
		/// counting can resume from it afterwards.
		/// </summary>
		private int m_oldProgressBarProcessValue;

		private int m_absoluteStep;

		/// <summary>
		/// Raised without a null check, so a handler must be attached before any build starts.
		/// </summary>
		public event EventHandler<string> ProcessinStatus;

		/// <summary>
		/// CreateSetup raises this even when cancellation stopped the zip early;
		/// CreateAndUploadSetup returns without raising it when cancelled.
		/// </summary>
		public event EventHandler SetupFileCreated;

		/// <summary>
		/// The step bar gets two stages and the count bar three initial stages before the build;
		/// the wait cursor stays up until the zip is done.
		/// </summary>
		public void CreateSetup(ISanitaryDatabase database, string setupFileName, AdvancedProgressBar processBarSetupCount, AdvancedProgressBar progressBarStep, DateTime setupFileCreation, CancellationToken cancellationToken)
		{
			m_progressBarProcessCount = processBarSetupCount;
			m_progressBarProcessStep = progressBarStep;
			InitializeProgressBarStep(2);
			InitializeProgressBarSetupCount(3);
			using (new WaitCursor())
			{
				CreateDatabaseSetupZip(database, setupFileName, processBarSetupCount, progressBarStep, setupFileCreation, cancellationToken);
			}
			this.SetupFileCreated?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// Example layout: tempFilePath is &lt;SaniDatabasePath&gt;\_TempSetups\&lt;BrandID&gt; and
		/// tempFilePath2 is that path plus \&lt;BrandID&gt;. The brand data goes into the inner
		/// folder, while InstallParameters.xml and BrandName.txt go into the outer one, which is
		/// the folder that gets zipped.
		/// </summary>
		private void CreateDatabaseSetupZip(ISanitaryDatabase database, string setupFileName, AdvancedProgressBar processBarSetupCount, AdvancedProgressBar progressBarStep, DateTime setupFileCreation, CancellationToken cancellationToken)
		{
			m_progressBarProcessCount = processBarSetupCount;
			m_progressBarProcessStep = progressBarStep;
			UpdateProcessStatus("Creating database:");
			string tempFilePath = Path.Combine(PritezaSettings.SaniDatabasePath, "_TempSetups", database.BrandID);
			string tempFilePath2 = Path.Combine(tempFilePath, database.BrandID);
			UpdateProcessStatus("Creating database:");
			try
			{
				// Removes a leftover copy from an earlier run so that stale files do not end up in
				// the new zip.
				if (Directory.Exists(tempFilePath2))
				{
					Directory.Delete(tempFilePath2, recursive: true);
				}
				if (!Directory.Exists(tempFilePath2))
				{
					Directory.CreateDirectory(tempFilePath2);
				}
				// Returning here still runs the outer finally, which deletes the temporary tree.
				if (cancellationToken.IsCancellationRequested)
				{
					return;
				}
				if (database.DatabaseType == SanitaryDatabaseTypes.SaniMan)
				{
					SaniManufacturerDBManager saniManufacturerDB = null;
					SaniDatabase saniDatabase = database as SaniDatabase;
					// The original flag is kept so the finally block can restore it after the copy
					// has been marked read-only.
					bool isReadOnly = saniDatabase.Database.ReadOnly;
					try
					{
						saniManufacturerDB = SaniDBManager.Instance.GetManufacturerDBManager(database.BrandID);
						saniManufacturerDB.OpenConnection();
						if (!saniDatabase.Database.ReadOnly)
						{
							saniDatabase.Database.ReadOnly = true;
						}
						// The read-only flag and the creation timestamp are written to the
						// database before copying, so the packaged copy carries them.
						saniDatabase.Database.Updated = setupFileCreation;
						saniManufacturerDB.UpdateDBInfo(saniDatabase.Database);
						saniManufacturerDB?.CloseConnection();
						Thread.Sleep(300);
						MakeStepProgressBarSetupCount();
						if (cancellationToken.IsCancellationRequested)
						{
							return;
						}
						// Compaction failures are swallowed; the setup then proceeds with the
						// uncompacted file.
						try
						{
							UpdateProcessStatus("Compact database:");
							// Resolves to <SaniDirectory>\<BrandID>\<BrandID>.mdb.
							string mdbFile = Path.Combine(SaniDBManager.Instance.SaniDirectory, saniManufacturerDB.DBInfo.BrandID) + "\\" + saniManufacturerDB.DBInfo.BrandID + ".mdb";
							UpdateProcessStatus("Compact database: " + mdbFile);
							saniManufacturerDB.CompactDatabase(mdbFile);
						}
						catch
						{
						}
						MakeStepProgressBarSetupCount();
						if (cancellationToken.IsCancellationRequested)
						{
							return;
						}
						UpdateProcessStatus("Copy textures");
						new CopyDirectoryOperation(Path.Combine(PritezaSettings.SaniDatabasePath, database.BrandID), tempFilePath2, ExistingFilesBehavior.Overwrite).Run();
						try
						{
							// Removes the compaction backup from the copy only, so it is not
							// packaged; the source folder keeps it.
							string backupFolder = tempFilePath2 + "\\BACKUP_BEFORE_COMPACT";
							if (Directory.Exists(backupFolder))
							{
								Directory.Delete(backupFolder, recursive: true);
							}
						}
						catch
						{
						}
						MakeStepProgressBarStep();
					}
					finally
					{
						saniDatabase.Database.ReadOnly = isReadOnly;
						saniManufacturerDB?.UpdateDBInfo(saniDatabase.Database);
						saniManufacturerDB?.CloseConnection();
					}
				}
				else if (database.DatabaseType == SanitaryDatabaseTypes.IDM)
				{
					// Besides toggling the read-only state, this branch converts the copied brand
					// XML and BlockData\blocks.xml to .bin files and deletes the XML. For example,
					// <BrandID>.xml becomes <BrandID>.bin, so only the binary forms are shipped.
					IDMSanitaryDatabase iDMSanitaryDatabase = database as IDMSanitaryDatabase;
					bool isReadOnly2 = iDMSanitaryDatabase.IsReadOnly;
					try
					{
						if (!iDMSanitaryDatabase.Database.Readonly)
						{
							iDMSanitaryDatabase.Database.Readonly = true;
						}
						iDMSanitaryDatabase.Database.Updated = setupFileCreation;
						IdmObjectsEditor.Instance.UpdateDatabaseInfo2(iDMSanitaryDatabase.Database);
						UpdateProcessStatus("Copy data, textures, objects");
						new CopyDirectoryOperation(Path.Combine(PritezaSettings.SaniDatabasePath, database.BrandID), tempFilePath2, ExistingFilesBehavior.Overwrite).Run();
						string xmlPath = tempFilePath2 + "\\" + database.BrandID + ".xml";
						if (File.Exists(xmlPath))
						{
							string binPath = xmlPath.Replace(".xml", ".bin");
							IDMManufacturerDBManager.EncodeXmlToBin(xmlPath, binPath);
							File.Delete(xmlPath);
						}
						string blocksXMLPath = tempFilePath2 + "\\BlockData\\blocks.xml";
						if (File.Exists(blocksXMLPath))
						{
							string binPath2 = blocksXMLPath.Replace(".xml", ".bin");
							IDMManufacturerDBManager.EncodeXmlToBin(blocksXMLPath, binPath2);
							File.Delete(blocksXMLPath);
						}
					}
					finally
					{
						iDMSanitaryDatabase.Database.Readonly = isReadOnly2;
						IdmObjectsEditor.Instance.UpdateDatabaseInfo2(iDMSanitaryDatabase.Database);
					}
				}
				else if (database.DatabaseType == SanitaryDatabaseTypes.Drametro)
				{
					// After copying, the Geometry, Baugruppe_Previews and Geometrie_Previews
					// folders are removed from the copy. Errors during that cleanup are ignored.
					DrametroDatabase drametroDatabase = database as DrametroDatabase;
					bool isReadOnly3 = drametroDatabase.IsReadOnly;
					try
					{
						if (!drametroDatabase.DrametroDb.Readonly)
						{
							drametroDatabase.DrametroDb.Readonly = true;
						}
						DrametroDbService.Instance.RefreshDatabaseInfo(drametroDatabase.DrametroDb as Priteza.Datamodel.Drametro.DrametroDBXml);
						UpdateProcessStatus("Copy data, textures, objects");
						new CopyDirectoryOperation(Path.Combine(PritezaSettings.SaniDatabasePath, database.BrandID), tempFilePath2, ExistingFilesBehavior.Overwrite).Run();
						try
						{
							string geometyPath = tempFilePath2 + "\\Geometry";
							if (Directory.Exists(geometyPath))
							{
								Directory.Delete(geometyPath, recursive: true);
							}
							string baugruppePath = tempFilePath2 + "\\Baugruppe_Previews";
							if (Directory.Exists(baugruppePath))
							{
								Directory.Delete(baugruppePath, recursive: true);
							}
							string geometriePath = tempFilePath2 + "\\Geometrie_Previews";
							if (Directory.Exists(geometriePath))
							{
								Directory.Delete(geometriePath, recursive: true);
							}
						}
						catch
						{
						}
					}
					finally
					{
						drametroDatabase.DrametroDb.Readonly = isReadOnly3;
						DrametroDbService.Instance.RefreshDatabaseInfo(drametroDatabase.DrametroDb as Priteza.Datamodel.Drametro.DrametroDBXml);
					}
				}
				if (cancellationToken.IsCancellationRequested)
				{
					return;
				}
				// The parameters file is written into the outer folder, next to the brand folder,
				// so it sits at the zip root.
				string installParametersFile = Path.Combine(tempFilePath, "InstallParameters.xml");
				WriteInstallParameters(installParametersFile, database.BrandID);
				// Files are counted after the parameters and BrandName.txt are written, so the
				// count bar's maximum includes them.
				string[] fileList = Directory.GetFiles(tempFilePath, "*.*", SearchOption.AllDirectories);
				m_absoluteProcessCount = fileList.Length;
				InitializeProgressBarSetupCount(m_absoluteProcessCount);
				ZipCompressionHelper zip = new ZipCompressionHelper();
				// OnZipProgress drives the count bar while CreateZip compresses the whole outer
				// folder into setupFileName.
				zip.Progress += OnZipProgress;
				zip.CreateZip(setupFileName, tempFilePath, true, null, null, false);
				MakeStepProgressBarStep();
			}
			finally
			{
				// Errors while deleting the temporary tree are ignored, and any bar left in
				// marquee style is set back to blocks.
				try
				{
					if (Directory.Exists(tempFilePath))
					{
						Directory.Delete(tempFilePath, recursive: true);
					}
				}
				catch
				{
				}
				if (m_progressBarProcessCount.Style == ProgressBarStyle.Marquee)
				{
					m_progressBarProcessCount.Style = ProgressBarStyle.Blocks;
				}
				if (m_progressBarProcessStep.Style == ProgressBarStyle.Marquee)
				{
					m_progressBarProcessStep.Style = ProgressBarStyle.Blocks;
				}
			}
		}

		/// <summary>
		/// The step bar gets three stages so the upload after the zip has its own step. The
		/// cancellation source is passed on to the upload call as well as to the zip build.
		/// </summary>
		public void CreateAndUploadSetup(ISanitaryDatabase database, string setupFilename, string setupFilePath, AdvancedProgressBar progressBarProcessCount, AdvancedProgressBar progressBarStep, DateTime setupFileCreation, CancellationTokenSource cancellationToken)
		{
			m_progressBarProcessCount = progressBarProcessCount;
			m_progressBarProcessStep = progressBarStep;
			using (new WaitCursor())
			{
				InitializeProgressBarStep(3);
				InitializeProgressBarSetupCount(3);
				CreateDatabaseSetupZip(database, setupFilename, progressBarProcessCount, progressBarStep, setupFileCreation, cancellationToken.Token);
				if (cancellationToken.IsCancellationRequested)
				{
					return;
				}
				// The count bar is reset to a 0–100 scale for the upload.
				InitializeProgressBarSetupCount(100);
				UpdateProcessStatus("Uploading to server:");
				// The uploaded version is derived from the database's Updated timestamp.
				Priteza.CommonInternet.TransferData.Version version = new Priteza.CommonInternet.TransferData.Version(database.Updated);
				// This customer path uploads through the market server without progress reporting.
				// The bar is therefore set to 0, shown as marquee while busy, and jumped to 100
				// afterwards. The other path passes the bar and the cancellation source to the
				// upload.
				if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivaliaOrPelvabex())
				{
					SetProgressBarWithoutAnimation(0);
					OperationManager.Execute("void PritezaClient::UploadDatabaseSetupFromMarketServer(string, string)", setupFilename, setupFilePath, database.BrandID.ToString(), VersionType.SanitaryObjectSetup, database.BrandName, version, null);
					SetProgressBarWithoutAnimation(100);
				}
				else
				{
					UpdateProcessStatus("Uploading to server: " + PritezaSettings.NetworkServerAddress);
					OperationManager.Execute("void PritezaClient::UploadDatabaseSetup(string, string)", setupFilename, database.BrandID.ToString(), VersionType.SanitaryObjectSetup, database.BrandName, version, progressBarProcessCount, cancellationToken);
				}
				MakeStepProgressBarStep();
			}
			this.SetupFileCreated?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// Proposes the built name in the current directory; if that file exists, the next free
		/// name is generated. Returns null when the dialog is cancelled.
		/// </summary>
		public string ChooseSetupFilePath(ISanitaryDatabase database, DateTime setupFileCreation)
		{
			SaveFileDialog SaveFileDialog1 = new SaveFileDialog();
			SaveFileDialog1.InitialDirectory = ".";
			SaveFileDialog1.Filter = "Setup files visdb (*.visdb)|*.visdb";
			string fileName = BuildSetupFileName(database, setupFileCreation);
			string filePath = SaveFileDialog1.InitialDirectory + "\\" + fileName;
			if (File.Exists(filePath))
			{
				fileName = FileNameGenerator.GenerateNextFileName(filePath);
			}
			SaveFileDialog1.FileName = fileName;
			if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				return SaveFileDialog1.FileName;
			}
			return null;
		}

		/// <summary>
		/// Month and day are not zero-padded. For example, BrandID X with year Y, month 3 and day 5
		/// gives X_Sani_Setup_Y_3_5.visdb.
		/// </summary>
		public static string BuildSetupFileName(ISanitaryDatabase database, DateTime setupFileCreation)
		{
			string fileName = database.BrandID + "_Sani_Setup_" + string.Concat(setupFileCreation.Year + "_" + setupFileCreation.Month + "_" + setupFileCreation.Day);
			return fileName + ".visdb";
		}

		/// <summary>
		/// Writes BrandName.txt beside the parameters file. The caller passes the BrandID here, so
		/// both files record the brand folder name.
		/// </summary>
		public void WriteInstallParameters(string path, string brandName)
		{
			File.WriteAllText(Path.Combine(Path.GetDirectoryName(path), "BrandName.txt"), brandName);
			XDocument xDoc = new XDocument(new XElement("root", new XElement("BrandFolderName", brandName), new XElement("RequiredPriteZaVersion", "2025.1.1.1"), new XElement("SetupModelVersion", "2025.1.0.0")));
			xDoc.Save(path);
		}

		/// <summary>
		/// Percent is clamped to 0–100 before being used on the UI thread. An .mdb entry switches
		/// the bar to a 0–100 scale and saves the file-count value first; any other entry restores
		/// the file-count scale and steps once when that file reaches 100. Example: with 40 files
		/// and 12 done, an .mdb entry saves 12, sets Maximum to 100 and shows its percent. The next
		/// entry then restores Maximum 40 and Value 12. A value of 0 shows marquee.
		/// </summary>
		private void OnZipProgress(object sender, ZipProgressEventArgs e)
		{
			if (e == null)
			{
				return;
			}
			int percent = (int)e.Percent;
			if (e.Percent < 0.0)
			{
				percent = 0;
			}
			if (percent > 100)
			{
				percent = 100;
			}
			m_progressBarProcessCount?.BeginInvoke(new Action(delegate
			{
				if (Path.GetExtension(e.FileName) == ".mdb")
				{
					if (m_progressBarProcessCount.Maximum != 100)
					{
						m_progressBarProcessCount.Style = ProgressBarStyle.Blocks;
						m_oldProgressBarProcessValue = m_progressBarProcessCount.Value;
						m_progressBarProcessCount.Maximum = 100;
					}
					if (percent > 0)
					{
						m_progressBarProcessCount.Style = ProgressBarStyle.Blocks;
					}
					m_progressBarProcessCount.Value = percent;
				}
				else
				{
					if (m_progressBarProcessCount.Maximum != m_absoluteProcessCount)
					{
						m_progressBarProcessCount.Style = ProgressBarStyle.Blocks;
						m_progressBarProcessCount.Maximum = m_absoluteProcessCount;
						m_progressBarProcessCount.Value = m_oldProgressBarProcessValue;
					}
					if (percent == 100)
					{
						m_progressBarProcessCount.Style = ProgressBarStyle.Blocks;
						m_progressBarProcessCount.PerformStep();
						m_oldProgressBarProcessValue = m_progressBarProcessCount.Value;
					}
				}
				if (m_progressBarProcessCount.Value == 0)
				{
					m_progressBarProcessCount.Style = ProgressBarStyle.Marquee;
				}
				else
				{
					m_progressBarProcessCount.Style = ProgressBarStyle.Blocks;
				}
			}));
			// Raised on the thread that reports zip progress, not through BeginInvoke.
			this.ProcessinStatus(this, "Compressing: " + Path.GetFileName(e.FileName));
		}

		/// <summary>
		/// Leaves marquee style before stepping so the step is visible.
		/// </summary>
		private void MakeStepProgressBarSetupCount()
		{
			m_progressBarProcessCount.BeginInvoke(new Action(delegate
			{
				if (m_progressBarProcessCount.Style == ProgressBarStyle.Marquee)
				{
					m_progressBarProcessCount.Style = ProgressBarStyle.Blocks;
				}
				m_progressBarProcessCount?.PerformStep();
			}));
			m_absoluteStep++;
		}

		private void MakeStepProgressBarStep()
		{
			m_progressBarProcessStep.BeginInvoke(new Action(delegate
			{
				m_progressBarProcessStep?.PerformStep();
			}));
		}

		/// <summary>
		/// If the bar already shows the requested value, it switches to marquee to show activity;
		/// otherwise it shows blocks. For example, after the reset to 0, calling with 0 gives
		/// marquee, and calling with 100 gives blocks at full.
		/// </summary>
		private void SetProgressBarWithoutAnimation(int barValue)
		{
			m_progressBarProcessCount?.BeginInvoke(new Action(delegate
			{
				if (m_progressBarProcessCount.Value == barValue)
				{
					m_progressBarProcessCount.Style = ProgressBarStyle.Marquee;
				}
				else
				{
					m_progressBarProcessCount.Style = ProgressBarStyle.Blocks;
				}
				m_progressBarProcessCount.Value = barValue;
			}));
		}

		/// <summary>
		/// Also clears the saved count value, so a later .mdb switch does not restore a value from
		/// an earlier run.
		/// </summary>
		private void InitializeProgressBarSetupCount(int max)
		{
			m_progressBarProcessCount?.BeginInvoke(new Action(delegate
			{
				m_progressBarProcessCount.Maximum = max;
				m_progressBarProcessCount.Value = 0;
				m_progressBarProcessCount.Step = 1;
				m_oldProgressBarProcessValue = 0;
			}));
		}

		private void InitializeProgressBarStep(int step)
		{
			m_progressBarProcessStep?.BeginInvoke(new Action(delegate
			{
				m_progressBarProcessStep.Maximum = step;
				m_progressBarProcessStep.Value = 0;
				m_progressBarProcessStep.Step = 1;
			}));
		}

		private void UpdateProcessStatus(string status)
		{
			this.ProcessinStatus(this, status);
		}
	}
}
