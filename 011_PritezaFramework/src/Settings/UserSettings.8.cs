using System;
using System.Globalization;
using System.IO;
using Priteza.Framework.Archive;
using Priteza.Framework.Coding;
using Priteza.Framework.Util;

namespace Priteza.Framework.Settings
{
    public partial class UserSettings
    {
        /// <summary>
        /// Returns 4 when the stored text does not parse. The default is written back only when the
        /// node itself cannot be read.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public float PhotoTuningFurEdgeLength
        {
            get
            {
                try
                {
                    float edgeLength;
                    return float.TryParse(fgr.SubNodes[KEY_PT_FUR_EDGE_LENGTH].Value, out edgeLength) ? edgeLength : 4f;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification(KEY_PT_FUR_EDGE_LENGTH, 4f.ToString(CultureInfo.InvariantCulture));
                    return 4f;
                }

            }
            set
            {
                try
                {
                    // Written with the invariant culture. Photo tuning setters never raise a
                    // change notification.
                    fgr.SubNodes[KEY_PT_FUR_EDGE_LENGTH].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification(KEY_PT_FUR_EDGE_LENGTH, value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Number of rendering threads for photo tuning, bounded by the logical processor count.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public int PhotoTuningSelectedThreadsCount
        {
            get
            {
                try
                {
                    // defaultCount is only the TryParse output. Unparseable text leaves count at
                    // 0, which selects the automatic value below.
                    int count, defaultCount = 0;
                    count = int.TryParse(fgr.SubNodes[KEY_PHOTOTUNING_SELECTED_THREADS_COUNT].Value, out defaultCount) ? defaultCount : 0;
                    // Any nonzero stored value below the processor count is returned as stored.
                    // For example, with 8 logical processors a stored 3 returns 3.
                    if ((count < HardwareInfo.GetNumberOfLogicalProcessors()) && (count != 0))
                    {
                        return count;
                    }

                    // A stored 0, 8 or more on an 8-processor machine returns 7, which leaves one
                    // processor free.
                    count = HardwareInfo.GetNumberOfLogicalProcessors() - 1;
                    // On a single logical processor, 1 - 1 gives 0, so this raises the count to at
                    // least one thread.
                    if (count <= 0)
                    {
                        count = 1;
                    }

                    return count;
                }
                catch (ArchiveFormatException)
                {
                    // The stored and returned 0 here is the same value that means "automatic" in
                    // the try branch, so the next read gives processors - 1.
                    StoreValueWithoutNotification(KEY_PHOTOTUNING_SELECTED_THREADS_COUNT, 0.ToString(CultureInfo.InvariantCulture));
                    return 0;
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes[KEY_PHOTOTUNING_SELECTED_THREADS_COUNT].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification(KEY_PHOTOTUNING_SELECTED_THREADS_COUNT, value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool IsDefaultWaterMarkEnabled
        {
            get
            {
                try
                {
                    bool isDefaultWaterMarkEnabled;
                    // Unparseable or missing text counts as false. && is used instead of a ternary
                    // because the default is false.
                    return bool.TryParse(fgr.SubNodes["IsDefaultWaterMarkEnabled"].Value, out isDefaultWaterMarkEnabled) && isDefaultWaterMarkEnabled;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("IsDefaultWaterMarkEnabled", false.ToString(CultureInfo.InvariantCulture));
                    return false;
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes["IsDefaultWaterMarkEnabled"].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("IsDefaultWaterMarkEnabled", value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool IsRenderClusterEnabled
        {
            get
            {
                try
                {
                    bool isRenderClusterEnabled;
                    // Same pattern as IsDefaultWaterMarkEnabled: the value is true only if the
                    // text parses as true.
                    return bool.TryParse(fgr.SubNodes[MWAmEZMWAmEZ].Value, out isRenderClusterEnabled) && isRenderClusterEnabled;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification(MWAmEZMWAmEZ, false.ToString(CultureInfo.InvariantCulture));
                    return false;
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes[MWAmEZMWAmEZ].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification(MWAmEZMWAmEZ, value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public string PhotoTuningWatermarkFilename
        {
            get
            {
                try
                {
                    // Returned as stored, with no check that the file exists. The default path is
                    // built only when the node cannot be read.
                    return fgr.SubNodes["PhotoTuningWatermarkFilename"].Value;
                }
                catch (ArchiveFormatException)
                {
                    // The default is resolved under the modules folder at read time, so it follows
                    // the current ModulesFolderPath.
                    var defaultFilename = Path.Combine(Get.PritezaSettings.ModulesFolderPath, "VRay", "Watermark", "VIS-Logo_2019_1024x1024_orange.png");
                    StoreValueWithoutNotification("PhotoTuningWatermarkFilename", defaultFilename.ToString());
                    return defaultFilename;
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes["PhotoTuningWatermarkFilename"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("PhotoTuningWatermarkFilename", value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public WatermarkPositions PhotoTuningWatermarkPosition
        {
            get
            {
                try
                {
                    WatermarkPositions watermarkPosition;
                    // Enum.TryParse is case-sensitive here, and it accepts numeric text as well as
                    // names. Text that does not parse gives BottomRight.
                    return Enum.TryParse(fgr.SubNodes["PhotoTuningWatermarkPosition"].Value, out watermarkPosition)
                        ? watermarkPosition
                        : WatermarkPositions.BottomRight;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("PhotoTuningWatermarkPosition", WatermarkPositions.BottomRight.ToString());
                    return WatermarkPositions.BottomRight;
                }
            }
            set
            {
                try
                {
                    // Stored by enum name, which round-trips through Enum.TryParse above.
                    fgr.SubNodes["PhotoTuningWatermarkPosition"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("PhotoTuningWatermarkPosition", value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public int PhotoTuningWatermarkOffsetX
        {
            get
            {
                try
                {
                    int watermarkOffsetX;
                    // Offsets default to 0, meaning the watermark sits exactly at the corner
                    // chosen by PhotoTuningWatermarkPosition.
                    return int.TryParse(fgr.SubNodes["PhotoTuningWatermarkOffsetX"].Value, out watermarkOffsetX)
                        ? watermarkOffsetX
                        : 0;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("PhotoTuningWatermarkOffsetX", 0.ToString(CultureInfo.InvariantCulture));
                    return 0;
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes["PhotoTuningWatermarkOffsetX"].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("PhotoTuningWatermarkOffsetX", value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public int PhotoTuningWatermarkOffsetY
        {
            get
            {
                try
                {
                    int watermarkOffsetY;
                    return int.TryParse(fgr.SubNodes[Gev8hGev8h].Value, out watermarkOffsetY)
                        ? watermarkOffsetY
                        : 0;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification(Gev8hGev8h, 0.ToString(CultureInfo.InvariantCulture));
                    return 0;
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes[Gev8hGev8h].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification(Gev8hGev8h, value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public float PhotoTuningWatermarkTransparency
        {
            get
            {
                try
                {
                    float watermarkTransparency;
                    // Defaults to 0 when unparseable or unreadable.
                    return float.TryParse(fgr.SubNodes[gyHgXZgyHgXZ].Value, out watermarkTransparency)
                        ? watermarkTransparency
                        : 0f;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification(gyHgXZgyHgXZ, 0f.ToString(CultureInfo.InvariantCulture));
                    return 0f;
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes[gyHgXZgyHgXZ].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification(gyHgXZgyHgXZ, value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public float PhotoTuningWatermarkScale
        {
            get
            {
                try
                {
                    float watermarkScale;
                    // Defaults to 40 when the text does not parse.
                    return float.TryParse(fgr.SubNodes["PhotoTuningWatermarkScale"].Value, out watermarkScale)
                        ? watermarkScale
                        : 40f;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("PhotoTuningWatermarkScale", 40f.ToString(CultureInfo.InvariantCulture));
                    return 40f;
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes["PhotoTuningWatermarkScale"].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("PhotoTuningWatermarkScale", value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool IsPhotoTuningWatermarkProportionalScaleEnabled
        {
            get
            {
                try
                {
                    bool isProportionalScaleEnabled;
                    // Proportional scaling defaults to on. A ternary is needed here because the
                    // fallback is true, not false.
                    return bool.TryParse(fgr.SubNodes["IsPhotoTuningWatermarkProportionalScaleEnabled"].Value, out isProportionalScaleEnabled)
                        ? isProportionalScaleEnabled
                        : true;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("IsPhotoTuningWatermarkProportionalScaleEnabled", true.ToString(CultureInfo.InvariantCulture));
                    return true;
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes["IsPhotoTuningWatermarkProportionalScaleEnabled"].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("IsPhotoTuningWatermarkProportionalScaleEnabled", value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Internal counter of failed DirectX 11 runs. Missing or unparseable values read as 0.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public int AmountFailedRunDirectx11
        {
            get
            {
                try
                {
                    int amountFailedRun;
                    return int.TryParse(fgr.SubNodes[KEY_AMOUNT_FAILED_RUN_DIRECTX11].Value, out amountFailedRun)
                        ? amountFailedRun
                        : 0;
                }
                catch (ArchiveFormatException)
                {
                    var value = 0;
                    StoreValueWithoutNotification(KEY_AMOUNT_FAILED_RUN_DIRECTX11, value.ToString(CultureInfo.InvariantCulture));
                    return value;
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes[KEY_AMOUNT_FAILED_RUN_DIRECTX11].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    // This branch writes 0, not the incoming value.
                    var defaultValue = 0;
                    StoreValueWithoutNotification(KEY_AMOUNT_FAILED_RUN_DIRECTX11, defaultValue.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public int ImageQuality
        {
            get
            {
                try
                {
                    int imageQuality;
                    // Defaults to 1. The value is written with the current culture (no culture
                    // argument), which makes no difference for integers.
                    return int.TryParse(fgr.SubNodes["ImageQuality"].Value, out imageQuality) ? imageQuality : 1;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("ImageQuality", 1.ToString());
                    return 1;
                }
            }
            set
            {
                // The old value is read through the getter first. If the node is unreadable, that
                // read also stores the default without a notification.
                var oldValue = ImageQuality;
                fgr.SubNodes["ImageQuality"].Value = value.ToString();
                // Notifies only on an actual change, so writing the same quality again is silent.
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged("ImageQuality", oldValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public string VideoController
        {
            get
            {
                try
                {
                    // Stored as plain text, with no parsing. An unreadable node yields and stores
                    // an empty string.
                    return fgr.SubNodes["VideoController"].Value;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("VideoController", string.Empty);
                    return string.Empty;
                }
            }
            set
            {
                var oldValue = VideoController;
                fgr.SubNodes["VideoController"].Value = value;
                // String comparison by value, so re-reporting the same controller name does not
                // notify.
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged("VideoController", oldValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public string VideoDriverVersion
        {
            get
            {
                try
                {
                    return fgr.SubNodes["VideoDriverVersion"].Value;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("VideoDriverVersion", string.Empty);
                    return string.Empty;
                }
            }
            set
            {
                string oldValue = VideoDriverVersion;
                fgr.SubNodes["VideoDriverVersion"].Value = value;
                // Notifies listeners only when the driver version text differs from what was
                // stored.
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged("VideoDriverVersion", oldValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public bool DevelopersMode
        {
            get
            {
                try
                {
                    bool hasDevelopersMode;
                    // Off unless the stored text parses as true.
                    return bool.TryParse(fgr.SubNodes["DevelopersMode"].Value, out hasDevelopersMode) && hasDevelopersMode;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("DevelopersMode", false.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    // In the try branch the old value is taken, and a notification is raised after
                    // writing. The catch branch stores the value without any notification.
                    var oldValue = DevelopersMode;
                    fgr.SubNodes["DevelopersMode"].Value = value.ToString();
                    if (oldValue != value)
                    {
                        Get.PritezaSettings.InvokeSettingChanged("DevelopersMode", oldValue, value);
                    }
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("DevelopersMode", value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.NotUsed)]
        public bool ShowAdditionalInfoInSaniBrowser
        {
            get
            {
                try
                {
                    // bool.Parse throws on missing or malformed text, and the bare catch turns any
                    // such failure into false and stores it.
                    return bool.Parse(fgr.SubNodes["ShowAdditionalInfoInSaniBrowser"].Value);
                }
                catch
                {
                    StoreValueWithoutNotification("ShowAdditionalInfoInSaniBrowser", false.ToString());
                    return false;
                }
            }
            set
            {
                var oldValue = ShowAdditionalInfoInSaniBrowser;
                fgr.SubNodes["ShowAdditionalInfoInSaniBrowser"].Value = value.ToString();
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged("ShowAdditionalInfoInSaniBrowser", oldValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool EnableVisualizationEffects
        {
            get
            {
                try
                {
                    // As with ShowAdditionalInfoInSaniBrowser, any exception, including a parse
                    // failure, resets the stored value to true.
                    return bool.Parse(fgr.SubNodes["EnableVisualizationEffects"].Value);
                }
                catch
                {
                    StoreValueWithoutNotification("EnableVisualizationEffects", true.ToString());
                    return true;
                }
            }
            set
            {
                var oldValue = EnableVisualizationEffects;
                fgr.SubNodes["EnableVisualizationEffects"].Value = value.ToString();
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged("EnableVisualizationEffects", oldValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool IsReflectionEnabled
        {
            get
            {
                try
                {
                    bool isReflectionEnabled;
                    // Defaults to true for unparseable text. The default is stored only on
                    // ArchiveFormatException.
                    return bool.TryParse(fgr.SubNodes["is-reflection-enabled"].Value, out isReflectionEnabled) ? isReflectionEnabled : true;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("is-reflection-enabled", true.ToString());
                    return true;
                }
            }
            set
            {
                var oldValue = IsReflectionEnabled;
                fgr.SubNodes["is-reflection-enabled"].Value = value.ToString();
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged("is-reflection-enabled", oldValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public bool IsMirrorTileReflectionAvailable
        {
            get
            {
                try
                {
                    bool isMirrorTileReflectionAvailable;
                    // Availability flags default to true, so a reflection kind counts as available
                    // until set otherwise.
                    return bool.TryParse(fgr.SubNodes["is-mirror-tile-refl-available"].Value, out isMirrorTileReflectionAvailable)
                        ? isMirrorTileReflectionAvailable
                        : true;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("is-mirror-tile-refl-available", true.ToString());
                    return true;
                }
            }
            set
            {
                var oldValue = IsMirrorTileReflectionAvailable;
                fgr.SubNodes["is-mirror-tile-refl-available"].Value = value.ToString();
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged("is-mirror-tile-refl-available", oldValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public bool IsChromeReflectionAvailable
        {
            get
            {
                try
                {
                    bool isChromeReflectionAvailable;
                    return bool.TryParse(fgr.SubNodes[yrmJpyrmJp].Value, out isChromeReflectionAvailable)
                        ? isChromeReflectionAvailable
                        : true;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification(yrmJpyrmJp, true.ToString());
                    return true;
                }
            }
            set
            {
                var oldValue = IsChromeReflectionAvailable;
                fgr.SubNodes[yrmJpyrmJp].Value = value.ToString();
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged(yrmJpyrmJp, oldValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public bool IsCeramicsReflectionAvailable
        {
            get
            {
                try
                {
                    bool isCeramicsReflectionAvailable;
                    return bool.TryParse(fgr.SubNodes["is-ceramics-refl-available"].Value, out isCeramicsReflectionAvailable)
                        ? isCeramicsReflectionAvailable
                        : true;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("is-ceramics-refl-available", true.ToString());
                    return true;
                }
            }
            set
            {
                var oldValue = IsCeramicsReflectionAvailable;
                fgr.SubNodes["is-ceramics-refl-available"].Value = value.ToString();
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged("is-ceramics-refl-available", oldValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public bool IsMatteReflectionAvailable
        {
            get
            {
                try
                {
                    bool isMatteReflectionAvailable;
                    return bool.TryParse(fgr.SubNodes[ZHFGUZHFGU].Value, out isMatteReflectionAvailable)
                        ? isMatteReflectionAvailable
                        : true;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification(ZHFGUZHFGU, true.ToString());
                    return true;
                }
            }
            set
            {
                var oldValue = IsMatteReflectionAvailable;
                fgr.SubNodes[ZHFGUZHFGU].Value = value.ToString();
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged(ZHFGUZHFGU, oldValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public bool IsShadowEnabled
        {
            get
            {
                try
                {
                    bool isShadowEnabled;
                    // Shadows default to on.
                    return bool.TryParse(fgr.SubNodes["is-shadow-enabled"].Value, out isShadowEnabled) ? isShadowEnabled : true;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("is-shadow-enabled", true.ToString());
                    return true;
                }
            }
            set
            {
                var oldValue = IsShadowEnabled;
                fgr.SubNodes["is-shadow-enabled"].Value = value.ToString();
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged("is-shadow-enabled", oldValue, value);
                }
            }
        }

        /// <summary>
        /// Not persisted. It stays null until SetIsGlobalIlluminationAvailable is called, so null
        /// means "not yet determined".
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public bool? IsGlobalIlluminationAvailable { get; private set; }
        /// <summary>
        /// The property setter is private, so callers must go through this method.
        /// </summary>
        public void SetIsGlobalIlluminationAvailable(bool value) => IsGlobalIlluminationAvailable = value;

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool IsGlobalIlluminationEnabled
        {
            get
            {
                try
                {
                    bool isShadowEnabled;
                    // Defaults to on when the text does not parse.
                    return bool.TryParse(fgr.SubNodes[ufuI5ZufuI5Z].Value, out isShadowEnabled) ? isShadowEnabled : true;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification(ufuI5ZufuI5Z, true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    var oldValue = IsGlobalIlluminationEnabled;
                    fgr.SubNodes[ufuI5ZufuI5Z].Value = value.ToString();
                    if (oldValue != value)
                    {
                        Get.PritezaSettings.InvokeSettingChanged("is-shadow-enabled", oldValue, value);
                    }
                }
                catch (ArchiveFormatException)
                {
                    // Stores true first so that the getter below can read the node, then writes
                    // the requested value over it.
                    StoreValueWithoutNotification(ufuI5ZufuI5Z, true.ToString());
                    var oldValue = IsGlobalIlluminationEnabled;
                    fgr.SubNodes[ufuI5ZufuI5Z].Value = value.ToString();
                    if (oldValue != value)
                    {
                        Get.PritezaSettings.InvokeSettingChanged("is-shadow-enabled", oldValue, value);
                    }
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool Is3DCameraNavigationFastRenderingModeEnabled
        {
            get
            {
                try
                {
                    bool isEnabled;
                    return bool.TryParse(fgr.SubNodes["is_3d_camera_fast_rendering_mode_enabled"].Value, out isEnabled)
                        ? isEnabled
                        : false;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("is_3d_camera_fast_rendering_mode_enabled", false.ToString());
                    return false;
                }
            }
            set
            {
                var oldValue = Is3DCameraNavigationFastRenderingModeEnabled;
                fgr.SubNodes["is_3d_camera_fast_rendering_mode_enabled"].Value = value.ToString();
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged("is_3d_camera_fast_rendering_mode_enabled", oldValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public double ShadowDensity
        {
            get
            {
                try
                {
                    double shadowDensity;
                    // Parsed with the current culture, which matches the culture ToString uses in
                    // the setter.
                    if (double.TryParse(fgr.SubNodes[n1riin1rii].Value, out shadowDensity))
                    {
                        return shadowDensity;
                    }
                    // Unparseable text gives 0.65, but only the ArchiveFormatException branch
                    // writes it back.
                    return 0.65;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification(n1riin1rii, 0.65.ToString());
                    return 0.65;
                }
            }
            set
            {
                var oldValue = ShadowDensity;
                fgr.SubNodes[n1riin1rii].Value = value.ToString();
                // Changes of 0.001 or less are treated as no change. For example, 0.65 to 0.6505
                // is stored but not announced. While LHjVLHjV is set, every change is stored
                // silently.
                if (!LHjVLHjV && Math.Abs(oldValue - value) > 0.001)
                {
                    Get.PritezaSettings.InvokeSettingChanged(n1riin1rii, oldValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public double GIIntensity
        {
            get
            {
                try
                {
                    double intensity;
                    if (double.TryParse(fgr.SubNodes["GI-intensity"].Value, out intensity))
                    {
                        return intensity;
                    }
                    // The default comes from mbR0gmbR0g for both unparseable and unreadable
                    // values.
                    return mbR0gmbR0g;
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("GI-intensity", mbR0gmbR0g.ToString());
                    return mbR0gmbR0g;
                }
            }
            set
            {
                var oldValue = GIIntensity;
                fgr.SubNodes["GI-intensity"].Value = value.ToString();
                // Same 0.001 tolerance and LHjVLHjV suppression as ShadowDensity.
                if (!LHjVLHjV && Math.Abs(oldValue - value) > 0.001)
                {
                    Get.PritezaSettings.InvokeSettingChanged("GI-intensity", oldValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public float ExposureCorrection
        {
            get
            {
                try
                {
                    // A fresh NumberFormatInfo uses '.' as the decimal separator, matching the
                    // invariant-culture text the setter writes. For example, "0.5" reads as 0.5 in
                    // any UI culture. Unparseable text throws FormatException, which is not caught
                    // here.
                    return Convert.ToSingle(fgr.SubNodes["exposure-correction"].Value, new NumberFormatInfo());
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("exposure-correction", 0f.ToString(CultureInfo.InvariantCulture));
                    return 0f;
                }
            }
            set
            {
                try
                {
                    // Widened to double so the tolerance check matches the other lighting values.
                    // For example, -0.3 to -0.3005 is not announced.
                    double oldValue = ExposureCorrection;
                    fgr.SubNodes["exposure-correction"].Value = value.ToString(CultureInfo.InvariantCulture);
                    if (!LHjVLHjV && Math.Abs(oldValue - value) > 0.001)
                    {
                        Get.PritezaSettings.InvokeSettingChanged("exposure-correction", oldValue, value);
                    }
                }
                catch (ArchiveFormatException)
                {
                    // Stores 0 to get a readable node, then overwrites it with the requested
                    // value, without a notification.
                    StoreValueWithoutNotification("exposure-correction", 0f.ToString(CultureInfo.InvariantCulture));
                    fgr.SubNodes["exposure-correction"].Value = value.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public float StereoDepthAmount
        {
            get
            {
                try
                {
                    // Parsed with the current culture. A FormatException from bad text is not
                    // caught. Only ArchiveFormatException falls back to 18.
                    return float.Parse(fgr.SubNodes["stereo-depth-amount"].Value);
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("stereo-depth-amount", "18");
                    return 18f;
                }
            }
            set
            {
                try
                {
                    float result;
                    // Reads the old value directly instead of through the getter. Unparseable text
                    // leaves result at 0, so setting 0 then raises no notification.
                    float.TryParse(fgr.SubNodes["stereo-depth-amount"].Value, out result);
                    fgr.SubNodes["stereo-depth-amount"].Value = value.ToString();
                    // Exact float comparison, with no tolerance, unlike the lighting values above.
                    if (result != value)
                    {
                        Get.PritezaSettings.InvokeSettingChanged("stereo-depth-amount", result, value);
                    }
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("stereo-depth-amount", value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool HighlightSelection
        {
            get
            {
                try
                {
                    // Any exception, including bad text, resets the value to true. The setter
                    // reads through this getter, so it may store true silently before writing.
                    return bool.Parse(fgr.SubNodes["HighlightSelection"].Value);
                }
                catch
                {
                    StoreValueWithoutNotification("HighlightSelection", true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    var oldValue = HighlightSelection;
                    fgr.SubNodes["HighlightSelection"].Value = value.ToString();
                    if (oldValue != value)
                    {
                        Get.PritezaSettings.InvokeSettingChanged("HighlightSelection", oldValue, value);
                    }
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("HighlightSelection", value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.NotUsed)]
        public bool HighlightTileGrid
        {
            get
            {
                try
                {
                    // The overlay highlight flags below all follow HighlightSelection: they
                    // default to true, a bare catch resets to true, and a notification is raised
                    // only on change.
                    return bool.Parse(fgr.SubNodes[iobwbZiobwbZ].Value);
                }
                catch
                {
                    StoreValueWithoutNotification(iobwbZiobwbZ, true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    var oldValue = HighlightTileGrid;
                    fgr.SubNodes[iobwbZiobwbZ].Value = value.ToString();
                    if (oldValue != value)
                    {
                        Get.PritezaSettings.InvokeSettingChanged(iobwbZiobwbZ, oldValue, value);
                    }
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification(iobwbZiobwbZ, value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.NotUsed)]
        public bool HighlightRegionsOutline
        {
            get
            {
                try
                {
                    // Any read failure stores and returns true.
                    return bool.Parse(fgr.SubNodes["HighlightRegionsOutline"].Value);
                }
                catch
                {
                    StoreValueWithoutNotification("HighlightRegionsOutline", true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    var oldValue = HighlightRegionsOutline;
                    fgr.SubNodes["HighlightRegionsOutline"].Value = value.ToString();
                    if (oldValue != value)
                    {
                        Get.PritezaSettings.InvokeSettingChanged("HighlightRegionsOutline", oldValue, value);
                    }
                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("HighlightRegionsOutline", value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.NotUsed)]
        public bool HighlightStartingPointsOfAllTileRegions
        {
            get
            {
                try
                {
                    return bool.Parse(fgr.SubNodes[XX01uZXX01uZ].Value);
                }
                catch
                {
                    StoreValueWithoutNotification(XX01uZXX01uZ, true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    var oldValue = HighlightStartingPointsOfAllTileRegions;
                    fgr.SubNodes[XX01uZXX01uZ].Value = value.ToString();
                    if (oldValue != value)
                    {
                        Get.PritezaSettings.InvokeSettingChanged(XX01uZXX01uZ, oldValue, value);
                    }

                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification(XX01uZXX01uZ, value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.NotUsed)]
        public bool HighlightTileCuts
        {
            get
            {
                try
                {
                    return bool.Parse(fgr.SubNodes["HighlightTileCuts"].Value);
                }
                catch
                {
                    StoreValueWithoutNotification("HighlightTileCuts", true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    var oldValue = HighlightTileCuts;
                    fgr.SubNodes["HighlightTileCuts"].Value = value.ToString();
                    if (oldValue != value)
                    {
                        Get.PritezaSettings.InvokeSettingChanged("HighlightTileCuts", oldValue, value);
                    }

                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("HighlightTileCuts", value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.NotUsed)]
        public bool HighlightTileCutsOutline
        {
            get
            {
                try
                {
                    return bool.Parse(fgr.SubNodes["HighlightTileCutsOutline"].Value);
                }
                catch
                {
                    StoreValueWithoutNotification("HighlightTileCutsOutline", true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    var oldValue = HighlightTileCutsOutline;
                    fgr.SubNodes["HighlightTileCutsOutline"].Value = value.ToString();
                    if (oldValue != value)
                    {
                        Get.PritezaSettings.InvokeSettingChanged("HighlightTileCutsOutline", oldValue, value);
                    }

                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("HighlightTileCutsOutline", value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.NotUsed)]
        public bool HighlightSanitaryAccessibleArea
        {
            get
            {
                try
                {
                    // Any read failure stores and returns true, as with the other highlight
                    // overlays.
                    return bool.Parse(fgr.SubNodes["HighlightSanitaryAccessibleArea"].Value);
                }
                catch
                {
                    StoreValueWithoutNotification("HighlightSanitaryAccessibleArea", true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    var oldValue = HighlightSanitaryAccessibleArea;
                    fgr.SubNodes["HighlightSanitaryAccessibleArea"].Value = value.ToString();
                    if (oldValue != value)
                    {
                        Get.PritezaSettings.InvokeSettingChanged("HighlightSanitaryAccessibleArea", oldValue, value);
                    }

                }
                catch (ArchiveFormatException)
                {
                    StoreValueWithoutNotification("HighlightSanitaryAccessibleArea", value.ToString());
                }
            }
        }
    }
}
