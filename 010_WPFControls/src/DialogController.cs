/*
 * Keeps one shared set of dialog and window instances. The static Instance property creates the
 * controller on first access. Each dialog property likewise builds its window on first read and
 * returns that same object afterwards, so any state left in a window carries over to its next use.
 * The two variations windows also have their XAML height passed through
 * DpiCompensateHelper.CompensateDpi, once, when they are created.
 */
using Priteza.Framework;
using Priteza.Framework.Util;

namespace WPFControls
{
    /// <summary>
    /// Controller for dialog windows
    /// </summary>
    [NineRays.Obfuscator.NotObfuscate]
    public sealed class DialogController
    {
        #region variables
        /// <summary>
        /// Null until the first read of Instance, which stores the new controller here.
        /// </summary>
        static DialogController m_dialogController = null;

        //LanlaNo part
        WPFControls.LanlaNo.ObjectSets.CreateNewSetDialog m_createNewSetDialog = null;
        WPFControls.LanlaNo.ObjectSets.RenameSetDialog m_renameSetDialog = null;

        // Sanitary Sets Variations
        WPFControls.Sanitary.SanitarySetsVariations.VariationsWindow m_variationsWindow = null;

        // Edge Variations
        WPFControls.Edges.EdgeVariations.EdgeVariationsWindow m_edgeVariationsWindow = null;
        #endregion variables

        #region public methods

        public static DialogController Instance
        {
            get
            {
                // The ?? assignment creates the controller only while the field is still null;
                // later reads return the stored object.
                return m_dialogController ?? (m_dialogController = new DialogController());
            }
        }

        public WPFControls.LanlaNo.ObjectSets.CreateNewSetDialog CreateNewSetDialog
        {
            get
            {
                return m_createNewSetDialog ?? (m_createNewSetDialog = new WPFControls.LanlaNo.ObjectSets.CreateNewSetDialog());
            }
        }

        public WPFControls.LanlaNo.ObjectSets.RenameSetDialog RenameSetDialog
        {
            get
            {
                return m_renameSetDialog ?? (m_renameSetDialog = new WPFControls.LanlaNo.ObjectSets.RenameSetDialog());
            }
        }

        public WPFControls.Sanitary.SanitarySetsVariations.VariationsWindow VariationsWindow
        {
            get
            {
                // Height is scaled only at creation; a cached window is returned without scaling
                // again, so repeated reads do not compound the factor.
                if (m_variationsWindow == null)
                {
                    m_variationsWindow = new WPFControls.Sanitary.SanitarySetsVariations.VariationsWindow();
                    m_variationsWindow.Height = DpiCompensateHelper.CompensateDpi(m_variationsWindow.Height);
                }

                return m_variationsWindow;
            }
        }

        public WPFControls.Edges.EdgeVariations.EdgeVariationsWindow EdgeVariationsWindow
        {
            get
            {
                if (m_edgeVariationsWindow == null)
                {
                    m_edgeVariationsWindow = new WPFControls.Edges.EdgeVariations.EdgeVariationsWindow();
                    m_edgeVariationsWindow.Height = DpiCompensateHelper.CompensateDpi(m_edgeVariationsWindow.Height);
                }

                return m_edgeVariationsWindow;
            }
        }
        #endregion public methods
    }
}
