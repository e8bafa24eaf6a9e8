using System;
using Priteza.Framework.Archive;
using Priteza.Framework.Descriptor;
using Priteza.Framework.Settings;

namespace Priteza.Framework.Module.Resource
{
	/// <summary>
	///Ресурс, содержащий настройки объекта
	/// </summary>
	public class PropertiesResource : Resource
	{
		/// <summary>
		/// Constructor
		/// </summary>
        /// <param name="properties">Объект,содержащий настройки</param>
        /// <param name="modulePrivate">true, если данный ресурс можно использовать в других модулях</param>
        /// <param name="module">Модуль,содержащий ресурс</param>
        /// <param name="descriptor">Дескриптор</param>
        /// <param name="designName">Имя ресурса в конструкторе</param>
        /// <param name="designDescription">Описание ресурса в конструкторе</param>
        private PropertiesResource(object properties, bool modulePrivate, IModule module,
            ResourceDescriptor descriptor, string designName, string designDescription)
            : base(module, descriptor, designName, designDescription)
        {
            if (properties == null)
            {
                throw new ArgumentNullException("properties");
            }
            // The object is kept by reference, and reading from the archive fills this same
            // instance.
            m_Properties = properties;
            m_ModulePrivate = modulePrivate;
            // The list stays empty; settings contribute no localized strings.
            SetStrings(new StringList());
		}

        /// <summary>
        /// true, если данный ресурс можно использовать в других модулях
        /// </summary>
        public bool ModulePrivate
        {
            get
            {
                return m_ModulePrivate;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="properties">Объект,содержащий настройки</param>
        /// <param name="modulePrivate">true, если данный ресурс можно использовать в других модулях</param>
        /// <param name="module">Модуль,содержащий ресурс</param>
        /// <param name="descriptor">Дескриптор</param>
        /// <param name="designName">Имя ресурса в конструкторе</param>
        /// <param name="designDescription">Описание ресурса в конструкторе</param>
        public PropertiesResource(object properties, bool modulePrivate, Module.IModule module,
            string descriptor, string designName, string designDescription)
            : this(properties, modulePrivate, module,
            new ResourceDescriptor("properties_" + descriptor), designName, designDescription)
        {

        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="properties">Объект,содержащий настройки</param>
        /// <param name="modulePrivate">true, если данный ресурс можно использовать в других модулях</param>
        /// <param name="module">Модуль,содержащий ресурс</param>
        /// <param name="descriptor">Дескриптор</param>
        /// <param name="designName">Имя ресурса в конструкторе</param>
        /// <param name="designDescription">Описание ресурса в конструкторе</param>
        public PropertiesResource(object properties, bool modulePrivate, Module.IModule module,
            int descriptor, string designName, string designDescription)
            : this(properties, modulePrivate, module, descriptor.ToString(), designName, designDescription)
        {

        }

		/// <summary>
		/// Возвращает ссылку на объект, содержащие настройки
		/// </summary>
		public object Properties
		{
			get
			{
				return m_Properties;
			}
		}

		/// <summary>
		/// Обновляет список строк для локализации
		/// </summary>
		public override void UpdateStringList()
		{
		}

		/// <summary>
		/// Сохраняет настройки в архив
		/// </summary>
		/// <param name="node">Узел архива</param>
		protected override void StoreStateToArchive(Priteza.Framework.Archive.ArchiveNode node)
		{
			// The "properties" name must match what ReadStateFromArchive looks up.
			node.SubNodes.Add(Serializer.GetInstance().ToArchiveNode(this.Properties,"properties",null));
		}
		/// <summary>
		/// Открывает настройки из архива
		/// </summary>
		/// <param name="node">Узел архива</param>
		public override void ReadStateFromArchive(Priteza.Framework.Archive.ArchiveNode node)
		{
			Serializer.GetInstance().InitObject(this.Properties,node.SubNodes["properties"],null);
		}
	    /// <summary>
        /// Открывает только необходимые настройки из архива
	    /// </summary>
        /// <param name="node">Узел архива</param>
        /// <param name="settingsTypes">Типы настроек, необходимые для считывания</param>
        public void ReadOnlySettingsStateFromArchive(ArchiveNode node, System.Collections.Generic.List<PriteZaSettingsType> settingsTypes)
	    {
            // Only the given settings types are read; the rest of the object is left untouched.
            Serializer.GetInstance().InitObject(this.Properties, node.SubNodes["properties"], settingsTypes);
	    }
        /// <summary>
        /// Сохраняет в архив список настроек, помеченных аттрибутом
        /// </summary>
        /// <param name="settingsTypes">Типы настроек</param>
        /// <returns>Возвращает узел, в котором описаны необходимые настройки</returns>
        public ArchiveNode StoreOnlySettingsAttribute(System.Collections.Generic.List<PriteZaSettingsType> settingsTypes)
        {
            // This builds a standalone node with only an id attribute and the filtered properties,
            // for use apart from the full resource archive.
            return new ArchiveNode("resource")
            {
                Attributes = { { "id", this.Descriptor.ToString() } },
                SubNodes ={ Serializer.GetInstance().ToArchiveNode(this.Properties, "properties", settingsTypes)}
            };
        }

		/// <summary>
		/// true, если данный ресурс можно использовать в других модулях
		/// </summary>
		private bool m_ModulePrivate;
		/// <summary>
		/// Объект, содержащий настройки
		/// </summary>
		private object m_Properties;
		/// <summary>
		/// Префикс дескриптора
		/// </summary>
		private const string m_DescriptorPrefix = "properties_";
	}
}
