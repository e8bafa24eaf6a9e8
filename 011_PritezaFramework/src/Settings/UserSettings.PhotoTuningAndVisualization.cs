/*
 * Exposes photo-tuning, watermark, video-hardware, reflection, lighting and overlay-highlight
 * settings as typed properties. Each property is backed by the text of one sub-node of
 * userConfigurationRootNode. Getters parse that text and fall back to a fixed default. When
 * reading the node raises ArchiveFormatException, or any exception for the bool.Parse-based flags,
 * the getter hands the default text to CreateDefaultNode and returns the default. Many setters
 * read the old value through their own getter, write the new text, and then call
 * Get.PritezaSettings.InvokeSettingChanged with the storage key only when the value differs. Three
 * numeric setters also honour settingChangedSuspended and a 0.001 tolerance.
 * IsGlobalIlluminationAvailable alone is held in memory instead of in a node.
 */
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
            // The getter never throws for bad text. TryParse turns any unparseable value into 4,
            // and only a failure to reach the node itself goes to the catch branch.
            get
            {
                try
                {
                    float edgeLength;
                    return float.TryParse(userConfigurationRootNode.SubNodes[KEY_PT_FUR_EDGE_LENGTH].Value, out edgeLength) ? edgeLength : 4f;
                }
                catch (ArchiveFormatException)
                {
                    // The default is formatted with the invariant culture, the same form the
                    // setter uses. That keeps the node text in one consistent format no matter
                    // where it came from.
                    CreateDefaultNode(KEY_PT_FUR_EDGE_LENGTH, 4f.ToString(CultureInfo.InvariantCulture));
                    return 4f;
                }

            }
            set
            {
                try
                {
                    // Written with the invariant culture. Photo tuning setters never raise a
                    // change notification.
                    userConfigurationRootNode.SubNodes[KEY_PT_FUR_EDGE_LENGTH].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    // When the write fails, the requested value is handed to CreateDefaultNode,
                    // not the default 4. The caller's value is therefore not lost on this path.
                    CreateDefaultNode(KEY_PT_FUR_EDGE_LENGTH, value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Number of rendering threads for photo tuning, bounded by the logical processor count.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public int PhotoTuningSelectedThreadsCount
        {
            // The clamp to the processor count exists only in this getter. The setter stores
            // whatever integer it receives, so a stored value at or above the processor count
            // stays in storage but reads back as processors - 1.
            get
            {
                try
                {
                    // defaultCount is only the TryParse output. Unparseable text leaves count at
                    // 0, which selects the automatic value below.
                    int count, defaultCount = 0;
                    count = int.TryParse(userConfigurationRootNode.SubNodes[KEY_PHOTOTUNING_SELECTED_THREADS_COUNT].Value, out defaultCount) ? defaultCount : 0;
                    // Any nonzero stored value below the processor count is returned as stored.
                    // For example, with 8 logical processors a stored 3 returns 3.
                    if ((count < HardwareInfo.GetNumberOfLogicalProcessors()) && (count != 0))
                    {
                        // A negative stored value also passes both tests, because it is below the
                        // processor count and nonzero, so it is returned unchanged.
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

                    // Worked values: with 4 logical processors and a stored 0 the result is 3;
                    // with 2 processors it is 1; with 1 processor the raise above gives 1.
                    return count;
                }
                catch (ArchiveFormatException)
                {
                    // The stored and returned 0 here is the same value that means "automatic" in
                    // the try branch, so the next read gives processors - 1.
                    CreateDefaultNode(KEY_PHOTOTUNING_SELECTED_THREADS_COUNT, 0.ToString(CultureInfo.InvariantCulture));
                    return 0;
                }
            }
            set
            {
                try
                {
                    // The count is not range-checked or clamped on write. Storing 0 keeps its
                    // meaning of automatic, and the getter applies the processor limit on the next
                    // read.
                    userConfigurationRootNode.SubNodes[KEY_PHOTOTUNING_SELECTED_THREADS_COUNT].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    // The requested count, not the default 0, is passed to CreateDefaultNode when
                    // the write fails.
                    CreateDefaultNode(KEY_PHOTOTUNING_SELECTED_THREADS_COUNT, value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// The key here is a literal string, not a KEY_ constant. The same literal appears in the
        /// getter, the setter and both CreateDefaultNode calls, and all four have to match for the
        /// property to read back what it writes.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool IsDefaultWaterMarkEnabled
        {
            get
            {
                try
                {
                    // bool.TryParse ignores letter case and surrounding whitespace, so the "True"
                    // or "False" text written by the setter parses back correctly.
                    bool isDefaultWaterMarkEnabled;
                    // Unparseable or missing text counts as false. && is used instead of a ternary
                    // because the default is false.
                    return bool.TryParse(userConfigurationRootNode.SubNodes["IsDefaultWaterMarkEnabled"].Value, out isDefaultWaterMarkEnabled) && isDefaultWaterMarkEnabled;
                }
                catch (ArchiveFormatException)
                {
                    // bool formatting gives "True" or "False" regardless of culture. The
                    // invariant-culture argument only keeps the call consistent with the numeric
                    // settings.
                    CreateDefaultNode("IsDefaultWaterMarkEnabled", false.ToString(CultureInfo.InvariantCulture));
                    return false;
                }
            }
            set
            {
                try
                {
                    // The setter neither reads the old value nor compares it with the new one, so
                    // changing this flag raises no setting-changed notification.
                    userConfigurationRootNode.SubNodes["IsDefaultWaterMarkEnabled"].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    // A failed write passes the requested flag to CreateDefaultNode instead of the
                    // default false.
                    CreateDefaultNode("IsDefaultWaterMarkEnabled", value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// The key is taken from the KEY_CFG_IS_RENDERCLUSTER_ENABLED constant, and every access
        /// path uses that same constant. The setter writes silently, with no comparison and no
        /// notification.
        /// </summary>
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
                    return bool.TryParse(userConfigurationRootNode.SubNodes[KEY_CFG_IS_RENDERCLUSTER_ENABLED].Value, out isRenderClusterEnabled) && isRenderClusterEnabled;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_IS_RENDERCLUSTER_ENABLED, false.ToString(CultureInfo.InvariantCulture));
                    return false;
                }
            }
            set
            {
                try
                {
                    // The new text is written directly, with no read-before-write step.
                    userConfigurationRootNode.SubNodes[KEY_CFG_IS_RENDERCLUSTER_ENABLED].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    // The catch branch passes the requested flag, not false, to CreateDefaultNode.
                    CreateDefaultNode(KEY_CFG_IS_RENDERCLUSTER_ENABLED, value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// The value is free text holding a file path. The getter returns stored text unchanged and
        /// builds a default path only on ArchiveFormatException.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public string PhotoTuningWatermarkFilename
        {
            get
            {
                try
                {
                    // Returned as stored, with no check that the file exists. The default path is
                    // built only when the node cannot be read.
                    return userConfigurationRootNode.SubNodes["PhotoTuningWatermarkFilename"].Value;
                }
                catch (ArchiveFormatException)
                {
                    // The default is resolved under the modules folder at read time, so it follows
                    // the current ModulesFolderPath.
                    var defaultFilename = Path.Combine(Get.PritezaSettings.ModulesFolderPath, "VRay", "Watermark", "VIS-Logo_2019_1024x1024_orange.png");
                    // Later reads go through the try branch and return whatever text the node then
                    // holds, not a recomputed path.
                    CreateDefaultNode("PhotoTuningWatermarkFilename", defaultFilename.ToString());
                    return defaultFilename;
                }
            }
            set
            {
                try
                {
                    // A null value makes value.ToString() throw NullReferenceException, and this
                    // catch clause does not handle that exception.
                    userConfigurationRootNode.SubNodes["PhotoTuningWatermarkFilename"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    // The catch branch passes the requested path, not the computed default, to
                    // CreateDefaultNode.
                    CreateDefaultNode("PhotoTuningWatermarkFilename", value.ToString());
                }
            }
        }

        /// <summary>
        /// The enum is stored as text. The getter and setter agree on the member-name form, with
        /// BottomRight as the fallback.
        /// </summary>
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
                    return Enum.TryParse(userConfigurationRootNode.SubNodes["PhotoTuningWatermarkPosition"].Value, out watermarkPosition)
                        ? watermarkPosition
                        : WatermarkPositions.BottomRight;
                }
                catch (ArchiveFormatException)
                {
                    // WatermarkPositions.BottomRight.ToString() yields the member name, which is
                    // the same form the setter stores and Enum.TryParse reads back.
                    CreateDefaultNode("PhotoTuningWatermarkPosition", WatermarkPositions.BottomRight.ToString());
                    return WatermarkPositions.BottomRight;
                }
            }
            set
            {
                try
                {
                    // Stored by enum name, which round-trips through Enum.TryParse above.
                    userConfigurationRootNode.SubNodes["PhotoTuningWatermarkPosition"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    // The requested position's name, not BottomRight, is handed to
                    // CreateDefaultNode when the write fails.
                    CreateDefaultNode("PhotoTuningWatermarkPosition", value.ToString());
                }
            }
        }

        /// <summary>
        /// The key is a literal string, while OffsetY uses a KEY_ constant. Both offsets behave the
        /// same way: they default to 0 and are written without a notification.
        /// </summary>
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
                    return int.TryParse(userConfigurationRootNode.SubNodes["PhotoTuningWatermarkOffsetX"].Value, out watermarkOffsetX)
                        ? watermarkOffsetX
                        : 0;
                }
                catch (ArchiveFormatException)
                {
                    // The stored default text is "0", which int.TryParse in the try branch reads
                    // back as 0 on the next access.
                    CreateDefaultNode("PhotoTuningWatermarkOffsetX", 0.ToString(CultureInfo.InvariantCulture));
                    return 0;
                }
            }
            set
            {
                try
                {
                    // Negative and positive offsets are both stored as given, with no range
                    // enforced here.
                    userConfigurationRootNode.SubNodes["PhotoTuningWatermarkOffsetX"].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("PhotoTuningWatermarkOffsetX", value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// The key comes from KEY_CFG_WATERMARK_OFFSETY, and every read, write and default call
        /// uses that same constant.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public int PhotoTuningWatermarkOffsetY
        {
            get
            {
                try
                {
                    int watermarkOffsetY;
                    // Unparseable text yields 0, the same value the catch branch stores.
                    return int.TryParse(userConfigurationRootNode.SubNodes[KEY_CFG_WATERMARK_OFFSETY].Value, out watermarkOffsetY)
                        ? watermarkOffsetY
                        : 0;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_WATERMARK_OFFSETY, 0.ToString(CultureInfo.InvariantCulture));
                    return 0;
                }
            }
            set
            {
                try
                {
                    // The write has no range check and raises no notification.
                    userConfigurationRootNode.SubNodes[KEY_CFG_WATERMARK_OFFSETY].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_WATERMARK_OFFSETY, value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// The float default of 0 applies both to unparseable text and to an unreadable node.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public float PhotoTuningWatermarkTransparency
        {
            get
            {
                try
                {
                    float watermarkTransparency;
                    // Defaults to 0 when unparseable or unreadable.
                    return float.TryParse(userConfigurationRootNode.SubNodes[KEY_CFG_WATERMARK_TRANSPARENCY].Value, out watermarkTransparency)
                        ? watermarkTransparency
                        : 0f;
                }
                catch (ArchiveFormatException)
                {
                    // 0f with the invariant culture gives the text "0", which the getter parses
                    // back as 0.
                    CreateDefaultNode(KEY_CFG_WATERMARK_TRANSPARENCY, 0f.ToString(CultureInfo.InvariantCulture));
                    return 0f;
                }
            }
            set
            {
                try
                {
                    // The float is written with the invariant culture, with no range check, so any
                    // value the caller passes is stored.
                    userConfigurationRootNode.SubNodes[KEY_CFG_WATERMARK_TRANSPARENCY].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_WATERMARK_TRANSPARENCY, value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// The scale is a float with a fallback of 40, used both for unparseable text and for an
        /// unreadable node.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public float PhotoTuningWatermarkScale
        {
            get
            {
                try
                {
                    float watermarkScale;
                    // Defaults to 40 when the text does not parse.
                    return float.TryParse(userConfigurationRootNode.SubNodes["PhotoTuningWatermarkScale"].Value, out watermarkScale)
                        ? watermarkScale
                        : 40f;
                }
                catch (ArchiveFormatException)
                {
                    // 40f formatted with the invariant culture gives "40". The value has no
                    // decimal separator, so it reads back the same in any culture.
                    CreateDefaultNode("PhotoTuningWatermarkScale", 40f.ToString(CultureInfo.InvariantCulture));
                    return 40f;
                }
            }
            set
            {
                try
                {
                    // The write has no read-before-write step and no notification.
                    userConfigurationRootNode.SubNodes["PhotoTuningWatermarkScale"].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("PhotoTuningWatermarkScale", value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// This is one of the few flags in this group whose default is true.
        /// </summary>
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
                    return bool.TryParse(userConfigurationRootNode.SubNodes["IsPhotoTuningWatermarkProportionalScaleEnabled"].Value, out isProportionalScaleEnabled)
                        ? isProportionalScaleEnabled
                        : true;
                }
                catch (ArchiveFormatException)
                {
                    // The stored default is "True", which the try branch then parses back as true.
                    CreateDefaultNode("IsPhotoTuningWatermarkProportionalScaleEnabled", true.ToString(CultureInfo.InvariantCulture));
                    return true;
                }
            }
            set
            {
                try
                {
                    // The setter writes silently. Listeners are not told when proportional scaling
                    // is switched.
                    userConfigurationRootNode.SubNodes["IsPhotoTuningWatermarkProportionalScaleEnabled"].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("IsPhotoTuningWatermarkProportionalScaleEnabled", value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Internal counter of failed DirectX 11 runs. Missing or unparseable values read as 0.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public int AmountFailedRunDirectx11
        {
            // This counter has no lower bound and no increment logic here. Callers change it by
            // assigning a new value through the setter.
            get
            {
                try
                {
                    int amountFailedRun;
                    // Any integer text, including negatives, is returned as stored. Only text that
                    // int.TryParse rejects maps to 0.
                    return int.TryParse(userConfigurationRootNode.SubNodes[KEY_AMOUNT_FAILED_RUN_DIRECTX11].Value, out amountFailedRun)
                        ? amountFailedRun
                        : 0;
                }
                catch (ArchiveFormatException)
                {
                    // The local value holds the single 0 that is both stored and returned, so the
                    // two cannot drift apart.
                    var value = 0;
                    CreateDefaultNode(KEY_AMOUNT_FAILED_RUN_DIRECTX11, value.ToString(CultureInfo.InvariantCulture));
                    return value;
                }
            }
            set
            {
                try
                {
                    // The setter writes without comparing old and new values and without
                    // notification.
                    userConfigurationRootNode.SubNodes[KEY_AMOUNT_FAILED_RUN_DIRECTX11].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch (ArchiveFormatException)
                {
                    // This branch writes 0, not the incoming value.
                    var defaultValue = 0;
                    CreateDefaultNode(KEY_AMOUNT_FAILED_RUN_DIRECTX11, defaultValue.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// The quality is stored as an integer with a default of 1. Unlike the photo-tuning values
        /// above, the setter reports changes to listeners.
        /// </summary>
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
                    return int.TryParse(userConfigurationRootNode.SubNodes["ImageQuality"].Value, out imageQuality) ? imageQuality : 1;
                }
                catch (ArchiveFormatException)
                {
                    // 1.ToString() takes no culture argument, matching the current-culture form
                    // the setter writes.
                    CreateDefaultNode("ImageQuality", 1.ToString());
                    return 1;
                }
            }
            set
            {
                // The old value is read through the getter first. If the node is unreadable, that
                // read also stores the default without a notification.
                var oldValue = ImageQuality;
                // No try surrounds this write, so an ArchiveFormatException raised here propagates
                // to the caller.
                userConfigurationRootNode.SubNodes["ImageQuality"].Value = value.ToString();
                // Notifies only on an actual change, so writing the same quality again is silent.
                if (oldValue != value)
                {
                    // Example: with stored text "abc" and a new value of 3, oldValue reads as the
                    // default 1, "3" is written, and listeners receive (1, 3).
                    Get.PritezaSettings.InvokeSettingChanged("ImageQuality", oldValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public string VideoController
        {
            // The getter returns the raw node text without parsing or trimming.
            get
            {
                try
                {
                    // Stored as plain text, with no parsing. An unreadable node yields and stores
                    // an empty string.
                    return userConfigurationRootNode.SubNodes["VideoController"].Value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("VideoController", string.Empty);
                    return string.Empty;
                }
            }
            set
            {
                // The old value has to be read before the write. Reading it afterwards would
                // always equal value and suppress every notification.
                var oldValue = VideoController;
                // No try surrounds this write, so a write failure propagates. The value is passed
                // to the node as given.
                userConfigurationRootNode.SubNodes["VideoController"].Value = value;
                // String comparison by value, so re-reporting the same controller name does not
                // notify.
                if (oldValue != value)
                {
                    // Example: with an empty stored string and a new value of "A", listeners
                    // receive ("", "A"). Setting "A" again raises nothing.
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
                    // The stored text is returned as is, with no parsing.
                    return userConfigurationRootNode.SubNodes["VideoDriverVersion"].Value;
                }
                catch (ArchiveFormatException)
                {
                    // An unreadable node yields and stores an empty string, the same default
                    // VideoController uses.
                    CreateDefaultNode("VideoDriverVersion", string.Empty);
                    return string.Empty;
                }
            }
            set
            {
                // Because the old value comes through the getter, an unreadable node first
                // receives an empty default, so oldValue is "" in that case.
                string oldValue = VideoDriverVersion;
                userConfigurationRootNode.SubNodes["VideoDriverVersion"].Value = value;
                // Notifies listeners only when the driver version text differs from what was
                // stored.
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged("VideoDriverVersion", oldValue, value);
                }
            }
        }

        /// <summary>
        /// The flag defaults to false. Its setter notifies only on change, and only when the first
        /// read and the write succeed.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public bool DevelopersMode
        {
            get
            {
                try
                {
                    bool hasDevelopersMode;
                    // Off unless the stored text parses as true.
                    return bool.TryParse(userConfigurationRootNode.SubNodes["DevelopersMode"].Value, out hasDevelopersMode) && hasDevelopersMode;
                }
                catch (ArchiveFormatException)
                {
                    // false.ToString() gives "False" whatever the current culture is, so the
                    // stored default round-trips through bool.TryParse.
                    CreateDefaultNode("DevelopersMode", false.ToString());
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
                    userConfigurationRootNode.SubNodes["DevelopersMode"].Value = value.ToString();
                    if (oldValue != value)
                    {
                        // Listeners receive the old and new flags under the key "DevelopersMode".
                        Get.PritezaSettings.InvokeSettingChanged("DevelopersMode", oldValue, value);
                    }
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("DevelopersMode", value.ToString());
                }
            }
        }

        /// <summary>
        /// The getter uses bool.Parse, which throws on bad text, together with a catch clause that
        /// handles every exception type, so parse failures also land in the default branch.
        /// </summary>
        [SettingsType(PriteZaSettingsType.NotUsed)]
        public bool ShowAdditionalInfoInSaniBrowser
        {
            get
            {
                try
                {
                    // bool.Parse throws on missing or malformed text, and the bare catch turns any
                    // such failure into false and stores it.
                    return bool.Parse(userConfigurationRootNode.SubNodes["ShowAdditionalInfoInSaniBrowser"].Value);
                }
                catch
                {
                    CreateDefaultNode("ShowAdditionalInfoInSaniBrowser", false.ToString());
                    return false;
                }
            }
            set
            {
                // The getter converts its own read failures into false, so oldValue is false
                // whenever the stored text was missing or malformed.
                var oldValue = ShowAdditionalInfoInSaniBrowser;
                // No try surrounds this write, so any failure here propagates to the caller.
                userConfigurationRootNode.SubNodes["ShowAdditionalInfoInSaniBrowser"].Value = value.ToString();
                if (oldValue != value)
                {
                    // The notification is raised only when the new flag differs from the old one.
                    Get.PritezaSettings.InvokeSettingChanged("ShowAdditionalInfoInSaniBrowser", oldValue, value);
                }
            }
        }

        /// <summary>
        /// The flag defaults to true. Both the reading style and the setter follow the
        /// ShowAdditionalInfoInSaniBrowser property above.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool EnableVisualizationEffects
        {
            get
            {
                try
                {
                    // As with ShowAdditionalInfoInSaniBrowser, any exception, including a parse
                    // failure, resets the stored value to true.
                    return bool.Parse(userConfigurationRootNode.SubNodes["EnableVisualizationEffects"].Value);
                }
                catch
                {
                    CreateDefaultNode("EnableVisualizationEffects", true.ToString());
                    return true;
                }
            }
            set
            {
                // If the text was bad, the getter reports true. Setting false in that case raises
                // a notification from true to false.
                var oldValue = EnableVisualizationEffects;
                // This write is not wrapped in a try, unlike the HighlightSelection setter further
                // down.
                userConfigurationRootNode.SubNodes["EnableVisualizationEffects"].Value = value.ToString();
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged("EnableVisualizationEffects", oldValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool IsReflectionEnabled
        {
            // Unparseable text gives true without any write. Only an unreadable node triggers
            // CreateDefaultNode.
            get
            {
                try
                {
                    bool isReflectionEnabled;
                    // Defaults to true for unparseable text. The default is stored only on
                    // ArchiveFormatException.
                    return bool.TryParse(userConfigurationRootNode.SubNodes["is-reflection-enabled"].Value, out isReflectionEnabled) ? isReflectionEnabled : true;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("is-reflection-enabled", true.ToString());
                    return true;
                }
            }
            set
            {
                var oldValue = IsReflectionEnabled;
                // The write happens unconditionally. The comparison below only decides whether
                // listeners are told.
                userConfigurationRootNode.SubNodes["is-reflection-enabled"].Value = value.ToString();
                if (oldValue != value)
                {
                    // Listeners identify the setting by the storage key "is-reflection-enabled",
                    // not by the property name.
                    Get.PritezaSettings.InvokeSettingChanged("is-reflection-enabled", oldValue, value);
                }
            }
        }

        /// <summary>
        /// The property is a true-by-default availability flag. Its setter reads the old value
        /// through the getter and notifies only on change.
        /// </summary>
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
                    return bool.TryParse(userConfigurationRootNode.SubNodes["is-mirror-tile-refl-available"].Value, out isMirrorTileReflectionAvailable)
                        ? isMirrorTileReflectionAvailable
                        : true;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("is-mirror-tile-refl-available", true.ToString());
                    return true;
                }
            }
            set
            {
                // Example: with an unreadable node and a new value of false, the getter stores and
                // returns true, "False" is then written, and listeners get (true, false).
                var oldValue = IsMirrorTileReflectionAvailable;
                userConfigurationRootNode.SubNodes["is-mirror-tile-refl-available"].Value = value.ToString();
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged("is-mirror-tile-refl-available", oldValue, value);
                }
            }
        }

        /// <summary>
        /// The key comes from the KEY_CFG_KEY_IS_CHROME_EFFECT_REFLECTION_AVAILABLE constant. The
        /// same constant is used for reading, writing, the default and the notification.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public bool IsChromeReflectionAvailable
        {
            get
            {
                try
                {
                    bool isChromeReflectionAvailable;
                    return bool.TryParse(userConfigurationRootNode.SubNodes[KEY_CFG_KEY_IS_CHROME_EFFECT_REFLECTION_AVAILABLE].Value, out isChromeReflectionAvailable)
                        ? isChromeReflectionAvailable
                        : true;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_KEY_IS_CHROME_EFFECT_REFLECTION_AVAILABLE, true.ToString());
                    return true;
                }
            }
            set
            {
                // Reading through the getter means unparseable text counts as true for the
                // comparison.
                var oldValue = IsChromeReflectionAvailable;
                userConfigurationRootNode.SubNodes[KEY_CFG_KEY_IS_CHROME_EFFECT_REFLECTION_AVAILABLE].Value = value.ToString();
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged(KEY_CFG_KEY_IS_CHROME_EFFECT_REFLECTION_AVAILABLE, oldValue, value);
                }
            }
        }

        /// <summary>
        /// The key is a literal string, so its spelling must match in all four places it appears.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public bool IsCeramicsReflectionAvailable
        {
            get
            {
                try
                {
                    bool isCeramicsReflectionAvailable;
                    return bool.TryParse(userConfigurationRootNode.SubNodes["is-ceramics-refl-available"].Value, out isCeramicsReflectionAvailable)
                        ? isCeramicsReflectionAvailable
                        : true;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("is-ceramics-refl-available", true.ToString());
                    return true;
                }
            }
            set
            {
                // The old value is taken before the write, so the comparison sees the previous
                // state.
                var oldValue = IsCeramicsReflectionAvailable;
                userConfigurationRootNode.SubNodes["is-ceramics-refl-available"].Value = value.ToString();
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged("is-ceramics-refl-available", oldValue, value);
                }
            }
        }

        /// <summary>
        /// The key comes from a constant, and the notification reports under that same constant.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public bool IsMatteReflectionAvailable
        {
            get
            {
                try
                {
                    bool isMatteReflectionAvailable;
                    return bool.TryParse(userConfigurationRootNode.SubNodes[KEY_CFG_KEY_IS_MATTE_EFFECT_REFLECTION_AVAILABLE].Value, out isMatteReflectionAvailable)
                        ? isMatteReflectionAvailable
                        : true;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_KEY_IS_MATTE_EFFECT_REFLECTION_AVAILABLE, true.ToString());
                    return true;
                }
            }
            set
            {
                // If the stored text was bad, oldValue is true, so setting false notifies and
                // setting true stays silent.
                var oldValue = IsMatteReflectionAvailable;
                userConfigurationRootNode.SubNodes[KEY_CFG_KEY_IS_MATTE_EFFECT_REFLECTION_AVAILABLE].Value = value.ToString();
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged(KEY_CFG_KEY_IS_MATTE_EFFECT_REFLECTION_AVAILABLE, oldValue, value);
                }
            }
        }

        /// <summary>
        /// This is another true-by-default flag, with notification only on change.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public bool IsShadowEnabled
        {
            get
            {
                try
                {
                    bool isShadowEnabled;
                    // Shadows default to on.
                    return bool.TryParse(userConfigurationRootNode.SubNodes["is-shadow-enabled"].Value, out isShadowEnabled) ? isShadowEnabled : true;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("is-shadow-enabled", true.ToString());
                    return true;
                }
            }
            set
            {
                // The getter can store "True" as a side effect before the new value is written
                // here.
                var oldValue = IsShadowEnabled;
                userConfigurationRootNode.SubNodes["is-shadow-enabled"].Value = value.ToString();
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

        /// <summary>
        /// This persisted flag is independent of IsGlobalIlluminationAvailable above. Neither
        /// getter nor setter consults the availability value.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool IsGlobalIlluminationEnabled
        {
            get
            {
                try
                {
                    bool isShadowEnabled;
                    // Defaults to on when the text does not parse.
                    return bool.TryParse(userConfigurationRootNode.SubNodes[KEY_CFG3_KEY_IS_GLOBAL_ILLUMINATION_ENABLED].Value, out isShadowEnabled) ? isShadowEnabled : true;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG3_KEY_IS_GLOBAL_ILLUMINATION_ENABLED, true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    var oldValue = IsGlobalIlluminationEnabled;
                    userConfigurationRootNode.SubNodes[KEY_CFG3_KEY_IS_GLOBAL_ILLUMINATION_ENABLED].Value = value.ToString();
                    if (oldValue != value)
                    {
                        Get.PritezaSettings.InvokeSettingChanged(KEY_CFG3_KEY_IS_GLOBAL_ILLUMINATION_ENABLED, oldValue, value);
                    }
                }
                catch (ArchiveFormatException)
                {
                    // Stores true first so that the getter below can read the node, then writes
                    // the requested value over it.
                    CreateDefaultNode(KEY_CFG3_KEY_IS_GLOBAL_ILLUMINATION_ENABLED, true.ToString());
                    var oldValue = IsGlobalIlluminationEnabled;
                    userConfigurationRootNode.SubNodes[KEY_CFG3_KEY_IS_GLOBAL_ILLUMINATION_ENABLED].Value = value.ToString();
                    if (oldValue != value)
                    {
                        // Example: with an unreadable node and a new value of false, "True" is
                        // stored, oldValue reads true, "False" is written, and listeners get
                        // (true, false). With a new value of true, no notification follows.
                        Get.PritezaSettings.InvokeSettingChanged(KEY_CFG3_KEY_IS_GLOBAL_ILLUMINATION_ENABLED, oldValue, value);
                    }
                }
            }
        }

        /// <summary>
        /// This flag defaults to false, and its setter notifies on change.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool Is3DCameraNavigationFastRenderingModeEnabled
        {
            get
            {
                try
                {
                    bool isEnabled;
                    // The explicit ternary with false behaves the same as the && form used by the
                    // other false-default flags.
                    return bool.TryParse(userConfigurationRootNode.SubNodes["is_3d_camera_fast_rendering_mode_enabled"].Value, out isEnabled)
                        ? isEnabled
                        : false;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("is_3d_camera_fast_rendering_mode_enabled", false.ToString());
                    return false;
                }
            }
            set
            {
                // The old value is read through the getter, so an unreadable node first receives
                // "False".
                var oldValue = Is3DCameraNavigationFastRenderingModeEnabled;
                userConfigurationRootNode.SubNodes["is_3d_camera_fast_rendering_mode_enabled"].Value = value.ToString();
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged("is_3d_camera_fast_rendering_mode_enabled", oldValue, value);
                }
            }
        }

        /// <summary>
        /// The density is a double with a default of 0.65. Its setter applies a tolerance and the
        /// settingChangedSuspended switch before notifying.
        /// </summary>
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
                    if (double.TryParse(userConfigurationRootNode.SubNodes[KEY_CFG_KEY_SHADOW_DENSITY].Value, out shadowDensity))
                    {
                        return shadowDensity;
                    }
                    // Unparseable text gives 0.65, but only the ArchiveFormatException branch
                    // writes it back.
                    return 0.65;
                }
                catch (ArchiveFormatException)
                {
                    // 0.65.ToString() uses the current culture, so the text is "0,65" under a
                    // comma-decimal culture. The current-culture TryParse above reads it back.
                    CreateDefaultNode(KEY_CFG_KEY_SHADOW_DENSITY, 0.65.ToString());
                    return 0.65;
                }
            }
            set
            {
                // Because oldValue comes from the getter, unparseable text counts as 0.65. Setting
                // 0.9 then gives |0.65 - 0.9| = 0.25, which exceeds 0.001 and notifies with (0.65,
                // 0.9).
                var oldValue = ShadowDensity;
                userConfigurationRootNode.SubNodes[KEY_CFG_KEY_SHADOW_DENSITY].Value = value.ToString();
                // Changes of 0.001 or less are treated as no change. For example, 0.65 to 0.6505
                // is stored but not announced. While settingChangedSuspended is set, every change is stored
                // silently.
                if (!settingChangedSuspended && Math.Abs(oldValue - value) > 0.001)
                {
                    Get.PritezaSettings.InvokeSettingChanged(KEY_CFG_KEY_SHADOW_DENSITY, oldValue, value);
                }
            }
        }

        /// <summary>
        /// The default comes from KEY_CFG_KEY_GI_INTENSITY_DEFAULT instead of a literal. Both the
        /// parse fallback and the catch branch use it.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double GIIntensity
        {
            get
            {
                try
                {
                    double intensity;
                    // The text is parsed with the current culture, matching the current-culture
                    // value.ToString() in the setter.
                    if (double.TryParse(userConfigurationRootNode.SubNodes["GI-intensity"].Value, out intensity))
                    {
                        return intensity;
                    }
                    // The default comes from KEY_CFG_KEY_GI_INTENSITY_DEFAULT for both unparseable and unreadable
                    // values.
                    return KEY_CFG_KEY_GI_INTENSITY_DEFAULT;
                }
                catch (ArchiveFormatException)
                {
                    // KEY_CFG_KEY_GI_INTENSITY_DEFAULT.ToString() takes no culture argument, so
                    // the default text follows the current culture like the other writes of this
                    // value.
                    CreateDefaultNode("GI-intensity", KEY_CFG_KEY_GI_INTENSITY_DEFAULT.ToString());
                    return KEY_CFG_KEY_GI_INTENSITY_DEFAULT;
                }
            }
            set
            {
                var oldValue = GIIntensity;
                // The write always happens. The tolerance and suspension tests below only decide
                // whether a notification is raised.
                userConfigurationRootNode.SubNodes["GI-intensity"].Value = value.ToString();
                // Same 0.001 tolerance and settingChangedSuspended suppression as ShadowDensity.
                if (!settingChangedSuspended && Math.Abs(oldValue - value) > 0.001)
                {
                    Get.PritezaSettings.InvokeSettingChanged("GI-intensity", oldValue, value);
                }
            }
        }

        /// <summary>
        /// Exposure is a float written in invariant form and read with a fresh NumberFormatInfo, so
        /// the text is culture-independent in both directions.
        /// </summary>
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
                    return Convert.ToSingle(userConfigurationRootNode.SubNodes["exposure-correction"].Value, new NumberFormatInfo());
                }
                catch (ArchiveFormatException)
                {
                    // The stored default "0" is readable by the getter's NumberFormatInfo on the
                    // next access.
                    CreateDefaultNode("exposure-correction", 0f.ToString(CultureInfo.InvariantCulture));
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
                    // The old value is captured before this write, so the tolerance check compares
                    // the previous and requested values.
                    userConfigurationRootNode.SubNodes["exposure-correction"].Value = value.ToString(CultureInfo.InvariantCulture);
                    if (!settingChangedSuspended && Math.Abs(oldValue - value) > 0.001)
                    {
                        // Listeners receive oldValue as a double and value as a float.
                        Get.PritezaSettings.InvokeSettingChanged("exposure-correction", oldValue, value);
                    }
                }
                catch (ArchiveFormatException)
                {
                    // Stores 0 to get a readable node, then overwrites it with the requested
                    // value, without a notification.
                    CreateDefaultNode("exposure-correction", 0f.ToString(CultureInfo.InvariantCulture));
                    // This second write is inside the catch branch, so an ArchiveFormatException
                    // raised by it propagates to the caller.
                    userConfigurationRootNode.SubNodes["exposure-correction"].Value = value.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// The depth is a float with a default of 18. The getter and setter both use
        /// current-culture text.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public float StereoDepthAmount
        {
            get
            {
                try
                {
                    // Parsed with the current culture. A FormatException from bad text is not
                    // caught. Only ArchiveFormatException falls back to 18.
                    return float.Parse(userConfigurationRootNode.SubNodes["stereo-depth-amount"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The literal "18" has no decimal part, so it reads the same in every culture.
                    CreateDefaultNode("stereo-depth-amount", "18");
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
                    float.TryParse(userConfigurationRootNode.SubNodes["stereo-depth-amount"].Value, out result);
                    // value.ToString() uses the current culture, which is the form the getter's
                    // float.Parse expects.
                    userConfigurationRootNode.SubNodes["stereo-depth-amount"].Value = value.ToString();
                    // Exact float comparison, with no tolerance, unlike the lighting values above.
                    if (result != value)
                    {
                        // Example: with stored text "18" and a new value of 20, result is 18 and
                        // listeners receive (18, 20). Setting 18 raises nothing.
                        Get.PritezaSettings.InvokeSettingChanged("stereo-depth-amount", result, value);
                    }
                }
                catch (ArchiveFormatException)
                {
                    // A failure on the first node access leaves the write undone, so the requested
                    // value is handed to CreateDefaultNode without any notification.
                    CreateDefaultNode("stereo-depth-amount", value.ToString());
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
                    return bool.Parse(userConfigurationRootNode.SubNodes["HighlightSelection"].Value);
                }
                catch
                {
                    CreateDefaultNode("HighlightSelection", true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    // The getter turns its own read failures into true, so oldValue is always a
                    // usable flag here.
                    var oldValue = HighlightSelection;
                    userConfigurationRootNode.SubNodes["HighlightSelection"].Value = value.ToString();
                    if (oldValue != value)
                    {
                        // The notification fires only when the flag actually changes, under the
                        // key "HighlightSelection".
                        Get.PritezaSettings.InvokeSettingChanged("HighlightSelection", oldValue, value);
                    }
                }
                catch (ArchiveFormatException)
                {
                    // When the write throws ArchiveFormatException, the requested value is handed
                    // to CreateDefaultNode and no listener is told.
                    CreateDefaultNode("HighlightSelection", value.ToString());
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
                    return bool.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_KEY_HIGHLIGHT_TILE_GRID].Value);
                }
                catch
                {
                    CreateDefaultNode(KEY_CFG_KEY_HIGHLIGHT_TILE_GRID, true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    // A bad stored value reads as true here, so setting false notifies and setting
                    // true does not.
                    var oldValue = HighlightTileGrid;
                    userConfigurationRootNode.SubNodes[KEY_CFG_KEY_HIGHLIGHT_TILE_GRID].Value = value.ToString();
                    if (oldValue != value)
                    {
                        // The notification is keyed by the KEY_CFG_KEY_HIGHLIGHT_TILE_GRID
                        // constant, the same key used for storage.
                        Get.PritezaSettings.InvokeSettingChanged(KEY_CFG_KEY_HIGHLIGHT_TILE_GRID, oldValue, value);
                    }
                }
                catch (ArchiveFormatException)
                {
                    // The catch branch passes the requested flag to CreateDefaultNode without
                    // notification.
                    CreateDefaultNode(KEY_CFG_KEY_HIGHLIGHT_TILE_GRID, value.ToString());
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
                    return bool.Parse(userConfigurationRootNode.SubNodes["HighlightRegionsOutline"].Value);
                }
                catch
                {
                    CreateDefaultNode("HighlightRegionsOutline", true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    // The old value comes through the getter, so missing text is first stored as
                    // "True".
                    var oldValue = HighlightRegionsOutline;
                    userConfigurationRootNode.SubNodes["HighlightRegionsOutline"].Value = value.ToString();
                    if (oldValue != value)
                    {
                        // Listeners receive the change under the literal key
                        // "HighlightRegionsOutline".
                        Get.PritezaSettings.InvokeSettingChanged("HighlightRegionsOutline", oldValue, value);
                    }
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("HighlightRegionsOutline", value.ToString());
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
                    // The key comes from the KEY_CFG_KEY_HIGHLIGHT_STAYRING_POINTS_OF_REGIONS
                    // constant, and every access in this property uses it.
                    return bool.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_KEY_HIGHLIGHT_STAYRING_POINTS_OF_REGIONS].Value);
                }
                catch
                {
                    CreateDefaultNode(KEY_CFG_KEY_HIGHLIGHT_STAYRING_POINTS_OF_REGIONS, true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    // The old value is read before the write so the comparison reflects the
                    // previous state.
                    var oldValue = HighlightStartingPointsOfAllTileRegions;
                    userConfigurationRootNode.SubNodes[KEY_CFG_KEY_HIGHLIGHT_STAYRING_POINTS_OF_REGIONS].Value = value.ToString();
                    if (oldValue != value)
                    {
                        Get.PritezaSettings.InvokeSettingChanged(KEY_CFG_KEY_HIGHLIGHT_STAYRING_POINTS_OF_REGIONS, oldValue, value);
                    }

                }
                catch (ArchiveFormatException)
                {
                    // A failed write hands the requested flag to CreateDefaultNode without
                    // notification.
                    CreateDefaultNode(KEY_CFG_KEY_HIGHLIGHT_STAYRING_POINTS_OF_REGIONS, value.ToString());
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
                    // bool.Parse throws on text other than true or false in any letter case. The
                    // catch clause below handles every exception type and turns that into a stored
                    // true.
                    return bool.Parse(userConfigurationRootNode.SubNodes["HighlightTileCuts"].Value);
                }
                catch
                {
                    CreateDefaultNode("HighlightTileCuts", true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    // The old value is captured first, so listeners see the previous flag and not
                    // the new one.
                    var oldValue = HighlightTileCuts;
                    userConfigurationRootNode.SubNodes["HighlightTileCuts"].Value = value.ToString();
                    if (oldValue != value)
                    {
                        Get.PritezaSettings.InvokeSettingChanged("HighlightTileCuts", oldValue, value);
                    }

                }
                catch (ArchiveFormatException)
                {
                    // The requested value, not the default true, goes to CreateDefaultNode on a
                    // failed write.
                    CreateDefaultNode("HighlightTileCuts", value.ToString());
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
                    // As with the other highlight flags, any read failure stores and returns true.
                    return bool.Parse(userConfigurationRootNode.SubNodes["HighlightTileCutsOutline"].Value);
                }
                catch
                {
                    CreateDefaultNode("HighlightTileCutsOutline", true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    // A bad stored value reads as true, so only switching to false produces a
                    // notification in that case.
                    var oldValue = HighlightTileCutsOutline;
                    userConfigurationRootNode.SubNodes["HighlightTileCutsOutline"].Value = value.ToString();
                    if (oldValue != value)
                    {
                        Get.PritezaSettings.InvokeSettingChanged("HighlightTileCutsOutline", oldValue, value);
                    }

                }
                catch (ArchiveFormatException)
                {
                    // A failed write hands the requested flag to CreateDefaultNode silently.
                    CreateDefaultNode("HighlightTileCutsOutline", value.ToString());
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
                    return bool.Parse(userConfigurationRootNode.SubNodes["HighlightSanitaryAccessibleArea"].Value);
                }
                catch
                {
                    CreateDefaultNode("HighlightSanitaryAccessibleArea", true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    // The old value is read through the getter, which may store "True" before the
                    // write below.
                    var oldValue = HighlightSanitaryAccessibleArea;
                    userConfigurationRootNode.SubNodes["HighlightSanitaryAccessibleArea"].Value = value.ToString();
                    if (oldValue != value)
                    {
                        // The notification is raised only when the flag differs from the previous
                        // reading.
                        Get.PritezaSettings.InvokeSettingChanged("HighlightSanitaryAccessibleArea", oldValue, value);
                    }

                }
                catch (ArchiveFormatException)
                {
                    // The catch branch stores the requested flag via CreateDefaultNode, with no
                    // notification.
                    CreateDefaultNode("HighlightSanitaryAccessibleArea", value.ToString());
                }
            }
        }
    }
}
