/*
 * Keeps one weakly held registry of listeners per listener type T and calls OnDocumentClosed on
 * every living listener whenever the document manager raises OnCloseMainDocument. The static
 * instance is built with its closed generic type and subscribes in the private constructor, so
 * Register and Unregister need no setup call.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Priteza.Framework.Util;

namespace Priteza.Framework.Document {

    /// <summary>
    /// Proxy-singleton
    /// </summary>
    [DebuggerDisplay("Count = {Listeners.Count}")]
    public class OnDocumentClosedProxyListener<T> where T : class, IOnDocumentClosedListener {


        #region Constructor - Singleton principle

        static readonly OnDocumentClosedProxyListener<T> _Instance = new OnDocumentClosedProxyListener<T>();

        private OnDocumentClosedProxyListener() {
            _Listeners = new List<WeakReference<T>>();

            // register general listenter, which will be fired for any document
            Get.DocumentManager.OnCloseMainDocument += Document_CloseDocument;
        }

        /// <summary>
        /// Swaps in a fresh list before notifying, so listeners that register during a callback go
        /// into the new list. Only listeners still alive are copied back, which also drops
        /// collected entries.
        /// </summary>
        void Document_CloseDocument() {
            var listeners = _Listeners;
            _Listeners = new List<WeakReference<T>>();
            foreach (WeakReference<T> weakReference in listeners) {
                T listener = weakReference;
                if (listener != null) {
                    listener.OnDocumentClosed();
                    _Listeners.Add(listener);
                }
            }
        }

        private List<WeakReference<T>> _Listeners;

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        public List<T> Listeners {
            get {
                List<T> nonGarbageListeners = new List<T>();
                foreach (WeakReference<T> weakReference in _Listeners) {
                    T listener = weakReference;
                    if (listener != null) { // add only living (non-garbage) listeners
                        nonGarbageListeners.Add(listener);
                    }

                }
                return nonGarbageListeners;
            }
        }
        #endregion

        #region Operations

        public static void Register(T tool) {
            _Instance._Listeners.Add(tool);
        }


        public static void Unregister(T tool) {
            _Instance._Listeners.Remove(tool);
        }
        #endregion
    }
}
