using System;
using System.Collections;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Descriptor;

namespace Priteza.Framework.Module.Resource
{
	/// <summary>
	///Коллекция,хранящие ресурсы,содержащие в себе описание меню
	/// </summary>
	public class MenuResourceCollection : CollectionBase 
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public MenuResourceCollection()
		{
		}

        /// <summary>
		/// Возвращает ресурс по его дескриптору
		/// </summary>
		/// <param name="resourceDescriptor">дескриптор ресурса</param>
		/// <returns>ресурс</returns>
		public MenuResource GetResource(string resourceDescriptor)
		{
			foreach (MenuResource resource in this.InnerList)
			{
				// Matching is on the full descriptor text, so the "menu_" prefix must be included.
				if (((MenuResource)resource).Descriptor.ToString() == resourceDescriptor)
				{
					return (MenuResource)resource;
				}
			}

			// Returns null when nothing matches; the indexers throw instead.
			return null;
		}
		/// <summary>
		/// Возвращает ресурс по его дескриптору
		/// </summary>
		/// <param name="descriptor">дескриптор ресурса</param>
		/// <returns>ресурс</returns>
		public MenuResource GetResource(ResourceDescriptor descriptor)
		{
			foreach (MenuResource resource in this.InnerList)
			{
				if (((Resource)resource).Descriptor == descriptor)
				{
					return (MenuResource)resource;
				}
			}

			return null;
		}
        /// <summary>
		/// Возвращает ресурс по его индексу в коллекции
		/// </summary>
		public MenuResource this[int index]
		{
			get
			{
				// The as cast yields null for an item that is not a MenuResource.
				return this.InnerList[index] as MenuResource;
			}
			set
			{
				this.InnerList[index] = value;
			}
		}

		/// <summary>
		/// Возвращает ресурс по его дескриптору
		/// </summary>
		public MenuResource this[ResourceDescriptor descriptor]
		{
			get
			{
				foreach (MenuResource resource in this)
				{
					// This is a linear search, and the first equal descriptor wins.
					if (resource.Descriptor == descriptor)
					{
						return resource;
					}
				}

				// Throws ResourceNotFoundException when nothing matches.
				throw new ResourceNotFoundException(descriptor);
			}
		}

        /// <summary>
		/// Возвращает ресурс по его дескриптору
		/// </summary>
		/// <param name="descriptor">дескриптор ресурса</param>
		public MenuResource this[string descriptor]
		{
			get
			{
				foreach (MenuResource res in this)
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
		public int Add(MenuResource resource)
		{
			// Duplicates are not checked; lookups return the first match.
			return this.InnerList.Add(resource);
		}

        /// <summary>
		/// Добавляет ресурс в коллекцию
		/// </summary>
		/// <returns>Индекс добавленного ресурса</returns>
		public int Add(System.Windows.Forms.Menu menu,Module.IModule module,int id,string designName,string designDescription)
		{
			return Add(new MenuResource(menu,module,id,designName,designDescription)); 
		}

		/// <summary>
		/// Добавляет ресурс в коллекцию
		/// </summary>
        /// <param name="menu">Объект меню или контекстного меню</param>
        /// <param name="module">Модуль, котый содержит ресурс</param>
        /// <param name="id">Дескриптор, с которым происходит обращение к ресурсу</param>
        /// <param name="designName">Заголовок, он показывает назначение этого меню</param>
        /// <param name="designDescription">Описание, он показывает назначение этого меню для 
        /// Конструктора</param>
		/// <returns>Индекс добавленного ресурса</returns>
        public int Add(System.Windows.Forms.Menu menu, Module.IModule module, string id, string designName, string designDescription)
		{
			return Add(new MenuResource(menu,module,id,designName,designDescription)); 
		}


		/// <summary>
		/// Добавляет  массив ресурсов в коллекции
		/// </summary>
		/// <param name="value">Массив добавляемых ресурсов</param>
		public void AddRange(MenuResource[] value)
		{
			// The items are appended as given, with no type or duplicate check.
			this.InnerList.AddRange(value);
		}
		/// <summary>
		/// Добавляет ресурсы из другой коллекции
		/// </summary>
		/// <param name="value">Коллекция ресурсов,которую необходимо скопировать</param>
		public void AddRange(MenuResourceCollection value)
		{
			this.InnerList.AddRange(value);
		}
		/// <summary>
		/// Проверяет есть ли ресурс в коллекции
		/// </summary>
		/// <param name="value">Ресурс, который нужно найти в коллекции</param>
		/// <returns>True - в случае наличия</returns>
		public bool Contains(MenuResource value)
		{
			// If value is not of type MenuResource, this will return false.
			return(this.InnerList.Contains(value));
		}
		/// <summary>
		/// Возвращает индекс ресурca в коллекции
		/// </summary>
		/// <param name="value">Ресурс, индекс которой нужно найти</param>
		/// <returns>Индекс ресурса</returns>
		public int IndexOf(MenuResource value)
		{
			// Returns -1 when the resource is absent.
			return(this.InnerList.IndexOf(value));
		}
		/// <summary>
		/// Вставляет ресурс на заданную по счету позицию
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		public void Insert(int index, MenuResource value)
		{
			// The index must be between 0 and Count.
			this.InnerList.Insert(index, value);
		}
		/// <summary>
		/// Удаляет ресурс из коллекции
		/// </summary>
		/// <param name="value">Ресурс, который нужно удалить</param>
		public void Remove(MenuResource value)
		{
			this.InnerList.Remove(value);
		}
	}
}
