namespace Priteza.MiroTo.Properties
{
	[global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCode]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Priteza.MiroTo.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static global::System.Drawing.Bitmap BauLogo2
		{
			get
			{
				object obj = ResourceManager.GetObject("BauLogo2", resourceCulture);
				return (global::System.Drawing.Bitmap)obj;
			}
		}

		internal static global::System.Drawing.Bitmap EdSplash
		{
			get
			{
				object obj = ResourceManager.GetObject("EdSplash", resourceCulture);
				return (global::System.Drawing.Bitmap)obj;
			}
		}

		internal static global::System.Drawing.Bitmap Mural_Bevels
		{
			get
			{
				object obj = ResourceManager.GetObject("Mural_Bevels", resourceCulture);
				return (global::System.Drawing.Bitmap)obj;
			}
		}

		internal static string PriteZa360Agreement_EN
		{
			get
			{
				return ResourceManager.GetString("PriteZa360Agreement_EN", resourceCulture);
			}
		}

		internal static global::System.Drawing.Bitmap VR_128
		{
			get
			{
				object obj = ResourceManager.GetObject("VR 128", resourceCulture);
				return (global::System.Drawing.Bitmap)obj;
			}
		}
	}
}
