/*
 * Holds one shared instance of each dialog, tool bar and panel control, so every caller reuses the
 * same object instead of creating its own. Most are built eagerly by static field initializers
 * when the type is initialized. Two are created on first read, and several slots start null and
 * must be filled through a setter before use. A few members belong to the singleton rather than
 * the type, so callers reach them through Instance. Because the objects are shared, state one
 * caller leaves on a form, such as text or limits, is seen by the next caller.
 */
using System.Windows.Forms;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.DrawingLayers;
using Priteza.Framework.UI;
using Priteza.Framework.UI.ToolBars;
using Priteza.Framework.UI.Tools.Create;

namespace Priteza.Framework.Forms
{
	public class CommonForms
	{
		private ISanitaryPropertiesViewer sanitaryPropertiesViewer;

		private IAperturePropertiesViewer aperturePropertiesViewer;

		/// <summary>
		/// Creating the singleton here also runs its instance field initializers, so the process
		/// dialog and logo form exist as soon as the type is initialized.
		/// </summary>
		private static CommonForms uniqueInstance = new CommonForms();

		internal ProcessStatusMessage processDialog = new ProcessStatusMessage();

		internal SelectLogoForm selectLogoForm = new SelectLogoForm();

		private static TransformObjectToolBar transformObjectToolBar = new TransformObjectToolBar();

		private static readonly DrawPathToolBar drawPathToolBar = new DrawPathToolBar();

		private static SelectCustomMuralDialog selectCustomMuralDialog = new SelectCustomMuralDialog();

		public static IesLibraryForm IesLibraryForm { get; } = new IesLibraryForm();


		public static LightsLibraryForm LightsLibraryForm { get; } = new LightsLibraryForm();


		private static SelectImpactDialog selectImpactDialog = new SelectImpactDialog();

		private static SelectHatchDialog selectHatchDialog = new SelectHatchDialog();

		/// <summary>
		/// Null until ActivationCodeForm is first read or SetActivationCodeForm supplies a form;
		/// reading it while null falls back to a plain ActivationCodeForm.
		/// </summary>
		private static BaseActivationCodeForm activationCodeForm;

		private static SelectAddonsForm selectAddonsForm = new SelectAddonsForm();

		private static TrialCodeForm trialCodeForm = new TrialCodeForm();

		private static SetAngleForm setAngleForm = new SetAngleForm();

		private static SetScaleForm setScaleForm = new SetScaleForm();

		private static RenameForm renameForm = new RenameForm();

		private static SendErrorInfoForm sendErrorInfoForm = new SendErrorInfoForm();

		private static SetTitleForm setTitleForm = new SetTitleForm();

		private IWindowSillPropertiesViewer windowSillPropertiesViewer;

		private static SinglePrintPageSettings singlePrintPageSettings = new SinglePrintPageSettings();

		private static DrawingLayersControl drawingLayersControl = new DrawingLayersControl();

		public static VisualizationSettingsControl VisualizationSettingsControl { get; } = new VisualizationSettingsControl();


		private static DrawingLayers3DControl drawingLayers3DControl = new DrawingLayers3DControl();

		private static readonly Sanitary3DPropertiesControl m_sanitary3DPropertiesControl = new Sanitary3DPropertiesControl();

		private static readonly DimensionCategoriesControl m_dimensionCategoriesControl = new DimensionCategoriesControl();

		private static readonly ObjectReferencesControl m_objectReferencesControl = new ObjectReferencesControl();

		private static AccessibleAreaPropertiesControl accessibleAreaPropertiesControl = new AccessibleAreaPropertiesControl();

		/// <summary>
		/// Stays null until SetMaterialBrowser is called; MaterialLibraryBrowser returns whatever
		/// was last set, including null.
		/// </summary>
		private static Materials.IMaterialBrowser m_materialLibraryBrowser;

		private static ColorSchemaSelectionForm m_colorSchemaSelectionForm;

		public static LightTemplatePropertiesForm LightTemplatePropertiesForm { get; } = new LightTemplatePropertiesForm();


		/// <summary>
		/// No default value: reads return null until some code assigns a viewer.
		/// </summary>
		public static IFaceBevelProfileViewer FaceBevelProfileViewer { get; set; }

		/// <summary>
		/// The private constructor means the only instance is the one created by the uniqueInstance
		/// initializer.
		/// </summary>
		private CommonForms()
		{
		}

		public static CommonForms Instance => uniqueInstance;

		public ProcessStatusMessage ProcessStatusDialog => processDialog;

