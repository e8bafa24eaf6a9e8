using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document.Recent;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.Serializing;
using Priteza.Framework.Util.FileUtils;
using ProjectInfo = Priteza.Datamodel.Priteza.Datamodel.Document.ProjectInfo;

namespace Priteza.Framework.Document
{
    /// <summary>
    /// Keeps the main document, the one project open in the program: creates, loads, saves and
    /// closes it, tells the program when that happens, and holds the selectors and recent lists
    /// that work on it. The project named on the command line waits here until the main form opens
    /// it.
    /// </summary>
    public class DocumentManager
    {
        public delegate void MainDocumentHandler();

        private Datamodel.Document.Document mainDocument;
        private bool isModified;
        private bool needToBeRecovered;

        private static string currentFolderOfProjects;

        private readonly TileSelector tileSelector = new TileSelector();
        private readonly TileCompositionSelector tileCompositionSelector = new TileCompositionSelector();
        private readonly ParquetSelector parquetSelector = new ParquetSelector();
        private readonly SaniSelector saniSelector = new SaniSelector();
        private readonly JointSelector jointSelector = new JointSelector();
        private readonly TextureSelector textureSelector = new TextureSelector();
        private readonly ImpactSelector impactSelector = new ImpactSelector();
        private readonly OutputSymbolSelector outputSymbolSelector = new OutputSymbolSelector();
        private readonly GroupObjectSelector groupObjectSelector = new GroupObjectSelector();
        private readonly MaterialSelector materialSelector = new MaterialSelector();
        private readonly RecentProjects recentProjects = new RecentProjects();
        private readonly RecentApertures recentApertures = new RecentApertures();

        /// <summary>
        /// Raised before the main document is closed, while it is still the main document.
        /// </summary>
        public event MainDocumentHandler OnCloseMainDocument;

        /// <summary>
        /// Raised after the main document was closed.
        /// </summary>
        public event MainDocumentHandler OnClosedMainDocument;

        public event MainDocumentHandler OnNewMainDocumentCreated;

        public event MainDocumentHandler OnSaveMainDocument;

        public event EventHandler OnDocumentLoaded;

        public event MainDocumentHandler VariationsLoadedEvent;

        public event UpdateViewPointsHandler UpdateViewPointsEvent;

        #region The main document

        public Datamodel.Document.Document MainDocument
        {
            get { return mainDocument; }
        }

        public DocumentCollection Documents
        {
            get { return DocumentsOwner.Instance.Documents; }
        }

        /// <summary>
        /// True while the main document has changes that are not saved.
        /// </summary>
        public bool IsModified
        {
            get { return isModified; }
            set
            {
                isModified = value;
                if (value)
                {
                    needToBeRecovered = true;
                }
            }
        }

        /// <summary>
        /// True when the main document changed since it was last saved or written for recovery.
        /// </summary>
        public bool NeedToBeRecovered
        {
            get { return needToBeRecovered; }
        }

        /// <summary>
        /// The folder of the project the main document was loaded from or saved to.
        /// </summary>
        public string CurrentProjectFolder { get; set; }

        /// <summary>
        /// The folder the project dialogs start in; the projects folder of the settings until one
        /// is chosen.
        /// </summary>
        public static string CurrentFolderOfProjects
        {
            get { return currentFolderOfProjects ?? Get.PritezaSettings.ProjectsPath; }
            set { currentFolderOfProjects = value; }
        }

        public IViewpointManager ViewpointManager { get; set; }

        /// <summary>
        /// The presentation shown by the program's presentation mode, when a module provides one.
        /// </summary>
        public Form PresentationDialog { get; set; }

        /// <summary>
        /// Replaces the main document by an empty one: a building with one level, named
        /// "Untitled", in the folder "Untitled" of the projects folder.
        /// </summary>
        public void NewMainDocument()
        {
            CloseMainDocument();
            Datamodel.Document.Document document = new Datamodel.Document.Document();
            document.FileName = ProjectRecord.UNTITLED_PROJECT_NAME;
            document.FolderPath = Path.Combine(Get.PritezaSettings.ProjectsPath, document.FileName);
            Building building = new Building(Get.PritezaSettings.CurrentUserSettings.WallHeight);
            document.LandArea.Buildings.Add(building);
            document.LandArea.Buildings.Current = building;
            building.Levels.Current = building.Levels[0];
            OpenMainDocument(document);
            CurrentProjectFolder = null;
            IsModified = false;
            needToBeRecovered = false;
            OnNewMainDocumentCreated?.Invoke();
        }

        /// <summary>
        /// Makes a loaded document the main document in place of the current one.
        /// </summary>
        public void SetCurrentDocument(Datamodel.Document.Document document)
        {
            CloseMainDocument();
            OpenMainDocument(document);
            IsModified = false;
            needToBeRecovered = false;
            OnDocumentLoaded?.Invoke(this, EventArgs.Empty);
        }

