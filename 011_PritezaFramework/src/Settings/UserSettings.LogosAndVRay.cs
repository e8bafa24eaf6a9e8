/*
 * Exposes user preferences for tile display, sanitary print items, logos, the photo-tuning licence
 * service, and V-Ray and photo-tuning render options as typed properties stored as text sub-nodes
 * of userConfigurationRootNode. Each getter reads its node's text and converts it. When the node
 * lookup throws ArchiveFormatException, the getter writes a default node through CreateDefaultNode
 * and returns that same default. Most setters write the value's text back. The render-mode, noise,
 * saturation, chamfer and TryParse-based switch setters first read the old value through their
 * getter, then report a real change through Get.PritezaSettings.InvokeSettingChanged. Most numbers
 * are written with the invariant culture and read back with a fresh NumberFormatInfo, so the text
 * survives any current culture.
 */
namespace Priteza.Framework.Settings
{
	using System;
	using System.Collections.Generic;
	using Newtonsoft.Json;
	using System.Globalization;
	using Priteza.Datamodel.Sanitary;
	using Priteza.Datamodel.Priteza.Datamodel.Sanitary;
	using Priteza.Framework.Archive;
	using Priteza.Framework.Util;

	/// <summary>
	/// Klasa vodi brigu o svim postavkama programa.
	/// </summary>
	public partial class UserSettings
	{
		#region Works

		[SettingsType (PriteZaSettingsType.Settings)]
		public bool ShowProportionalTileThumbs
		{
			get
			{
				try
				{
					// bool.Parse accepts True or False in any letter case. Any other text throws
					// FormatException, which is not caught here, so only a failed node lookup
					// falls back to the default.
					return bool.Parse (userConfigurationRootNode.SubNodes ["show-proportional-tile-thumbnails"].Value);
				}
				catch (ArchiveFormatException)
				{
					// Writing the default before returning it means the next read finds the node
					// and parses "False" instead of taking this path again.
					CreateDefaultNode ("show-proportional-tile-thumbnails", false.ToString ());
					return false;
				}
			}

			set
			{
				try
				{
					userConfigurationRootNode.SubNodes ["show-proportional-tile-thumbnails"].Value = value.ToString ();
				}
				catch (ArchiveFormatException)
				{
					// A missing node is created directly with the new value, so no second write
					// follows, unlike the logo setters, which create a default first and then
					// overwrite it.
					CreateDefaultNode ("show-proportional-tile-thumbnails", value.ToString ());
				}
			}
		}

		[SettingsType (PriteZaSettingsType.Settings)]
		public bool ShowTileInfoSymbols
		{
			get
			{
				try
				{
					return bool.Parse (userConfigurationRootNode.SubNodes ["show-tile-info-symbols"].Value);
				}
				catch (ArchiveFormatException)
				{
					// Unlike the thumbnail switch, a missing node here is created with True and
					// reads as true.
					CreateDefaultNode ("show-tile-info-symbols", true.ToString ());
					return true;
				}
			}

			set
			{
				try
				{
					userConfigurationRootNode.SubNodes ["show-tile-info-symbols"].Value = value.ToString ();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode ("show-tile-info-symbols", value.ToString ());
				}
			}
		}

		[SettingsType (PriteZaSettingsType.Internal)]
		public bool SortTileInList
		{
			get
			{
				try
				{
					return bool.Parse (userConfigurationRootNode.SubNodes ["sort-tiles-in-list"].Value);
				}
				catch (ArchiveFormatException)
				{
					// A missing node makes list sorting read as off and stores "False" for later
					// reads.
					CreateDefaultNode ("sort-tiles-in-list", false.ToString ());

					return false;
				}
			}

			set
			{
				try
				{
					userConfigurationRootNode.SubNodes ["sort-tiles-in-list"].Value = value.ToString ();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode ("sort-tiles-in-list", value.ToString ());
				}
			}
		}

		#endregion

		#region SanitaryCustomer specific settings

