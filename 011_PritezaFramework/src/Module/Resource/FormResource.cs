using System;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Designer;
using Priteza.Framework.Archive;
using Priteza.Framework.Descriptor;

namespace Priteza.Framework.Module.Resource
{
	/// <summary>
	///Форма, которая используется в проекте
	/// </summary>
	public class FormResource : Resource
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="form">Форма</param>
		/// <param name="module">Модуль,в котором используется форма</param>
		/// <param name="descriptor">Дескриптор</param>
		/// <param name="designName">Имя ресурса в конструкторе</param>
		/// <param name="designDescription">Описание ресурса в конструкторе</param>
		private FormResource(System.Windows.Forms.Form form,Module.IModule module,
			ResourceDescriptor descriptor,string designName,string designDescription)
			: base(module,descriptor,designName,designDescription)
		{
			// Only this private constructor stores the form; the public overloads add the "form_"
			// prefix.
			if (form == null)
			{
				throw new ArgumentNullException("form");
			}

			m_Form = form;

			// Texts are collected from the form as it is now.
			UpdateStringList();
		}


		/// <summary>
        /// Constructor
        /// </summary>
        /// <param name="form">Форма</param>
        /// <param name="module">Модуль,в котором используется форма</param>
        /// <param name="descriptor">Дескриптор</param>
        /// <param name="designName">Имя ресурса в конструкторе</param>
        /// <param name="designDescription">Описание ресурса в конструкторе</param>
        public FormResource(System.Windows.Forms.Form form, Module.IModule module,
            string descriptor, string designName, string designDescription)
            : this(form, module,
            new ResourceDescriptor("form_" + descriptor), designName, designDescription)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="form">Форма</param>
        /// <param name="module">Модуль,в котором используется форма</param>
        /// <param name="descriptor">Дескриптор</param>
        /// <param name="designName">Имя ресурса в конструкторе</param>
        /// <param name="designDescription">Описание ресурса в конструкторе</param>
        public FormResource(System.Windows.Forms.Form form, Module.IModule module,
            int descriptor, string designName, string designDescription)
            : this(form, module, descriptor.ToString(), designName, designDescription)
        {

        }

		/// <summary>
		/// Обновляет список строк для локализации
		/// </summary>
		public override void UpdateStringList()
		{
			// Replaces the whole list so keys follow the current control names.
			SetStrings(new ControlStringList(m_Form));
		}
		/// <summary>
		/// Возвращает форму
		/// </summary>
		public System.Windows.Forms.Form Form
		{
			get
			{
				return m_Form;
			}
		}
	
		/// <summary>
		/// Saves resource to archive
		/// </summary>
		/// <param name="node">Archieve node</param>
		protected override void StoreStateToArchive(ArchiveNode node)
		{
            // This takes the static path: the form is written by name as a control tree, or as a
            // reference only if its designer reports a resource.
            ControlResource.StoreStateToArchive(node,Form, this.Module);
		}
        /// <summary>
        /// Считывает состояние ресурса из архива
        /// </summary>
        /// <param name="node">Узел с описанием ресурса</param>
        public override void ReadStateFromArchive(ArchiveNode node)
        {
            // The "control" subnode is applied to the form itself, not looked up by name.
            ControlResource.ReadControlFromArchive(node.SubNodes["control"], Form, this.Module);
        }

		/// <summary>
		/// Форма
		/// </summary>
		private System.Windows.Forms.Form m_Form;
		/// <summary>
		/// Префикс дескриптора
		/// </summary>
		private const string m_DescriptorPrefix = "form_";
	}
}