		public SelectLogoForm SelectLogoForm => selectLogoForm;

		public static TransformObjectToolBar TransformObjectToolBar => transformObjectToolBar;

		public static DrawPathToolBar DrawPathToolBar => drawPathToolBar;

		/// <summary>
		/// Plain slot with no default, like the aperture and window sill viewers below: it is null
		/// until assigned, and any value, including null, replaces the previous one.
		/// </summary>
		public ISanitaryPropertiesViewer SanitaryPropertiesViewer
		{
			get
			{
				return sanitaryPropertiesViewer;
			}
			set
			{
				sanitaryPropertiesViewer = value;
			}
		}

		public IAperturePropertiesViewer AperturePropertiesViewer
		{
			get
			{
				return aperturePropertiesViewer;
			}
			set
			{
				aperturePropertiesViewer = value;
			}
		}

		public IWindowSillPropertiesViewer WindowSillPropertiesViewer
		{
			get
			{
				return windowSillPropertiesViewer;
			}
			set
			{
				windowSillPropertiesViewer = value;
			}
		}

		public static SelectCustomMuralDialog SelectCustomMuralDialog => selectCustomMuralDialog;

		public static SelectImpactDialog SelectImpactDialog => selectImpactDialog;

		public static SelectHatchDialog SelectHatchDialog => selectHatchDialog;

		/// <summary>
		/// Lazy: the first read creates an ActivationCodeForm if none was injected, and later reads
		/// return that same object until SetActivationCodeForm replaces it. For example,
		/// SetActivationCodeForm(null) followed by a read yields a fresh ActivationCodeForm.
		/// </summary>
		public static BaseActivationCodeForm ActivationCodeForm
		{
			get
			{
				if (activationCodeForm == null)
				{
					activationCodeForm = new ActivationCodeForm();
				}
				return activationCodeForm;
			}
		}

		/// <summary>
		/// Replaces the shared form without disposing the previous one; the field is qualified with
		/// the class name because the parameter has the same name.
		/// </summary>
		public static void SetActivationCodeForm(BaseActivationCodeForm activationCodeForm)
		{
			CommonForms.activationCodeForm = activationCodeForm;
		}

		public static SelectAddonsForm SelectAddonsForm => selectAddonsForm;

		public static TrialCodeForm TrialCodeForm => trialCodeForm;

		public static SetAngleForm SetAngleForm => setAngleForm;

		public static SetScaleForm SetScaleForm => setScaleForm;

		public static RenameForm RenameForm => renameForm;

		public static SendErrorInfoForm SendErrorInfoForm => sendErrorInfoForm;

		public static SetTitleForm SetTitleForm => setTitleForm;

		public static SinglePrintPageSettings SinglePrintPageSettings => singlePrintPageSettings;

		/// <summary>
		/// Unlike most entries, the 2D and 3D layer controls can be swapped through their setters;
		/// readers get the latest assignment, and assigning null makes the getter return null.
		/// </summary>
		public static DrawingLayersControl DrawingLayersControl
		{
			get
			{
				return drawingLayersControl;
			}
			set
			{
				drawingLayersControl = value;
			}
		}

		public static DrawingLayers3DControl DrawingLayers3DControl
		{
			get
			{
				return drawingLayers3DControl;
			}
			set
			{
				drawingLayers3DControl = value;
			}
		}

		public static Sanitary3DPropertiesControl Sanitary3DPropertiesControl => m_sanitary3DPropertiesControl;

		public static DimensionCategoriesControl DimensionCategoriesControl => m_dimensionCategoriesControl;

		public static ObjectReferencesControl ObjectReferencesControl => m_objectReferencesControl;

		public static AccessibleAreaPropertiesControl AccessibleAreaPropertiesControl => accessibleAreaPropertiesControl;

		public static Materials.IMaterialBrowser MaterialLibraryBrowser => m_materialLibraryBrowser;

		public static void SetMaterialBrowser(Materials.IMaterialBrowser materialBrowser)
		{
			m_materialLibraryBrowser = materialBrowser;
		}

		/// <summary>
		/// Created on first read rather than during type initialization, then reused for every
		/// later read; with no setter, the instance cannot be replaced.
		/// </summary>
		public static ColorSchemaSelectionForm ColorSchemaSelectionForm
		{
			get
			{
				if (m_colorSchemaSelectionForm == null)
				{
					m_colorSchemaSelectionForm = new ColorSchemaSelectionForm();
				}
				return m_colorSchemaSelectionForm;
			}
		}
	}
}
