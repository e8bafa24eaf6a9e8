/*
 * Project browser view (projects or media) and project list sort order.
 */
namespace Priteza.MiroTo.ProjectBrowser
{
    internal enum ProjectBrowserModes
    {
        Projects,
        Media,
    }

    public enum ProjectListSortModes
    {        
        ByDate = 1,
        ByName = 2,        
    }
    
}