		/// <summary>
		/// Stored as text and read back flag by flag. Each of the names ArticleNumber, Catalog,
		/// Description, Brand and Series adds its flag when it appears anywhere in the stored text.
		/// </summary>
		[SettingsType (PriteZaSettingsType.Settings)]
		public SanitaryDescriptionItem SanitaryDescriptionItems
		{
			get
			{
				try
				{
					// Starts with no flags set, so a stored text that names none of the five items
					// returns 0.
					SanitaryDescriptionItem retval = 0;

					// Contains is an ordinal, case-sensitive substring test, so order and
					// separators do not matter: "Brand, Catalog" yields Catalog | Brand, while
					// "brand" in lower case adds nothing.
					if (userConfigurationRootNode.SubNodes [SANI_PRINT_SETTINGS_KEY].Value.Contains ((SanitaryDescriptionItem.ArticleNumber).ToString ()))
					{
						retval |= SanitaryDescriptionItem.ArticleNumber;
					}

					if (userConfigurationRootNode.SubNodes [SANI_PRINT_SETTINGS_KEY].Value.Contains ((SanitaryDescriptionItem.Catalog).ToString ()))
					{
						retval |= SanitaryDescriptionItem.Catalog;
					}

					if (userConfigurationRootNode.SubNodes [SANI_PRINT_SETTINGS_KEY].Value.Contains ((SanitaryDescriptionItem.Description).ToString ()))
					{
						retval |= SanitaryDescriptionItem.Description;
					}

					if (userConfigurationRootNode.SubNodes [SANI_PRINT_SETTINGS_KEY].Value.Contains ((SanitaryDescriptionItem.Brand).ToString ()))
					{
						retval |= SanitaryDescriptionItem.Brand;
					}

					if (userConfigurationRootNode.SubNodes [SANI_PRINT_SETTINGS_KEY].Value.Contains ((SanitaryDescriptionItem.Series).ToString ()))
					{
						retval |= SanitaryDescriptionItem.Series;
					}

					return retval;
				}
				catch (ArchiveFormatException)
				{
					// The default written for a missing node depends on the current customer:
					// either Description alone or the text in defaultSanitaryDescriptionItems.
					if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel ())
					{
						CreateDefaultNode (SANI_PRINT_SETTINGS_KEY, (SanitaryDescriptionItem.Description).ToString ());
					}
					else
					{
						CreateDefaultNode (SANI_PRINT_SETTINGS_KEY, defaultSanitaryDescriptionItems);
					}

					// Once the default node exists, the same five tests run on its text, so the
					// result matches what was just stored: a default of Description alone returns
					// only the Description flag.
					SanitaryDescriptionItem retval = 0;

					if (userConfigurationRootNode.SubNodes [SANI_PRINT_SETTINGS_KEY].Value.Contains ((SanitaryDescriptionItem.ArticleNumber).ToString ()))
					{
						retval |= SanitaryDescriptionItem.ArticleNumber;
					}

					if (userConfigurationRootNode.SubNodes [SANI_PRINT_SETTINGS_KEY].Value.Contains ((SanitaryDescriptionItem.Catalog).ToString ()))
					{
						retval |= SanitaryDescriptionItem.Catalog;
					}

					if (userConfigurationRootNode.SubNodes [SANI_PRINT_SETTINGS_KEY].Value.Contains ((SanitaryDescriptionItem.Description).ToString ()))
					{
						retval |= SanitaryDescriptionItem.Description;
					}

					if (userConfigurationRootNode.SubNodes [SANI_PRINT_SETTINGS_KEY].Value.Contains ((SanitaryDescriptionItem.Brand).ToString ()))
					{
						retval |= SanitaryDescriptionItem.Brand;
					}

					if (userConfigurationRootNode.SubNodes [SANI_PRINT_SETTINGS_KEY].Value.Contains ((SanitaryDescriptionItem.Series).ToString ()))
					{
						retval |= SanitaryDescriptionItem.Series;
					}

					return retval;
				}
			}

