using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

namespace Priteza.Framework.Module.Resource
{
	/// <summary>
	///Список строк формы для локализации c поддержкой хранения в архиве (необходимо при конструировании установочного пакета)
	/// </summary>
	public class ControlStringList : StringList
	{
		/// <summary>
		/// Типы элементов, текст которых не включается в список строк
		/// </summary>
		static System.Type[] basicTypes={typeof(DateTimePicker)};
		/// <summary>
		/// Ассоциативный каталог контролов по полным именам
		/// </summary>
		private Hashtable controlFullNames = new Hashtable();



		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="control">Контрол, по которому будет создаваться список строк</param>
		public ControlStringList(System.Windows.Forms.Control control)
		{

			// The list is filled once here; later edits to the control tree are not tracked.
			UpdateStringList(control);
		}
		/// <summary>
		///Ассоциативный каталог контролов по полным именам
		/// </summary>
		private Hashtable ControlFullNames
		{
			get
			{
				return controlFullNames;
			}
		}
		/// <summary>
		///Обновляет список строк
		/// </summary>
		/// <param name="control">Контрол, по которому будет обновлен список строк</param>
		private void UpdateStringList(System.Windows.Forms.Control control)
		{
			// Clearing first keeps a rebuilt list free of stale keys.
			Strings.Clear();
			
			// Passing the root as both arguments makes the root name the first segment of every
			// key.
			RecursivAddControls(control,control);

			foreach(DictionaryEntry de in ControlFullNames)
			{
				// Hashtable order is unspecified, so the strings are not added in control order.
				Strings.Add(de.Key,GetNormalText((System.Windows.Forms.Control)de.Value));
			}
			ItemChanged+=new ItemChangedDelegate(OurItemChangedEventHandler);
		}
		/// <summary>
		/// Обработчик события изменения строки
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="id">Полное имя контрола</param>
		/// <param name="str">Новый текст</param>
		private void OurItemChangedEventHandler(object sender, string id, string str)
		{
			((System.Windows.Forms.Control)ControlFullNames[id]).Text = str;
		}
		/// <summary>
		/// Рекурсивная процедура для добавления контролов в каталог
		/// </summary>
		/// <param name="parent">Родительский контол</param>
		/// <param name="control">Текущий контол</param>
		private void RecursivAddControls(System.Windows.Forms.Control parent,System.Windows.Forms.Control control)
		{
			// An unnamed control is skipped together with its whole subtree.
			if (control.Name != "")
			{
				string fullName = GetFullControlName(parent,control);

				// Hashtable.Add throws on a duplicate key, so two children with the same name
				// under one parent make construction fail.
				ControlFullNames.Add(fullName,control);
				foreach (System.Windows.Forms.Control c in control.Controls)
				{
					RecursivAddControls(parent,c);
				}
			}
		}
		private string GetNormalText(System.Windows.Forms.Control control)
		{
			// The check uses the exact type, so subclasses of the listed types keep their text.
			if (Array.IndexOf(basicTypes,control.GetType())!=-1)
			return "";
			else
			return control.Text;
		}
		/// <summary>
		/// Возвращяет имя контрола
		/// </summary>
		/// <param name="control">Контрол</param>
		/// <returns>Имя контрола</returns>
		private String GetControlName(System.Windows.Forms.Control control)
		{
			return control.Name;
		}
		/// <summary>
		/// Возвращает полное имя нижегоуровнего контрола
		/// </summary>
		/// <param name="parent">Родительский контрол</param>
		/// <param name="child">Элемент управления,полное имя которого необходимо получить</param>
		/// <returns>полное имя контрола</returns>
		private String GetFullControlName(System.Windows.Forms.Control parent,System.Windows.Forms.Control child)
		{
			StringBuilder builder = new StringBuilder(GetControlName(child));				
			// Example: button "ok" in panel "p" on form "f" gives "f/p/ok".
			while (child != parent)
			{
				child = child.Parent;
				builder.Insert(0,'/');
				builder.Insert(0,GetControlName(child));
			}
			return builder.ToString();
		}
	}
}
