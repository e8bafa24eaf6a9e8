using System;
using System.Windows.Forms;

namespace Priteza.ItemProcessor
{
    /// <summary>
    /// Delegate of EnableNextPageEvent.
    /// </summary>
    /// <param name="enable"> Whether the user may go on to the next page.</param>
    /// <param name="autoFinish"> Whether the container goes on by itself.</param>
    public delegate void EnableNextPageHandler(bool enable, bool autoFinish);

    /// <summary>
    /// One page of an EmbeddedPageContainer. The container activates it, hands it the previous
    /// page's data and listens to EnableNextPageEvent.
    /// </summary>
    public class EmbeddedPage : UserControl
    {
        public event EnableNextPageHandler EnableNextPageEvent;

        /// <summary>
        /// Called by the container each time the page is shown.
        /// </summary>
        public void Activate()
        {
            OnActivate();
        }

        protected virtual void OnActivate()
        {
        }

        /// <summary>
        /// The data that the next page receives through SetData.
        /// </summary>
        public virtual object GetData()
        {
            return null;
        }

        public virtual void SetData(object data)
        {
        }

        protected void PerformEnableNextPageEvent(bool enable, bool autoFinish)
        {
            if (EnableNextPageEvent != null)
            {
                EnableNextPageEvent(enable, autoFinish);
            }
        }
    }
}
