/*
 * Declares marker attributes that carry no behavior of their own and do nothing unless something
 * reads them through reflection or metadata. The first three apply only to methods and
 * constructors, and SpecialNamespaceAttribute only to types. The two pattern attributes apply only
 * to the assembly and may be repeated. Some of them keep a string from their constructor and
 * expose it through a read-only property.
 */
using System;

namespace NineRays.Obfuscator
{
    #region Atrribute

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public class DontEncryptStringsAttribute : Attribute
    {
        public DontEncryptStringsAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public class DontStubAttribute : Attribute
    {
        public DontStubAttribute()
        {
        }
    }
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public class DontAnonymizeAttribute : Attribute
    {
        public DontAnonymizeAttribute()
        {
        }
    }
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
    public class SpecialNamespaceAttribute : Attribute
    {
        private string name;

        /// <summary>
        /// The name is stored exactly as given, including null.
        /// </summary>
        public SpecialNamespaceAttribute(string Name)
        {
            this.name = Name;
        }

        public string Name
        {
            get { return name; }
        }
    }
    /// <summary>
    /// Declares no AttributeUsage, so this and the next two attributes take the defaults: any
    /// target, one use per element, inherited.
    /// </summary>
    public class SpecialNameAttribute : Attribute
    {
        private string name;

        public SpecialNameAttribute(string Name)
        {
            this.name = Name;
        }

        public string Name
        {
            get { return name; }
        }
    }
    public class ObfuscateAttribute : Attribute
    {
        public ObfuscateAttribute()
        {
        }
    }
    public class NotObfuscateAttribute : Attribute
    {
        public NotObfuscateAttribute()
        {
        }
    }
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class NotObfuscateMembersAttribute : Attribute
    {
        /// <summary>
        /// The String.Empty initializer is always overwritten by the constructor, so passing null
        /// leaves Pattern null.
        /// </summary>
        private string pattern = String.Empty;

        public NotObfuscateMembersAttribute(string pattern)
        {
            this.pattern = pattern;
        }

        public string Pattern
        {
            get { return pattern; }
        }
    }
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ObfuscateMembersAttribute : Attribute
    {
        private string pattern = String.Empty;

        public ObfuscateMembersAttribute(string pattern)
        {
            this.pattern = pattern;
        }

        public string Pattern
        {
            get { return pattern; }
        }
    }
    #endregion
}
