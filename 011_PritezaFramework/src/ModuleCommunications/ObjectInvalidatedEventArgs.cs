/*
 * Event data pairing an invalidated object with the ChangeAspect of its change. A null object is
 * rejected, and both values stay fixed after construction.
 */
using System;

namespace Priteza.Framework.ModuleCommunications
{
    public class ObjectInvalidatedEventArgs : EventArgs
    {
        #region Fields
        private readonly object invalidatedObject;
        private readonly ChangeAspect changeAspect;
        #endregion


        public ObjectInvalidatedEventArgs(object invalidated, ChangeAspect changeAspect)
        {
            if (invalidated == null) throw new ArgumentNullException("invalidated");

            this.invalidatedObject = invalidated;
            this.changeAspect = changeAspect;
        }

        /// <summary>
        /// Returns the aspect given to the constructor.
        /// </summary>
        public ChangeAspect ChangeAspect1
        {
            get { return changeAspect; }
        }

        public object Invalidated
        {
            get { return invalidatedObject; }
        }
    }
}
