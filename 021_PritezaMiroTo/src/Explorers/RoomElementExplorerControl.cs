/*
 * Hosts a room-element tree under a sort-and-search bar and connects the two. The constructor
 * subscribes to the bar's sort, search and group events. InitColtrol fills the bar with five sort
 * choices and preselects the saved sort type and grouping state. Sorting and grouping write the
 * choice to the current user settings before telling the tree, if it exists; search text goes
 * straight to the tree.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary;
using Priteza.Framework;
using static Priteza.Framework.Get;
using WPFControls.Explorers;
using WPFControls.RoomElementsExplorer;

namespace Priteza.MiroTo.Explorers
{
    public partial class RoomElementExplorerControl : ExplorerControlHolder<RoomElementsTreeControl>, IExplorer
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created in InitializeComponent, so its events are hooked only after that call in the
        /// constructor.
        /// </summary>
        private SortExplorerControl sortExplorerControl1;

        public RoomElementExplorerControl()
        {
            InitializeComponent();

            this.sortExplorerControl1.SortModeChanged += new SortExplorerControl.SortModeChangedHandler(SortModeChanged);
            this.sortExplorerControl1.SearchTextChanged += new SortExplorerControl.SearchTextChangedHandler(SearchTextChanged);
            this.sortExplorerControl1.GroupModeChanged += new SortExplorerControl.GroupModeChangedHandler(GroupModeChanged);
        }

        #region IExplorer Members

        /// <summary>
        /// Identifies this control to IExplorer callers as the room-element explorer.
        /// </summary>
        public ExplorerType Type
        {
            get { return ExplorerType.RoomElementExplorerControl; }
        }

        /// <summary>
        /// Runs the base setup first, then builds the sort choices and restores the saved state.
        /// </summary>
        public override void InitColtrol()
        {
            base.InitColtrol();

            var items = new List<object>();

            // Each Tag holds the sort type that SortModeChanged casts back. The order of these
            // five adds fixes the indexes 0 to 4 used by the switch below.
            items.Add(new TranslatedStringObject(() => { return FrameworkStrings.TYPE; }) { Tag = RoomElementSortingTypes.type });
            items.Add(new TranslatedStringObject(() => { return FrameworkStrings.NAME; }) { Tag = RoomElementSortingTypes.name });
            items.Add(new TranslatedStringObject(() => { return FrameworkStrings.SIZE; }) { Tag = RoomElementSortingTypes.size });
            items.Add(new TranslatedStringObject(() => { return ControlsStrings.NEWLY_ADDED; }) { Tag = RoomElementSortingTypes.timeAdd });
            items.Add(new TranslatedStringObject(() => { return FrameworkStrings.POLYGONS; }) { Tag = RoomElementSortingTypes.polygons });

            // Stays -1 when the saved value matches no case, and that -1 is passed on as the
            // index.
            var index = -1;

            // Maps the saved type to its item position. For example, a saved size gives index 2,
            // the third item added. Adding or reordering items means updating these cases to
            // match.
            switch (PritezaSettings.CurrentUserSettings.DefaultRoomElementSortingType)
            {
                case RoomElementSortingTypes.type:
                    index = 0;
                    break;
                case RoomElementSortingTypes.name:
                    index = 1;
                    break;
                case RoomElementSortingTypes.size:
                    index = 2;
                    break;
                case RoomElementSortingTypes.timeAdd:
                    index = 3;
                    break;
                case RoomElementSortingTypes.polygons:
                    index = 4;
                    break;
                default:
                    break;
            }
            // The bar suppresses SortModeChanged while it applies this index, so restoring the
            // selection does not store or sort again.
            this.sortExplorerControl1.AttachSortingModel(items, index);
            // Only sets the grouping button's checked state; no GroupModeChanged is raised.
            this.sortExplorerControl1.AttachModel(PritezaSettings.CurrentUserSettings.GroupObjectsInSideExplorer);
            this.sortExplorerControl1.SendToBack();
        }

        internal void InitializeLanguage()
        {
            this.sortExplorerControl1.InitializeLanguage();
        }

        /// <summary>
        /// The chosen order is stored as the default, which the list's search also uses.
        /// </summary>
        private void SortModeChanged(object sorting)
        {
            // Unlike the lights explorer, the tree is passed the chosen type directly as well as
            // having it saved.
            var sortingType = (RoomElementSortingTypes)((TranslatedStringObject)sorting).Tag;
            PritezaSettings.CurrentUserSettings.DefaultRoomElementSortingType = sortingType;
            m_tWPFControl?.Sort(sortingType);
        }

        private void SearchTextChanged(string searchText)
        {
            // Skipped when the tree is null.
            m_tWPFControl?.Search(searchText);
        }

        /// <summary>
        /// The list groups by the saved setting, so the choice is stored first.
        /// </summary>
        private void GroupModeChanged(bool group)
        {
            PritezaSettings.CurrentUserSettings.GroupObjectsInSideExplorer = group;
            // Skipped when the tree is null, leaving only the saved setting changed.
            m_tWPFControl?.Group(group);
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base handles the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.sortExplorerControl1 = new SortExplorerControl();
            this.SuspendLayout();
            // 
            // sortExplorerControl1
            // 
            this.sortExplorerControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.sortExplorerControl1.Location = new System.Drawing.Point(0, 0);
            this.sortExplorerControl1.Name = "sortExplorerControl1";
            this.sortExplorerControl1.Size = new System.Drawing.Size(221, 30);
            this.sortExplorerControl1.TabIndex = 0;
            // 
            // RoomElementExplorerControl
            // 
            this.Controls.Add(this.sortExplorerControl1);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "RoomElementExplorerControl";
            this.Size = new System.Drawing.Size(221, 471);
            this.ResumeLayout(false);

        }

        #endregion      
    }
}