        private void OpenMainDocument(Datamodel.Document.Document document)
        {
            mainDocument = document;
            if (!Documents.Contains(document))
            {
                Documents.Add(document);
            }
            Documents.Current = document;
        }

        private void CloseMainDocument()
        {
            if (mainDocument == null)
            {
                return;
            }
            OnCloseMainDocument?.Invoke();
            Documents.Remove(mainDocument);
            mainDocument = null;
            OnClosedMainDocument?.Invoke();
        }

        /// <summary>
        /// Reads a project file; the document is returned, not made the main document.
        /// </summary>
        public Datamodel.Document.Document LoadDocument(string path)
        {
            Datamodel.Document.Document document = Serializer.LoadDocument(path, out var logger);
            document.FileName = Path.GetFileNameWithoutExtension(path);
            document.FolderPath = Path.GetDirectoryName(Path.GetFullPath(path));
            return document;
        }

        /// <summary>
        /// Loads a project as the main document, with its variations when asked, and lists it
        /// among the recent projects when asked.
        /// </summary>
        public void LoadFromFile(ProjectRecord record, bool addToRecentProjects, bool loadVariations, Control view = null)
        {
            Datamodel.Document.Document document = LoadDocument(record.ProjectFileName);
            SetCurrentDocument(document);
            CurrentProjectFolder = record.ProjectFolder;
            CurrentFolderOfProjects = Path.GetDirectoryName(record.ProjectFolder);
            if (loadVariations)
            {
                VariationsSerializer.Load(record);
                VariationsLoadedEvent?.Invoke();
            }
            if (addToRecentProjects)
            {
                recentProjects.AddToRecent(record);
            }
            ActivateDefaultViewpointForMainDocument();
        }

        /// <summary>
        /// Loads a document written for recovery as the main document, with its variations and the
        /// folder of its project; it counts as not saved.
        /// </summary>
        public void LoadRecoveryFile(string fileName, Control view)
        {
            Datamodel.Document.Document document = new Serializer().LoadFrom(fileName, out var logger);
            document.FileName = Path.GetFileNameWithoutExtension(fileName);
            if (document.FolderPath == null)
            {
                document.FolderPath = Path.GetDirectoryName(Path.GetFullPath(fileName));
            }
            SetCurrentDocument(document);
            IsModified = true;
            ActivateDefaultViewpointForMainDocument();
        }

        /// <summary>
        /// Reads the variations of a project that was saved under a new name.
        /// </summary>
        public void LoadVariationsForRenamedProject(ProjectRecord record)
        {
            VariationsSerializer.Load(record);
            VariationsLoadedEvent?.Invoke();
        }

        /// <summary>
        /// Writes the main document into the project's file, and with saveVariations its variations
        /// into the project's variations folder; the project's folder becomes the document's.
        /// </summary>
        public void SaveToFile(ProjectRecord record, bool saveVariations)
        {
            OnSaveMainDocument?.Invoke();
            Serializer.SaveDocument(mainDocument, record.ProjectFileName);
            if (saveVariations)
            {
                VariationsSerializer.SaveSnapshotsIfNecessary(record);
            }
            mainDocument.FolderPath = record.ProjectFolder;
            CurrentProjectFolder = record.ProjectFolder;
            needToBeRecovered = false;
            recentProjects.AddToRecent(record);
        }

