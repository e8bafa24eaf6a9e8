/*
 * Reads and writes a translator's strings through the public static fields of the concrete
 * subclass, by reflection. Each field name is a key and each field value is its string.
 */
using System.Collections;
using System.Reflection;

namespace Priteza.Framework.Module.Resource
{
	public abstract class StringTranslator : AbstractStringTranslator
	{
		protected StringTranslator()
		{
		}

		public override string this[string id]
		{
			get
			{
				// The id must name a public field of the runtime type; GetValue(null) reads it as
				// a static field.
				return (string)GetType().GetField(id).GetValue(null);
			}
			set
			{
				FieldInfo fieldInfo=GetType().GetField(id);
				// An id that names no field is ignored.
				if(fieldInfo!=null)
					fieldInfo.SetValue(null,value);
			}
		}

		public override int Count
		{
			get
			{
				return GetType().GetFields(BindingFlags.Public | BindingFlags.Static).Length;
			}
		}

		public override IEnumerable Keys
		{
			get
			{
				ArrayList ids=new ArrayList();
				FieldInfo[] fields=GetType().GetFields(BindingFlags.Public | BindingFlags.Static);
				foreach(FieldInfo fieldInfo in fields)
					ids.Add(fieldInfo.Name);
				return ids;
			}
		}

	}
}
