/*
 * Loads module assemblies from the configured modules folder and creates the module type named by
 * the assembly's ModuleTypeAttribute. It can then initialise the module with the framework
 * instance, and it caches the module per descriptor so later requests return the same object.
 * GetModule is the entry point: it hands creation to LoadModuleFromAssemble and wraps failures in
 * ModuleLoadException or ModuleInitException. Device3DCreationFail is the exception: it passes
 * through unwrapped. ModuleTools offers a separate duplicate check over a module's resource
 * descriptors.
 */
using System;
using System.Reflection;
using Priteza.Framework;
using System.Collections;
using Priteza.Framework.Descriptor;
using System.Linq;


namespace Priteza.Framework.Module
{
    public class ModuleManager
    {
        public const string MODULE_CLASS_NAME = "Priteza.Functionality.ModuleImpl";

        /// <summary>
        /// Cache from ModuleDescriptor to IModule. As a Hashtable, it finds an entry only when the
        /// requested descriptor matches a stored key by Equals and GetHashCode.
        /// </summary>
        private Hashtable m_loadedModules = new Hashtable();
        private string m_currentPath = "";

        public ModuleManager()
        {
            // The folder is read once, here; later changes to the setting do not reach this
            // manager's PathOfModule.
            this.m_currentPath = Framework.Instance.PritezaSettings.ModulesFolderPath;
        }

        /// <summary>
        /// Returns the specified module from a descriptor string.
        /// </summary>
        /// <param name="stringDescriptor"></param>
        /// <returns></returns>
        public IModule GetModule(string stringDescriptor, bool initModule = true)
        {
            // The string is parsed by ModuleDescriptor's constructor, so a malformed string fails
            // there, before any cache lookup.
            ModuleDescriptor descriptor = new ModuleDescriptor(stringDescriptor);
            return this.GetModule(descriptor, initModule);
        }

        /// <summary>
        /// Returns the specified module based on a module descriptor. 
        /// </summary>
        /// <param name="descriptor"></param>
        /// <returns>Module if found or null if not.</returns>
        public virtual IModule GetModule(ModuleDescriptor descriptor, bool initModule = true)
        {
            if (descriptor == null)
            {
                throw new System.NullReferenceException("Descriptor cannot be null");
            }
            IModule module = null;
            // A cache hit returns the stored module without calling Init, whatever initModule
            // says. A module first fetched with initModule false therefore stays uninitialised for
            // later callers.
            if (m_loadedModules.Contains(descriptor))
            {
                module = (IModule)this.m_loadedModules[descriptor];
            }
            else
            {
                // Thrown outside the try block below, so this exception reaches the caller
                // unwrapped.
                if (descriptor.IsInternetURL)
                {
                    throw new ModuleLoadException("Cannot load module from internet. This module manager can only manage local modules.");
                }
                try
                {
                    Priteza.Framework.Diagnostics.TimeProfiler.Start("LoadModule " + descriptor.URL);
                    // Path.Combine returns URL unchanged when it is rooted; otherwise URL is
                    // resolved under the modules folder.
                    module = LoadModuleFromAssemble(System.Reflection.Assembly.LoadFrom(System.IO.Path.Combine(PathOfModule, descriptor.URL)));
                    Priteza.Framework.Diagnostics.TimeProfiler.End();
                    if (module == null)
                    {
                        // The general catch below catches this exception and rethrows it wrapped
                        // in a second ModuleLoadException.
                        throw new ModuleLoadException("module not loaded (" + descriptor.ToString() + ")");
                    }
                    // The module is cached before Init; it is removed again if Init throws.
                    this.m_loadedModules[descriptor] = module;
                }
                catch (Priteza.Framework.Exceptions.Device3DCreationFail exc) {
                    throw exc;
                }
                catch (Exception exc)
                {
                    throw new ModuleLoadException("Cannot load module because of: " + exc.Message, exc);
                }
                try
                {
                    if (initModule)
                    {
                        Priteza.Framework.Diagnostics.TimeProfiler.Start("InitModule " + descriptor.URL);
                        module.Init(Priteza.Framework.Framework.Instance);
                        Priteza.Framework.Diagnostics.TimeProfiler.End();
                    }
                }
                catch (Priteza.Framework.Exceptions.Device3DCreationFail exc)
                {
                    // Because the entry is removed, the next request for this descriptor goes
                    // through LoadFrom again instead of getting the failed module.
                    this.m_loadedModules.Remove(descriptor);
                    throw exc;
                }
                catch (Exception exc)
                {
                    this.m_loadedModules.Remove(descriptor);
                    // The message carries the module's DisplayName, the full exception text and
                    // the stack trace.
                    throw new ModuleInitException
                        ("Cannot initialize module: " + module.DisplayName + "\nException: " + exc.ToString() + "\n" + exc.StackTrace, exc);
                }
            }
            return module;
        }

        internal string PathOfModule
        {
            get { return this.m_currentPath; }
        }


        public static IModule LoadModuleFromAssemble(Assembly assembly)
        {
            // Attributes are tried in order. Assembly.CreateInstance returns null for a type name
            // it cannot find, and the as cast gives null for a type that is not an IModule, so
            // either case moves on to the next attribute. If no attribute yields a module, the
            // method returns null.
            foreach (ModuleTypeAttribute attrib in assembly.GetCustomAttributes(typeof(ModuleTypeAttribute), true))
            {
                IModule module;
                try
                {
                    module = assembly.CreateInstance(attrib.TypeName) as IModule;
                }
                catch (TargetInvocationException exc)
                {
                    // When a module constructor throws, the exception arrives wrapped in
                    // TargetInvocationException; the inner exception is rethrown so that callers
                    // see its own type.
                    throw exc.InnerException;
                }
                catch (Exception exc)
                {
                    throw new ModuleLoadException("Error instantiating module assembly: " + assembly.FullName, exc);
                }
                if (module != null)
                {
                    return module;
                }
            }
            return null;
        }
    }

    public class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Appends the inner exception's type name and its Source to the message, so exc must not
        /// be null.
        /// </summary>
        public ModuleLoadException(string message, Exception exc)
            : base(message + "\nbecause of " + exc.GetType().Name + " " + exc.Source, exc)
        {
        }
    }

    public class ModuleInitException : Exception
    {
        public ModuleInitException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Unlike ModuleLoadException, this appends the inner exception's type name and Message
        /// rather than its Source.
        /// </summary>
        public ModuleInitException(string message, Exception exc)
            : base(message + "\nbecause of " + exc.GetType().Name + " : " + exc.Message, exc)
        {
        }
    }

    public class ModuleTools
    {
        /// <summary>
        /// Compares every pair i &lt; j of Descriptor.ToString() values and returns false at the
        /// first repeat; with three resources the pairs are (0,1), (0,2) and (1,2). An empty or
        /// single-entry collection returns true. Unlike AbstractModule's own check, this one
        /// compares the whole descriptor text, not ResourceID.
        /// </summary>
        public static bool CheckModuleResources(IModule module)
        {
            Priteza.Framework.Module.Resource.ResourceCollection resources = module.Resources;
            int max = resources.Count;
            for (int i = 0; i < max; i++)
            {
                string descriptor = resources[i].Descriptor.ToString();
                for (int j = i + 1; j < max; j++)
                {
                    if (resources[j].Descriptor.ToString() == descriptor)
                        return false;
                }
            }
            return true;
        }
    }
}
