using System;
using System.Collections;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Descriptor;

namespace Priteza.Framework.Module.Resource
{
	/// <summary>
	///Коллекция,хранящие ресурсы,содержащие: имя формы,форму,локализатор формы и
	///выставленный язык
	/// </summary>
	public class FormResourceCollection : CollectionBase 
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public FormResourceCollection()
		{
		}

        /// <summary>
		/// Возвращает форму по его дескриптору
		/// </summary>
		/// <param name="resourceDescriptor">дескриптор ресурса</param>
		/// <returns>ресурс</returns> 
		public FormResource GetResource(string resourceDescriptor)
		{
			foreach (FormResource resource in this.InnerList)
			{
				// Matching is on the full descriptor text, so the "form_" prefix must be included.
				if (((FormResource)resource).Descriptor.ToString() == resourceDescriptor)
				{
					return (FormResource)resource;
				}
			}

			// Returns null when nothing matches; the indexers throw instead.
			return null;
		}
        /// <summary>
		/// Возвращает форму по его дескриптору
		/// </summary>
		/// <param name="descriptor">дескриптор ресурса</param>
		/// <returns>ресурс</returns>
		public FormResource GetResource(ResourceDescriptor descriptor)
		{
			foreach (FormResource resource in this.InnerList)
			{
				if (((Resource)resource).Descriptor == descriptor)
				{
					return (FormResource)resource;
				}
			}

			return null;
		}
        /// <summary>
		/// Возвращает форму  по его индексу в коллекции
		/// </summary>
		public FormResource this[int index]
		{
			get
			{
				// The as cast yields null for an item that is not a FormResource.
				return this.InnerList[index] as FormResource;
			}
			set
			{
				this.InnerList[index] = value;
			}
		}

		/// <summary>
		/// Возвращает форму  по его дескриптору
		/// </summary>
		public FormResource this[ResourceDescriptor descriptor]
		{
			get
			{
				foreach (FormResource resource in this)
				{
					// This is a linear search, and the first equal descriptor wins.
					if (resource.Descriptor == descriptor)
					{
						return resource;
					}
				}

				// Throws ResourceNotFoundException when nothing matches, unlike GetResource.
				throw new ResourceNotFoundException(descriptor);
			}
		}

        /// <summary>
		/// Возвращает форму по заданному дескриптору
		/// </summary>
		/// <param name="descriptor">Дескриптор формы</param>
		public FormResource this[string descriptor]
		{
			get
			{
				foreach (FormResource res in this)
				{
					if (res.Descriptor.ToString() == descriptor)
					{
						return res;
					}
				}

				// Throws when nothing matches, unlike GetResource.
				throw new ResourceNotFoundException(descriptor);
			}
		}

		/// <summary>
		/// Проверяет есть ли в коллекции ресурс с заданным дескриптором
		/// </summary>
		/// <param name="descriptor">Дескриптор ресурса</param>
		/// <returns>True - в случае успеха,false - в случае неудачи</returns>
		public bool Has(ResourceDescriptor descriptor)
		{
			foreach (Resource res in this)
			{
				if (res.Descriptor == descriptor)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Проверяет есть ли в коллекции ресурс с заданным дескриптором
		/// </summary>
		/// <param name="descriptor">Дескриптор ресурса</param>
		/// <returns>True - в случае успеха,false - в случае неудачи</returns>
		public bool Has(string descriptor)
		{
			foreach (Resource res in this)
			{
				if (res.Descriptor.ToString() == descriptor)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Добавляет ресурс в коллекцию
		/// </summary>
		/// <param name="resource">Ресурс, который нужно добавить</param>
		/// <returns>Индекс добавленного ресурса</returns>
		public int Add(FormResource resource)
		{
			// Duplicates are not checked; lookups return the first match.
			return this.InnerList.Add(resource);
		}
        /// <summary>
		/// Добавляет ресурс в коллекцию
		/// </summary>
		/// <returns>Индекс добавленного ресурса</returns>
		public int Add(System.Windows.Forms.Form form,Module.IModule module,int id,string designName,string designDescription)
		{
			return Add(new FormResource(form,module,id,designName,designDescription)); 
		}

		/// <summary>
		/// Добавляет ресурс в коллекцию
		/// </summary>
		/// <param name="form">Форма</param>
        /// <param name="module">Модуль,в котором используется форма</param>
        /// <param name="id">Дескриптор</param>
        /// <param name="designName">Имя ресурса в конструкторе</param>
        /// <param name="designDescription">Описание ресурса в конструкторе</param>
		/// <returns>Индекс добавленного ресурса</returns>
        public int Add(System.Windows.Forms.Form form, Module.IModule module, string id, string designName, string designDescription)
		{
			return Add(new FormResource(form,module,id,designName,designDescription)); 
		}


		/// <summary>
		/// Добавляет  массив ресурсов в коллекции
		/// </summary>
		/// <param name="value">Массив добавляемых ресурсов</param>
		public void AddRange(FormResource[] value)
		{
			// The items are appended as given, with no type or duplicate check.
			this.InnerList.AddRange(value);
		}
		/// <summary>
		/// Добавляет ресурсы из другой коллекции
		/// </summary>
		/// <param name="value">Коллекция ресурсов,которую необходимо скопировать</param>
		public void AddRange(FormResourceCollection value)
		{
			this.InnerList.AddRange(value);
		}
		/// <summary>
		/// Проверяет есть ли ресурс в коллекции
		/// </summary>
		/// <param name="value">Ресурс, который нужно найти в коллекции</param>
		/// <returns>True - в случае наличия</returns>
		public bool Contains(FormResource value)
		{
			// If value is not of type FormResource, this will return false.
			return(this.InnerList.Contains(value));
		}
		/// <summary>
		/// Возвращает индекс ресурca в коллекции
		/// </summary>
		/// <param name="value">Ресурс, индекс которой нужно найти</param>
		/// <returns>Индекс ресурса</returns>
		public int IndexOf(FormResource value)
		{
			// Returns -1 when the resource is absent.
			return(this.InnerList.IndexOf(value));
		}
		/// <summary>
		/// Вставляет ресурс на заданную по счету позицию
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		public void Insert(int index, FormResource value)
		{
			// The index must be between 0 and Count.
			this.InnerList.Insert(index, value);
		}
		/// <summary>
		/// Удаляет ресурс из коллекции
		/// </summary>
		/// <param name="value">Ресурс, который нужно удалить</param>
		public void Remove(FormResource value)
		{
			// Removes the first occurrence only; nothing happens if the resource is absent.
			this.InnerList.Remove(value);
		}
	}
}
