using System.Globalization;
using Priteza.CommonInternet.IUResources;

namespace Priteza.CommonInternet
{
	/// <summary>
	/// The texts of the internet update, from IUStringResource, in CurrentCultureInfo (null: the
	/// thread's UI culture).
	/// </summary>
	public class IUResourceManager
	{
		private static IUResourceManager s_instance;

		private CultureInfo m_currentCultureInfo;

		private IUResourceManager()
		{
		}

		public static IUResourceManager Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new IUResourceManager();
				}

				return s_instance;
			}
		}

		public CultureInfo CurrentCultureInfo
		{
			get { return m_currentCultureInfo; }
			set { m_currentCultureInfo = value; }
		}

		public string GetString(string name)
		{
			return IUStringResource.ResourceManager.GetString(name, m_currentCultureInfo);
		}
	}
}
