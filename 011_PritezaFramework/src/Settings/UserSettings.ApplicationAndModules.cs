/*
 * Keeps user preferences as text values in named child nodes of userConfigurationRootNode, and
 * saves, restores, resets and compares the property resources of the current edition's modules
 * under CurrentUserNode. Each preference property reads its node and parses it. When the node
 * cannot be read, it creates the node with a default through CreateDefaultNode. Length settings
 * pick a metric or an imperial key from CurrentMeasurementSystem, so each system keeps its own
 * stored value. StoreModules removes the module nodes from CurrentUserNode and writes one node per
 * module, tagged with the module descriptor. The parameterless LoadModuleProperties reads those
 * nodes back, and its settings-type overload reads a given node. ResetModuleProperties and
 * CompareModuleProperties use reflection and a default-constructed instance of each properties
 * type to restore or report default values.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Priteza.Framework;
using Priteza.Framework.Archive;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Edition;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Resource;
using GalmeRel;

namespace Priteza.Framework.Settings
{
    public partial class UserSettings
    {
        #region ApplicationSettings
        /// <summary>
        /// The stored text is what bool.ToString gives, "True" or "False". Boolean.Parse ignores
        /// letter case, so this text and the lowercase "true" written as the default both parse on
        /// later reads.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool RecoverInfo
        {
            // Every accessor in this class follows one pattern. A missing or unreadable node
            // surfaces as ArchiveFormatException; the catch then writes a default through
            // SetConfigValue so the node exists, and returns or retries. Later reads then find the
            // stored default instead of failing again.
            get
            {
                // Boolean.Parse only accepts "True" or "False" in any letter case, with
                // surrounding whitespace allowed; any other text throws FormatException, which
                // this catch does not handle.
                try { return Boolean.Parse(userConfigurationRootNode.SubNodes["recover-info"].Value); }
                catch (ArchiveFormatException) { CreateDefaultNode("recover-info", "true"); return false; }

            }
            // A missing node is recreated on the first set, so assigning this property is also a
            // way to repair the archive for this key.
            set
            {
                // The setter creates the node with a default first, then writes the real value
                // over it, so the retry cannot fail for a missing node.
                try { userConfigurationRootNode.SubNodes["recover-info"].Value = value.ToString(); }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("recover-info", "true");
                    // This second write is outside the try. If it also throws, the exception
                    // leaves the setter instead of being handled.
                    userConfigurationRootNode.SubNodes["recover-info"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Any int is accepted, including zero and negative values; nothing here checks a range.
        /// Setting 15, for example, stores the text "15".
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public int RecoverTime
        {
            get
            {
                // Int32.Parse throws FormatException or OverflowException on bad text, and neither
                // is caught here; only a missing node falls back to the default.
                try { return Int32.Parse(userConfigurationRootNode.SubNodes["recover-time"].Value); }
                catch (ArchiveFormatException)
                {
                    // Example: with no recover-time node, a node holding "5" is created and 5 is
                    // returned. The next read finds "5" and returns the same number.
                    CreateDefaultNode("recover-time", "5");
                    return Int32.Parse("5");
                }
            }
            set
            {
                // Int32.ToString and Int32.Parse both use the current culture, so a stored value
                // reads back as long as the culture has not changed between the write and the
                // read.
                try { userConfigurationRootNode.SubNodes["recover-time"].Value = value.ToString(); }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("recover-time", "5");
                    userConfigurationRootNode.SubNodes["recover-time"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// The node name comes from KEY_CFG_COUNT_LAST_RECOVER_PROJECTS. Changing that constant
        /// moves reads and writes to a different node, and a value stored under the old name is no
        /// longer found.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public int CountLastRecoverProjects
        {
            get
            {
                try { return Int32.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_COUNT_LAST_RECOVER_PROJECTS].Value); }
                catch (ArchiveFormatException)
                {
                    // Example: on a fresh archive the node is created holding "10", and the getter
                    // returns 10 without reading the node again.
                    CreateDefaultNode(KEY_CFG_COUNT_LAST_RECOVER_PROJECTS, "10");
                    return Int32.Parse("10");
                }
            }
            set
            {
                try { userConfigurationRootNode.SubNodes[KEY_CFG_COUNT_LAST_RECOVER_PROJECTS].Value = value.ToString(); }
                catch (ArchiveFormatException)
                {
                    // The key and the default text are the same as in the getter, so whichever
                    // accessor runs first creates an identical node.
                    CreateDefaultNode(KEY_CFG_COUNT_LAST_RECOVER_PROJECTS, "10");
                    userConfigurationRootNode.SubNodes[KEY_CFG_COUNT_LAST_RECOVER_PROJECTS].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// The key is the literal "CountDaysRecoverProjects", matched exactly as written. Its style
        /// differs from the dashed keys above, so it must not be rewritten to match them.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public int CountDaysRecoverProjects
        {
            get
            {
                try { return Int32.Parse(userConfigurationRootNode.SubNodes["CountDaysRecoverProjects"].Value); }
                catch (ArchiveFormatException)
                {
                    // Example: a missing node becomes a node holding "7", and the getter returns
                    // 7.
                    CreateDefaultNode("CountDaysRecoverProjects", "7");
                    return Int32.Parse("7");
                }
            }
            set
            {
                try { userConfigurationRootNode.SubNodes["CountDaysRecoverProjects"].Value = value.ToString(); }
                catch (ArchiveFormatException)
                {
                    // The default written here is overwritten at once by the next line, so only
                    // the assigned value stays.
                    CreateDefaultNode("CountDaysRecoverProjects", "7");
                    userConfigurationRootNode.SubNodes["CountDaysRecoverProjects"].Value = value.ToString();
                }
            }
        }


        /// <summary>
        /// Unlike the dashed keys, this node is named after the property itself.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool UseTimePeriodForAutoRecovery
        {
            get
            {
                try
                {
                    return Boolean.Parse(userConfigurationRootNode.SubNodes["UseTimePeriodForAutoRecovery"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // false.ToString() stores "False" with a capital letter. Boolean.Parse accepts
                    // it on the next read because it ignores case.
                    CreateDefaultNode("UseTimePeriodForAutoRecovery", false.ToString());
                    return false;
                }
            }
            set
            {
                // Here the fallback writes the new value directly through SetConfigValue instead
                // of writing a default and retrying.
                try { userConfigurationRootNode.SubNodes["UseTimePeriodForAutoRecovery"].Value = value.ToString(); }
                catch (ArchiveFormatException)
                {
                    // The node is created holding the assigned value itself. A missing node
                    // therefore costs one write here instead of the default-then-overwrite pair
                    // that the recovery setters use.
                    CreateDefaultNode("UseTimePeriodForAutoRecovery", value.ToString());
                }
            }
        }
        

        #endregion

        /// <summary>
        /// The default is true: a missing show-tooltips node is created holding "True", and the
        /// getter returns true.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ShowTooltips
        {
            get
            {
                // Only ArchiveFormatException is handled. Text that is not a boolean throws
                // FormatException out of the getter.
                try { return Boolean.Parse(userConfigurationRootNode.SubNodes["show-tooltips"].Value); }
                catch (ArchiveFormatException) { CreateDefaultNode("show-tooltips", true.ToString()); return true; }
            }

            set
            {
                // The fallback stores the value itself, so no second write is needed.
                try { userConfigurationRootNode.SubNodes["show-tooltips"].Value = value.ToString(); }
                catch (ArchiveFormatException) { CreateDefaultNode("show-tooltips", value.ToString()); }

            }
        }

        #region 3d
        /// <summary>
        /// The default is not fixed. It is the result of CurrentCustomerIdIsBraverexOrWelrirel at
        /// the moment the node is first found missing, and it stays stored after that.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool HideWallTogetherWithAssociatedObjectsIn3DView
        {
            get
            {
                try { return Boolean.Parse(userConfigurationRootNode.SubNodes["hide-wall-with-associate-objects"].Value); }
                catch (ArchiveFormatException)
                {
                    // The default depends on the current customer id, so two installs may create
                    // this node with different values.
                    var defValue = CurrentCustomerIdIsBraverexOrWelrirel();
                    // The stored text and the returned value both come from defValue, so this call
                    // and later reads agree.
                    CreateDefaultNode("hide-wall-with-associate-objects", defValue.ToString());
                    return defValue;
                }
            }
            set
            {
                // When the node is missing, the setter stores the assigned value and skips the
                // customer-dependent default, because that value would be overwritten anyway.
                try { userConfigurationRootNode.SubNodes["hide-wall-with-associate-objects"].Value = value.ToString(); }
                catch (ArchiveFormatException) { CreateDefaultNode("hide-wall-with-associate-objects", value.ToString()); }

            }
        }

        /// <summary>
        /// Unlike the objects setting above, this default is a fixed true and does not depend on
        /// the customer id.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool HideWallTogetherWithAssociatedMuralsIn3DView
        {
            get
            {
                try { return Boolean.Parse(userConfigurationRootNode.SubNodes["hide-wall-with-associate-murals"].Value); }
                catch (ArchiveFormatException) { CreateDefaultNode("hide-wall-with-associate-murals", true.ToString()); return true; }
            }
            set
            {
                try { userConfigurationRootNode.SubNodes["hide-wall-with-associate-murals"].Value = value.ToString(); }
                catch (ArchiveFormatException) { CreateDefaultNode("hide-wall-with-associate-murals", value.ToString()); }

            }
        }

        /// <summary>
        /// The default is true: a missing node is created holding "True".
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ZoomToSelectedObjectWithoutChangeAngle
        {
            get
            {
                try { return Boolean.Parse(userConfigurationRootNode.SubNodes["zoom-to-selected-object-without-change-angle"].Value); }
                catch (ArchiveFormatException) { CreateDefaultNode("zoom-to-selected-object-without-change-angle", true.ToString()); return true; }
            }
            set
            {
                try { userConfigurationRootNode.SubNodes["zoom-to-selected-object-without-change-angle"].Value = value.ToString(); }
                catch (ArchiveFormatException) { CreateDefaultNode("zoom-to-selected-object-without-change-angle", value.ToString()); }

            }
        }



        /// <summary>
        /// The default is false: a missing zoom-part-of-region node is stored as "False", and the
        /// getter returns false.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ZoomPartOfRegion
        {
            get
            {
                try { return Boolean.Parse(userConfigurationRootNode.SubNodes["zoom-part-of-region"].Value); }
                catch (ArchiveFormatException) { CreateDefaultNode("zoom-part-of-region", false.ToString()); return false; }
            }
            set
            {
                try { userConfigurationRootNode.SubNodes["zoom-part-of-region"].Value = value.ToString(); }
                catch (ArchiveFormatException) { CreateDefaultNode("zoom-part-of-region", value.ToString()); }

            }
        }
        #endregion

        /// <summary>
        /// Rewrites every module node under the current user node. With a null settingsTypes each
        /// public resource stores its full state; otherwise only the properties tagged with one of
        /// the given settings types are stored.
        /// </summary>
        internal void StoreModules(List<PriteZaSettingsType> settingsTypes = null)
        {
            // The edition manager is read once and used for the whole call.
            EditionManager editionManager = Framework.Instance.EditionManager;
            try
            {
                // remove existing modules subnode
                if (CurrentUserNode != null)
                {
                    // The count is taken once before the loop, and each pass removes the first
                    // remaining module node. All old module nodes are gone before the new ones are
                    // added, so each descriptor ends up with only one node.
                    int count = CurrentUserNode.SubNodes.GetNodes(KEY_MODULE_TAG).Count;
                    // The loop bound is fixed before any removal. Removing nodes inside the loop
                    // therefore cannot change how many passes run.
                    for (int i = 0; i < count; i++)
                    {
                        // Each pass looks the tag up again rather than using a list captured
                        // earlier, because the previous pass removed a node.
                        ArchiveNode moduleNode = CurrentUserNode.SubNodes[KEY_MODULE_TAG];
                        CurrentUserNode.SubNodes.Remove(moduleNode);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while clearing is reported and not rethrown, so the new module nodes
                // are still written below.
                ErrorManager.Report("UserSettings::StoreModules()", ex);
            }

            // Without a current edition no module nodes are written, and the clear above still
            // leaves the user node empty of them.
            if (editionManager.CurrentEdtion != null)
            {
                // Module nodes are written in the order the current edition lists its modules. The
                // load methods match by descriptor, so this order does not affect loading.
                foreach (IModule module in editionManager.CurrentEdtion.Modules)
                {
                    // A node is created for every module, even one with no public resources. Such
                    // a module still gets a node that carries only its descriptor attribute.
                    ArchiveNode moduleNode = new ArchiveNode(KEY_MODULE_TAG);
                    // The descriptor string is the only key that links a stored node back to its
                    // module when loading, so loading depends on Descriptor.ToString() staying
                    // stable.
                    moduleNode.Attributes[KEY_MODULE_DESCRIPTOR] = module.Descriptor.ToString();

                    foreach (PropertiesResource resource in module.PropertiesResources)
                    {
                        // Module-private resources are never written, and both load methods skip
                        // them too.
                        if (!resource.ModulePrivate)
                        {
                            ArchiveNode resourceNode = null;
                            // Example: with settingsTypes holding only Settings, each resource
                            // writes just its properties tagged Settings. With no argument, the
                            // resource writes its whole state.
                            if (settingsTypes != null)
                            {
                                resourceNode = resource.StoreOnlySettingsAttribute(settingsTypes);
                            }
                            else
                            {
                                resourceNode = resource.StoreState();
                            }
                            moduleNode.SubNodes.Add(resourceNode);
                        }
                    }
                    // The module node is attached only after all its resource nodes have been
                    // added, so the user node never holds a partly built module node.
                    CurrentUserNode.SubNodes.Add(moduleNode);
                }
            }
        }

        /// <summary>
        /// Reads back only the properties that belong to the given settings types. Nodes are
        /// matched to modules by name and descriptor, and to resources by the property tag
        /// attribute. Stored nodes for modules or resources not in the current edition are ignored.
        /// </summary>
        public void LoadModuleProperties(ArchiveNode archiveNode, List<PriteZaSettingsType> settingsTypes)
        {
            // Unlike the parameterless overload, this overload reads from the archiveNode passed
            // in, not from CurrentUserNode, and it does not call FinishLoadProperties or raise
            // OnModulePropertiesLoaded.
            EditionManager editionManager = Framework.Instance.EditionManager;
            try
            {
                // Every module scans every child node, which is modules times nodes comparisons.
                // If two nodes carry the same descriptor, both are read in turn for that module.
                foreach (IModule module in editionManager.CurrentEdtion.Modules)
                {
                    foreach (ArchiveNode childNode in archiveNode.SubNodes)
                    {
                        // A node is taken only when both its name is the module tag and its
                        // descriptor attribute equals this module's descriptor string. Other child
                        // nodes are passed over.
                        if (childNode.Name == KEY_MODULE_TAG && childNode.Attributes[KEY_MODULE_DESCRIPTOR] == module.Descriptor.ToString())
                        {
                            foreach (PropertiesResource resource in module.PropertiesResources)
                            {
                                if (!resource.ModulePrivate)
                                {
                                    foreach (ArchiveNode properyChilNode in childNode.SubNodes)
                                    {
                                        // A resource with no matching property node keeps its
                                        // in-memory values unchanged.
                                        if (properyChilNode.Attributes[KEY_PROPERTY_TAG] == resource.Descriptor.ToString())
                                        {
                                            try
                                            {
                                                // An ArgumentException from one resource is
                                                // swallowed so the remaining resources still load.
                                                // Any other exception ends the whole load and is
                                                // reported once by the outer catch.
                                                resource.ReadOnlySettingsStateFromArchive(properyChilNode, settingsTypes);
                                            }
                                            catch (ArgumentException)
                                            {
                                                // jump to the next resource
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // The catch covers every exception, including a NullReferenceException when
                // CurrentEdtion is null. It reports once and returns normally, so the caller gets
                // no signal that loading stopped early.
                ErrorManager.Report("UserSettings::LoadModuleProperties()", "Error reading module properties");
            }
        }

        /// <summary>
        /// A public property is overwritten with the value from a freshly constructed properties
        /// object when any of its settings types is in settingsTypes. Other properties keep their
        /// current values.
        /// </summary>
        public void ResetModuleProperties(List<PriteZaSettingsType> settingsTypes)
        {
            EditionManager editionManager = Framework.Instance.EditionManager;
            // Only the static Serializer members are called below.
            Serializer serializer = Serializer.GetInstance();
            try
            {
                // A null CurrentEdtion throws inside this try and ends in the single report in the
                // catch.
                foreach (IModule module in editionManager.CurrentEdtion.Modules)
                {
                    foreach (PropertiesResource resource in module.PropertiesResources)
                    {
                        if (!resource.ModulePrivate)
                        {
                            // The runtime type of Properties is used, so a derived properties
                            // class supplies its own defaults and its own list of properties.
                            Type type = resource.Properties.GetType();
                            // Type.GetProperties without binding flags returns only public
                            // properties, so non-public properties are never reset.
                            PropertyInfo[] propertyInfos = type.GetProperties();
                            // The nonPublic flag lets a type with a private parameterless
                            // constructor still supply its default values.
                            object newProperties = Activator.CreateInstance(type, true);
                            // newProperties is created once per resource and read for each
                            // property, so all of that resource's defaults come from the same
                            // default instance.
                            for (int i = 0; i < propertyInfos.Length; ++i)
                            {
                                // Only properties that the serializer treats as comparable are
                                // considered, the same filter used in CompareModuleProperties.
                                if (Serializer.IsPropertyToCompare(propertyInfos[i]))
                                {
                                    List<PriteZaSettingsType> types = null;
                                    // Only the first SettingsTypeAttribute found is read. The
                                    // types listed on any further attribute of the same property
                                    // are not considered.
                                    object[] attributes = propertyInfos[i].GetCustomAttributes(typeof(SettingsTypeAttribute), false);
                                    if (attributes.Length > 0)
                                    {
                                        SettingsTypeAttribute instanceSet;
                                        if ((instanceSet = attributes[0] as SettingsTypeAttribute) != null)
                                        {
                                            types = instanceSet.SettingsTypes;
                                        }
                                    }
                                    // A property without the attribute gets an empty list. The
                                    // match loop then finds nothing, and the property keeps its
                                    // current value.
                                    if (types == null)
                                    {
                                        types = new List<PriteZaSettingsType>();
                                    }

                                    // The flag starts true and is cleared on the first match, and
                                    // the copy below runs only when it is cleared. Example: a
                                    // property tagged Settings, with settingsTypes holding
                                    // Settings, is reset; the same property with settingsTypes
                                    // empty is not.
                                    bool resetProperty = true;
                                    foreach (PriteZaSettingsType settingsType in types)
                                    {
                                        if (settingsTypes.Contains(settingsType))
                                        {
                                            resetProperty = false;
                                            break;
                                        }
                                    }

                                    if (!resetProperty)
                                    {
                                        // The default is read from the default instance through
                                        // the serializer and written into the live properties
                                        // object by reflection.
                                        object pvalue = Serializer.GetPropertyValue(newProperties, propertyInfos[i]);
                                        // If a matched property has no setter, SetValue throws.
                                        // The outer catch then ends the reset for all remaining
                                        // properties and modules.
                                        propertyInfos[i].SetValue(resource.Properties, pvalue);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // One report covers any failure; properties already reset before the failure stay
                // reset.
                ErrorManager.Report("UserSettings::ResetModuleProperties()", "Error reading module properties");
            }
        }

        /// <summary>
        /// Builds one item per comparable property, pairing its current value with the value of a
        /// default-constructed instance. Unlike the load and reset paths, module-private resources
        /// are included here. On failure the items gathered so far are returned, and this can be an
        /// empty list.
        /// </summary>
        public List<CompareSettingsItem> CompareModuleProperties()
        {
            // The list is created before the try, so even a failure on the first module returns an
            // empty list and not null.
            List<CompareSettingsItem> result = new List<CompareSettingsItem>();

            EditionManager editionManager = Framework.Instance.EditionManager;
            Serializer serializer = Serializer.GetInstance();
            try
            {
                foreach (IModule module in editionManager.CurrentEdtion.Modules)
                {
                    foreach (PropertiesResource resource in module.PropertiesResources)
                    {
                        // Module-private resources are not filtered out, so their properties
                        // appear in the result alongside the public ones.
                        Type type = resource.Properties.GetType();
                        PropertyInfo[] propertyInfos = type.GetProperties();
                        // This default instance is the baseline: valueToCompare and propertyValue
                        // both come from it, not from any stored archive.
                        object newProperties = Activator.CreateInstance(type, true);
                        for (int i = 0; i < propertyInfos.Length; ++i)
                        {
                            // The same serializer filter as in ResetModuleProperties decides which
                            // properties are listed, so both methods work on the same set of
                            // properties.
                            if (Serializer.IsPropertyToCompare(propertyInfos[i]))
                            {
                                // Here types stays null when the property has no
                                // SettingsTypeAttribute, unlike in ResetModuleProperties. A
                                // CompareSettingsItem can therefore carry a null type list.
                                List<PriteZaSettingsType> types = null;
                                object[] attributes = propertyInfos[i].GetCustomAttributes(typeof(SettingsTypeAttribute), false);
                                if (attributes.Length > 0)
                                {
                                    SettingsTypeAttribute instanceSet;
                                    if ((instanceSet = attributes[0] as SettingsTypeAttribute) != null)
                                    {
                                        types = instanceSet.SettingsTypes;
                                    }
                                }

                                // Both values are turned into strings by the same serializer call,
                                // so equal values give equal strings and a caller can compare them
                                // directly.
                                string valueOriginal = serializer.GetPropertyStringValue(resource.Properties, propertyInfos[i]);
                                string valueToCompare = serializer.GetPropertyStringValue(newProperties, propertyInfos[i]);
                                // The typed default is kept next to its string form so a caller
                                // can apply it without parsing the string.
                                object propertyValue = Serializer.GetPropertyValue(newProperties, propertyInfos[i]);
                                // One item is added per comparable property, whether or not its
                                // current value differs from the default.
                                result.Add(new CompareSettingsItem(types, SettingsItemType.ModuleSettings, propertyInfos[i].Name, valueOriginal, valueToCompare, propertyValue, resource));
                            }
                        }
                    }
                }
            }
            catch
            {
                ErrorManager.Report("UserSettings::CompareModuleProperties()", "Error reading module properties");
            }
            // After a failure the items gathered before it are still returned, and the report is
            // the only sign that the list is incomplete.
            return result;
        }

        /// <summary>
        /// Restores the full state of every public resource from the current user node.
        /// FinishLoadProperties then runs for each module, including modules with no stored node.
        /// </summary>
        public void LoadModuleProperties()
        {
            // This overload reads CurrentUserNode, the node that StoreModules writes. Module
            // values come back only after StoreModules has saved them there.
            EditionManager editionManager = Framework.Instance.EditionManager;
            try
            {
                // A null CurrentEdtion ends the whole loop in the catch below, but the event check
                // after the catch still runs.
                foreach (IModule module in editionManager.CurrentEdtion.Modules)
                {
                    // CurrentUserNode is read with no null check. A null node throws here and is
                    // handled by the catch, the same as any other failure.
                    foreach (ArchiveNode childNode in CurrentUserNode.SubNodes)
                    {
                        // Modules are found by descriptor string, so a node written for a module
                        // that is no longer in the edition is simply never matched.
                        if (childNode.Name == KEY_MODULE_TAG && childNode.Attributes[KEY_MODULE_DESCRIPTOR] == module.Descriptor.ToString())
                        {
                            foreach (PropertiesResource resource in module.PropertiesResources)
                            {
                                if (!resource.ModulePrivate)
                                {
                                    foreach (ArchiveNode properyChilNode in childNode.SubNodes)
                                    {
                                        // Each matching property node is read in full through
                                        // ReadStateFromArchive, not filtered by settings type as
                                        // in the other overload.
                                        if (properyChilNode.Attributes[KEY_PROPERTY_TAG] == resource.Descriptor.ToString())
                                        {
                                            try
                                            {
                                                // A resource that rejects its node with an
                                                // ArgumentException keeps its in-memory values, and
                                                // loading goes on with the next resource.
                                                resource.ReadStateFromArchive(properyChilNode);
                                            }
                                            catch (ArgumentException)
                                            {
                                                // jump to the next resource
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // This runs after all of a module's resources are read, so the module sees the
                    // complete loaded state.
                    module.FinishLoadProperties();
                }
            }
            catch
            {
                // An exception that escapes, including one from FinishLoadProperties, stops the
                // loop. Later modules then neither load nor finish, and the method still goes on
                // to the event below.
                ErrorManager.Report("UserSettings::LoadModuleProperties()", "Error reading module properties");
            }
            // DoSetCommonProperties runs only when there is a subscriber, and always before the
            // event is raised.
            if (OnModulePropertiesLoaded != null)
            {
                // These calls come after the catch, so subscribers are notified even when the load
                // above failed part way and was only reported.
                DoSetCommonProperties();
                OnModulePropertiesLoaded();
            }
        }



        private void DoSetCommonProperties()
        {
        }

        private bool settingChangedSuspended;

        /// <summary>
        /// The flag set here and cleared in ResumeSettingChanged is a plain bool, so calls do not
        /// nest: one Resume cancels any number of Suspends.
        /// </summary>
        public void SuspendSettingChanged()
        {
            // Only the flag is set here. Calling this twice and then ResumeSettingChanged once
            // leaves the flag false.
            settingChangedSuspended = true;
        }

        public void ResumeSettingChanged()
        {
            settingChangedSuspended = false;
        }

        /// <summary>
        /// The event is declared here with no subscriber wiring in this part of the class.
        /// </summary>
        public event EventHandler GlobalPictureSizeChanged;

        /// <summary>
        /// Raised only at the end of the parameterless LoadModuleProperties, after
        /// DoSetCommonProperties, and only when a handler is attached.
        /// </summary>
        public event ModulePropertiesLoadedHandler OnModulePropertiesLoaded;

        /// <summary>
        /// Every length setting below picks its key by this check. A key ending in _I holds the
        /// imperial value and the plain key holds the metric value, so switching units never
        /// overwrites the other system's value.
        /// </summary>
        private bool SohuldInchesBeUsed()
        {
            // Only Imperial selects the _I keys. Every other value of CurrentMeasurementSystem
            // reads and writes the plain metric keys.
            return CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial;
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public double WallHeight
        {
            get
            {
                double result;
                if (SohuldInchesBeUsed())
                {
                    try
                    {
                        result = Convert.ToDouble(userConfigurationRootNode.SubNodes["wallHeight_I"].Value);
                    }
                    catch (ArchiveFormatException)
                    {
                        // The same default string is stored and then parsed, so the returned value
                        // always equals what later reads will find.
                        CreateDefaultNode("wallHeight_I", default2438A);
                        result = Convert.ToDouble(default2438A);
                    }
                }
                else
                {
                    try
                    {
                        result = Convert.ToDouble(userConfigurationRootNode.SubNodes["wallHeight"].Value);
                    }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("wallHeight", default2500);
                        result = Convert.ToDouble(default2500);
                    }
                }
                return result;
            }
            set
            {
                // The key is chosen by the measurement system in effect at the moment of the
                // write. A value set under Imperial is stored only in wallHeight_I.
                if (SohuldInchesBeUsed())
                {
                    try { userConfigurationRootNode.SubNodes["wallHeight_I"].Value = value.ToString(); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("wallHeight_I", default2438A);
                        // After the default is created the real value is written over it, so the
                        // default only lasts if this second write fails.
                        userConfigurationRootNode.SubNodes["wallHeight_I"].Value = value.ToString();
                    }
                }
                else
                {
                    try { userConfigurationRootNode.SubNodes["wallHeight"].Value = value.ToString(); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("wallHeight", default2500);
                        userConfigurationRootNode.SubNodes["wallHeight"].Value = value.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Wall thickness uses the same split as WallHeight: wallThickness_I for imperial with
        /// default152, and wallThickness for every other system with default150.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double WallThickness
        {
            get
            {
                double result;
                if (SohuldInchesBeUsed())
                {
                    try
                    {
                        result = Convert.ToDouble(userConfigurationRootNode.SubNodes["wallThickness_I"].Value);
                    }
                    catch (ArchiveFormatException)
                    {
                        // Example: under Imperial with no wallThickness_I node, only that node is
                        // created. The metric wallThickness node is left as it was.
                        CreateDefaultNode("wallThickness_I", default152);
                        result = Convert.ToDouble(default152);
                    }
                }
                else
                {
                    try
                    {
                        result = Convert.ToDouble(userConfigurationRootNode.SubNodes["wallThickness"].Value);
                    }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("wallThickness", default150);
                        result = Convert.ToDouble(default150);
                    }
                }
                return result;
            }
            set
            {
                if (SohuldInchesBeUsed())
                {
                    try { userConfigurationRootNode.SubNodes["wallThickness_I"].Value = value.ToString(); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("wallThickness_I", default152);
                        userConfigurationRootNode.SubNodes["wallThickness_I"].Value = value.ToString();
                    }
                }
                else
                {
                    try { userConfigurationRootNode.SubNodes["wallThickness"].Value = value.ToString(); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("wallThickness", default150);
                        userConfigurationRootNode.SubNodes["wallThickness"].Value = value.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// The key doorSillEnabled is shared by both unit systems, since a boolean needs no
        /// per-system value.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool DoorSill
        {
            get
            {
                try { return Boolean.Parse(userConfigurationRootNode.SubNodes["doorSillEnabled"].Value); }
                catch (ArchiveFormatException)
                {
                    // The fallback depends on the customer id, and the getter and setter compute
                    // it the same way.
                    string defValue = (CurrentCustomerIdIsBraverexOrWelrirel()) ? "true" : defaultFalseText;
                    // defaultFalseText is passed through Boolean.Parse on the next line, so it
                    // must hold text that Boolean.Parse accepts, or the fallback throws
                    // FormatException.
                    CreateDefaultNode("doorSillEnabled", defValue);
                    return Boolean.Parse(defValue);
                }
            }
            set
            {
                try { userConfigurationRootNode.SubNodes["doorSillEnabled"].Value = value.ToString(); }
                catch (ArchiveFormatException)
                {
                    // The getter's default rule is computed again here, so whichever accessor
                    // meets the missing node first stores the same default.
                    string defValue = (CurrentCustomerIdIsBraverexOrWelrirel()) ? "true" : defaultFalseText;
                    CreateDefaultNode("doorSillEnabled", defValue);
                    userConfigurationRootNode.SubNodes["doorSillEnabled"].Value = value.ToString();
                }
            }
        }


        /// <summary>
        /// The default is "false" in lowercase. It is created on first access and parsed with
        /// Boolean.Parse.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool DoorTopWindow
        {
            get
            {
                try { return Boolean.Parse(userConfigurationRootNode.SubNodes["doorTopWindowEnabled"].Value); }
                catch (ArchiveFormatException) { CreateDefaultNode("doorTopWindowEnabled", "false"); return Boolean.Parse("false"); }
            }
            set
            {
                try { userConfigurationRootNode.SubNodes["doorTopWindowEnabled"].Value = value.ToString(); }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("doorTopWindowEnabled", "false");
                    userConfigurationRootNode.SubNodes["doorTopWindowEnabled"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Door height follows the WallHeight pattern: doorHeight_I with default2032 for imperial,
        /// and doorHeight with default2000 otherwise.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double DoorHeight
        {
            get
            {
                double result;
                if (SohuldInchesBeUsed())
                {
                    try { result = Convert.ToDouble(userConfigurationRootNode.SubNodes["doorHeight_I"].Value); }
                    catch (ArchiveFormatException)
                    {
                        // The stored default and the returned number come from the same constant,
                        // so this call and later reads return the same value.
                        CreateDefaultNode("doorHeight_I", default2032);
                        result = Convert.ToDouble(default2032);
                    }
                }
                else
                {
                    try { result = Convert.ToDouble(userConfigurationRootNode.SubNodes["doorHeight"].Value); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("doorHeight", default2000);
                        result = Convert.ToDouble(default2000);
                    }
                }
                return result;
            }
            set
            {
                if (SohuldInchesBeUsed())
                {
                    try { userConfigurationRootNode.SubNodes["doorHeight_I"].Value = value.ToString(); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("doorHeight_I", default2032);
                        userConfigurationRootNode.SubNodes["doorHeight_I"].Value = value.ToString();
                    }
                }
                else
                {
                    try { userConfigurationRootNode.SubNodes["doorHeight"].Value = value.ToString(); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("doorHeight", default2000);
                        userConfigurationRootNode.SubNodes["doorHeight"].Value = value.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Door width follows the same pattern: doorWidth_I with default914 for imperial, and
        /// doorWidth with default800 otherwise.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double DoorWidth
        {
            get
            {
                double result;
                if (SohuldInchesBeUsed())
                {
                    try { result = Convert.ToDouble(userConfigurationRootNode.SubNodes["doorWidth_I"].Value); }
                    catch (ArchiveFormatException)
                    {
                        // Only the node for the active system is created. Switching systems later
                        // finds the other node still missing, and that node gets its own default
                        // then.
                        CreateDefaultNode("doorWidth_I", default914);
                        result = Convert.ToDouble(default914);
                    }
                }
                else
                {
                    try { result = Convert.ToDouble(userConfigurationRootNode.SubNodes["doorWidth"].Value); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("doorWidth", default800);
                        result = Convert.ToDouble(default800);
                    }
                }
                return result;
            }
            set
            {
                if (SohuldInchesBeUsed())
                {
                    try { userConfigurationRootNode.SubNodes["doorWidth_I"].Value = value.ToString(); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("doorWidth_I", default914);
                        userConfigurationRootNode.SubNodes["doorWidth_I"].Value = value.ToString();
                    }
                }
                else
                {
                    try { userConfigurationRootNode.SubNodes["doorWidth"].Value = value.ToString(); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("doorWidth", default800);
                        userConfigurationRootNode.SubNodes["doorWidth"].Value = value.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Both keys default to the text "0". Setting a value under one system leaves the other
        /// system's node untouched.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double DoorMountingHeight
        {
            get
            {
                double result;
                if (SohuldInchesBeUsed())
                {
                    try { result = Convert.ToDouble(userConfigurationRootNode.SubNodes["doorMountingHeight_I"].Value); }
                    catch (ArchiveFormatException)
                    {
                        // Both unit systems default to zero, so a missing mounting height never
                        // needs conversion.
                        CreateDefaultNode("doorMountingHeight_I", "0");
                        result = Convert.ToDouble("0");
                    }
                }
                else
                {
                    try { result = Convert.ToDouble(userConfigurationRootNode.SubNodes["doorMountingHeight"].Value); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("doorMountingHeight", "0");
                        result = Convert.ToDouble("0");
                    }
                }
                return result;
            }
            set
            {
                if (SohuldInchesBeUsed())
                {
                    try { userConfigurationRootNode.SubNodes["doorMountingHeight_I"].Value = value.ToString(); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("doorMountingHeight_I", "0");
                        userConfigurationRootNode.SubNodes["doorMountingHeight_I"].Value = value.ToString();
                    }
                }
                else
                {
                    try { userConfigurationRootNode.SubNodes["doorMountingHeight"].Value = value.ToString(); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("doorMountingHeight", "0");
                        userConfigurationRootNode.SubNodes["doorMountingHeight"].Value = value.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other boolean getters, this one uses Convert.ToBoolean. The accepted text is
        /// the same, and a null node value yields false.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool DoorOpeningDirection
        {
            get
            {
                // Convert.ToBoolean accepts the same text as Boolean.Parse but returns false for a
                // null value instead of throwing.
                try { return Convert.ToBoolean(userConfigurationRootNode.SubNodes["doorOpeningDirection"].Value); }
                catch (ArchiveFormatException) { CreateDefaultNode("doorOpeningDirection", "false"); return Convert.ToBoolean("false"); }
            }
            set
            {
                try { userConfigurationRootNode.SubNodes["doorOpeningDirection"].Value = value.ToString(); }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("doorOpeningDirection", "false");
                    userConfigurationRootNode.SubNodes["doorOpeningDirection"].Value = value.ToString();
                }
            }
        }


        /// <summary>
        /// Window height stores windowHeight_I or windowHeight, each with its own literal default.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double WindowHeight
        {
            get
            {
                double result;
                if (SohuldInchesBeUsed())
                {
                    try { result = Convert.ToDouble(userConfigurationRootNode.SubNodes["windowHeight_I"].Value); }
                    catch (ArchiveFormatException)
                    {
                        // The imperial and metric nodes have separate defaults here. Each is
                        // stored under its own key and never converted from the other.
                        CreateDefaultNode("windowHeight_I", "1016");
                        result = Convert.ToDouble("1016");
                    }
                }
                else
                {
                    try { result = Convert.ToDouble(userConfigurationRootNode.SubNodes["windowHeight"].Value); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("windowHeight", "1000");
                        result = Convert.ToDouble("1000");
                    }
                }
                return result;
            }
            set
            {
                if (SohuldInchesBeUsed())
                {
                    // The setter uses the same key and default strings as the getter, so reads and
                    // writes for one system always meet in the same node.
                    try { userConfigurationRootNode.SubNodes["windowHeight_I"].Value = value.ToString(); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("windowHeight_I", "1016");
                        userConfigurationRootNode.SubNodes["windowHeight_I"].Value = value.ToString();
                    }
                }
                else
                {
                    try { userConfigurationRootNode.SubNodes["windowHeight"].Value = value.ToString(); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("windowHeight", "1000");
                        userConfigurationRootNode.SubNodes["windowHeight"].Value = value.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// The literal defaults here are the same strings as WindowHeight's, but they are kept in
        /// separate nodes, so changing one setting does not change the other.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double WindowMountingHeight
        {
            get
            {
                double result;
                if (SohuldInchesBeUsed())
                {
                    try { result = Convert.ToDouble(userConfigurationRootNode.SubNodes["windowMountingHeight_I"].Value); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("windowMountingHeight_I", "1016");
                        result = Convert.ToDouble("1016");
                    }
                }
                else
                {
                    try { result = Convert.ToDouble(userConfigurationRootNode.SubNodes["windowMountingHeight"].Value); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("windowMountingHeight", "1000");
                        result = Convert.ToDouble("1000");
                    }
                }
                return result;
            }
            set
            {
                if (SohuldInchesBeUsed())
                {
                    try { userConfigurationRootNode.SubNodes["windowMountingHeight_I"].Value = value.ToString(); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("windowMountingHeight_I", "1016");
                        userConfigurationRootNode.SubNodes["windowMountingHeight_I"].Value = value.ToString();
                    }
                }
                else
                {
                    try { userConfigurationRootNode.SubNodes["windowMountingHeight"].Value = value.ToString(); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("windowMountingHeight", "1000");
                        userConfigurationRootNode.SubNodes["windowMountingHeight"].Value = value.ToString();
                    }
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public double WindowWidth
        {
            get
            {
                double result;
                if (SohuldInchesBeUsed())
                {
                    try { result = Convert.ToDouble(userConfigurationRootNode.SubNodes["windowWidth_I"].Value); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("windowWidth_I", default812);
                        result = Convert.ToDouble(default812);
                    }
                }
                else
                {
                    try { result = Convert.ToDouble(userConfigurationRootNode.SubNodes["windowWidth"].Value); }
                    catch (ArchiveFormatException)
                    {
                        // Example: under a metric system with no windowWidth node, the constant's
                        // text is stored and the same text is parsed for the return value.
                        CreateDefaultNode("windowWidth", PROPERTY_CFG_WINDOW_WIDTH_DEFAULT);
                        result = Convert.ToDouble(PROPERTY_CFG_WINDOW_WIDTH_DEFAULT);
                    }
                }
                return result;
            }
            set
            {
                if (SohuldInchesBeUsed())
                {
                    try { userConfigurationRootNode.SubNodes["windowWidth_I"].Value = value.ToString(); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("windowWidth_I", default812);
                        userConfigurationRootNode.SubNodes["windowWidth_I"].Value = value.ToString();
                    }
                }
                else
                {
                    try { userConfigurationRootNode.SubNodes["windowWidth"].Value = value.ToString(); }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("windowWidth", PROPERTY_CFG_WINDOW_WIDTH_DEFAULT);
                        userConfigurationRootNode.SubNodes["windowWidth"].Value = value.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// The imperial key comes from KEY_CFG_WINDOW_DEPTH_IMPERIAL, while the metric key is the
        /// literal "WindowDepth".
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double WindowDepth
        {
            get
            {
                // The unit system is checked once, so the key and default always belong to the
                // same system within one call.
                bool useInches = SohuldInchesBeUsed();
                // Example: under Imperial the node named by the constant is read, with default76
                // as the fallback; otherwise "WindowDepth" is read, with "80" as the fallback.
                string xmlTag = (useInches) ? KEY_CFG_WINDOW_DEPTH_IMPERIAL : "WindowDepth";
                string defValue = (useInches) ? default76 : "80";

                try { return Convert.ToDouble(userConfigurationRootNode.SubNodes[xmlTag].Value); }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(xmlTag, defValue);
                    return Convert.ToDouble(defValue);
                }
            }
            set
            {
                // The key is worked out again on every set, so a unit switch between a get and a
                // set writes to the other system's node.
                bool useInches = SohuldInchesBeUsed();
                string xmlTag = (useInches) ? KEY_CFG_WINDOW_DEPTH_IMPERIAL : "WindowDepth";
                string defValue = (useInches) ? default76 : "80";

                // A missing node is created with the default for the active system, then
                // overwritten with the assigned value.
                try { userConfigurationRootNode.SubNodes[xmlTag].Value = value.ToString(); }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(xmlTag, defValue);
                    userConfigurationRootNode.SubNodes[xmlTag].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// The keys are WindowSillLedge_I and WindowSillLedge, matching neither the property name
        /// nor the dashed style. They must be kept as written for stored values to be found.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double WindowSillLedgeFromWall
        {
            get
            {
                // The key and default are chosen together, as in WindowDepth, to keep one call
                // within a single unit system.
                bool useInches = SohuldInchesBeUsed();
                string xmlTag = (useInches) ? "WindowSillLedge_I" : "WindowSillLedge";
                // The imperial default comes from default50A and the metric one from
                // PROPERTY_CFG_WINDOW_SILL_LEDGE_DEFAULT. Whichever is chosen is both stored and
                // parsed for the return.
                string defValue = (useInches) ? default50A : PROPERTY_CFG_WINDOW_SILL_LEDGE_DEFAULT;

                try { return Convert.ToDouble(userConfigurationRootNode.SubNodes[xmlTag].Value); }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(xmlTag, defValue);
                    return Convert.ToDouble(defValue);
                }
            }
            set
            {
                bool useInches = SohuldInchesBeUsed();
                string xmlTag = (useInches) ? "WindowSillLedge_I" : "WindowSillLedge";
                string defValue = (useInches) ? default50A : PROPERTY_CFG_WINDOW_SILL_LEDGE_DEFAULT;
                // Only ArchiveFormatException is handled, so any other failure while writing the
                // node leaves the setter unhandled.
                try { userConfigurationRootNode.SubNodes[xmlTag].Value = value.ToString(); }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(xmlTag, defValue);
                    userConfigurationRootNode.SubNodes[xmlTag].Value = value.ToString();
                }
            }
        }
    }
}
