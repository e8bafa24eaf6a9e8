using System;
using System.Collections;
using Priteza.Designer;
using Priteza.Framework;
using Priteza.Framework.Descriptor;

namespace Priteza.Framework.Module.Resource
{
	/// <summary>
	///Коллекция,хранящая ресурсы,храняшие структуру формы
	/// </summary>
	public class ControlResourceCollection : CollectionBase 
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ControlResourceCollection()
		{
		}

		/// <summary>
		/// Возвращает ресурс по его индексу в коллекции
		/// </summary>
		public ControlResource this[int index]
		{
			get
			{
				// The as cast yields null for an item that is not a ControlResource instead of
				// throwing.
				return this.InnerList[index] as ControlResource;
			}
			set
			{
				this.InnerList[index] = value;
			}
		}

		/// <summary>
		/// Возвращает ресурс по его дескриптору
		/// </summary>
		public ControlResource this[ResourceDescriptor descriptor]
		{
			get
			{
				foreach (ControlResource resource in this)
				{
					// This is a linear search, and the first resource with an equal descriptor
					// wins.
					if (resource.Descriptor == descriptor)
					{
						return resource;
					}
				}

				// The indexers throw when nothing is found, whereas GetResource returns null.
				throw new ResourceNotFoundException(descriptor);
			}
		}

		/// <summary>
		/// Возвращает ресурс по его дескриптору
		/// </summary>
		/// <param name="descriptor">дескриптор ресурса</param>
		public ControlResource this[string descriptor]
		{
			get
			{
				foreach (ControlResource res in this)
				{
					if (res.Descriptor.ToString() == descriptor)
					{
						return res;
					}
				}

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
		/// Возвращает ресурс по его дескриптору
		/// </summary>
		/// <param name="resourceDescriptor">дескриптор ресурса</param>
		/// <returns>ресурс</returns>
		public ControlResource GetResource(string resourceDescriptor)
		{
			foreach (ControlResource resource in this.InnerList)
			{
				// Matching is on the full descriptor text, so the "control_" prefix must be part
				// of the argument.
				if (((ControlResource)resource).Descriptor.ToString() == resourceDescriptor)
				{
					return (ControlResource)resource;
				}
			}

			return null;
		}
		/// <summary>
		/// Возвращает ресурс по его дескриптору
		/// </summary>
		/// <param name="descriptor">дескриптор ресурса</param>
		/// <returns>ресурс</returns>
		public ControlResource GetResource(ResourceDescriptor descriptor)
		{
			foreach (ControlResource resource in this.InnerList)
			{
				if (((Resource)resource).Descriptor == descriptor)
				{
					return (ControlResource)resource;
				}
			}

			return null;
		}
		/// <summary>
		/// Добавляет ресурс в коллекцию
		/// </summary>
		/// <param name="resource">Ресурс, который нужно добавить</param>
		/// <returns>Индекс добавленного ресурса</returns>
		public int Add(ControlResource resource)
		{
			// Duplicates are not checked; a later duplicate is never reached by lookup, since the
			// first match wins.
			return this.InnerList.Add(resource);
		}
		/// <summary>
		/// Добавляет ресурс в коллекцию
		/// </summary>
		/// <returns>Индекс добавленного ресурса</returns>
		public int Add(System.Windows.Forms.Control control,Module.IModule module,int id,string designName,string designDescription)
		{
			return Add(new ControlResource(control,module,id,designName,designDescription)); 
		}

		/// <summary>
		/// Добавляет ресурс в коллекцию
		/// </summary>
		/// <returns>Индекс добавленного ресурса</returns>
		public int Add(System.Windows.Forms.Control control,Module.IModule module,string id,string designName,string designDescription)
		{
			return Add(new ControlResource(control,module,id,designName,designDescription)); 
		}


		/// <summary>
		/// Добавляет  массив ресурсов в коллекции
		/// </summary>
		/// <param name="value">Массив добавляемых ресурсов</param>
		public void AddRange(ControlResource[] value)
		{
			// The items are appended as given, with no type or duplicate check.
			this.InnerList.AddRange(value);
		}
		/// <summary>
		/// Добавляет ресурсы из другой коллекции
		/// </summary>
		/// <param name="value">Коллекция ресурсов,которую необходимо скопировать</param>
		public void AddRange(ControlResourceCollection value)
		{
			this.InnerList.AddRange(value);
		}
		/// <summary>
		/// Проверяет есть ли ресурс в коллекции
		/// </summary>
		/// <param name="value">Ресурс, который нужно найти в коллекции</param>
		/// <returns>True - в случае наличия</returns>
		public bool Contains(ControlResource value)
		{
			// If value is not of type ControlResource, this will return false.
			return(this.InnerList.Contains(value));
		}
		/// <summary>
		/// Возвращает индекс ресурca в коллекции
		/// </summary>
		/// <param name="value">Ресурс, индекс которой нужно найти</param>
		/// <returns>Индекс ресурса</returns>
		public int IndexOf(ControlResource value)
		{
			// Returns -1 when the resource is absent.
			return(this.InnerList.IndexOf(value));
		}
		/// <summary>
		/// Вставляет ресурс на заданную по счету позицию
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		public void Insert(int index, ControlResource value)
		{
			// The index must be between 0 and Count, otherwise ArrayList throws.
			this.InnerList.Insert(index, value);
		}
		/// <summary>
		/// Удаляет ресурс из коллекции
		/// </summary>
		/// <param name="value">Ресурс, который нужно удалить</param>
		public void Remove(ControlResource value)
		{
			this.InnerList.Remove(value);
		}
	}
}
