/*
 * Hosts a lights list under a sort-and-search bar and connects the two. The constructor subscribes
 * to the bar's sort, search and group events. InitColtrol then fills the bar with two sort choices
 * and preselects the sort choice and grouping state saved in the current user settings. The sort
 * and group handlers write the new choice back to those settings before asking the hosted list, if
 * it exists, to sort or group; search text goes straight to the list.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Tiles;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using WPFControls.Explorers;
using WPFControls.LightsExplorer;

namespace Priteza.MiroTo.Explorers
{
    public partial class LightExplorerControl : ExplorerControlHolder<LightsListControl>, IExplorer
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The bar docked at the top. It is created in InitializeComponent, so the constructor can
        /// only hook its events after that call.
        /// </summary>
        private SortExplorerControl sortExplorerControl1;

        public LightExplorerControl()
        {
            InitializeComponent();

            this.sortExplorerControl1.SortModeChanged += new SortExplorerControl.SortModeChangedHandler(SortModeChanged);
            this.sortExplorerControl1.SearchTextChanged += new SortExplorerControl.SearchTextChangedHandler(SearchTextChanged);
            this.sortExplorerControl1.GroupModeChanged += new SortExplorerControl.GroupModeChangedHandler(GroupModeChanged);
        }

        /// <summary>
        /// Fills the bar's sort choices and restores the saved sort and grouping state; the base
        /// setup runs first.
        /// </summary>
        public override void InitColtrol()
        {
            base.InitColtrol();

            this.sortExplorerControl1.IsGroupingButtonVisible = true;

            // Each item carries its sort type in Tag. SortModeChanged casts Tag back to
            // EdgeSortingTypes, so every item added here needs one.
            var items = new List<object>();

            var typeObject = new TranslatedStringObject(() => { return FrameworkStrings.TYPE; });
            typeObject.Tag = EdgeSortingTypes.type;
            items.Add(typeObject);

            var newObject = new TranslatedStringObject(() => { return ControlsStrings.NEWLY_ADDED; });
            newObject.Tag = EdgeSortingTypes.timeAdd;
            items.Add(newObject);

            // Any saved value other than timeAdd selects index 0, the type item; timeAdd selects
            // index 1. The indexes follow the order the items were added in.
            var index = 0;
            if (PritezaSettings.CurrentUserSettings.DefaultEdgeSortingType == EdgeSortingTypes.timeAdd)
            {
                index = 1;
            }

            // The bar suppresses SortModeChanged while it applies this index, so preselecting
            // neither writes the setting back nor sorts the list.
            this.sortExplorerControl1.AttachSortingModel(items, index);
            // Only sets the grouping button's checked state; no GroupModeChanged is raised.
            this.sortExplorerControl1.AttachModel(PritezaSettings.CurrentUserSettings.GroupLightInSideExplorer);
            this.sortExplorerControl1.SendToBack();
        }

        internal void InitializeLanguage()
        {
            this.sortExplorerControl1.InitializeLanguage();
        }

        /// <summary>
        /// The list sorts by the saved order, so the chosen order is stored first.
        /// </summary>
        private void SortModeChanged(object sorting)
        {
            PritezaSettings.CurrentUserSettings.DefaultEdgeSortingType = (EdgeSortingTypes)((TranslatedStringObject)sorting).Tag;
            // The null-conditional call skips the list when it is null, so only the setting
            // changes.
            m_tWPFControl?.Sort();
        }

        private void SearchTextChanged(string searchText)
        {
            m_tWPFControl?.Search(searchText);
        }

        /// <summary>
        /// The list groups by the saved setting, so the choice is stored first.
        /// </summary>
        private void GroupModeChanged(bool group)
        {
            PritezaSettings.CurrentUserSettings.GroupLightInSideExplorer = group;
            m_tWPFControl?.Group(group);
        }

        #region IExplorer Members

        /// <summary>
        /// Identifies this control to IExplorer callers as the lights explorer.
        /// </summary>
        public ExplorerType Type
        {
            get { return ExplorerType.LightExplorerControl; }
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
            // LightExplorerControl
            // 
            this.Controls.Add(this.sortExplorerControl1);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "LightExplorerControl";
            this.Size = new System.Drawing.Size(221, 471);
            this.ResumeLayout(false);

        }

        #endregion      
    }
}
