using System;
using System.Collections;
using System.Windows.Forms;
using Priteza.Designer;
using Priteza.Framework.Archive;
using Priteza.Framework.Descriptor;

namespace Priteza.Framework.Module.Resource
{
	/// <summary>
	///Ресурс, входящий в модуль,содержащий описание меню(контекстного ,стандартного),для 
	///использования в проекте
	/// </summary>
	public class MenuResource : Resource
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="menu">Объект меню или контекстного меню</param>
		/// <param name="module">Модуль, котый содержит ресурс</param>
		/// <param name="descriptor">Дескриптор, с которым происходит обращение к ресурсу</param>
		/// <param name="designName">Заголовок, он показывает назначение этого меню</param>
		/// <param name="designDescription">Описание, он показывает назначение этого меню для 
		/// Конструктора</param>
		private MenuResource(System.Windows.Forms.Menu menu,Module.IModule module,
			ResourceDescriptor descriptor,string designName,string designDescription)
			: base(module,descriptor,designName,designDescription)
		{
			// Only this private constructor stores the menu; the public overloads add the "menu_"
			// prefix.
			if (menu== null)
			{
				throw new ArgumentNullException("menu");
			}

			m_Menu = menu;
			// Texts are collected from the menu as it is now.
			UpdateStringList();
		}

        /// <summary>
		/// Constructor
		/// </summary>
		/// <param name="menu">Объект меню или контекстного меню</param>
		/// <param name="module">Модуль, котый содержит ресурс</param>
		/// <param name="descriptor">Дескриптор, с которым происходит обращение к ресурсу</param>
		/// <param name="designName">Заголовок, он показывает назначение этого меню</param>
		/// <param name="designDescription">Описание, он показывает назначение этого меню для 
		/// Конструктора</param>
        public MenuResource(System.Windows.Forms.Menu menu, Module.IModule module,
            string descriptor, string designName, string designDescription)
            : this(menu, module, new ResourceDescriptor("menu_" + descriptor), designName, designDescription)
		{
		}
       

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="menu">Объект меню или контекстного меню</param>
        /// <param name="module">Модуль, котый содержит ресурс</param>
        /// <param name="descriptor">Дескриптор, с которым происходит обращение к ресурсу</param>
        /// <param name="designName">Заголовок, он показывает назначение этого меню</param>
        /// <param name="designDescription">Описание, он показывает назначение этого меню для 
        /// Конструктора</param>
        public MenuResource(System.Windows.Forms.Menu menu, Module.IModule module,
            int descriptor, string designName, string designDescription)
            : this(menu, module, descriptor.ToString(), designName, designDescription)
        {
        }


		/// <summary>
		/// Возвращает меню,содержащиеся в ресурсе
		/// </summary>
		public System.Windows.Forms.Menu Menu
		{
			get
			{
				return m_Menu;
			}
		}
		/// <summary>
		/// Список строк для локализации
		/// </summary>
		public override void UpdateStringList()
		{
			// Replaces the whole list so keys follow the current item texts.
			SetStrings(new MenuStringList(m_Menu));
		}

