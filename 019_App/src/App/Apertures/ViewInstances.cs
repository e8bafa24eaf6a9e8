/*
 * Keeps one shared instance of each of ten forms, dialogs and helpers in static readonly fields
 * and hands them out through static properties, so every caller gets the same object. The fields
 * are set by static initializers, which means all ten objects are built together before first use
 * of any of them. The property names do not match the types they return, so callers should rely on
 * the return type.
 */
using ApertureControls;
using ApertureDialogs;
using ApertureEditor;
using HandleLibrary;
using QuickRoom;

namespace App.Apertures
{
    public class ViewInstances
    {
        private static readonly ApertureConstructorForm _apertureConstructorForm = new ApertureConstructorForm();
        private static readonly WindowSillDialog _windowSillDialog = new WindowSillDialog();
        private static readonly ViewCache _viewCache = new ViewCache();
        private static readonly QuickRoomDialog _quickRoomDialog = new QuickRoomDialog();
        private static readonly HandleSelectionDialog _handleSelectionDialog = new HandleSelectionDialog();
        private static readonly DataSource _dataSource = new DataSource();
        private static readonly SanitaryEditors.CyPanel _cyPanel = new SanitaryEditors.CyPanel();
        private static readonly ApertureTextureDialog _apertureTextureDialog = new ApertureTextureDialog();
        private static readonly AdvancedLightSettingsForm _advancedLightSettingsForm = new AdvancedLightSettingsForm();
        private static readonly ArCodeInputDialog _arCodeInputDialog = new ArCodeInputDialog();

        /// <summary>
        /// The private constructor means no ViewInstances object can be created; access goes only
        /// through the static members.
        /// </summary>
        private ViewInstances()
        {
        }

        public static ApertureConstructorForm ToolOptionsInstance
        {
            get
            {
                return _apertureConstructorForm;
            }
        }

        /// <summary>
        /// Returns the shared WindowSillDialog.
        /// </summary>
        public static WindowSillDialog SessionStateInstance
        {
            get
            {
                return _windowSillDialog;
            }
        }

        public static ViewCache ViewCacheInstance
        {
            get
            {
                return _viewCache;
            }
        }

        /// <summary>
        /// Returns the shared QuickRoomDialog.
        /// </summary>
        public static QuickRoomDialog BrushCatalogInstance
        {
            get
            {
                return _quickRoomDialog;
            }
        }

        /// <summary>
        /// Returns the shared HandleSelectionDialog.
        /// </summary>
        public static HandleSelectionDialog BrushRegistryInstance
        {
            get
            {
                return _handleSelectionDialog;
            }
        }

        public static DataSource DataSourceInstance
        {
            get
            {
                return _dataSource;
            }
        }

        public static SanitaryEditors.CyPanel CyPanelInstance
        {
            get
            {
                return _cyPanel;
            }
        }

        /// <summary>
        /// This property and the two after it are internal, so only this assembly can reach them.
        /// </summary>
        internal static ApertureTextureDialog ToolStateInstance
        {
            get
            {
                return _apertureTextureDialog;
            }
        }

        internal static AdvancedLightSettingsForm ViewHelperInstance
        {
            get
            {
                return _advancedLightSettingsForm;
            }
        }

        /// <summary>
        /// Because this one dialog is reused, its text box keeps the previous entry unless it is
        /// cleared between uses.
        /// </summary>
        internal static ArCodeInputDialog CodeInputDialogInstance
        {
            get
            {
                return _arCodeInputDialog;
            }
        }
    }
}
