using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

namespace Priteza.Framework.Module.Resource
{
	/// <summary>
	///Список строк раздела меню для локализации c поддержкой хранения в архиве 
	///(необходимо для конструктора установочного пакета)
	/// </summary>
	public class MenuStringList : StringList 
	{
		/// <summary>
		/// Коллекция именованных разделов меню формы
		/// </summary>
		private Hashtable controlFullNames = new Hashtable();

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="menu">Меню, по форме ктоторого создается список строк</param>
		public MenuStringList(Menu menu)
		{
			UpdateStringList(menu);
		}

		/// <summary>
		/// Возвращает экземпляр ассоциативного каталога (имя->контрол)
		/// </summary>
		private Hashtable ControlFullNames
		{
			get
			{
				return controlFullNames;
			}
		}
		/// <summary>
		/// Обновляет список строк
		/// </summary>
		/// <param name="menu">Меню - форма,по которой обновляется список строк</param>
		private void UpdateStringList(Menu menu)
		{
			Strings.Clear();
			
			// A MenuItem resource contributes its own text as a key; a top-level menu contributes
			// only its items.
			MenuItem mi = menu as MenuItem;
			if (mi!=null)
			{
				AddMenuItemToDictionary(menu, mi);
			}
			else
			{
			
			
				foreach (MenuItem item in menu.MenuItems)
				{
					AddMenuItemToDictionary(menu,item);
				}
			}

			// Hashtable order is unspecified, so strings are not added in menu order.
			foreach (DictionaryEntry de in ControlFullNames)
			{
				MenuItem m = (MenuItem)de.Value;
				Strings.Add(de.Key,m.Text);
			}
			ItemChanged+=new ItemChangedDelegate(OurItemChangedEventHandler);
		}
		/// <summary>
		/// Обработчик события изменения строки
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="id">Имя меню</param>
		/// <param name="str">Новый текст меню</param>
		private void OurItemChangedEventHandler(object sender, string id, string str)
		{
			((MenuItem)ControlFullNames[id]).Text = str;
		}
		/// <summary>
		/// Рекурсивно добавляет разделы меню в коллекцию
		/// </summary>
		/// <param name="parent">Родительский радел меню</param>
		/// <param name="child">Текущий раздел</param>
		private void AddMenuItemToDictionary(Menu parent, MenuItem child)
		{
			// Separators and anything under them are skipped.
			if (child.Text !="-")
			{
				// Keys are built from texts, so two items with the same text under the same parent
				// make Hashtable.Add throw.
				ControlFullNames.Add(GetFullMenuName(parent,child),child);
				
				foreach (MenuItem item in child.MenuItems)
				{
					AddMenuItemToDictionary(parent,item);
				}
							
			}
		}
		/// <summary>
		/// Возвращает полное имя раздела меню
		/// </summary>
		/// <param name="parent">Родительский радел меню</param>
		/// <param name="child">Текущий раздел меню</param>
		/// <returns>Полное имя раздела меню</returns>
		private String GetFullMenuName(Menu parent,MenuItem child)
		{
			StringBuilder builder = new StringBuilder(child.Text);

			

			// Example: item "Open" under "File" in a top-level menu gives "File/Open".
			while ( child.Parent != parent  && child != parent )
			{	
				child = (MenuItem) child.Parent;
				builder.Insert(0,'/');
				builder.Insert(0,child.Text);
			}
			return builder.ToString();
		}
	}
}
