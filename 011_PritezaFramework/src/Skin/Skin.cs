using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Descriptor;
using Priteza.Framework.Skin.Controls;

namespace Priteza.Framework.Skin {
    /// <summary>
    /// Designuje vzhled controlů v aplikaci.
    /// </summary>
    public abstract class Skin {
        /// <summary>
        /// Skin descriptor.
        /// </summary>
        private SkinDescriptor descriptor;
        /// <summary>
        /// Reported until a subclass calls SetName.
        /// </summary>
        private string name = "unknown";

        /// <summary>
        /// Initializes new instance of <see cref="Skin"/>. <see cref="Skin"/> is abstract and serves as
        /// an abstract class for all skins.
        /// </summary>
        /// <param name="version">
        /// Version of the skin.
        /// </param>
        /// <param name="url">
        /// Url where can be found files of the skin.
        /// Must not be NULL.
        /// </param>
        protected Skin(Version version, string url) {
            // Both arguments are required because they form the descriptor, which stays fixed for
            // the lifetime of the skin.
            if (version == null) {
                throw new ArgumentNullException("version");
            }
            if (url == null) {
                throw new ArgumentNullException("url");
            }
            // The descriptor is created once and never replaced; Descriptor always returns this
            // same instance.
            descriptor = new SkinDescriptor(version, url);
        }

        /// <summary>
        /// Aplikuje styly na zadaný control.
        /// </summary>
        /// <param name="control">Control, na který se mají aplikovat styly.</param>
        public abstract void ProcessControl(Control control);

        /// <summary>
        /// Aplikuje styly na <see cref="Form"/>.
        /// </summary>
        /// <param name="form">
        /// <see cref="Form"/>, na kterou se mají aplikovat styly.
        /// </param>
        public abstract void ProcessForm(Form form);

        /// <summary>
        /// Aplikuje styly na všechny controly tohoto controlu.
        /// </summary>
        /// <param name="control">
        /// <see cref="Control"/> na kterém se mají aplikovat styly.
        /// </param>
        public abstract void ProcessControlHirerarchy(Control control, List<Type> unexpectedTypes);

        /// <summary>
        /// The whole hierarchy, no control type left out.
        /// </summary>
        public void ProcessControlHirerarchy(Control control)
        {
            ProcessControlHirerarchy(control, new List<Type>());
        }

        /// <summary>
        /// Aplikuje styly na <see cref="ToolStripItem"/>. 
        /// </summary>
        /// <param name="items">
        /// <see cref="ToolStripItem"/> na které se mají aplikovat styly.
        /// </param>
        public abstract void ProcessToolStripItems(ToolStripItem[] items);

        /// <summary>
        /// Aplikuje styly na zadaný <see cref="DataGridView"/>.
        /// </summary>
        /// <param name="dataGridView">
        /// <see cref="DataGridView"/> na kterou se mají aplikovat styly.
        /// </param>
        public abstract void ProcessDataGridView(DataGridView dataGridView);

        /// <summary>
        /// Získá nový <see cref="Button"/> kde výchozí hodnoty jsou nastaveny dle zmíněného
        /// <see cref="Skin"/>.
        /// </summary>
        /// <returns>
        /// Nový <see cref="Button"/> kde výchozí hodnoty jsou nastaveny dle zmíněného <see cref="Skin"/>.
        /// </returns>
        public abstract Button NewButton();

        /// <summary>
        /// Získá nový <see cref="Label"/> kde výchozí hodnoty jsou nastaveny dle zmíněného
        /// <see cref="Skin"/>.
        /// </summary>
        /// <returns>
        /// Nový <see cref="Label"/> kde výchozí hodnoty jsou nastaveny dle zmíněného <see cref="Skin"/>.
        /// </returns>
        public abstract Label NewLabel();

        /// <summary>
        /// Získá nový <see cref="TabControl"/> kde výchozí hodnoty jsou nastaveny dle zmíněného
        /// <see cref="Skin"/>.
        /// </summary>
        /// <returns>
        /// Nový <see cref="TabControl"/> kde výchozí hodnoty jsou nastaveny dle zmíněného <see cref="Skin"/>.
        /// </returns>
        public abstract TabControl NewTabControl();

        /// <summary>
        /// Získá novou <see cref="Panel"/> kde výchozí hodnoty jsou nastaveny dle zmíněného
        /// <see cref="Skin"/>.
        /// </summary>
        /// <returns>
        /// Nový <see cref="Panel"/> kde výchozí hodnoty jsou nastaveny dle zmíněného <see cref="Skin"/>.
        /// </returns>
        public abstract Panel NewPanel();

        /// <summary>
        /// Získá novou <see cref="TextBox"/> kde výchozí hodnoty jsou nastaveny dle zmíněného
        /// <see cref="Skin"/>.
        /// </summary>
        /// <returns>
        /// Nový <see cref="TextBox"/> kde výchozí hodnoty jsou nastaveny dle zmíněného <see cref="Skin"/>.
        /// </returns>
        public abstract TextBox NewTextBox();
        
        /// <summary>
        /// Získá nový <see cref="Splitter"/> kde výchozí hodnoty jsou nastaveny dle zmíněného
        /// <see cref="Skin"/>.
        /// </summary>
        /// <returns>
        /// Nový <see cref="Splitter"/> kde výchozí hodnoty jsou nastaveny dle zmíněného <see cref="Skin"/>.
        /// </returns>
        public abstract Splitter NewSplitter();
		
        /// <summary>
        /// Gets the new <see cref="ImageListView"/> with default values according to specified <see cref="Skin"/>
        /// </summary>
        /// <returns> New <see cref="ImageListView"/> with default values according to specified <see cref="Skin"/></returns>
        public abstract ImageListView NewImageListView();

        /// <summary>
        /// Dostane výchozí font.
        /// </summary>
        /// <value>The default font family.</value>
        public abstract FontFamily DefaultFontFamily { get; }

        /// <summary>
        /// Získá <see cref="SkinDescriptor"/>.
        /// </summary>
        /// <value>
        /// <see cref="SkinDescriptor"/>.
        /// </value>
        public SkinDescriptor Descriptor {
            get { return descriptor; }
        }

        public string Name {
            get { return name; }
        }

        /// <summary>
        /// Protected so that only the skin itself can set its name, typically in its constructor.
        /// </summary>
        protected void SetName(string name) {
            this.name = name;
        }
    }
}
