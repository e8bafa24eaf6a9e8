using System;

namespace Priteza.Framework.Edition
{
	/// <summary>
	/// EditionLoadedDelegate Delegate representuje delegata pouzivaneho
	/// po nahrani edice.
	/// </summary>
	public delegate void EditionLoadedDelegate();
}
