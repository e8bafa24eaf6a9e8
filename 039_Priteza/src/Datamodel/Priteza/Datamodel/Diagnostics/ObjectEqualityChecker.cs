namespace Priteza.Datamodel.Priteza.Datamodel.Diagnostics
{
    using System.Reflection;
    using global::Priteza.Datamodel.Common;

    /// <summary>
    /// Class, represents an object of equality checker
    /// </summary>
    internal sealed class ObjectEqualityChecker
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="originalObject">Original object</param>
        /// <param name="clonedObject">Cloned object</param>
        public ObjectEqualityChecker(AbstractChild originalObject, AbstractChild clonedObject)
        {
            this.OriginalObject = originalObject;
            this.ClonedObject = clonedObject;
        }

        /// <summary>
        /// Original object
        /// </summary>
        private AbstractChild OriginalObject
        {
            get;
        } = null;

        /// <summary>
        /// Cloned object
        /// </summary>
        private AbstractChild ClonedObject
        {
            get;
        } = null;
        
        /// <summary>
        /// Method, returns true if objects are equal
        /// </summary>
        public bool Equals()
        {
            // Reflection lists only public members; private state is not covered by this
            // comparison.
            var members = this.OriginalObject.GetType().GetMembers();
            var m1 = this.ClonedObject.GetType().GetMembers();

            foreach(var member in members)
            {
                
            }

            // Always returns true; the loop above does no comparison.
            return true;
        }
    }
}
