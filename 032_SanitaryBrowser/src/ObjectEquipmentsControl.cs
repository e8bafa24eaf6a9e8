/*
 * Shows the equipment slots of one IDM object in a WPF list hosted inside a WinForms control, and
 * lets the user fill a slot from the basket. LoadObjectEquipments clears the shared
 * SanitaryRegistry singleton, builds one or more list items per equipment type of the object, and
 * hands them to the list. When a slot's action button is clicked, the first basket selection is
 * checked with SanitaryRegistry.MatchesSanitary and, if it fits, is assigned to the slot through
 * the registry. The slot then gets a new preview thumbnail and is redrawn.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.MiroTo;
using WPFControls.IDM;

namespace SanitaryBrowser
{
    public partial class ObjectEquipmentsControl : UserControl
    {
        /// <summary>
        /// Set on every action-button click and read only within that same handler.
        /// </summary>
        private IDMEquipmentListViewItem selectedItem;
        private IContainer components;
        private ElementHost m_elementHostListObjectEquipments;
        /// <summary>
        /// WPF list that shows the slots, created in InitializeComponent and placed inside the
        /// element host.
        /// </summary>
        private IDMListViewControl listViewControl;

        public ObjectEquipmentsControl()
        {
            // InitializeComponent must run first because it creates listViewControl, which the
            // next two lines use.
            InitializeComponent();
            listViewControl.InitStringResources();
            listViewControl.ActionButtonClick += OnActionButtonClick;
        }

        /// <summary>
        /// Runs the same string setup the constructor performs, so labels can be reloaded after
        /// construction.
        /// </summary>
        public void ReloadStringResources()
        {
            listViewControl.InitStringResources();
        }

        private void ApplySelection(WPFControls.IDM.IDMEquipmentListViewItem item, ISanitary sanitary)
        {
            // On a mismatch IsAppropriateObject has already shown a warning, and the slot is left
            // unchanged.
            if (!IsAppropriateObject(sanitary, item))
            {
                return;
            }
            // IDMObject is set before the preview is loaded because LoadPreviewImage reads
            // item.IDMObject; the preview uses the slot's first equipment type, or null when that
            // list is null or empty.
            item.IDMObject = sanitary;
            SanitaryRegistry.Instance.AssignSanitary(item, sanitary, null);
            item.Thumbnail = SanitaryRegistry.LoadPreviewImage(item.IDMObject, item.IDMTypeKey, item.IDMEquipmentTypes?.FirstOrDefault());
            listViewControl.RefreshItem(item);
        }
        /// <summary>
        /// "Change": the slot takes the first object selected in the basket, as a drop does.
        /// </summary>
        private void OnActionButtonClick(object sender, IDMEquipmentListViewItem item)
        {
            selectedItem = item;
            // The as cast yields null when the selection is empty or its first entry is not a
            // SanitaryDatabaseObject, and then the click does nothing.
            SanitaryDatabaseObject sanitaryObject = SystemDialogController.Instance.BasketBrowserControl.GetSelectedItems().FirstOrDefault() as SanitaryDatabaseObject;
            if (selectedItem != null && sanitaryObject != null)
            {
                ApplySelection(selectedItem, sanitaryObject.SanitaryObject);
            }
        }

        /// <summary>
        /// Returns false and shows a warning as a side effect, so callers must not show their own
        /// message.
        /// </summary>
        private bool IsAppropriateObject(ISanitary sanitary, IDMEquipmentListViewItem item)
        {
            if (!SanitaryRegistry.MatchesSanitary(sanitary, item.IDMTypeKey, item.IDMEquipmentTypes, null))
            {
                PritezaMessageBox.Show(this, FrameworkStrings.YOU_HAVE_CHOSEN_AN_INAPPROPRIATE_OBJECT, PritezaMessageBoxTypes.Warning);

                return false;
            }
            return true;
        }

        public void LoadObjectEquipments(IDMObject obj)
        {
            // Registry state is cleared before the new items are built, because building them goes
            // through the same registry.
            SanitaryRegistry.Instance.ClearAll();
            ObservableCollection<IDMEquipmentListViewItem> observableCollection = BuildEquipmentItems(obj);
            listViewControl.Fill(observableCollection);
        }

        internal void RefreshListItem(IDMEquipmentListViewItem item)
        {
            listViewControl.RefreshItem(item);
        }
        /// <summary>
        /// The returned collection is empty when TK_EQUIPMENTS of the object's type key is null;
        /// otherwise each entry in EquipmentTypes adds at least one item, filled from a matching
        /// child or left as an empty placeholder.
        /// </summary>
        private ObservableCollection<IDMEquipmentListViewItem> BuildEquipmentItems(IDMObject obj)
        {
            ObservableCollection<IDMEquipmentListViewItem> observableCollection = new ObservableCollection<IDMEquipmentListViewItem>();
            if (obj.TypeKey.TK_EQUIPMENTS == null)
            {
                return observableCollection;
            }
            foreach (IDMEquipmentTypes equipmentType in obj.EquipmentTypes)
            {
                IDMEquipmentTypes cur = equipmentType;
                // The test looks at the object, not at cur, so the same branch is taken for every
                // equipment type in the loop.
                if (obj.HasEquipment(IDMEquipmentTypes.MIXER_WITH_DIVERTER) || obj.HasEquipment(IDMEquipmentTypes.MIXER_WITH_DIVERTER_SPOUTED) || obj.HasEquipment(IDMEquipmentTypes.MIXER_WITH_DIVERTER_WALL_MOUNTED) || obj.HasEquipment(IDMEquipmentTypes.MIXER_WITH_DIVERTER_PLUS) || obj.HasEquipment(IDMEquipmentTypes.MIXER_WITH_DIVERTER_HORIZONTAL) || obj.HasEquipment(IDMEquipmentTypes.SHOWER_WITH_DIVERTER_HORIZONTAL_WITHOUT_MIXER) || obj.HasEquipment(IDMEquipmentTypes.THERMOSTAT_WITH_DIVERTER_HORIZONTAL) || obj.HasEquipment(IDMEquipmentTypes.SHOWER_WITH_DIVERTER_WITHOUT_MIXER) || obj.HasEquipment(IDMEquipmentTypes.MIXER_WITH_2_OUTLETS) || obj.HasEquipment(IDMEquipmentTypes.MIXER_WITH_DIVERTER_4_INCHES) || obj.HasEquipment(IDMEquipmentTypes.MIXER))
                {
                    // A MIXER entry adds two slots, a mixer and a spouted outlet, and then skips
                    // the generic path through continue.
                    if (cur == IDMEquipmentTypes.MIXER)
                    {
                        IDMObject mixerChild = obj.Children?.FirstOrDefault((IDMObject child) => child.HasEquipment(IDMEquipmentTypes.MIXER_WITH_DIVERTER) || child.HasEquipment(IDMEquipmentTypes.MIXER));
                        if (mixerChild != null)
                        {
                            // The mixer slot gets both MIXER_WITH_DIVERTER and MIXER as its
                            // equipment types, matching either kind of child.
                            observableCollection.Add(SanitaryRegistry.BuildItem(IDMTypeKeys.FAUCET, new IDMObjectData(mixerChild), new List<IDMEquipmentTypes>
                            {
                                IDMEquipmentTypes.MIXER_WITH_DIVERTER,
                                IDMEquipmentTypes.MIXER
                            }, ""));
                        }
                        else
                        {
                            // With no mixer child, an empty placeholder of type
                            // MIXER_WITH_DIVERTER is added in its place.
                            observableCollection.Add(SanitaryRegistry.CreateElectricalItem(IDMEquipmentTypes.MIXER_WITH_DIVERTER, ""));
                        }
                        IDMObject spoutChild = obj.Children?.FirstOrDefault((IDMObject child) => child.HasEquipment(IDMEquipmentTypes.MIXER_WITH_DIVERTER_SPOUTED));
                        if (spoutChild == null && cur == IDMEquipmentTypes.MIXER_WITH_DIVERTER_SPOUTED)
                        {
                            spoutChild = obj.Children?.FirstOrDefault((IDMObject child) => child.HasEquipment(IDMEquipmentTypes.MIXER_WITH_DIVERTER_WALL_MOUNTED));
                        }
                        if (spoutChild != null)
                        {
                            observableCollection.Add(SanitaryRegistry.CreateItem(IDMTypeKeys.FAUCET, new IDMObjectData(spoutChild), IDMEquipmentTypes.MIXER_WITH_DIVERTER_SPOUTED, ""));
                        }
                        else
                        {
                            observableCollection.Add(SanitaryRegistry.CreateElectricalItem(IDMEquipmentTypes.MIXER_WITH_DIVERTER_SPOUTED, ""));
                        }
                        continue;
                    }
                    // Takes the first child that carries the current equipment type.
                    IDMObject faucetChild = obj.Children?.FirstOrDefault((IDMObject child) => child.HasEquipment(cur));
                    // Spouted and wall-mounted slots fall back to each other: for cur =
                    // MIXER_WITH_DIVERTER_SPOUTED with only a wall-mounted child, that child fills
                    // the slot, and the slot keeps the spouted type.
                    if (faucetChild == null && cur == IDMEquipmentTypes.MIXER_WITH_DIVERTER_SPOUTED)
                    {
                        faucetChild = obj.Children?.FirstOrDefault((IDMObject child) => child.HasEquipment(IDMEquipmentTypes.MIXER_WITH_DIVERTER_WALL_MOUNTED));
                    }
                    else if (faucetChild == null && cur == IDMEquipmentTypes.MIXER_WITH_DIVERTER_WALL_MOUNTED)
                    {
                        faucetChild = obj.Children?.FirstOrDefault((IDMObject child) => child.HasEquipment(IDMEquipmentTypes.MIXER_WITH_DIVERTER_SPOUTED));
                    }
                    if (faucetChild == null)
                    {
                        // With no matching child, the slot is an empty placeholder of type cur.
                        observableCollection.Add(SanitaryRegistry.CreateElectricalItem(cur, ""));
                    }
                    else
                    {
                        observableCollection.Add(SanitaryRegistry.CreateItem(IDMTypeKeys.FAUCET, new IDMObjectData(faucetChild), cur, ""));
                    }
                }
                else if (obj.HasEquipment(IDMEquipmentTypes.LAVATORY))
                {
                    // A lavatory gets an EQP_STRGTGT_WALL slot and an ARTICULATION slot, each
                    // matched on the child's BaseType. These two slots are added again for each
                    // entry in EquipmentTypes.
                    IDMObject wallChild = obj.Children?.FirstOrDefault((IDMObject child) => child.BaseType == IDMTypeKeys.EQP_STRGTGT_WALL);
                    if (wallChild != null)
                    {
                        observableCollection.Add(SanitaryRegistry.CreateItem(IDMTypeKeys.EQP_STRGTGT_WALL, new IDMObjectData(wallChild), null, ""));
                    }
                    else
                    {
                        observableCollection.Add(SanitaryRegistry.CreateSanitaryItem(IDMTypeKeys.EQP_STRGTGT_WALL));
                    }
                    IDMObject articulationChild = obj.Children?.FirstOrDefault((IDMObject child) => child.BaseType == IDMTypeKeys.ARTICULATION);
                    if (articulationChild != null)
                    {
                        observableCollection.Add(SanitaryRegistry.CreateItem(IDMTypeKeys.ARTICULATION, new IDMObjectData(articulationChild), null, ""));
                    }
                    else
                    {
                        observableCollection.Add(SanitaryRegistry.CreateSanitaryItem(IDMTypeKeys.ARTICULATION));
                    }
                }
                else if (obj.HasEquipment(IDMEquipmentTypes.TUB))
                {
                    // A tub gets one empty slot of its own base type, with no child lookup.
                    observableCollection.Add(SanitaryRegistry.CreateSanitaryItem(obj.BaseType));
                }
                else
                {
                    IDMObject sameTypeChild = obj.Children?.FirstOrDefault((IDMObject child) => child.BaseType == obj.BaseType);
                    if (sameTypeChild != null)
                    {
                        observableCollection.Add(SanitaryRegistry.CreateItem(obj.BaseType, new IDMObjectData(sameTypeChild), cur, ""));
                    }
                    else
                    {
                        observableCollection.Add(SanitaryRegistry.CreateItem(obj.BaseType, null, cur, ""));
                    }
                }
            }
            return observableCollection;
        }
        public void ExitSmallMode()
        {
            // Only sets small mode to false on the hosted list.
            listViewControl.SetSmallMode(false);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called from Dispose(), not from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the element host to fill the control and hosts the WPF list inside it.
        /// SuspendLayout and ResumeLayout hold back layout until all properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            m_elementHostListObjectEquipments = new ElementHost();
            listViewControl = new IDMListViewControl();
            SuspendLayout();
            m_elementHostListObjectEquipments.Dock = DockStyle.Fill;
            m_elementHostListObjectEquipments.Location = new Point(0, 0);
            m_elementHostListObjectEquipments.Name = "m_elementHostListObjectEquipments";
            m_elementHostListObjectEquipments.Size = new Size(561, 891);
            m_elementHostListObjectEquipments.TabIndex = 1;
            m_elementHostListObjectEquipments.Text = "m_elementHost";
            m_elementHostListObjectEquipments.Child = listViewControl;
            AutoScaleDimensions = new SizeF(12f, 25f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_elementHostListObjectEquipments);
            Name = "IDMObjectEquipmentsControl";
            Size = new Size(561, 891);
            ResumeLayout(false);
        }
    }
}
