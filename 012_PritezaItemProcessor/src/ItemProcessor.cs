using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Priteza.ItemProcessor
{
    /// <summary>
    /// Delegate of ProcessItemCompleted event.
    /// </summary>
    /// <param name="sender"> The sender of event. </param>
    /// <param name="item"> The processed item.</param>
    /// <param name="e"> The event arguments.</param>
    public delegate void ProcessItemCompletedEventHandler(object sender, LocalUpdateItem item, AsyncCompletedEventArgs e);

    /// <summary>
    /// Delegate of NextItemStarted event.
    /// </summary>
    /// <param name="sender"> The sender of event. </param>
    /// <param name="item"> The processed item.</param>
    /// <param name="e"> The event arguments.</param>
    public delegate void NextItemStartedEventHandler(object sender, LocalUpdateItem item, NextItemStartedEventArgs e);

    /// <summary>
    /// The arguments of NextItemStarted event.
    /// </summary>
    public class NextItemStartedEventArgs : EventArgs
    {
        private int m_number;
        private int m_totalCount;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="number">Currenr item number.</param>
        /// <param name="totalCount">Total item count.</param>
        public NextItemStartedEventArgs(int number, int totalCount)
        {
            m_number = number;
            m_totalCount = totalCount;
        }

        /// <summary>
        /// Item number.
        /// </summary>
        public int Number
        {
            get
            {
                return m_number;
            }
        }

        /// <summary>
        /// Total item count.
        /// </summary>
        public int TotalCount
        {
            get
            {
                return m_totalCount;
            }
        }
    }

    /// <summary>
    /// Process console.
    /// </summary>
    public abstract class ItemProcessor
    {
        public ProgressChangedEventHandler ProgressChanged;
        public ProcessItemCompletedEventHandler ProcessItemCompleted;
        public AsyncCompletedEventHandler ProcessTotalCompleted;
        public NextItemStartedEventHandler NextItemStarted;

        private List<LocalUpdateItem> m_items;
        private LocalUpdateItem m_currentItem;
        private long m_totalItemSize;
        private bool m_totalCancelled;
        
        /// <summary>
        /// The last args of ProcessItemCompleted event.
        /// </summary>
        private AsyncCompletedEventArgs LastAsyncCompletedEventArgs;

        /// <summary>
        /// Process one item.
        /// When finidhed item, call PerformProcessItemCompleted method.
        /// </summary>
        /// <param name="item"> The item for processing. </param>
        protected abstract void ProcessItem(LocalUpdateItem item);

        /// <summary>
        /// Cancel the item processing.
        /// </summary>
        protected abstract void OnCancel();

        /// <summary>
        /// All items that must be prossed.
        /// </summary>
        private List<LocalUpdateItem> Items
        {
            get
            {
                return m_items;
            }
            set
            {
                m_items = value;
                TotalProcessedSize = 0;
                m_totalItemSize = CalulateItemsSize(value);
            }
        }

        /// <summary>
        /// The item that now processing.
        /// </summary>
        protected LocalUpdateItem CurrentItem
        {
            get
            {
                return m_currentItem;
            }
            set
            {
                m_currentItem = value;
            }
        }

        /// <summary>
        /// The size of all items that must be process.
        /// </summary>
        long TotalItemSize
        {
            get
            {
                return m_totalItemSize;
            }
        }

        /// <summary>
        /// Calulate total size of items.
        /// </summary>
        /// <param name="items"> The items for calculating.</param>
        /// <returns> The total size.</returns>
        public static long CalulateItemsSize(List<LocalUpdateItem> items)
        {
            long result = 0;
            foreach (LocalUpdateItem item in items)
            {
                result += item.Size;
            }

            return result;
        }

        /// <summary>
        /// Start process to all items.
        /// </summary>
        /// <param name="updates">The items for processing.</param>
        public void Start(List<LocalUpdateItem> updates)
        {
            TotalCancelled = false;
            if (updates == null)
            {
                throw new ArgumentNullException("updates = null");
            }

            if (updates.Count == 0)
            {
                // Ничего не надо делать
                ProcessTotalComplette();
                return;
            }

            Items = updates;
            ProcessNextItem();
        }

        /// <summary>
        /// Cancel the total processing.
        /// </summary>
        public bool TotalCancelled
        {
            get
            {
                return m_totalCancelled;
            }
            private set
            {
                m_totalCancelled = value;
            }
        }

        private void ProcessNextItem()
        {
            int index = -1;

            if (CurrentItem == null)
            {
                // Это первый вызов
                CurrentItem = Items[0];
            }
            else
            {
                // Не первый вызов - надо запускать следующий

                // Проврека конца
                if (TotalCancelled || (CurrentItem == Items[Items.Count - 1]))
                {
                    // Достигли последнего продукта
                    ProcessTotalComplette();
                    TotalCancelled = false;
                    return;
                }

                // Берем следующий
                index = Items.IndexOf(CurrentItem);
                if (index < 0)
                {
                    // Не похоже на то - нет текущего
                    ProcessTotalComplette();
                    return;
                }
                else
                {
                    CurrentItem = Items[index + 1];
                }
            }

            if (NextItemStarted != null)
            {
                NextItemStarted(this, CurrentItem, new NextItemStartedEventArgs(index + 2, Items.Count));
            }

            ProcessItem(CurrentItem);
        }

        /// <summary>
        /// Informs of the end of the processing of all the products.
        /// </summary>
        private void ProcessTotalComplette()
        {
            CurrentItem = null;
            if (ProcessTotalCompleted != null)
            {
                ProcessTotalCompleted(this, LastAsyncCompletedEventArgs);
            }
        }

        /// <summary>
        /// Informs of the end of the one product.
        /// </summary>
        protected void PerformProcessItemCompleted(AsyncCompletedEventArgs e)
        {
            LastAsyncCompletedEventArgs = e;

            OnProcessItemCompleted(CurrentItem, e);

            if (ProcessItemCompleted != null)
            {
                ProcessItemCompleted(this, CurrentItem, e);
            }

            ProcessNextItem();
        }

        private long TotalProcessedSize
        {
            get
            {
                return m_totalProcessedSize;
            }
            set
            {
                m_totalProcessedSize = value;
            }
        }
        private long m_totalProcessedSize;

        /// <summary>
        /// Обработка события завершения обработки элемента.
        /// </summary>
        /// <param name="item">Processed item.</param>
        /// <param name="e">arguments.</param>
        protected virtual void OnProcessItemCompleted(LocalUpdateItem item, AsyncCompletedEventArgs e)
        {
            TotalProcessedSize += item.Size;
            CurrentProcessedSize = 0;
        }

        /// <summary>
        /// Информаронаь об изменении прогресса.
        /// </summary>
        protected void PerformProgressChanged(ProgressChangedEventArgs e)
        {
            if ((CurrentItem == null) || (e == null))
            {
                return;
            }

            CurrentProcessedSize = (int)(CurrentItem.Size * e.ProgressPercentage / 100);

            if (ProgressChanged != null)
            {
                ProgressChanged(this, e);
            }
        }

        /// <summary>
        /// The current item processed size. (Without finished items)
        /// </summary>
        public long CurrentProcessedSize
        {
            get
            {
                return m_currentProcessedSize;
            }
            private set
            {
                m_currentProcessedSize = value;
            }
        }

        private long m_currentProcessedSize = 0;


        /// <summary>
        /// Provide total cancel an Item processing.
        /// Stop processing of the current item and finish the total processing.
        /// </summary>
        public void Cancel()
        {
            TotalCancelled = true;
            OnCancel();
        }

        public int CalculateTotalProgressPercentage()
        {
            double percentage = ((TotalProcessedSize + CurrentProcessedSize) * 100.0 / TotalItemSize);
            percentage = System.Math.Round(percentage);
            if (percentage > 100)
            {
                percentage = 100;
            }

            if (percentage < 0)
            {
                percentage = 0;
            }

            if (Double.IsNaN(percentage))
            {
                percentage = 0;
            }
            return (int)percentage;
        }

        /// <summary>
        /// Skip current item update.
        /// Doesn't cancel total wizard operation.
        /// </summary>
        public void SkipCurrentItem()
        {
            TotalCancelled = false;
            OnCancel();
        }
    }
}
