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
        /// Internal and never assigned here, so ObjectPropertiesForm stays null unless code inside
        /// the assembly sets this field.
        /// </summary>
        internal ObjectPropertiesForm objectPropertiesForm;

        public static ServiceHub Instance
        {
            get { return instance; }
        }

        public ObjectPropertiesForm ObjectPropertiesForm
        {
            get { return objectPropertiesForm; }
        }

        public SanitaryPropertiesForm SanitaryPropertiesForm
        {
            get
            {
                if (sanitaryPropertiesForm == null)
                {
                    sanitaryPropertiesForm = new SanitaryPropertiesForm();
                }
                return sanitaryPropertiesForm;
            }
        }

        public PictureGeneratorForm PictureGeneratorForm
        {
            get { return pictureGeneratorForm; }
        }


        public FindObjectForm FindObjectForm
        {
            get { return findObjectForm; }
        }


        public ViewSettingsDialog ViewSettingsDialog
        {
            get { return viewSettingsDialog; }
        }


        public BrandPropertiesForm BrandPropertiesForm
        {
            get { return brandPropertiesForm; }
        }


#if OTHER_VERSION // IU: an obfuscated type of another version, nowhere in the commit; nothing reads it
        public IU Exporters
        {
            get { return exporters; }
        }
#endif

        public PriceBrandSelectForm PriceBrandSelectForm
        {
            get { return priceBrandSelectForm; }
        }


#if OTHER_VERSION // jO: an obfuscated type of another version, nowhere in the commit; nothing reads it
        public jO Rooms
        {
            get { return rooms; }
        }
#endif


        public AddSaniObjectForm AddSaniObjectForm
        {
            get { return addSaniObjectForm; }
        }


        public SaniObjectPropertiesForm SaniObjectPropertiesForm
        {
            get { return saniObjectPropertiesForm; }
        }


        /// <summary>
        /// Created on first access rather than with the hub, so this form costs nothing until it is
        /// needed; the check is not synchronized and assumes access from the UI thread.
        /// </summary>
        public ObjectPropertiesForm2 ObjectPropertiesForm2
        {
            get
            {
                if (objectPropertiesForm2 == null)
                {
                    objectPropertiesForm2 = new ObjectPropertiesForm2();
                }
                return objectPropertiesForm2;
            }
        }

        public ObjectWithoutDbPropertiesDialog ObjectWithoutDbPropertiesDialog
        {
            get
            {
                if (objectWithoutDbPropertiesDialog == null)
                {
                    objectWithoutDbPropertiesDialog = new ObjectWithoutDbPropertiesDialog();
                }
                return objectWithoutDbPropertiesDialog;
            }
        }


        /// <summary>
        /// Lazily created on first access like ObjectPropertiesForm2; later calls return the same
        /// dialog instance.
        /// </summary>
        public MaterialEditorDialog MaterialEditorDialog
        {
            get
            {
                if (materialEditorDialog == null)
                {
                    materialEditorDialog = new MaterialEditorDialog();
                }
                return materialEditorDialog;
            }
        }

        /// <summary>
        /// Lazily created on first access; the same browser form is returned on every later call.
        /// </summary>
        public SanitaryBrowserForm SanitaryBrowserForm
        {
            get
            {
                if (sanitaryBrowserForm == null)
                {
                    sanitaryBrowserForm = new SanitaryBrowserForm();
                }
                return sanitaryBrowserForm;
            }
        }

#if OTHER_VERSION // JB: an obfuscated type of another version, nowhere in the commit; nothing reads it
        public JB Plumbing
        {
            get { return plumbing; }
        }
