using System;
using Priteza.Framework.DB.Edge;

namespace Priteza.Framework.DB
{
    /// <summary>
    /// Base class for adapter management. It should contain one instance of adapter
    /// </summary>
    public abstract class DBManager
    {
        #region Members

        private IDBAdapter m_Adapter;

        #endregion

        #region Constructors

        protected DBManager() { }

        #endregion

        #region Properties

        protected IDBAdapter Adapter { get { return m_Adapter; } }
        
        #endregion

        #region Methods

        /// <summary>
        /// Setting a new base adapter for retrieve data.
        /// </summary>
        /// <param name="adapter"></param>
        /// <exception cref="ArgumentNullException">Thrown when adapter is null</exception>
        protected void SetBaseAdapter(IDBAdapter adapter)
        {
            if (adapter == null) throw new ArgumentNullException("adapter");

            m_Adapter = adapter;
        }
        #endregion

    }
}
