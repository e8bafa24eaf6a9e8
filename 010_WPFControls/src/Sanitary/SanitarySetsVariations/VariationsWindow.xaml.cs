/*
 * Code-behind for a panel whose five radio buttons choose between item variations, single-object
 * variations and three kinds of object set, and which hosts the matching child control in
 * m_mainGrid. A radio change or SetMode switches the application UI mode (sanitary catalog or set
 * catalog) with an urgent message and syncs two RoomEditor toolbar buttons through named
 * operations. It then calls Fill, which refreshes the child chosen by the checked button and
 * re-applies the translated labels. Child controls are created on first access and reused. The
 * IsFilling flag lets the shared radio handler ignore Checked events raised while the window loads
 * or fills.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using NineRays.Obfuscator;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Messages;
using Priteza.Framework.UI.Tools;
using WPFControls.Sanitary.ItemVariations;
using WPFControls.Sanitary.SingleObjectVariations;
using WPFControls.VariationsWindow;

namespace WPFControls.Sanitary.SanitarySetsVariations
{
    [NotObfuscate]
    public partial class VariationsWindow : VariationsDialog
    {
        internal VariationsWindow()
        {
            // Radio buttons checked in markup raise Checked during InitializeComponent; with the
            // flag set, OnRadioButtonObjectTypeChecked returns early instead of switching modes
            // before the grid is ready.
            IsFilling = true;
            InitializeComponent();
            IsFilling = false;
            // Both handlers go to process-wide singletons, so the window keeps reacting to set
            // changes and system close after construction.
            ObjectSetSelector.Instance.SanitarySetChanged += OnCurrentSetChanged;
            Priteza.Framework.Get.UIManager.SystemClosedEvent += OnSystemClosed;
        }

        protected override void OnPositionCorrect()
        {
            if (!m_dpiCompensated)
                m_dpiCompensated = true;
        }

        private void OnSystemClosed()
        {
            HidePanel();
        }

        public WorkMode GetWorkMode()
        {
            // The first checked button in this order wins; when none is checked the result falls
            // back to ItemVariations.
            if (m_rbuttonItemVariations.IsChecked == true) return WorkMode.ItemVariations;
            if (m_rbuttonSingleObject.IsChecked == true) return WorkMode.SingleObject;
            if (m_rbuttonSanitarySets.IsChecked == true) return WorkMode.SanitarySet;
            if (m_rbuttonArmatureSets.IsChecked == true) return WorkMode.ArmatureSet;
            if (m_rbuttonAccessorySets.IsChecked == true) return WorkMode.AccessorySet;
            return WorkMode.ItemVariations;
        }

        /// <summary>
        /// Maps the two variation modes to SanitaryCatalog and the three set modes to SetCatalog,
        /// the same split GetSupportedWorkMode uses. Any other value throws before Fill runs.
        /// Setting IsChecked here can itself raise the buttons' Checked handlers before the final
        /// Fill.
        /// </summary>
        public void SetMode(WorkMode mode)
        {
            switch (mode)
            {
                case WorkMode.ItemVariations:
                    SwitchMode(WorkModes.SanitaryCatalog);
                    m_rbuttonItemVariations.IsChecked = true;
                    break;
                case WorkMode.SingleObject:
                    SwitchMode(WorkModes.SanitaryCatalog);
                    m_rbuttonSingleObject.IsChecked = true;
                    break;
                case WorkMode.SanitarySet:
                    SwitchMode(WorkModes.SetCatalog);
                    m_rbuttonSanitarySets.IsChecked = true;
                    break;
                case WorkMode.ArmatureSet:
                    SwitchMode(WorkModes.SetCatalog);
                    m_rbuttonArmatureSets.IsChecked = true;
                    break;
                case WorkMode.AccessorySet:
                    SwitchMode(WorkModes.SetCatalog);
                    m_rbuttonAccessorySets.IsChecked = true;
                    break;
                default:
                    throw new System.NotImplementedException();
            }
            Fill();
        }

        protected override bool IsSupportedTool(ToolTypes toolType)
        {
            // Only the Lupa tool and no tool at all are accepted while this panel is active.
            return toolType == ToolTypes.Lupa || toolType == ToolTypes.None;
        }

        protected override WorkModes GetSupportedWorkMode()
        {
            switch (GetWorkMode())
            {
                case WorkMode.ItemVariations:
                case WorkMode.SingleObject:
                    return WorkModes.SanitaryCatalog;
                default:
                    return WorkModes.SetCatalog;
            }
        }

        private bool IsFilling { get; set; }

        public void Fill()
        {
            // m_mainGrid is null until InitializeComponent has created the named elements, so
            // early calls do nothing.
            if (m_mainGrid == null) return;
            IsFilling = true;
            // The finally resets IsFilling even if a child control's Fill throws; otherwise the
            // radio handler would ignore every later change.
            try
            {
                if (m_rbuttonSingleObject.IsChecked == true)
                    FillForSingleObjectVariations();
                else if (m_rbuttonItemVariations.IsChecked == true)
                    FillForItemVariations();
                else
                    FillForObjectSet();
            }
            finally
            {
                IsFilling = false;
            }
            // Runs after every fill. Through the SingleObjectControl property it creates that
            // control even in set modes.
            Translate();
        }

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            HidePanel();
        }

        override public void HidePanel()
        {
            base.HidePanel();
            // Reads the field rather than the property so that hiding never creates a control that
            // was not yet built.
            if (m_singleObjectControl != null)
            {
                m_singleObjectControl.ClearData();
            }
        }

        private void OnRadioButtonObjectTypeChecked(object sender, RoutedEventArgs e)
        {
            if (IsFilling) return;
            // Both toolbar buttons are switched off first and exactly one is switched back on
            // below, so they never end up both checked.
            Priteza.Framework.Get.OperationManager.Execute("void RoomEditor::SetSanisetVariationsButtonChecked()", false);
            Priteza.Framework.Get.OperationManager.Execute("void RoomEditor::SetItemVariationsButtonChecked()", false);
            if (m_rbuttonSanitarySets.IsChecked == true ||
                m_rbuttonArmatureSets.IsChecked == true ||
                m_rbuttonAccessorySets.IsChecked == true)
            {
                SwitchMode(WorkModes.SetCatalog);
                Priteza.Framework.Get.OperationManager.Execute("void RoomEditor::SetSanisetVariationsButtonChecked()", true);
            }
            else
            {
                SwitchMode(WorkModes.SanitaryCatalog);
                Priteza.Framework.Get.OperationManager.Execute("void RoomEditor::SetItemVariationsButtonChecked()", true);
            }
            Fill();
        }

        private void Translate()
        {
            m_titleLabel.Content = FrameworkStrings.OBJECT_VARIATIONS_PANEL;
            m_rbuttonItemVariations.Content = FrameworkStrings.VARIATIONS_PANEL_ITEM_VARIATIONS;
            m_rbuttonSingleObject.Content = FrameworkStrings.VARIATIONS_PANEL_SINGLE_OBJECT;
            m_rbuttonSanitarySets.Content = FrameworkStrings.VARIATIONS_PANEL_SANITARY_SET;
            m_rbuttonArmatureSets.Content = FrameworkStrings.VARIATIONS_PANEL_ARMATURE_SET;
            m_rbuttonAccessorySets.Content = FrameworkStrings.VARIATIONS_PANEL_ACCESSORY_SET;
            SingleObjectControl.TranslateIfNecessary();
        }

        private static void SwitchMode(WorkModes workMode)
        {
            // Sent urgently with null as the first argument; the receiver handles the UI mode
            // switch before this window fills its content.
            ChangeUIModeMessage message = new ChangeUIModeMessage(null, workMode);
            Priteza.Framework.Get.UIManager.SendMessageUrgent(message);
        }

        #region ItemVariationsControl

        private ItemVariationsControl ItemVariationsControl
        {
            get
            {
                if (m_itemVariationsControl == null)
                {
                    m_itemVariationsControl = new ItemVariationsControl();
                    // A span of 100 lets the control cover every row and column the markup grid
                    // defines, up to 100 of each.
                    Grid.SetColumnSpan(m_itemVariationsControl, 100);
                    Grid.SetRowSpan(m_itemVariationsControl, 100);
                }

                return m_itemVariationsControl;
            }
        }

        private void OnRadioButtonItemVariationsChecked(object sender, RoutedEventArgs e)
        {
            SwitchMode(WorkModes.SanitaryCatalog);
            Priteza.Framework.Get.OperationManager.Execute("void RoomEditor::SetSanisetVariationsButtonChecked()", false);
            Priteza.Framework.Get.OperationManager.Execute("void RoomEditor::SetItemVariationsButtonChecked()", true);
            // The control is put into the grid only here; FillForItemVariations, also reached from
            // Fill, just refreshes whatever the control already holds.
            PrepareInterfaceForItemVariations();
            FillForItemVariations();
        }

        void PrepareInterfaceForItemVariations()
        {
            m_mainGrid.Children.Clear();
            m_mainGrid.Children.Add(ItemVariationsControl);
        }

        void FillForItemVariations()
        {
            ItemVariationsControl.Fill();
        }

        #endregion

        #region SingleObjectControl

        private SingleObjectControl SingleObjectControl
        {
            get
            {
                if (m_singleObjectControl == null)
                {
                    m_singleObjectControl = new SingleObjectControl();
                    Grid.SetColumnSpan(m_singleObjectControl, 100);
                    Grid.SetRowSpan(m_singleObjectControl, 100);
                }
                return m_singleObjectControl;
            }
        }

        private void OnRadioButtonSingleObjectVariationsChecked(object sender, RoutedEventArgs e)
        {
            SwitchMode(WorkModes.SanitaryCatalog);
            Priteza.Framework.Get.OperationManager.Execute("void RoomEditor::SetSanisetVariationsButtonChecked()", false);
            // Single-object mode keeps the item-variations toolbar button checked, just as
            // item-variations mode does.
            Priteza.Framework.Get.OperationManager.Execute("void RoomEditor::SetItemVariationsButtonChecked()", true);
            PrepareInterfaceForSingleObjectVariations();
            FillForSingleObjectVariations();
        }

        private void FillForSingleObjectVariations()
        {
            SingleObjectControl.Fill();
            // OnActivated follows Fill on every refresh, including fills triggered by set changes
            // while this mode is active.
            SingleObjectControl.OnActivated();
        }

        private void PrepareInterfaceForSingleObjectVariations()
        {
            m_mainGrid.Children.Clear();
            m_mainGrid.Children.Add(SingleObjectControl);
        }

        #endregion

        #region OObjectSetsControl

        private ObjectSetControl ObjectSetsControl
        {
            // Unlike the other two children, no span is set; FillForObjectSet removes all row and
            // column definitions instead, leaving a single cell.
            get { return m_objectSetsControl ?? (m_objectSetsControl = new ObjectSetControl()); }
        }

        private void OnCurrentSetChanged(SanitarySet set)
        {
            // Changes arriving while the panel is hidden are dropped; the next Fill, from a radio
            // change or SetMode, picks up the current set.
            if (!IsVisible) return;
            Fill();
        }

        void FillForObjectSet()
        {
            // Row and column definitions are not restored here, so the variation modes run on the
            // grid without them once a set mode has been shown.
            m_mainGrid.ColumnDefinitions.Clear();
            m_mainGrid.RowDefinitions.Clear();
            m_mainGrid.Children.Clear();

            m_mainGrid.Children.Add(ObjectSetsControl);
            // The set comes from ObjectSetSelector and not from the changed-set argument, so a
            // sanitary-set event also refreshes armature or accessory views.
            ObjectSet set = GetWorkingSet();
            ObjectSetsControl.Fill(set);
        }

        private ObjectSet GetWorkingSet()
        {
            if (m_rbuttonSanitarySets.IsChecked == true)
                return ObjectSetSelector.Instance.CurrentSanitarySet;
            if (m_rbuttonArmatureSets.IsChecked == true)
                return ObjectSetSelector.Instance.CurrentArmatureSet;
            if (m_rbuttonAccessorySets.IsChecked == true)
                return ObjectSetSelector.Instance.CurrentAccessorySet;
            // Precondition: one of the three set buttons is checked. Fill reaches this path
            // whenever neither variation button is checked, so having no button checked at all
            // ends here and throws.
            throw new System.NotImplementedException();
        }

        #endregion

        /// <summary>
        /// Set to true on the first OnPositionCorrect call and never cleared.
        /// </summary>
        private bool m_dpiCompensated;

        /// <summary>
        /// The three child fields stay null until their properties first build them; only HidePanel
        /// reads a field directly.
        /// </summary>
        private WPFControls.Sanitary.ItemVariations.ItemVariationsControl m_itemVariationsControl;
        private WPFControls.Sanitary.SingleObjectVariations.SingleObjectControl m_singleObjectControl;
        private ObjectSetControl m_objectSetsControl;
    }
}