			set
			{
				try
				{
					// The getter later recovers only those flags whose names appear in this text.
					userConfigurationRootNode.SubNodes [SANI_PRINT_SETTINGS_KEY].Value = value.ToString ();
				}
				catch (ArchiveFormatException)
				{
					// A missing node first gets the same customer-dependent default as in the
					// getter, and the next write replaces it with the new value.
					if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel ())
					{
						CreateDefaultNode (SANI_PRINT_SETTINGS_KEY, (SanitaryDescriptionItem.Description).ToString ());
					}
					else
					{
						CreateDefaultNode (SANI_PRINT_SETTINGS_KEY, defaultSanitaryDescriptionItems);
					}

					userConfigurationRootNode.SubNodes [SANI_PRINT_SETTINGS_KEY].Value = value.ToString ();
				}
			}
		}

		#endregion

		#region Logo Korisnika

		[SettingsType (PriteZaSettingsType.Internal)]
		public bool UseFirstLogo
		{
			get
			{
				try
				{
					// The three logo switches share one pattern: useLogo1 defaults to true and the
					// second and third default to false, so a fresh configuration enables only the
					// first.
					return bool.Parse (userConfigurationRootNode.SubNodes ["useLogo1"].Value);
				}
				catch (ArchiveFormatException)
				{
					// The lower-case "true" written here still parses, since bool.Parse ignores
					// case. Later writes through the setter store "True" or "False".
					CreateDefaultNode ("useLogo1", "true");
					return true;
				}
			}

			set
			{
				try
				{
					userConfigurationRootNode.SubNodes ["useLogo1"].Value = value.ToString ();
				}
				catch (ArchiveFormatException)
				{
					// The default "true" lasts only until the next line, which overwrites it with
					// the requested value.
					CreateDefaultNode ("useLogo1", "true");
					userConfigurationRootNode.SubNodes ["useLogo1"].Value = value.ToString ();
				}
			}
		}

		[SettingsType (PriteZaSettingsType.Internal)]
		public bool UseSecondLogo
		{
			get
			{
				try
				{
					return bool.Parse (userConfigurationRootNode.SubNodes [KEY_CFG_USE_LOGO_2].Value);
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode (KEY_CFG_USE_LOGO_2, "false");
					return false;
				}
			}

			set
			{
				try
				{
					userConfigurationRootNode.SubNodes [KEY_CFG_USE_LOGO_2].Value = value.ToString ();
				}
				catch (ArchiveFormatException)
				{
					// Same two steps as the first logo: create the node with "false", then store
					// the requested value.
					CreateDefaultNode (KEY_CFG_USE_LOGO_2, "false");
					userConfigurationRootNode.SubNodes [KEY_CFG_USE_LOGO_2].Value = value.ToString ();
				}
			}
		}

		[SettingsType (PriteZaSettingsType.Internal)]
		public bool UseThirdLogo
		{
			get
			{
				try
				{
					return bool.Parse (userConfigurationRootNode.SubNodes [KEY_CFG_USE_LOGO_3].Value);
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode (KEY_CFG_USE_LOGO_3, "false");
					return false;
				}
			}

			set
			{
				try
				{
					userConfigurationRootNode.SubNodes [KEY_CFG_USE_LOGO_3].Value = value.ToString ();
				}
				catch (ArchiveFormatException)
				{
					// Create with "false", then overwrite with the requested value, as for the
					// other two logo switches.
					CreateDefaultNode (KEY_CFG_USE_LOGO_3, "false");
					userConfigurationRootNode.SubNodes [KEY_CFG_USE_LOGO_3].Value = value.ToString ();
				}
			}
		}

		#endregion

		#region Server licenca

		[SettingsType (PriteZaSettingsType.Internal)]
		public bool UseOnlineServiceToGetPhototuningLicense
		{
			get
			{
				try
				{
					// A missing node makes the online licence lookup read as enabled.
					return bool.Parse (userConfigurationRootNode.SubNodes ["useOnlineServiceToGetPhototuningLicense"].Value);
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode ("useOnlineServiceToGetPhototuningLicense", (true).ToString ());
					return true;
				}
			}

			set
			{
				try
				{
					userConfigurationRootNode.SubNodes ["useOnlineServiceToGetPhototuningLicense"].Value = (true).ToString ();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode ("useOnlineServiceToGetPhototuningLicense", (true).ToString ());
				}
			}
		}

		[SettingsType (PriteZaSettingsType.Internal)]
		public bool IsProxyOverrideValueUsedForPhototuningLicense
		{
			get
			{
				try
				{
					// A missing node makes this switch read as off, and "False" is stored for
					// later reads.
					return bool.Parse (userConfigurationRootNode.SubNodes [KEY_CFG_USE_PROXY_OVERRIDE_VALUE_IS_USED_FOR_PHOTOTUNING_ON_OFF].Value);
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode (KEY_CFG_USE_PROXY_OVERRIDE_VALUE_IS_USED_FOR_PHOTOTUNING_ON_OFF, (false).ToString ());
					return false;
				}
			}

			set
			{
				try
				{
					userConfigurationRootNode.SubNodes [KEY_CFG_USE_PROXY_OVERRIDE_VALUE_IS_USED_FOR_PHOTOTUNING_ON_OFF].Value = (false).ToString ();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode (KEY_CFG_USE_PROXY_OVERRIDE_VALUE_IS_USED_FOR_PHOTOTUNING_ON_OFF, (false).ToString ());
				}
			}
		}

		[SettingsType (PriteZaSettingsType.Internal)]
		public bool UseProxyForPhototuningLicense_OverrideValue
		{
			get
			{
				try
				{
					// As with the switch above, a missing node is created with "False" and reads
					// as false.
					return bool.Parse (userConfigurationRootNode.SubNodes [KEY_CFG_USE_PROXY_FOR_PHOTOTUNING_LICENSE_OVERRIDE_VALUE].Value);
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode (KEY_CFG_USE_PROXY_FOR_PHOTOTUNING_LICENSE_OVERRIDE_VALUE, (false).ToString ());
					return false;
				}
			}

			set
			{
				try
				{
					userConfigurationRootNode.SubNodes [KEY_CFG_USE_PROXY_FOR_PHOTOTUNING_LICENSE_OVERRIDE_VALUE].Value = (false).ToString ();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode (KEY_CFG_USE_PROXY_FOR_PHOTOTUNING_LICENSE_OVERRIDE_VALUE, (false).ToString ());
				}
			}
		}

		[SettingsType (PriteZaSettingsType.NotUsed)]
		public string PhototuningLicenseHost
		{
			get
			{
				try
				{
					// The licence strings are returned as stored, without parsing. A missing node
					// becomes an empty string, so a first read returns "".
					return userConfigurationRootNode.SubNodes ["phototuningLicenseHost"].Value;
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode ("phototuningLicenseHost", "");
					return "";
				}
			}

			set
			{
				try
				{
					// The text passed in, including an empty string, is stored unchanged.
					userConfigurationRootNode.SubNodes ["phototuningLicenseHost"].Value = value;
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode ("phototuningLicenseHost", "");
					userConfigurationRootNode.SubNodes ["phototuningLicenseHost"].Value = value;
				}
			}
		}

		[SettingsType (PriteZaSettingsType.NotUsed)]
		public string PhototuningLicenseUserName
		{
			get
			{
				try
				{
					// Read unchanged from the node, with "" stored and returned when the node is
					// missing.
					return userConfigurationRootNode.SubNodes ["phototuningLicenseUsername"].Value;
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode ("phototuningLicenseUsername", "");
					return "";
				}
			}

			set
			{
				try
				{
					userConfigurationRootNode.SubNodes ["phototuningLicenseUsername"].Value = value;
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode ("phototuningLicenseUsername", "");
					userConfigurationRootNode.SubNodes ["phototuningLicenseUsername"].Value = value;
				}
			}
		}

		[SettingsType (PriteZaSettingsType.NotUsed)]
		public string PhototuningLicenseUserPassword
		{
			get
			{
				try
				{
					// Stored and returned as plain node text, like the host and user name, with ""
					// for a missing node.
					return userConfigurationRootNode.SubNodes ["phototuningLicensePassword"].Value;
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode ("phototuningLicensePassword", "");
					return "";
				}
			}

			set
			{
				try
				{
					userConfigurationRootNode.SubNodes ["phototuningLicensePassword"].Value = value;
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode ("phototuningLicensePassword", "");
					userConfigurationRootNode.SubNodes ["phototuningLicensePassword"].Value = value;
				}
			}
		}
		#endregion

		#region VRay

		/// <summary>
		/// The key names the node and is also passed as the setting name in the change event.
		/// </summary>
		const string vrayPoductionRenderModeKey = "VRayPoductionRenderMode";
		[SettingsType (PriteZaSettingsType.Internal)]
		public int VRayPoductionRenderMode
		{
			get
			{
				try
				{
					// new NumberFormatInfo() carries culture-independent defaults that match the
					// InvariantCulture text the setter writes, so "-1" round-trips under any
					// current culture. Non-integer text throws FormatException, which is not
					// caught.
					return Convert.ToInt32 (userConfigurationRootNode.SubNodes [vrayPoductionRenderModeKey].Value, new NumberFormatInfo ());
				}
				catch (ArchiveFormatException)
				{
					// A missing node is written with -1 and reads as -1. The literal key here is
					// the same text as vrayPoductionRenderModeKey.
					CreateDefaultNode ("VRayPoductionRenderMode", (-1).ToString (CultureInfo.InvariantCulture));
					return -1;
				}
			}

			set
			{
				try
				{
					// Reading the old mode goes through the getter, which creates a -1 node if
					// none exists. The write on the next line therefore finds the node even on
					// first use.
					int oldMode = VRayPoductionRenderMode;
					userConfigurationRootNode.SubNodes [vrayPoductionRenderModeKey].Value = value.ToString (CultureInfo.InvariantCulture);

					// The event fires only on an actual change. Setting 2 over a stored 2 raises
					// nothing, while setting 2 over -1 reports old -1 and new 2.
					if (oldMode != value)
					{
						Get.PritezaSettings.InvokeSettingChanged (vrayPoductionRenderModeKey, oldMode, value);
					}
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode ("VRayPoductionRenderMode", (-1).ToString (CultureInfo.InvariantCulture));

					userConfigurationRootNode.SubNodes [vrayPoductionRenderModeKey].Value = value.ToString (CultureInfo.InvariantCulture);
				}
			}
		}

		const string vrayDevicesForRenderingKey = "VrayDevicesForRendering";

		[SettingsType (PriteZaSettingsType.Internal)]
		public List<string> VrayDevicesForRendering
		{
			get
			{
				try
				{
					// Split(';') keeps empty entries: "a;b" gives two items, "a;;b" gives three
					// with an empty middle item, and "" gives one empty string rather than an
					// empty list.
					return new List<string> (userConfigurationRootNode.SubNodes [vrayDevicesForRenderingKey].Value.Split (';'));
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode (vrayDevicesForRenderingKey, "");
					// Returns the same one-item list holding "" that an empty stored value
					// produces, so a missing node and an empty node read alike.
					return new List<string> ("".Split (';'));
				}
			}

			set
			{
				try
				{
					// The list is turned into one string with ';' passed as the separator, the
					// character the getter splits on.
					var s = Util.BuildStringOfList (value, ';');
					userConfigurationRootNode.SubNodes [vrayDevicesForRenderingKey].Value = s;
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode (vrayDevicesForRenderingKey, "");
					var s = Util.BuildStringOfList (value, ';');
					userConfigurationRootNode.SubNodes [vrayDevicesForRenderingKey].Value = s;
				}
			}
		}

		[SettingsType (PriteZaSettingsType.Internal)]
		public string VrayGPURTXDevicesForRendering
		{
			get
			{
				try
				{
					// Unlike VrayDevicesForRendering, this value is returned as the stored text,
					// without splitting.
					return userConfigurationRootNode.SubNodes ["VrayGPURTXDevicesForRendering"].Value;
				}
				catch (ArchiveFormatException)
				{
					// A missing node is stored and returned as an empty string.
					CreateDefaultNode ("VrayGPURTXDevicesForRendering", "");
					return "";
				}
			}

			set
			{
				try
				{
					userConfigurationRootNode.SubNodes ["VrayGPURTXDevicesForRendering"].Value = value;
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode ("VrayGPURTXDevicesForRendering", "");

					userConfigurationRootNode.SubNodes ["VrayGPURTXDevicesForRendering"].Value = value;
				}
			}
		}

		[SettingsType (PriteZaSettingsType.Internal)]
		public string VrayGPUCudaDevicesForRendering
		{
			get
			{
				try
				{
					// Returned as raw text, like the RTX device string, with "" for a missing
					// node.
					return userConfigurationRootNode.SubNodes ["VrayGPUCudaDevicesForRendering"].Value;
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode ("VrayGPUCudaDevicesForRendering", "");
					return "";
				}
			}

			set
			{
				try
				{
					userConfigurationRootNode.SubNodes ["VrayGPUCudaDevicesForRendering"].Value = value;
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode ("VrayGPUCudaDevicesForRendering", "");

					userConfigurationRootNode.SubNodes ["VrayGPUCudaDevicesForRendering"].Value = value;
				}
			}
		}

		const string vrayPreviewRenderModeKey = "VRayPreviewRenderMode";

		[SettingsType (PriteZaSettingsType.Internal)]
		public int VRayPreviewRenderMode
		{
			get
			{
				try
				{
					// Parsed with culture-independent format info, matching the invariant text the
					// setter writes.
					return Convert.ToInt32 (userConfigurationRootNode.SubNodes [vrayPreviewRenderModeKey].Value, new NumberFormatInfo ());
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode ("VRayPreviewRenderMode", (-1).ToString (CultureInfo.InvariantCulture));
					return -1;
				}
			}

			set
			{
				try
				{
					// The getter call creates a -1 node if none exists, so the following write
					// succeeds. The event below reports only a real change of mode.
					int oldMode = VRayPreviewRenderMode;
					userConfigurationRootNode.SubNodes [vrayPreviewRenderModeKey].Value = value.ToString (CultureInfo.InvariantCulture);

					if (oldMode != value)
					{
						Get.PritezaSettings.InvokeSettingChanged (vrayPreviewRenderModeKey, oldMode, value);
					}
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode ("VRayPreviewRenderMode", (-1).ToString (CultureInfo.InvariantCulture));

					userConfigurationRootNode.SubNodes [vrayPreviewRenderModeKey].Value = value.ToString (CultureInfo.InvariantCulture);
				}
			}
		}

		const string vRayNoiseLimitKey = "VRayNoiseLimit";
		[SettingsType (PriteZaSettingsType.Settings)]
		public float VRayNoiseLimit
		{
			get
			{
				try
				{
					// Parsed with culture-independent format info, so "0.01" reads as 0.01 even
					// where the current culture uses a comma as the decimal separator.
					return Convert.ToSingle (userConfigurationRootNode.SubNodes [vRayNoiseLimitKey].Value, new NumberFormatInfo ());
				}
				catch (ArchiveFormatException)
				{
					// The default written for a missing node comes from KEY_CFG_VRAY_NOISE_LIMIT_DEFAULT_VALUE, and the same
					// value is returned so the stored text and the result agree.
					CreateDefaultNode (vRayNoiseLimitKey, KEY_CFG_VRAY_NOISE_LIMIT_DEFAULT_VALUE.ToString (CultureInfo.InvariantCulture));
					// The default is written and returned together, so the stored text and the
					// result agree.
					return KEY_CFG_VRAY_NOISE_LIMIT_DEFAULT_VALUE;
				}
			}

			set
			{
				try
				{
					// The getter call also creates the node with the default limit if it is
					// missing, so the next line finds it.
					float oldLimit = VRayNoiseLimit;
					userConfigurationRootNode.SubNodes [vRayNoiseLimitKey].Value = value.ToString (CultureInfo.InvariantCulture);

					// Exact comparison: any difference at all raises the event. There is no
					// tolerance and no check of settingChangedSuspended, unlike saturation and
					// chamfer size.
					if (oldLimit != value)
					{
						Get.PritezaSettings.InvokeSettingChanged (vRayNoiseLimitKey, oldLimit, value);
					}
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode (vRayNoiseLimitKey, KEY_CFG_VRAY_NOISE_LIMIT_DEFAULT_VALUE.ToString (CultureInfo.InvariantCulture));

					userConfigurationRootNode.SubNodes [vRayNoiseLimitKey].Value = value.ToString (CultureInfo.InvariantCulture);
				}
			}
		}

		const string vRayRenderingQualityKey = "VRayRenderingQuality";

		[SettingsType (PriteZaSettingsType.Settings)]
		public int VRayRenderingQuality
		{
			get
			{
				try
				{
					// Parsed as an unsigned 16-bit number with the current culture and widened to
					// int. Text such as "-1" or "70000" throws OverflowException, which is not
					// caught.
					return Convert.ToUInt16 (userConfigurationRootNode.SubNodes [vRayRenderingQualityKey].Value);
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode (vRayRenderingQualityKey, 2.ToString ());
					// Convert.ToInt16(2) is 2, and the short widens to the int return type.
					return Convert.ToInt16 (2);
				}
			}

			set
			{
				try
				{
					// Written with the current culture. No change event is raised, unlike the
					// render modes and the noise limit.
					userConfigurationRootNode.SubNodes [vRayRenderingQualityKey].Value = value.ToString ();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode (vRayRenderingQualityKey, 2.ToString ());
					userConfigurationRootNode.SubNodes [vRayRenderingQualityKey].Value = value.ToString ();
				}
			}
		}

		[SettingsType (PriteZaSettingsType.Settings)]
		public bool VRayEnableBucketSampler
		{
			get
			{
				try
				{
					// TryParse turns unreadable text into the default instead of an exception, so
					// "yes" reads as false. A missing node still goes to the catch and is created
					// there.
					return bool.TryParse (userConfigurationRootNode.SubNodes [KEY_CFG_VRAY_ENABLE_BUCKET_SAMPLER].Value, out var isEnabled) ? isEnabled : false;
				}
				catch (ArchiveFormatException)
				{

					CreateDefaultNode (KEY_CFG_VRAY_ENABLE_BUCKET_SAMPLER, false.ToString ());
					return false;
				}
			}
			set
			{
				// This setter has no catch. Reading the original value first creates the node if
				// it is missing, which lets the write below succeed.
				var originalValue = VRayEnableBucketSampler;

				userConfigurationRootNode.SubNodes [KEY_CFG_VRAY_ENABLE_BUCKET_SAMPLER].Value = value.ToString ();

				// The event carries the old and the new value, and is raised only when they
				// differ.
				if (originalValue != value)
				{
					Get.PritezaSettings.InvokeSettingChanged (KEY_CFG_VRAY_ENABLE_BUCKET_SAMPLER, originalValue, value);
				}
			}
		}

		[SettingsType (PriteZaSettingsType.Settings)]
		public bool IsDenoiserEnabledForPhotoTuning
		{
			get
			{
				try
				{
					// For this switch, unreadable text and a missing node both read as true.
					return bool.TryParse (userConfigurationRootNode.SubNodes [KEY_IS_DENOISER_ENABLED_FOR_PHOTOTUNING].Value, out var isEnabled) ? isEnabled : true;
				}
				catch (ArchiveFormatException)
				{

					CreateDefaultNode (KEY_IS_DENOISER_ENABLED_FOR_PHOTOTUNING, true.ToString ());
					return true;
				}
			}
			set
			{
				// Reading first guarantees the node exists before it is written, since this setter
				// catches nothing.
				var originalValue = IsDenoiserEnabledForPhotoTuning;

				userConfigurationRootNode.SubNodes [KEY_IS_DENOISER_ENABLED_FOR_PHOTOTUNING].Value = value.ToString ();

				if (originalValue != value)
				{
					Get.PritezaSettings.InvokeSettingChanged (KEY_IS_DENOISER_ENABLED_FOR_PHOTOTUNING, originalValue, value);
				}
			}
		}

		const string AI_ENABLED_FOR_VRAY_PREVIEW_SETTING_NAME = "IsAiEnabledForVRayPreviewDenoising";
		[SettingsType (PriteZaSettingsType.Settings)]
		public bool IsAiEnabledForVRayPreviewDenoising
		{
			get
			{
				try
				{
					// Unreadable text reads as false, and a missing node is created as "False".
					return bool.TryParse (userConfigurationRootNode.SubNodes [AI_ENABLED_FOR_VRAY_PREVIEW_SETTING_NAME].Value, out var isEnabled) ? isEnabled : false;
				}
				catch (ArchiveFormatException)
				{

					CreateDefaultNode (AI_ENABLED_FOR_VRAY_PREVIEW_SETTING_NAME, false.ToString ());
					return false;
				}
			}
			set
			{
				// The getter call creates a missing node before the unguarded write that follows
				// it.
				var originalValue = IsAiEnabledForVRayPreviewDenoising;

				userConfigurationRootNode.SubNodes [AI_ENABLED_FOR_VRAY_PREVIEW_SETTING_NAME].Value = value.ToString ();

				if (originalValue != value)
				{
					Get.PritezaSettings.InvokeSettingChanged (AI_ENABLED_FOR_VRAY_PREVIEW_SETTING_NAME, originalValue, value);
				}
			}
		}

		const string ISPHOTOTUNING_IS_SHADOW_DETAIL_ENHANCEMENT_ENABLED = "IsPhotoTuningShadowDetailEnhancementEnabled";
		[SettingsType (PriteZaSettingsType.Settings)]
		public bool IsPhotoTuningShadowDetailEnhancementEnabled
		{
			get
			{
				try
				{
					// Defaults to false both for unreadable text and for a missing node.
					return bool.TryParse (userConfigurationRootNode.SubNodes [ISPHOTOTUNING_IS_SHADOW_DETAIL_ENHANCEMENT_ENABLED].Value, out var isEnabled) ? isEnabled : false;
				}
				catch (ArchiveFormatException)
				{

					CreateDefaultNode (ISPHOTOTUNING_IS_SHADOW_DETAIL_ENHANCEMENT_ENABLED, false.ToString ());
					return false;
				}
			}
			set
			{
				// The same order as the other switches: read, which may create the node; write;
				// then raise the event only on a change.
				var originalValue = IsPhotoTuningShadowDetailEnhancementEnabled;

				userConfigurationRootNode.SubNodes [ISPHOTOTUNING_IS_SHADOW_DETAIL_ENHANCEMENT_ENABLED].Value = value.ToString ();

				if (originalValue != value)
				{
					Get.PritezaSettings.InvokeSettingChanged (ISPHOTOTUNING_IS_SHADOW_DETAIL_ENHANCEMENT_ENABLED, originalValue, value);
				}
			}
		}

		const string CHAMFER_EFFECT_ENABLED_PHOTOTUNING_SETTING_NAME = "IsChamferEffectEnabled";
		[SettingsType (PriteZaSettingsType.Settings)]
		public bool IsChamferEffectEnabled
		{
			get
			{
				try
				{
					// Unlike the shadow-detail switch, unreadable text and a missing node both
					// read as true.
					return bool.TryParse (userConfigurationRootNode.SubNodes [CHAMFER_EFFECT_ENABLED_PHOTOTUNING_SETTING_NAME].Value, out var isEnabled) ? isEnabled : true;
				}
				catch (ArchiveFormatException)
				{

					CreateDefaultNode (CHAMFER_EFFECT_ENABLED_PHOTOTUNING_SETTING_NAME, true.ToString ());
					return true;
				}
			}
			set
			{
				// Reading the original value first ensures the node exists for the write below.
				var originalValue = IsChamferEffectEnabled;

				userConfigurationRootNode.SubNodes [CHAMFER_EFFECT_ENABLED_PHOTOTUNING_SETTING_NAME].Value = value.ToString ();

				if (originalValue != value)
				{
					Get.PritezaSettings.InvokeSettingChanged (CHAMFER_EFFECT_ENABLED_PHOTOTUNING_SETTING_NAME, originalValue, value);
				}
			}
		}

		const string USE_VRAY_FRAME_BUFFER_FOR_RENDERING = "IsVRayFrameBufferUsedForRendering";
		[SettingsType (PriteZaSettingsType.Settings)]
		public bool IsVRayFrameBufferUsedForRendering
		{
			get
			{
				try
				{
					// Defaults to true when the stored text does not parse or the node is missing.
					return bool.TryParse (userConfigurationRootNode.SubNodes [USE_VRAY_FRAME_BUFFER_FOR_RENDERING].Value, out var isEnabled) ? isEnabled : true;
				}
				catch (ArchiveFormatException)
				{

					CreateDefaultNode (USE_VRAY_FRAME_BUFFER_FOR_RENDERING, true.ToString ());
					return true;
				}
			}
			set
			{
				// The getter call supplies both the old value for the event and, if needed, the
				// node for the write.
				var originalValue = IsVRayFrameBufferUsedForRendering;

				userConfigurationRootNode.SubNodes [USE_VRAY_FRAME_BUFFER_FOR_RENDERING].Value = value.ToString ();

				if (originalValue != value)
				{
					Get.PritezaSettings.InvokeSettingChanged (USE_VRAY_FRAME_BUFFER_FOR_RENDERING, originalValue, value);
				}
			}
		}

		[SettingsType (PriteZaSettingsType.Settings)]
		public bool IsGlareEffectEnabled
		{
			get
			{
				try
				{
					// Unreadable text and a missing node both read as true.
					return bool.TryParse (userConfigurationRootNode.SubNodes [KEY_CFG_IS_GLARE_EFFECT_ENABLED].Value, out var isEnabled) ? isEnabled : true;
				}
				catch (ArchiveFormatException)
				{

					CreateDefaultNode (KEY_CFG_IS_GLARE_EFFECT_ENABLED, true.ToString ());
					return true;
				}
			}
			set
			{
				// Read before write, so a missing node is created before it is assigned.
				var originalValue = IsGlareEffectEnabled;

				userConfigurationRootNode.SubNodes [KEY_CFG_IS_GLARE_EFFECT_ENABLED].Value = value.ToString ();

				if (originalValue != value)
				{
					Get.PritezaSettings.InvokeSettingChanged (KEY_CFG_IS_GLARE_EFFECT_ENABLED, originalValue, value);
				}
			}
		}

		const string PHOTOTUNING_SETTING_NAME_IsAutoExposureEnabled =
			"IsAutoExposureEnabled";
		[SettingsType (PriteZaSettingsType.Settings)]
		public bool IsAutoExposureEnabled
		{
			get
			{
				try
				{
					// Unreadable text and a missing node both read as true.
					return bool.TryParse (userConfigurationRootNode.SubNodes [PHOTOTUNING_SETTING_NAME_IsAutoExposureEnabled].Value, out var isEnabled) ? isEnabled : true;
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode (PHOTOTUNING_SETTING_NAME_IsAutoExposureEnabled, true.ToString ());
					return true;
				}
			}
			set
			{
				// The old value comes from the getter, which creates the node on first use.
				var originalValue = IsAutoExposureEnabled;

				userConfigurationRootNode.SubNodes [PHOTOTUNING_SETTING_NAME_IsAutoExposureEnabled].Value = value.ToString ();

				if (originalValue != value)
				{
					Get.PritezaSettings.InvokeSettingChanged (PHOTOTUNING_SETTING_NAME_IsAutoExposureEnabled, originalValue, value);
				}
			}
		}

        [SettingsType(PriteZaSettingsType.Settings)]
		public float PhotoTuningAutoExposureCompensation
		{
			get
			{
				try
				{
					// A missing node means a compensation of 0, stored as "0".
					return Convert.ToSingle (userConfigurationRootNode.SubNodes [KEY_PHOTOTUNING_AUTO_EXPOSURE_COMPENSATION].Value, new NumberFormatInfo ());
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode (KEY_PHOTOTUNING_AUTO_EXPOSURE_COMPENSATION, 0.0f.ToString (CultureInfo.InvariantCulture));
					return 0.0f;
				}
			}

			set
			{
				try
				{
					// Written with the invariant culture. Unlike the switch above, no change event
					// is raised here.
					userConfigurationRootNode.SubNodes [KEY_PHOTOTUNING_AUTO_EXPOSURE_COMPENSATION].Value = value.ToString (CultureInfo.InvariantCulture);
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode (KEY_PHOTOTUNING_AUTO_EXPOSURE_COMPENSATION, 0.0f.ToString (CultureInfo.InvariantCulture));

					userConfigurationRootNode.SubNodes [KEY_PHOTOTUNING_AUTO_EXPOSURE_COMPENSATION].Value = value.ToString (CultureInfo.InvariantCulture);
				}
			}
		}

        const string PHOTOTUNING_SETTING_NAME_IsAutoWhiteBalanceEnabled =
            "IsAutoWhiteBalanceEnabled";
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool IsAutoWhiteBalanceEnabled
        {
            get
            {
                try
                {
                    // Unreadable text and a missing node both read as true.
                    return bool.TryParse(userConfigurationRootNode.SubNodes[PHOTOTUNING_SETTING_NAME_IsAutoWhiteBalanceEnabled].Value, out var isEnabled) ? isEnabled : true;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(PHOTOTUNING_SETTING_NAME_IsAutoWhiteBalanceEnabled, true.ToString());
                    return true;
                }
            }
            set
            {
                // Reading first makes sure the node exists before the unguarded write.
                var originalValue = IsAutoWhiteBalanceEnabled;

                userConfigurationRootNode.SubNodes[PHOTOTUNING_SETTING_NAME_IsAutoWhiteBalanceEnabled].Value = value.ToString();

                if (originalValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged(PHOTOTUNING_SETTING_NAME_IsAutoWhiteBalanceEnabled, originalValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
		public float GISaturationInPhotoTuning
		{
			get
			{
				try
				{
					// A missing node reads as a saturation of 1.0, and "1" is stored for later
					// reads.
					return Convert.ToSingle (userConfigurationRootNode.SubNodes [KEY_CFG_GL_SATURATION_IN_PHOTOTUNING].Value, new NumberFormatInfo ());
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode (KEY_CFG_GL_SATURATION_IN_PHOTOTUNING, 1.0f.ToString (CultureInfo.InvariantCulture));
					return 1.0f;
				}
			}

			set
			{
				try
				{
					// The old value is widened to double, so the tolerance test and the event both
					// work in double. The event receives that double as the old value and the
					// float as the new one.
					double oldSaturation = GISaturationInPhotoTuning;
					userConfigurationRootNode.SubNodes [KEY_CFG_GL_SATURATION_IN_PHOTOTUNING].Value = value.ToString (CultureInfo.InvariantCulture);

					// The event is suppressed while settingChangedSuspended is set. Changes of 0.001 or less are
					// ignored: 1.0 to 1.0005 raises nothing, 1.0 to 1.002 raises an event.
					if (!settingChangedSuspended && (Math.Abs (oldSaturation - value) > 0.001))
					{
						Get.PritezaSettings.InvokeSettingChanged (KEY_CFG_GL_SATURATION_IN_PHOTOTUNING, oldSaturation, value);
					}
				}
				catch (ArchiveFormatException)
				{
					// This path writes the default and then the new value, and raises no event.
					CreateDefaultNode (KEY_CFG_GL_SATURATION_IN_PHOTOTUNING, 1.0f.ToString (CultureInfo.InvariantCulture));

					userConfigurationRootNode.SubNodes [KEY_CFG_GL_SATURATION_IN_PHOTOTUNING].Value = value.ToString (CultureInfo.InvariantCulture);
				}
			}
		}

		const string GI_SETTING_NAME_CHAMFER_EFFECT_SIZE =
			"ChamferEffectSizeInPhotoTuning";

		[SettingsType (PriteZaSettingsType.Settings)]
		public float ChamferEffectSizeInPhotoTuning
		{
			get
			{
				try
				{
					// A missing node reads as a chamfer size of 3.0.
					return Convert.ToSingle (userConfigurationRootNode.SubNodes [GI_SETTING_NAME_CHAMFER_EFFECT_SIZE].Value, new NumberFormatInfo ());
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode (GI_SETTING_NAME_CHAMFER_EFFECT_SIZE, 3.0f.ToString (CultureInfo.InvariantCulture));
					return 3.0f;
				}
			}

			set
			{
				try
				{
					// Despite its name, oldSaturation holds the previous chamfer size. The getter
					// call also creates the node with 3 if it is missing.
					double oldSaturation = ChamferEffectSizeInPhotoTuning;

					userConfigurationRootNode.SubNodes [GI_SETTING_NAME_CHAMFER_EFFECT_SIZE].Value = value.ToString (CultureInfo.InvariantCulture);

					// Same rule as saturation: the event fires only if settingChangedSuspended is false and the
					// size moves by more than 0.001.
					if (!settingChangedSuspended && (Math.Abs (oldSaturation - value) > 0.001))
					{
						Get.PritezaSettings.InvokeSettingChanged (GI_SETTING_NAME_CHAMFER_EFFECT_SIZE, oldSaturation, value);
					}
				}
				catch (ArchiveFormatException)
				{
					// This path stores the default and then the new size, and raises no event.
					CreateDefaultNode (GI_SETTING_NAME_CHAMFER_EFFECT_SIZE, 3.0f.ToString (CultureInfo.InvariantCulture));

					userConfigurationRootNode.SubNodes [GI_SETTING_NAME_CHAMFER_EFFECT_SIZE].Value = value.ToString (CultureInfo.InvariantCulture);
				}
			}
		}

		#endregion
	}
}
