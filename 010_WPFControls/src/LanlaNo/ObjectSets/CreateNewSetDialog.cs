/*
 * Collects a name and a category for a new object set. Three radio buttons map to
 * SanitaryCategoryTypes values through SetType and SelectType. CheckValidInputData rejects a blank
 * name or one containing characters invalid in file names, and SetName returns the trimmed text.
 * Each time the dialog becomes visible the name box is cleared and focused, so a type chosen with
 * SelectType survives showing the dialog but any earlier name does not; callers read SetName and
 * SetType afterwards.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using System.IO;
using System.Xml.Xsl;

namespace WPFControls.LanlaNo.ObjectSets
{
    /// <summary>
    /// Enables user to create new object set;
    /// </summary>
    [NineRays.Obfuscator.NotObfuscate]
    public partial class CreateNewSetDialog : StandardDialog
    {
        public CreateNewSetDialog()
        {
            InitializeComponent();

            m_buttonSanitarySet.Tag = SanitaryCategoryTypes.Sanitary;
            m_buttonArmatureSet.Tag = SanitaryCategoryTypes.Armature;
            m_buttonAccessorySet.Tag = SanitaryCategoryTypes.Accessory;
        }

        /// <summary>
        /// Checks the untrimmed text, so " Bath " passes and SetName later yields "Bath"; returns
        /// string.Empty when both checks pass, otherwise the set-name error message.
        /// </summary>
        protected override string CheckValidInputData()
        {
            string inputedText = m_textBoxSetName.Text;

            if (string.IsNullOrWhiteSpace(inputedText))
                return FrameworkStrings.INCORRECT_NAME_OF_THE_SET;

            // Keeps the name usable as a file name: "a/b" is rejected.
            char[] invalidChars = System.IO.Path.GetInvalidFileNameChars();
            if (inputedText.IndexOfAny(invalidChars) != -1)
                return FrameworkStrings.INCORRECT_NAME_OF_THE_SET;

            return string.Empty;
        }

        /// <summary>
        /// Gets new sanitary set name
        /// </summary>
        public string SetName
        {
            get { return m_textBoxSetName.Text.Trim(); }
        }

        /// <summary>
        /// Gets new sanitary set type. It should be Sanitary, Armature or Accessory
        /// </summary>
        public SanitaryCategoryTypes SetType
        {
            // The designer checks the Sanitary button at start, so one branch normally matches;
            // the throw is reached only when no button is checked.
            get
            {
                if (m_buttonSanitarySet.Checked)
                    return SanitaryCategoryTypes.Sanitary;
                if (m_buttonArmatureSet.Checked)
                    return SanitaryCategoryTypes.Armature;
                if (m_buttonAccessorySet.Checked)
                    return SanitaryCategoryTypes.Accessory;
                throw new NotImplementedException();
            }
        }

        public void SelectType(SanitaryCategoryTypes setType)
        {
            // Generic has no button of its own and falls back to Sanitary; any other value throws
            // before focus moves.
            if (setType == SanitaryCategoryTypes.Sanitary)
                m_buttonSanitarySet.Checked = true;
            else if (setType == SanitaryCategoryTypes.Armature)
                m_buttonArmatureSet.Checked = true;
            else if (setType == SanitaryCategoryTypes.Accessory)
                m_buttonAccessorySet.Checked = true;
            else if (setType == SanitaryCategoryTypes.Generic)
                m_buttonSanitarySet.Checked = true;
            else
            {
                throw new NotImplementedException();
            }

            ActiveControl = m_textBoxSetName;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Clearing on every show discards the name typed last time, while the checked type
            // stays as it was.
            if(Visible)
            {
                m_textBoxSetName.Clear();
                ActiveControl = m_textBoxSetName;
            }
        }

        public void SteTypeVisibility(bool visible)
        {
            // Hiding the type area shrinks the form by 100 unscaled pixels and collapses the
            // 106-pixel group box to 0, letting the fill-docked panel take its space.
            this.Height = visible ? DpiCompensateHelper.CompensateDpi(300) : DpiCompensateHelper.CompensateDpi(200);
            m_groupBoxSetType.Height = visible ? DpiCompensateHelper.CompensateDpi(106) : 0;
        }
    }
}
