/*
 * Shows a Punktgruppe in the designer-built fields: the group's ID and INFOTEXT, plus data taken
 * from its first Punkt only (type, INFOTEXT, pin or socket type details, location and two
 * orientation vectors). SetPunktgruppe stores the group, its parent Baugruppe and the change
 * tracker, and must run before the other two handlers, which read those stored values. The
 * position handler writes a new location back to the first Punkt and marks the group modified in
 * the tracker. The button handler reads the text boxes that SetPunktgruppe filled.
 */
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro;

namespace SanitaryBrowser
{
    /// <summary>
    /// Control to edit properties of a point group (e.g. transform).
    /// </summary>
    public partial class PunktgruppePropertiesControl : System.Windows.Forms.UserControl
    {


        #region Members

        public bool FillingControlsData { get; private set; }
        #endregion


        #region Properties
        /// <summary>
        /// Set by SetPunktgruppe and read later by the position handler and the button handler.
        /// </summary>
        private Punktgruppe Punktgruppe { get; set; }
        private Baugruppe ParentBaugruppe { get;  set; }
        private DrametroObjectChangeTracker DrametroObjectModifiedProperties { get; set; }

        #endregion


        #region Methods
        /// <summary>
        /// Initailizes the control with the currentValues
        /// </summary>
        /// <param name="drametroPunktgruppe">Punktgruppe</param>
        /// <param name="parentBaugruppe">Parent baugruppe of the punktgruppe</param>
        /// <param name="drametroObjectModifiedProperties">The modified changes that should be stored to revert possible modifications</param>
        internal void SetPunktgruppe(Punktgruppe drametroPunktgruppe, Baugruppe parentBaugruppe, DrametroObjectChangeTracker drametroObjectModifiedProperties)
        {
            FillingControlsData = false;
            try
            {
                this.Punktgruppe = drametroPunktgruppe;
                this.ParentBaugruppe = parentBaugruppe;
                this.DrametroObjectModifiedProperties = drametroObjectModifiedProperties;

                // The fields above are stored even when the group is null, but the returned call
                // leaves every text box and numeric control showing its previous values.
                if (drametroPunktgruppe == null)
                    return;
                m_TextBox_Punktgruppe_ID.Text = drametroPunktgruppe.Punktgruppe_ID.ToString();
                m_textBoxInfo_Description.Text = drametroPunktgruppe.INFOTEXT;

                // With no Punkts, the null-conditional yields null, and assigning null to Text
                // leaves the box empty.
                this.m_textBox_PunktTyp.Text = drametroPunktgruppe.Punkts.FirstOrDefault()?.PunktTypID.ToString();
                this.m_TextBox_Punkt_INFOTEXT.Text = drametroPunktgruppe.Punkts.FirstOrDefault()?.INFOTEXT;

                //PIN Soket
                Punkt punkt = drametroPunktgruppe.Punkts.FirstOrDefault();
                // Only this box is reset here. The Socket branch fills four more boxes and the Pin
                // branch fills one, so any box that is not assigned keeps its earlier text.
                m_textBox_Pin_Soket.Text = "";
                if (punkt is Socket)
                {
                    Socket s = punkt as Socket;
                    m_textBox_Pin_Soket.Text = s.PunktTyp.ToString();
                    this.m_textBox_PunktTyp_INFOTEXT.Text = ((PunktTyp)s.PunktTyp).INFOTEXT;
                    this.m_textBox_Verknuepfung.Text = ((PunktTyp)s.PunktTyp).Verknuepfung?.ToString();
                    this.m_TextBox_Wechselgruppe.Text = ((PunktTyp)s.PunktTyp).Wechselgruppe?.ToString();
                    this.m_textBox_VarAuswahl.Text = ((PunktTyp)s.PunktTyp).VarAuswahl;
                }
                else if (punkt is Pin)
                {
                    Pin s = punkt as Pin;
                    m_textBox_Pin_Soket.Text = s.PunktTyp.ToString();
                    this.m_textBox_PunktTyp_INFOTEXT.Text = ((PunktTyp)s.PunktTyp).INFOTEXT;
                }
                //Transform stuff
                if (punkt != null)
                {
                    // Location goes through SanitaryHelpers.MetersToMillimeters, while the OrtX
                    // and OrtZ components below are cast to decimal without scaling.
                    this.m_numericTranslationX.Value = SanitaryHelpers.MetersToMillimeters(punkt.Location.X);
                    this.m_numericTranslationY.Value = SanitaryHelpers.MetersToMillimeters(punkt.Location.Y);
                    this.m_numericTranslationZ.Value = SanitaryHelpers.MetersToMillimeters(punkt.Location.Z);

                    // OrtX fills the Vektor1 controls and OrtZ fills the Vektor2 controls.
                    this.m_numericVektor1X.Value = (decimal)punkt.OrtX.X;
                    this.m_numericVektor1Y.Value = (decimal)punkt.OrtX.Y;
                    this.m_numericVektor1Z.Value = (decimal)punkt.OrtX.Z;

                    this.m_numericVektor2X.Value = (decimal)punkt.OrtZ.X;
                    this.m_numericVektor2Y.Value = (decimal)punkt.OrtZ.Y;
                    this.m_numericVektor2Z.Value = (decimal)punkt.OrtZ.Z;
                }
                

            }
            finally
            {
                FillingControlsData = false;
            }
        }

        private void P_RtDisplayData_PunktPositionChanged(object sender, Punkt system3d)
        {
            // Divides each incoming coordinate by 1000, so 1500 becomes 1.5. This needs a stored
            // group with at least one Punkt, because FirstOrDefault is dereferenced directly.
            Punktgruppe.Punkts.FirstOrDefault().Location = new Priteza.Geom3D.Point3D(system3d.Location.X / 1000, system3d.Location.Y / 1000, system3d.Location.Z /1000);
            // Registers the group with the tracker passed to SetPunktgruppe.
            DrametroObjectModifiedProperties.MarkPunktgruppeModified(Punktgruppe);
        }

        /// <summary>
        /// Shows the connection of the group's first point: pin or socket, its point type and link.
        /// </summary>
        private void m_buttonShowPunktConnection_Click(object sender, System.EventArgs e)
        {
            // The null-conditional covers a click before SetPunktgruppe or after it was given a
            // null group.
            Punkt punkt = Punktgruppe?.Punkts.FirstOrDefault();
            if (punkt == null)
                return;
            // The message is built from the current box texts, so anything typed there appears.
            // For example: "Socket <pin/socket> <type info>" on one line and the Verknuepfung text
            // on the next.
            Priteza.Framework.UI.PritezaMessageBox.Show(string.Format("{0} {1} {2}\r\n{3}", punkt.GetType().Name, m_textBox_Pin_Soket.Text,
                m_textBox_PunktTyp_INFOTEXT.Text, m_textBox_Verknuepfung.Text));
        }
        #endregion
    }
}
