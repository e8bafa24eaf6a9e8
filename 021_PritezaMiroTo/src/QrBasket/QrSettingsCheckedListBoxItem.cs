/*
 * Checked-list item whose displayed text is fetched from a callback on every ToString, with a
 * fixed Name and a stored checked flag.
 */
using System;

namespace Priteza.MiroTo.QrBasket
{
	public class QrSettingsCheckedListBoxItem
	{
		public string Name { get; }
		public Func<string> GetText;

		public override string ToString()
		{
			return GetText();
		}

		public QrSettingsCheckedListBoxItem(Func<string> text, string name)
		{
			GetText = text;
			Name = name;
		}

		public bool IsChecked
		{
			get;
			set;
		}
	}
}
