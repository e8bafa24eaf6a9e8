using System;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Designer;
using Priteza.Framework.Archive;
using Priteza.Framework.Descriptor;
using Priteza.Framework.UI;

namespace Priteza.Framework.Module.Resource
{
	/// <summary>
	///Ресурс  в котором записана структура(иерархия) визуальных элементов управления формы
	///редактируемая в визуальном конструкторе
	/// </summary>
	public class ControlResource : Resource
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="control">Элемент управления формы</param>
		/// <param name="module">Модуль,в котором используется форма</param>
		/// <param name="descriptor">Дескриптор</param>
		/// <param name="designName">Имя ресурса в конструкторе</param>
		/// <param name="designDescription">Описание ресурса в конструкторе</param>
		private ControlResource(System.Windows.Forms.Control control,Module.IModule module,
			ResourceDescriptor descriptor,string designName,string designDescription)
			: base(module,descriptor,designName,designDescription)
		{
			// Only this private constructor stores the control; the public overloads just build
			// the descriptor and pass it on.
			if (control == null)
			{
				throw new System.ArgumentNullException("control");
			}

			// Children are matched by name when read back, so a resource control without a name is
			// refused.
			if (control.Name=="")
			{
				throw new System.ArgumentException("control.Name is empty");
			}
			
			m_Control = control;

			// The string list reflects the control tree at construction time; later changes to
			// names or nesting need another UpdateStringList call.
			UpdateStringList();
		}


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="control">Элемент управления формы</param>
        /// <param name="module">Модуль,в котором используется форма</param>
        /// <param name="descriptor">Дескриптор</param>
        /// <param name="designName">Имя ресурса в конструкторе</param>
        /// <param name="designDescription">Описание ресурса в конструкторе</param>
        public ControlResource(System.Windows.Forms.Control control, Module.IModule module,
            string descriptor, string designName, string designDescription)
            : this(control, module,
            new ResourceDescriptor("control_" + descriptor), designName, designDescription)
        {

        }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="control">Элемент управления формы</param>
		/// <param name="module">Модуль,в котором используется форма</param>
		/// <param name="descriptor">Дескриптор</param>
		/// <param name="designName">Имя ресурса в конструкторе</param>
		/// <param name="designDescription">Описание ресурса в конструкторе</param>
		public ControlResource(System.Windows.Forms.Control control,Module.IModule module,
			int descriptor,string designName,string designDescription)
			: this(control,module,descriptor.ToString(),designName,designDescription)
		{
			
		}

