/*
 * Assembly-level attribute naming the module type; LoadModuleFromAssemble passes TypeName to
 * Assembly.CreateInstance.
 */
using System;
using System.Reflection;

namespace Priteza.Framework.Module
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ModuleTypeAttribute : Attribute
    {
        private string m_typeName;

        public ModuleTypeAttribute(Type type)
        {
            // Stores the full type name; a null type throws here.
            this.m_typeName = type.FullName;
        }

        public ModuleTypeAttribute(string typeName)
        {
            this.m_typeName = typeName;
        }

        public string TypeName
        {
            get
            {
                return this.m_typeName;
            }
        }
    }
}
