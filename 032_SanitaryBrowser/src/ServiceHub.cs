using System.Runtime.ExceptionServices;
using Priteza.Framework.Forms;

namespace SanitaryBrowser
{
    /// <summary>
    /// One shared set of dialogs for the module, reached through Instance; most are built eagerly
    /// when this hub is first constructed, so each keeps its state between uses instead of being
    /// recreated per call. Those that host WPF controls (the property and kitchen dialogs) and the
    /// object builder are made on first use, so the hub and its other dialogs also stand where WPF
    /// does not (Mono).
    /// </summary>
    public class ServiceHub
    {
        /// <summary>
        /// Internal and never assigned here, so Session stays null unless code inside the assembly
        /// sets this field.
        /// </summary>
        internal ObjectPropertiesForm context;

        public static ServiceHub Instance
        {
            get { return instance; }
        }

        public ObjectPropertiesForm Session
        {
            get { return context; }
        }

        public SanitaryPropertiesForm Catalog
        {
            get
            {
                if (catalog == null)
                {
                    catalog = new SanitaryPropertiesForm();
                }
                return catalog;
            }
        }

        public PictureGeneratorForm Geometry
        {
            get { return geometry; }
        }


        public FindObjectForm Materials
        {
            get { return materials; }
        }


        public ViewSettingsDialog Dimensions
        {
            get { return dimensions; }
        }


        public BrandPropertiesForm Drawings
        {
            get { return drawings; }
        }


#if OTHER_VERSION // IU: an obfuscated type of another version, nowhere in the commit; nothing reads it
        public IU Exporters
        {
            get { return exporters; }
        }
#endif

        public PriceBrandSelectForm Importers
        {
            get { return importers; }
        }


#if OTHER_VERSION // jO: an obfuscated type of another version, nowhere in the commit; nothing reads it
        public jO Rooms
        {
            get { return rooms; }
        }
#endif


        public AddSaniObjectForm Walls
        {
            get { return walls; }
        }


        public SaniObjectPropertiesForm Registry
        {
            get { return registry; }
        }


        /// <summary>
        /// Created on first access rather than with the hub, so this form costs nothing until it is
        /// needed; the check is not synchronized and assumes access from the UI thread.
        /// </summary>
        public ObjectPropertiesForm2 Ledger
        {
            get
            {
                if (ledger == null)
                {
                    ledger = new ObjectPropertiesForm2();
                }
                return ledger;
            }
        }

        public ObjectWithoutDbPropertiesDialog Rendering
        {
            get
            {
                if (rendering == null)
                {
                    rendering = new ObjectWithoutDbPropertiesDialog();
                }
                return rendering;
            }
        }


        /// <summary>
        /// Lazily created on first access like Ledger; later calls return the same dialog instance.
        /// </summary>
        public MaterialEditorDialog Pricing
        {
            get
            {
                if (pricing == null)
                {
                    pricing = new MaterialEditorDialog();
                }
                return pricing;
            }
        }

        /// <summary>
        /// Lazily created on first access; the same browser form is returned on every later call.
        /// </summary>
        public SanitaryBrowserForm Layouts
        {
            get
            {
                if (layouts == null)
                {
                    layouts = new SanitaryBrowserForm();
                }
                return layouts;
            }
        }

#if OTHER_VERSION // JB: an obfuscated type of another version, nowhere in the commit; nothing reads it
        public JB Plumbing
        {
            get { return plumbing; }
        }
#endif


        public RecentSanitaryForm Electrical
        {
            get { return electrical; }
        }

        public DeepLinkSettingsDialog Ventilation
        {
            get { return ventilation; }
        }

        /// <summary>
        /// Lazily created on first access; the same dialog is then reused.
        /// </summary>
        public ConnectionPointDialog Fixtures
        {
            get
            {
                if (fixtures == null)
                {
                    fixtures = new ConnectionPointDialog();
                }
                return fixtures;
            }
        }

        public SanitaryObjectDetailsExporterForm Labels
        {
            get { return labels; }
        }


        public ObjectSideBrowserForm Tags
        {
            get { return tags; }
        }


        public KitchenOptionDialog Annotations
        {
            get
            {
                if (annotations == null)
                {
                    annotations = new KitchenOptionDialog();
                }
                return annotations;
            }
        }


