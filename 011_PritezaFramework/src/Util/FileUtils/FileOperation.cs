namespace Priteza.Framework.Util.FileUtils
{
    /// <summary>
    /// A file system operation that is set up by its constructor and carried out by Run.
    /// </summary>
    public abstract class FileOperation
    {
        public abstract void Run();
    }
}