		/// <summary>
		/// Сохраняет ресурс в архиве
		/// </summary>
		/// <param name="node">Узел архива</param>
		protected override void StoreStateToArchive(ArchiveNode node)
		{
			// A MenuItem resource is wrapped in a "menu" node carrying its text and index; a
			// top-level menu stores only its children.
			if (Menu is MenuItem)
			{
				StoreMenuItemStateToArchive(node,(MenuItem)Menu,Module);
			}
			else
			{
				node.SubNodes.Add(GetMenuArchiveNode(m_Menu,Module));
			}
		}
		/// <summary>
		/// СТрой ет узел, содержащий описание контекстного меню формы
		/// </summary>
		/// <param name="menu">Ссылка на объект контекстного меню</param>
		/// <param name="module">Модуль</param>
		/// <returns>Архивный узел, содержащий описание контекстного меню</returns>
		private static ArchiveNode GetMenuArchiveNode(System.Windows.Forms.Menu menu,IModule module)
		{
			
			ArchiveNode childrenNode = new ArchiveNode("children");
			// This counts only the item's own entries, not references, separators or custom
			// popups.
			Int32 nonResourceChildrenCount = 0;
			
			foreach(MenuItem mi in menu.MenuItems)
			{
				if (StoreStateToArchive(childrenNode,mi,module))
				{
					nonResourceChildrenCount ++;
				}
				
			}
			// On reading, items beyond nativeCount are removed before the archive entries are
			// applied, so added items are not duplicated.
			childrenNode.Attributes.Add("nativeCount",nonResourceChildrenCount.ToString());
			return childrenNode;
		}
        /// <summary>
        /// Сохраняет состояние меню в архиве(модификация для использования в подменю)
        /// </summary>
        /// <param name="node">Узел архива для записи состояния</param>
        /// <param name="menuItem">Древовидный раздел меню</param>
        /// <param name="module">Модуль</param>
        public static void StoreMenuItemStateToArchive(ArchiveNode node, MenuItem menuItem, IModule module)
        {
            ArchiveNode menuNode = new ArchiveNode("menu");

            // The position of the item in its parent is stored, and reading finds the item again
            // by this index.
            menuNode.Attributes.Add("no", menuItem.Index.ToString());
            menuNode.SubNodes.Add("text", menuItem.Text);
            menuNode.SubNodes.Add(GetMenuArchiveNode(menuItem, module));
            node.SubNodes.Add(menuNode);
        }
		/// <summary>
		/// Сохраняет подменю меню формы(сохраняется только имя и подтэги всех вложенных меню)
		/// </summary>
		/// <param name="node">Узел архива,где сохраняется состояние меню</param>
		/// <param name="menuItem">Древовидный раздел меню</param>
        /// <param name="module">Модуль</param>
		/// <returns>True - если раздел записан как собственный раздел меню, а не ссылка на ресурс или добавленный элемент</returns>
		public static bool StoreStateToArchive(ArchiveNode node,MenuItem menuItem,IModule module)
		{
			// True only for an item written as the menu's own item; references and custom items
			// return false.
			bool hasCustomItems = false;
			if (menuItem is CustomSeparatorMenuItem)
			{
				ArchiveNode separatorNode = new ArchiveNode("separator");
				node.SubNodes.Add(separatorNode);
			}
            else if (menuItem is CustomPopupMenuItem)
            {
                ArchiveNode customPopupNode = new ArchiveNode("customPopup");
                customPopupNode.SubNodes.Add("text", menuItem.Text);
                customPopupNode.SubNodes.Add(GetMenuArchiveNode(menuItem, module));
                node.SubNodes.Add(customPopupNode);
            }
            else
            {
                // Only MenuItem resources registered through RegisterModuleMenuResources are
                // recognised here.
                MenuResource menuResource = GetMenuResource(menuItem);

                if (menuResource == null)
                {
                    StoreMenuItemStateToArchive(node, menuItem, module);
                    hasCustomItems = true;
                }
                else
                {
                    ArchiveNode resourceNode = new ArchiveNode("resource");
                    resourceNode.Attributes.Add("id", menuResource.Descriptor.ToString());

                    // The module attribute is written only for resources from another module.
                    if (module != menuResource.Module)
                    {
                        resourceNode.Attributes.Add("module", menuResource.Module.Descriptor.ToString());
                    }
                    node.SubNodes.Add(resourceNode);
                }
            }

			return hasCustomItems;
		}
		/// <summary>
		/// Считывает состояние ресурса из архива
		/// </summary>
		/// <param name="node">Узел с описанием ресурса</param>
		public override void ReadStateFromArchive(ArchiveNode node)
		{
			if (Menu is MenuItem)
			{
				ReadStateFromArchive(node.SubNodes["menu"],(MenuItem)Menu,Module);
			}
			else
			{
				SutupMenuParts(node,m_Menu,Module);
			}
		}
		/// <summary>
		/// Считывает состояние подменю из архива
		/// </summary>
		/// <param name="node">Узел с описанием ресурса</param>
		/// <param name="menuItem">Подменю, состояние которого необходимо считать</param>
		/// <param name="module">Модуль</param>
		public static void ReadStateFromArchive(ArchiveNode node,MenuItem menuItem,IModule module)
		{
            string nodeName = node.Name;
            // A "customPopup" node has the same layout as a "menu" node, so both are read here.
            if (nodeName != "menu" && nodeName != "customPopup")
            {
                throw new ArchiveFormatException("node name must be \"menu\" but \"" + node.Name + "\" found");
            }
			ArchiveNode textNode = node.SubNodes.GetFirstNode("text");
			// A missing text node sets the text to null.
			menuItem.Text = textNode==null?null:textNode.Value;
			
			SutupMenuParts(node,menuItem,module);
		}
		/// <summary>
		/// Заполняет меню и подменю из архивного файла
		/// </summary>
		/// <param name="node"></param>
		/// <param name="menu"></param>
		/// <param name="module"></param>
		private static void SutupMenuParts(ArchiveNode node,System.Windows.Forms.Menu menu,IModule module)
		{
			MenuItem.MenuItemCollection mc = menu.MenuItems;

			ArchiveNode childrenNode = node.SubNodes.GetFirstNode("children");

			if (childrenNode == null)
			{
				return;
			}

			// Int32.Parse throws if nativeCount is missing or not a number.
			Int32 nativeRecordsCount = Int32.Parse(childrenNode.Attributes["nativeCount"]);

			// Trims the items added by an earlier read. Example: nativeCount 3 with 5 items
			// removes index 3 twice.
			while (menu.MenuItems.Count > nativeRecordsCount)
			{
				menu.MenuItems.RemoveAt(nativeRecordsCount);
			}

			foreach (ArchiveNode child in childrenNode.SubNodes)
			{
				if (child.Name == "resource")
				{
					IModule resourceModule;
					ArchiveNodeAttribute moduleAttribute = child.Attributes.GetAttribute("module");
					if (moduleAttribute == null)
					{
						resourceModule = module;
					}
					else
					{
						resourceModule = Framework.Instance.ModuleManager.GetModule(moduleAttribute.Value,true);
					}
					// The indexer throws if the id is unknown, and the cast requires the resource
					// menu to be a MenuItem.
					MenuItem resourceMenuItem = (MenuItem)resourceModule.MenuResources[child.Attributes["id"]].Menu;
					
					// Adding moves the shared MenuItem out of any menu that held it before.
					menu.MenuItems.Add(resourceMenuItem);
				}
                else if (child.Name == "menu")
                {
                    if (mc.Count > 0)
                    {
                        Int32 no = Int32.Parse(child.Attributes["no"]);

                        // An index at or beyond the item count is skipped silently.
                        if (no < mc.Count)
                        {
                            ReadStateFromArchive(child, mc[no], module);
                        }
                    }
                }
				else if(child.Name == "separator")
				{
					menu.MenuItems.Add(new CustomSeparatorMenuItem());
				}
                else if (child.Name == "customPopup")
                {
                    MenuItem  popupMenu = new CustomPopupMenuItem();
                    ReadStateFromArchive(child, popupMenu, module);
                    menu.MenuItems.Add(popupMenu);
                }
				else
				{
					throw new ArchiveFormatException("unexpected tag name " + child.Path);
				}
			}			
		}
		/// <summary>
		/// Строковое предстваление ресурса
		/// </summary>
		/// <returns>Строкове представление ресурса</returns>
		public override string ToString()
		{
			String baseString =  base.ToString();
			MenuItem m =  Menu as MenuItem;
			if ( m != null)
			{
                
				// A parent means the item is placed in some menu, so it is shown as "(in use)".
				return baseString + (m.Parent == null?"":"(in use)");
			}
			return baseString; 
		}

