/*
 * DXF part and section contracts that return their lines as string arrays; sections can also clear
 * their data.
 */
namespace Priteza.Framework.Util.DXF
{
    public interface IDXFPart 
    {
        string[] GetPartStrings();
    }

    public interface IDXFSection
    {
        string[] GetSectionStrings();
        void ClearData();
    }
}
