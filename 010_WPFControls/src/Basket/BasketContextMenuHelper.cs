/*
 * Relays basket context-menu commands through static events, so menu code can trigger actions
 * without referencing whoever handles them. Each On… method raises its event, and does nothing
 * when no handler is attached.
 */
using System;

namespace WPFControls.Basket
{
    public class BasketContextMenuHelper
    {
        /// <summary>
        /// Static events keep their subscribers for the life of the process unless those
        /// subscribers remove themselves. Every handler attached here is shared by all callers of
        /// the matching On… method.
        /// </summary>
        public static event Action CreateNewBasket;

        public static event Action AddToFavorites;

        public static event Action DeleteBasket;

        public static event Action RenameBasket;

        public static event Action ImportBasket;

        public static event Action ImportIDMBasket;

        public static event Action ExportBasket;

        public static event Action SaveBasket;

        public static event Action OpenBasket;

        /// <summary>
        /// The null-conditional invoke makes a call with no subscribers a no-op rather than a
        /// NullReferenceException.
        /// </summary>
        public static void OnCreateNewBasket()
        {
            CreateNewBasket?.Invoke();
        }

        public static void OnAddToFavorites()
        {
            AddToFavorites?.Invoke();
        }

        public static void OnDeleteBasket()
        {
            DeleteBasket?.Invoke();
        }

        public static void OnRenameBasket()
        {
            RenameBasket?.Invoke();
        }

        public static void OnImportBasket()
        {
            ImportBasket?.Invoke();
        }

        public static void OnImportIDMBasket()
        {
            ImportIDMBasket?.Invoke();
        }

        public static void OnExportBasket()
        {
            ExportBasket?.Invoke();
        }

        public static void OnSaveBasket()
        {
            SaveBasket?.Invoke();
        }

        public static void OnOpenBasket()
        {
            OpenBasket?.Invoke();
        }
    }
}