#endif


        public RecentSanitaryForm RecentSanitaryForm
        {
            get { return recentSanitaryForm; }
        }

        public DeepLinkSettingsDialog DeepLinkSettingsDialog
        {
            get { return deepLinkSettingsDialog; }
        }

        /// <summary>
        /// Lazily created on first access; the same dialog is then reused.
        /// </summary>
        public ConnectionPointDialog ConnectionPointDialog
        {
            get
            {
                if (connectionPointDialog == null)
                {
                    connectionPointDialog = new ConnectionPointDialog();
                }
                return connectionPointDialog;
            }
        }

        public SanitaryObjectDetailsExporterForm SanitaryObjectDetailsExporterForm
        {
            get { return sanitaryObjectDetailsExporterForm; }
        }


        public ObjectSideBrowserForm ObjectSideBrowserForm
        {
            get { return objectSideBrowserForm; }
        }


        public KitchenOptionDialog KitchenOptionDialog
        {
            get
            {
                if (kitchenOptionDialog == null)
                {
                    kitchenOptionDialog = new KitchenOptionDialog();
                }
                return kitchenOptionDialog;
            }
        }


        public KitchenAttachmentDialog KitchenAttachmentDialog
        {
            get
            {
                if (kitchenAttachmentDialog == null)
                {
                    kitchenAttachmentDialog = new KitchenAttachmentDialog();
                }
                return kitchenAttachmentDialog;
            }
        }


        public KitchenStylingDialog KitchenStylingDialog
        {
            get
            {
                if (kitchenStylingDialog == null)
                {
                    kitchenStylingDialog = new KitchenStylingDialog();
                }
                return kitchenStylingDialog;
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

        public FrontDivisionEditorForm FrontDivisionEditorForm
        {
            get { return frontDivisionEditorForm; }
        }

        public SaveStyleDialog SaveStyleDialog
        {
            get { return saveStyleDialog; }
        }

        public DatabaseSetupForm DatabaseSetupForm
        {
            get { return databaseSetupForm; }
        }

        public BlockVerrechnungForm BlockVerrechnungForm
        {
            get { return blockVerrechnungForm; }
        }

        public ObjectBuilderForm ObjectBuilderForm
        {
            get
            {
                if (objectBuilderForm == null)
                {
                    objectBuilderForm = new ObjectBuilderForm();
                }
                return objectBuilderForm;
            }
        }


        /// <summary>
        /// Eagerly created fields are constructed in declaration order when the static instance is
        /// first built, so a form constructor that fails here makes the whole hub unavailable.
        /// </summary>
        internal SanitaryPropertiesForm sanitaryPropertiesForm;

        internal PictureGeneratorForm pictureGeneratorForm = new PictureGeneratorForm();


        internal FindObjectForm findObjectForm = new FindObjectForm();


        internal ViewSettingsDialog viewSettingsDialog = new ViewSettingsDialog();


        internal BrandPropertiesForm brandPropertiesForm = new BrandPropertiesForm();


#if OTHER_VERSION // IU: an obfuscated type of another version, nowhere in the commit; nothing reads it
        internal IU exporters = new IU();
#endif

        internal PriceBrandSelectForm priceBrandSelectForm = new PriceBrandSelectForm();


#if OTHER_VERSION // jO: an obfuscated type of another version, nowhere in the commit; nothing reads it
        private jO rooms = new jO();
#endif


        private AddSaniObjectForm addSaniObjectForm = new AddSaniObjectForm();


        /// <summary>
        /// Never assigned in this class, so SaniObjectPropertiesForm returns null unless set
        /// elsewhere through reflection or a partial part.
        /// </summary>
        private SaniObjectPropertiesForm saniObjectPropertiesForm;


        private ObjectPropertiesForm2 objectPropertiesForm2;


        private ObjectWithoutDbPropertiesDialog objectWithoutDbPropertiesDialog;


        private MaterialEditorDialog materialEditorDialog;

        private SanitaryBrowserForm sanitaryBrowserForm;


#if OTHER_VERSION // JB: an obfuscated type of another version, nowhere in the commit; nothing reads it
        private JB plumbing = new JB();
#endif


        private RecentSanitaryForm recentSanitaryForm = new RecentSanitaryForm();

        private DeepLinkSettingsDialog deepLinkSettingsDialog = new DeepLinkSettingsDialog();

        private ConnectionPointDialog connectionPointDialog;


        internal SanitaryObjectDetailsExporterForm sanitaryObjectDetailsExporterForm = new SanitaryObjectDetailsExporterForm();


        internal ObjectSideBrowserForm objectSideBrowserForm = new ObjectSideBrowserForm();


        internal KitchenOptionDialog kitchenOptionDialog;


        internal KitchenAttachmentDialog kitchenAttachmentDialog;


        internal KitchenStylingDialog kitchenStylingDialog;


#if OTHER_VERSION // jZ: an obfuscated type of another version, nowhere in the commit; nothing reads it
        internal jZ exports = new jZ();
#endif

#if OTHER_VERSION // k0: an obfuscated type of another version, nowhere in the commit; nothing reads it
        private readonly k0 settings = new k0();
#endif

        private FrontDivisionEditorForm frontDivisionEditorForm = new FrontDivisionEditorForm();

        private SaveStyleDialog saveStyleDialog = new SaveStyleDialog();

        private DatabaseSetupForm databaseSetupForm = new DatabaseSetupForm();

        private BlockVerrechnungForm blockVerrechnungForm = new BlockVerrechnungForm();

        private ObjectBuilderForm objectBuilderForm;

        /// <summary>
        /// Declared last but static, so it is initialized before any instance field is read through
        /// Instance; creating it runs every eager field initializer above.
        /// </summary>
        private static readonly ServiceHub instance = new ServiceHub();
    }
}