        /// <summary>
        /// Writes the main document for recovery into a single file, with the folder of its project
        /// and its variations; the project itself is left as it is.
        /// </summary>
        public void SaveToFile(string path, bool raiseSaveEvent)
        {
            if (raiseSaveEvent)
            {
                OnSaveMainDocument?.Invoke();
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            new Serializer().SaveTo(mainDocument, path);
            needToBeRecovered = false;
        }

        /// <summary>
        /// Creates the project folder and the folders of its pictures, data, media and variations.
        /// </summary>
        public void CreateProjectFolders(ProjectRecord record)
        {
            foreach (string folder in new[] { record.ProjectFolder, record.PicturesFolder, record.PanoramasFolder, record.DataFolder, record.VideoFolder,
                record.TileImagesFolder, record.TextureImagesFolder, record.OutputFolder, record.BasketFolder, record.VariationsFolder })
            {
                Directory.CreateDirectory(folder);
            }
        }

        public void CopyPictures(string targetFolder, string oldName, string oldPath)
        {
            CopyProjectFolder(ProjectRecord.PICTURES_FOLDER_NAME, targetFolder, oldName, oldPath);
        }

        public void CopyPanoramas(string targetFolder, string oldName, string oldPath)
        {
            CopyProjectFolder(ProjectRecord.PANORAMAS_FOLDER_NAME, targetFolder, oldName, oldPath);
        }

        public void CopyOutputFolder(string targetFolder, string oldName, string oldPath)
        {
            CopyProjectFolder(ProjectRecord.OUTPUT, targetFolder, oldName, oldPath);
        }

        public void CopyBasketFolder(string targetFolder, string oldName, string oldPath)
        {
            CopyProjectFolder(ProjectRecord.BASKET_FOLDER_NAME, targetFolder, oldName, oldPath);
        }

        /// <summary>
        /// Copies a folder of the project saved before as oldName in oldPath into the same folder
        /// of the project saved now.
        /// </summary>
        private static void CopyProjectFolder(string folderName, string targetFolder, string oldName, string oldPath)
        {
            ProjectRecord oldRecord = new ProjectRecord(oldName) { ProjectFolder = oldPath };
            string sourceFolder = Path.Combine(oldRecord.ProjectFolder, folderName);
            if (!Directory.Exists(sourceFolder) || string.Equals(Path.GetFullPath(sourceFolder), Path.GetFullPath(targetFolder), StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(sourceFolder, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(targetFolder, file.Substring(sourceFolder.Length).TrimStart('\\', '/'));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }

        #endregion

        #region Viewpoints

        /// <summary>
        /// Tells the viewpoint lists to refresh.
        /// </summary>
        public void PerformUpdateViewPointsEvent()
        {
            UpdateViewPointsEvent?.Invoke();
        }

        /// <summary>
        /// The viewpoint of the kind the settings name as default, the center viewpoint when that
        /// kind cannot be made.
        /// </summary>
        public Viewpoint GetDefaultViewpoint()
        {
            Type type = typeof(Viewpoint).Assembly.GetType(Get.PritezaSettings.DefaultViewpointClassName, false);
            if (type != null && typeof(Viewpoint).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                return (Viewpoint)Activator.CreateInstance(type);
            }
            return new CenterViewpoint();
        }

        /// <summary>
        /// Shows the main document's current room from the default viewpoint, when a viewpoint
        /// manager is set.
        /// </summary>
        public void ActivateDefaultViewpointForMainDocument()
        {
            if (ViewpointManager != null && mainDocument != null)
            {
                ViewpointManager.ActivateViewpoint(GetDefaultViewpoint(), mainDocument.CurrentRoom);
            }
        }

        /// <summary>
        /// True when the camera of the main document moved since the document was opened or saved.
        /// </summary>
        public bool IsMainDocumentCameraChanged()
        {
            return mainDocument != null && needToBeRecovered && !isModified;
        }

        #endregion

        #region Command line

        /// <summary>
        /// The project, link or model the program was started with; opened by the main form once it
        /// is shown.
        /// </summary>
        public string CommandLineProjectPath { get; set; }

        /// <summary>
        /// The kind of the command line project when a link names it, ".vwp" or ".veltaza".
        /// </summary>
        public string CommandLineProjectType { get; set; }

        public ProjectInfo CommandLineProjectInfo { get; set; }

        public static string[] CommandLine
        {
            get { return System.Environment.GetCommandLineArgs(); }
        }

        /// <summary>
        /// The value of the first argument written name:value, the name matched without regard to
        /// case; empty when no argument has it.
        /// </summary>
        public static string GetParamValue(string name, string[] args)
        {
            if (args == null)
            {
                return string.Empty;
            }
            string prefix = name.ToLower() + ":";
            foreach (string arg in args)
            {
                if (arg.ToLower().IndexOf(prefix, StringComparison.Ordinal) == 0)
                {
                    return arg.Substring(prefix.Length);
                }
            }
            return string.Empty;
        }

        #endregion

        #region Project numbers

        /// <summary>
        /// The number the next saved project gets, as its name, e.g. "00012".
        /// </summary>
        public string GetNextProjectID()
        {
            return (Get.PritezaSettings.ProjectNumber + 1).ToString("D5", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The number of the project saved last.
        /// </summary>
        public string GetProjectID()
        {
            return Get.PritezaSettings.ProjectNumber.ToString("D5", CultureInfo.InvariantCulture);
        }

        public void IncrementProjectNumber()
        {
            Get.PritezaSettings.ProjectNumber++;
        }

        /// <summary>
        /// A Dalvaza project without a number gets the next one.
        /// </summary>
        public void SetNewProjectIdForDalvazaIfNeeded(Datamodel.Document.Document document)
        {
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza() && string.IsNullOrEmpty(document.ProjectInfo.Id))
            {
                IncrementProjectNumber();
                document.ProjectInfo.Id = GetProjectID();
            }
        }

        #endregion

        #region Selectors and recent lists

        public TileSelector TileSelector { get { return tileSelector; } }
        public TileCompositionSelector TileCompositionSelector { get { return tileCompositionSelector; } }
        public ParquetSelector ParquetSelector { get { return parquetSelector; } }
        public SaniSelector SaniSelector { get { return saniSelector; } }
        public JointSelector JointSelector { get { return jointSelector; } }
        public TextureSelector TextureSelector { get { return textureSelector; } }
        public ImpactSelector ImpactSelector { get { return impactSelector; } }
        public OutputSymbolSelector OutputSymbolSelector { get { return outputSymbolSelector; } }
        public GroupObjectSelector GroupObjectSelector { get { return groupObjectSelector; } }
        public MaterialSelector MaterialSelector { get { return materialSelector; } }
        public RecentProjects RecentProjects { get { return recentProjects; } }
        public RecentApertures RecentApertures { get { return recentApertures; } }
        public LogoManager LogosManager { get { return LogoManager.Instance; } }

        #endregion

        #region Repairs of loaded projects

        /// <summary>
        /// Takes from the faces of the level's rooms the half apertures whose aperture is no longer
        /// in the level.
        /// </summary>
        public static void FixHalfApertures(Level level)
        {
            foreach (Room room in level.Rooms)
            {
                foreach (ConstructionFace face in room.Faces)
                {
                    foreach (HalfAperture half in new List<HalfAperture>(face.HalfsApertures))
                    {
                        if (half.Aperture == null || !level.Apertures.Contains(half.Aperture))
                        {
                            face.HalfsApertures.Remove(half);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives each element of a room that room as its parent again.
        /// </summary>
        public static void FixWrongChildObjects(Level level)
        {
            foreach (Room room in level.Rooms)
            {
                foreach (RoomElement element in room.GetRoomElements())
                {
                    if (element.Parent != room)
                    {
                        element.SetParent(room);
                    }
                }
            }
        }

        /// <summary>
        /// Connects the half apertures of each room again to the room's faces.
        /// </summary>
        public static void RebindLostObjects(Level level)
        {
            foreach (Room room in level.Rooms)
            {
                foreach (HalfAperture half in room.GetHalfsApertures())
                {
                    half.ReconnectFaces(room);
                }
            }
        }

        /// <summary>
        /// Removes from the faces of the level's rooms the technical regions that have no area.
        /// </summary>
        public static void RemoveDefectiveRegions(Level level)
        {
            foreach (Room room in level.Rooms)
            {
                foreach (ConstructionFace face in room.Faces)
                {
                    MainRegion mainRegion = face.Surface == null ? null : face.Surface.MainRegion;
                    if (mainRegion == null)
                    {
                        continue;
                    }
                    foreach (Datamodel.Regions.Region region in new List<Datamodel.Regions.Region>(mainRegion.TechnicalRegions))
                    {
                        if (region.Area == null)
                        {
                            mainRegion.TechnicalRegions.Remove(region);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the repairs of a loaded project on each of its levels, after removing the objects
        /// that lost their parent.
        /// </summary>
        public static void RemoveDefects(Datamodel.Document.Document document, bool reconnect)
        {
            document.RemoveLostObjects();
            foreach (Level level in GetLevels(document))
            {
                FixHalfApertures(level);
                RemoveDefectiveRegions(level);
                FixWrongChildObjects(level);
            }
            if (reconnect)
            {
                ReconnectObjects(document, true);
            }
        }

        /// <summary>
        /// Connects the apertures of every level again to the faces of its rooms.
        /// </summary>
        public static void ReconnectObjects(Datamodel.Document.Document document, bool update)
        {
            foreach (Level level in GetLevels(document))
            {
                RebindLostObjects(level);
            }
            if (update)
            {
                ModuleCommunications.ChangeManager.PerformUpdate();
            }
        }

        private static IEnumerable<Level> GetLevels(Datamodel.Document.Document document)
        {
            foreach (Building building in document.LandArea.Buildings)
            {
                foreach (Level level in building.Levels)
                {
                    yield return level;
                }
            }
        }

        /// <summary>
        /// Copies the texture of a material into the folder that the writer fills, unless it is
        /// already there.
        /// </summary>
        public static void AddMaterialTextureFile(UniqueFilesWriter writer, string folder, Material material)
        {
            string textureFile = material.TextureFileName;
            if (string.IsNullOrEmpty(textureFile))
            {
                return;
            }
            if (!Path.IsPathRooted(textureFile))
            {
                textureFile = Path.Combine(Get.PritezaSettings.TexturesPath, textureFile);
            }
            if (File.Exists(textureFile))
            {
                writer.AddFile(Path.Combine(folder, Path.GetFileName(textureFile)), textureFile);
            }
        }

        #endregion
    }
}
