/*
 * A lazily created singleton maps PritezaColorEnum values to System.Drawing colours in a Hashtable
 * that its constructor fills once. GetColor looks a value up and throws ArgumentException for
 * Fixed or for any value without an entry, and PritezaColor calls it for every colour that is not
 * Fixed.
 */
using System;
using System.Collections ;
using System.Drawing ;

namespace Priteza.Framework.Module.Resource
{

	internal class GraphicsResourceManager
	{

		// - Singleton

		private GraphicsResourceManager()
		{
			InitColors();
		}

		private static GraphicsResourceManager instance = null ;
		public static GraphicsResourceManager Instance
		{
			get
			{
				if (instance == null)
					instance = new GraphicsResourceManager();
				return instance ;
			}
		}

		// -

		private IDictionary Colors = new Hashtable();

		public Color GetColor(Priteza.Framework.Module.Resource.PritezaColorEnum colorName)
		{
			// Fixed has no table entry because its colour lives in the PritezaColor itself.
			if (colorName == Priteza.Framework.Module.Resource.PritezaColorEnum.Fixed)
				throw new ArgumentException ( "colorName can't be equal to PritezaColorEnum.Fxed") ;

			// Only the six values set in InitColors are found; any other enum value ends in the
			// exception that names it.
			if (Colors.Contains((object)colorName))
				return (Color)Colors[(object)colorName] ;
			else
				throw new ArgumentException ( "colorName " +
					Enum.GetName(colorName.GetType(),colorName) + " not found in dictionary" ) ;
		}

		// -

		private void InitColors ()
		{
			// ControlDefault maps to Color.Empty, so a PritezaColor made with the default
			// constructor returns an empty colour.
			Colors[(object)Priteza.Framework.Module.Resource.PritezaColorEnum.ControlDefault] 	= Color.Empty ;
			Colors[(object)Priteza.Framework.Module.Resource.PritezaColorEnum.Main] 			= Color.Gray ;
			Colors[(object)Priteza.Framework.Module.Resource.PritezaColorEnum.MainDark]		=	Color.DarkGray ;
			Colors[(object)Priteza.Framework.Module.Resource.PritezaColorEnum.MainLight]		=	Color.LightGray ;
			Colors[(object)Priteza.Framework.Module.Resource.PritezaColorEnum.MainWhite]		=	Color.White ;
			Colors[(object)Priteza.Framework.Module.Resource.PritezaColorEnum.Text]			=	Color.Black ;
		}
	}
}