		/// <summary>
		/// Обновляет список строк для локализации
		/// </summary>
		public override void UpdateStringList()
		{
			// Replaces the whole list, so keys follow the current control names and nesting.
			SetStrings(new ControlStringList(m_Control));
		}
		/// <summary>
		/// Возвращает конкретный элемент управления формы,который играет роль заголовка
		/// </summary>
		public System.Windows.Forms.Control Control
		{
			get
			{
				return m_Control;
			}
		}
		/// <summary>
		/// Сохраняет модуль в архиве
		/// </summary>
		/// <param name="node">Узел архива</param>
		protected override void StoreStateToArchive(ArchiveNode node)
		{
			// The root is written without a name attribute because reading applies the root node
			// straight to m_Control rather than looking it up by name.
			StoreControlStructure(node,m_Control,Module,false);
		}
		/// <summary>
		/// Сохраняет состояние формы в архиве в конструкторе
		/// </summary>
		/// <param name="node">Узел архива</param>
		/// <param name="control">Контрол формы</param>
		/// <param name="module">Модуль</param>
		/// <returns>True - нужно наследоваться от родного контрола в конструкторе PritezaFactory</returns>
		public static bool StoreStateToArchive(ArchiveNode node,System.Windows.Forms.Control control,Module.IModule module)
		{
			// A control registered as a resource is written only as a reference, so its contents
			// are kept once, in its own module. This returns false for a reference and true
			// otherwise. An unnamed control writes nothing but still returns true, so it is still
			// counted.
			if (ControlDesigner.FromControl(control).Resource != null)
			{
				SaveControlPointerInArchive(node,control,module);
				return false;
			}
			else if (control.Name != "")
			{
				StoreControlStructure(node, control, module, true);
			}

			return true;
		}
		/// <summary>
		/// Сохраняет ссылку на  ресурс
		/// </summary>
		/// <param name="node"></param>
		/// <param name="control"></param>
		/// <param name="module"></param>
		private static void SaveControlPointerInArchive(ArchiveNode node,Control control,IModule module)
		{
			Resource resource = ControlDesigner.FromControl(control).Resource;
			
			ArchiveNode resourceNode = new ArchiveNode("resource");
			// The id is the full descriptor text, prefix included, which is what GetResource
			// compares against when reading.
			resourceNode.Attributes.Add("id",resource.Descriptor.ToString());

			// The module attribute is written only for resources from another module; when
			// reading, its absence means the reader's own module.
			if (module != resource.Module)
			{
				resourceNode.Attributes.Add("module",resource.Module.Descriptor.ToString());
			}
			node.SubNodes.Add(resourceNode);
		}
		/// <summary>
		/// Записывает контрол и его содержимое в архив
		/// </summary>
		/// <param name="parentNode">Архивный узел родительского элемента</param>
		/// <param name="control">Элемент управления,описание которого записывается в файл</param>
		/// <param name="module"></param>
		/// <param name="storeName"></param>
		private static void StoreControlStructure(ArchiveNode parentNode,Control control,IModule module,bool storeName)
		{
			//Создаем элемент архива
			ControlDesigner cd = ControlDesigner.FromControl(control);
			//Узел для записи общей информации об элементе
			ArchiveNode controlNode = new ArchiveNode("control");

			if (storeName)
			{
				controlNode.Attributes.Add("name",control.Name);
			}

			
			
			//Записываем  общую информацию об элемента управления
			Object controlPropertiesObject = cd.GetProperties();
			// The designer property object goes under the name "state", which is the name the
			// reader looks for.
			controlNode.SubNodes.Add(Serializer.GetInstance().ToArchiveNode(controlPropertiesObject,"state",null));

			//Записываем информацию о содержащихся в нем элементов управления
			Int32 nonResoruceChildrenCount = 0;
			ArchiveNode childNode = new ArchiveNode("children");
			
			//Добавляем информацию о каждом из них вложенном элементе
			foreach (Control c in control.Controls)
			{
				// The count excludes resource references. Example: a panel with two named buttons
				// and one resource control gets count "2" and three subnodes.
				if (StoreStateToArchive(childNode,c,module))
				{
					nonResoruceChildrenCount++;
				}
			}
			childNode.Attributes.Add("count",nonResoruceChildrenCount.ToString());
			controlNode.SubNodes.Add(childNode);

			parentNode.SubNodes.Add(controlNode);
		}
		/// <summary>
		/// Считывает состояние ресурса из архива
		/// </summary>
		/// <param name="node"></param>
		public override void ReadStateFromArchive(ArchiveNode node)
		{
			ReadControlFromArchive(node.SubNodes["control"],m_Control,Module);
		}
		/// <summary>
		/// Считывает состояние ресурса из архива
		/// </summary>
		/// <param name="node">Узел с описанием ресурса</param>
		/// <param name="control">Контрол, в котором будет храниться состояние</param>
		/// <param name="module">Модуль в котором будет храниться состояние</param>
		public static void ReadControlFromArchive(ArchiveNode node,Control control, Module.IModule module)
		{
			//Проверяем правильность данных
			if (node.Name != "control")
			{
				throw new ArchiveFormatException("node name must be \"control\" but \"" + node.Name + "\" found");
			}

			//Заполняем поля
			try
			{
                // Any failure is rethrown with the control and module names attached, and the
                // original is kept as the inner exception.
                ReadControlInformationFromArchive(node, control, module);
			}
			catch (Exception ex)
			{
				throw new ArchiveFormatException("Can't initialize control state from archive.\nControl: "+
					control.Name + "\nIn module: " + module.DisplayName + " because of: " + ex.Message,ex);
			}
		}