		/// <summary>
		/// Коллекция, в которой хранятся ссылки на контекстные меню для 
		/// того,чтобы дать возможность программе идентифицировать контекстное
		/// меню как ресурс
		/// </summary>
		private static IDictionary MenuResourceDictionary
		{
			get
			{
				// The field is already initialised, so this null check matters only if it is
				// cleared.
				if (m_MenuResourceDictionary == null)
				{
					m_MenuResourceDictionary = new Hashtable();
				}
				return m_MenuResourceDictionary;
			}
		}
		/// <summary>
		/// Возвращает ссылку на ресурс  по ссылке на контекстное меню
		/// </summary>
		/// <param name="menuItem">Ссылка на контекстное меню</param>
		/// <returns>Ссылка на контекстное меню,null - в случае неудачи</returns>
		public static MenuResource GetMenuResource(MenuItem menuItem)
		{
			// Returns null for an item that is not registered, because the Hashtable indexer
			// returns null for a missing key.
			return (MenuResource)MenuResourceDictionary[menuItem];
		}
		/// <summary>
		/// Добавляет меню в словарь
		/// </summary>
		/// <param name="menu">Ресурс - контекстное меню,которое необходимо зарегистрировать</param>
		private static void AddMenuToDictionary(MenuResource menu )
		{
			MenuResourceDictionary[menu.Menu] = menu;
		}
		/// <summary>
		/// Регистрирует контекстные меню модуля
		/// </summary>
		/// <param name="module">Ссылка на модуль,в котором находится контекстное меню</param>
		public static void RegisterModuleMenuResources(IModule module)
		{
			foreach(MenuResource menu in module.MenuResources)
			{
				// Only MenuItem menus are registered, so GetMenuResource never finds a top-level
				// menu.
				if (menu.Menu is MenuItem)
				{
					AddMenuToDictionary(menu);
				}
			}
		}
		/// <summary>
		/// Меню ресурса
		/// </summary>
		private System.Windows.Forms.Menu m_Menu;
		/// <summary>
		/// Таблица для идентицикации контекстных меню 
		/// </summary>
		private static IDictionary m_MenuResourceDictionary = new Hashtable();
		
		const string m_ChildrenNodeName = "children";

        const string m_MenuNodeName = "menu";

        const string m_ResourceNodeName = "resource";
		/// <summary>
		/// Префикс дескриптора
		/// </summary>
		private const string m_DescriptorPrefix = "menu_";
	}
}
