/*
 * Abstract archive base that exposes a root node set by subclasses and the archive made by the
 * last applied filter; subclasses do the storing.
 */
namespace Priteza.Framework.Archive
{
    public abstract class Archive
    {
        protected ArchiveNode rootNode;
        protected Archive filteredArchive;

        protected Archive()
        {
        }

        public ArchiveNode RootNode
        {
            get { return rootNode; }
        }

        public Archive FilteredArchive
        {
            get { return filteredArchive; }
        }

        /// <summary>
        /// Each call replaces any earlier filtered archive; before the first call FilteredArchive
        /// is null.
        /// </summary>
        public void ApplyFilter(IArchiveFilter filter)
        {
            filteredArchive = filter.Filter(this);
        }

        public abstract void Store(int compression = 0);
        public abstract void Store(bool safeMode, int compression = 0);
    }
}