        public KitchenAttachmentDialog Schedules
        {
            get
            {
                if (schedules == null)
                {
                    schedules = new KitchenAttachmentDialog();
                }
                return schedules;
            }
        }


        public KitchenStylingDialog Reports
        {
            get
            {
                if (reports == null)
                {
                    reports = new KitchenStylingDialog();
                }
                return reports;
            }
        }


#if OTHER_VERSION // jZ: an obfuscated type of another version, nowhere in the commit; nothing reads it
        public jZ Exports
        {
            get { return exports; }
        }
#endif

#if OTHER_VERSION // k0: an obfuscated type of another version, nowhere in the commit; nothing reads it
        public k0 Settings
        {
            get { return settings; }
        }
#endif

        public FrontDivisionEditorForm Imports
        {
            get { return imports; }
        }

        public SaveStyleDialog Validation
        {
            get { return validation; }
        }

        public DatabaseSetupForm Measurements
        {
            get { return measurements; }
        }

        public BlockVerrechnungForm Units
        {
            get { return units; }
        }

        public ObjectBuilderForm Clipboard
        {
            get
            {
                if (clipboard == null)
                {
                    clipboard = new ObjectBuilderForm();
                }
                return clipboard;
            }
        }


        /// <summary>
        /// Eagerly created fields are constructed in declaration order when the static instance is
        /// first built, so a form constructor that fails here makes the whole hub unavailable.
        /// </summary>
        internal SanitaryPropertiesForm catalog;

        internal PictureGeneratorForm geometry = new PictureGeneratorForm();


        internal FindObjectForm materials = new FindObjectForm();


        internal ViewSettingsDialog dimensions = new ViewSettingsDialog();


        internal BrandPropertiesForm drawings = new BrandPropertiesForm();


#if OTHER_VERSION // IU: an obfuscated type of another version, nowhere in the commit; nothing reads it
        internal IU exporters = new IU();
#endif

        internal PriceBrandSelectForm importers = new PriceBrandSelectForm();


#if OTHER_VERSION // jO: an obfuscated type of another version, nowhere in the commit; nothing reads it
        private jO rooms = new jO();
#endif


        private AddSaniObjectForm walls = new AddSaniObjectForm();


        /// <summary>
        /// Never assigned in this class, so Registry returns null unless set elsewhere through
        /// reflection or a partial part.
        /// </summary>
        private SaniObjectPropertiesForm registry;


        private ObjectPropertiesForm2 ledger;


        private ObjectWithoutDbPropertiesDialog rendering;


        private MaterialEditorDialog pricing;

        private SanitaryBrowserForm layouts;


#if OTHER_VERSION // JB: an obfuscated type of another version, nowhere in the commit; nothing reads it
        private JB plumbing = new JB();
#endif


        private RecentSanitaryForm electrical = new RecentSanitaryForm();

        private DeepLinkSettingsDialog ventilation = new DeepLinkSettingsDialog();

        private ConnectionPointDialog fixtures;


        internal SanitaryObjectDetailsExporterForm labels = new SanitaryObjectDetailsExporterForm();


        internal ObjectSideBrowserForm tags = new ObjectSideBrowserForm();


        internal KitchenOptionDialog annotations;


        internal KitchenAttachmentDialog schedules;


        internal KitchenStylingDialog reports;


#if OTHER_VERSION // jZ: an obfuscated type of another version, nowhere in the commit; nothing reads it
        internal jZ exports = new jZ();
#endif

#if OTHER_VERSION // k0: an obfuscated type of another version, nowhere in the commit; nothing reads it
        private readonly k0 settings = new k0();
#endif

        private FrontDivisionEditorForm imports = new FrontDivisionEditorForm();

        private SaveStyleDialog validation = new SaveStyleDialog();

        private DatabaseSetupForm measurements = new DatabaseSetupForm();

        private BlockVerrechnungForm units = new BlockVerrechnungForm();

        private ObjectBuilderForm clipboard;

        /// <summary>
        /// Declared last but static, so it is initialized before any instance field is read through
        /// Instance; creating it runs every eager field initializer above.
        /// </summary>
        private static readonly ServiceHub instance = new ServiceHub();
    }
}
