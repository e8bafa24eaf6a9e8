using Priteza.Framework.DB.Edge;
using Priteza.Framework.DB.Grout;
using Priteza.Framework.DB.Tile;
using Priteza.Framework.Document;
using Priteza.Framework.Edition;
using Priteza.Framework.Materials;
using Priteza.Framework.Module;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace Priteza.Framework
{
    /// <summary>
    /// The host as modules and Get see it: the managers of the one running framework. Modules
    /// receive it in Init; Framework is its only implementation.
    /// </summary>
    public interface IFramework
    {
        PritezaSettings PritezaSettings { get; }
        ModuleManager ModuleManager { get; }
        EditionManager EditionManager { get; }
        SkinManager SkinManager { get; }
        DocumentManager DocumentManager { get; }
        UIManager UIManager { get; }
        MaterialsManager MaterialsManager { get; }
        SkyManager SkyManager { get; }
        TileDBManager TileDBManager { get; }
        TileDBManager DBManagerParquet { get; }
        EdgeDBManager EdgeDBManager { get; }
        GroutDBManager GroutDBManager { get; }

        /// <summary>
        /// Read by InitializeFramework; a host sets its flags before calling it.
        /// </summary>
        Framework.FrameworkInitConfiguration InitConfiguration { get; set; }

        string[] CommonLineArguments { get; set; }

        void ResetLanguage();
    }
}