        /// <summary>
        ///  Считывает информацию о дочерних контролах 
        /// </summary>
        /// <param name="node"></param>
        /// <param name="control"></param>
        /// <param name="module"></param>
        private static void ReadControlInformationFromArchive(ArchiveNode node, Control control, Module.IModule module)
        {
            Object controlPropertiesObject = ControlDesigner.FromControl(control).GetProperties();
            // A missing state node leaves the current property values as they are.
            ArchiveNode stateNode = node.SubNodes.GetFirstNode("state");
            if (stateNode != null)
            {
                Serializer.GetInstance().InitObject(controlPropertiesObject, stateNode, null);
            }


            //Считываем данные о дочерних элементах управления
            ArchiveNode childrenNode = node.SubNodes.GetFirstNode("children");
            if (childrenNode != null)
            {
                System.Windows.Forms.Control.ControlCollection controls = control.Controls;
                //Обходим каждый из них
                foreach (ArchiveNode childNode in childrenNode.SubNodes)
                {
                    if (childNode.Name == "control")
                    {
                        // Children are matched by name among the current children; the first match
                        // wins, and entries with no matching control are skipped silently.
                        String name = childNode.Attributes["name"];
                        System.Windows.Forms.Control findControl = null;
                        foreach (System.Windows.Forms.Control c in control.Controls)
                        {
                            if (c.Name == name)
                            {
                                findControl = c;
                                break;
                            }
                        }

                        if (findControl != null)
                        {
                            ReadControlFromArchive(childNode, findControl, module);
                        }
                    }
                    else if (childNode.Name == "resource")
                    {
                        try
                        {
                            // Referenced resource controls are appended. A broken reference is
                            // shown in a message box and reading goes on with the next child.
                            controls.Add(StoreControlResource(childNode, module));
                        }
                        catch (ArchiveFormatException ex)
                        {
                            PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error, false, null);
                        }

                    }
                    else
                    {
                        // Any other tag aborts the read; the caller wraps it with the control and
                        // module names.
                        throw new ArchiveFormatException("unexpected tag name " + childNode.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Возвращает контрол ресурса, на который ссылается узел архива
        /// </summary>
        /// <param name="node"></param>
        /// <param name="module"></param>
        /// <returns></returns>
        private static System.Windows.Forms.Control StoreControlResource(ArchiveNode node, Module.IModule module)
        {

            if (node.Name != "resource")
            {
                throw new ArchiveFormatException("node name must be \"control\" but \"" + node.Name + "\" found");
            }

            ArchiveNodeAttribute idAttribute = node.Attributes.GetAttribute("id");
            if (idAttribute == null)
            {
                throw new ArchiveFormatException("id attribute must exist");
            }

            ArchiveNodeAttribute moduleAttribute = node.Attributes.GetAttribute("module");
            IModule resourceModule = null;
            // With no module attribute, the resource is looked up in the reader's own module.
            if (moduleAttribute == null)
            {
                resourceModule = module;
            }
            else
            {
                ModuleDescriptor moduleDescriptor =
                    new ModuleDescriptor(moduleAttribute.Value);

                try
                {
                    // A module load failure is turned into ArchiveFormatException, so the
                    // per-child handler reports it instead of aborting.
                    resourceModule = Framework.Instance.ModuleManager.GetModule(moduleDescriptor, true);
                }
                catch (ModuleLoadException ex)
                {
                    throw new ArchiveFormatException("can't find module with descriptor \"" +
                    moduleAttribute.Value + "\" : " + ex.Message);
                }
            }

            ControlResource resource = resourceModule.ControlResources.GetResource(idAttribute.Value);

            if (resource == null)
            {
                throw new ArchiveFormatException("can't find resource with id \"" + idAttribute.Value +
                    "\"\nin module " + resourceModule.DisplayName);
            }

            // The shared instance is returned; adding it to a Windows Forms collection moves it
            // away from any previous parent.
            return resource.Control;
        }
		/// <summary>
		/// Строковое представление
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// A resource control that has a parent is placed somewhere, so it is shown as "(in
			// use)".
			if (Control.Parent==null)
			{
				return base.ToString();
			}
			else
			{
				return base.ToString()+" (in use)";
			}
		}

		/// <summary>
		/// Возвращает false,если ресурс не использовался в проекте
		/// </summary>
		public override bool Used
		{
			get
			{
				// This uses the same rule as ToString: having a parent means the resource is used.
				return Control.Parent != null;
			}
		}

        /// <summary>
        /// Проверяет контролы(дочерние контролы не должны иметь одинаковые имена)
        /// </summary>
        /// <param name="control">Контрол</param>
        /// <returns>TRUE</returns>
        internal static bool CheckContols(System.Windows.Forms.Control control)
        {
            foreach (System.Windows.Forms.Control c1 in control.Controls)
            {
                if (c1.Name != "")
                {
                    foreach (System.Windows.Forms.Control c2 in control.Controls)
                    {
                        if (c1 == c2)
                            break;
                        
                    }
                }
            }
            return true;
        }

        const string m_ChildrenAttributeName = "children";

        const string m_CountAttributeName = "count";
		/// <summary>
		/// Элемент управления формы
		/// </summary>
		private System.Windows.Forms.Control m_Control;

        const string m_ResoruceName = "resource";

        const string m_ControlName = "control";

		const string m_ControllerPrefix="control_";
	}
}
