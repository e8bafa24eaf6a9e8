/*
 * Drives the ItemProcessor base class through a recording subclass to check the order of its
 * events, its total progress figure, and how cancel and skip end the current item.
 * RecordingProcessor logs every start, item completion and total completion; its ProcessItem
 * reports 50% and completes the item at once unless Hold is set. With Hold set, the run stays on
 * the first item until Cancel or SkipCurrentItem reaches OnCancel. Every log is checked right
 * after Start, Cancel or SkipCurrentItem returns, with no waiting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Priteza.CommonInternet.TransferData;
using Priteza.ItemProcessor;
using Xunit;
using Processor = Priteza.ItemProcessor.ItemProcessor;

namespace Program.Tests.ItemProcessor
{
    public class ItemProcessorTests
    {
        /// <summary>
        /// Processes an item at once, or leaves it running when Hold is set; a cancel ends the running
        /// item as cancelled, as a download does.
        /// </summary>
        private class RecordingProcessor : Processor
        {
            public readonly List<string> Log = new List<string>();
            public bool Hold;
            public int HalfwayPercentage;

            public RecordingProcessor()
            {
                NextItemStarted += (sender, item, e) => Log.Add("start " + item.ID + " " + e.Number + "/" + e.TotalCount);
                ProcessItemCompleted += (sender, item, e) => Log.Add("done " + item.ID + (e.Cancelled ? " cancelled" : ""));
                ProcessTotalCompleted += (sender, e) => Log.Add("total");
            }

            protected override void ProcessItem(LocalUpdateItem item)
            {
                PerformProgressChanged(new ProgressChangedEventArgs(50, null));
                // The total is taken while the item stands at 50%, so the last value stored is the
                // one from the last item.
                HalfwayPercentage = CalculateTotalProgressPercentage();
                if (!Hold)
                {
                    // Completing inside ProcessItem is enough for the processor to start the next
                    // item, as the log order in the first test shows.
                    PerformProcessItemCompleted(new AsyncCompletedEventArgs(null, false, null));
                }
            }

            /// <summary>
            /// Hold is cleared first so that any item started after a skip completes at once, which
            /// lets item 2 finish normally in the skip test.
            /// </summary>
            protected override void OnCancel()
            {
                Hold = false;
                PerformProcessItemCompleted(new AsyncCompletedEventArgs(null, true, null));
            }
        }

        private static List<LocalUpdateItem> Items(params long[] ids)
        {
            List<LocalUpdateItem> items = new List<LocalUpdateItem>();
            foreach (long id in ids)
            {
                // Every item has size 100, so each one weighs the same in the total percentage.
                items.Add(new LocalUpdateItem(new UpdateItem { ID = id, Size = 100, URL = "http://updates.example/" + id + ".zip" }));
            }

            return items;
        }

        [Fact]
        public void ProcessesEveryItemInTurnAndReportsTotalProgress()
        {
            RecordingProcessor processor = new RecordingProcessor();

            processor.Start(Items(1, 2));

            Assert.Equal(new[] { "start 1 1/2", "done 1", "start 2 2/2", "done 2", "total" }, processor.Log);
            // Item 2 of 2 at 50% gives (100 + 50) / 200 = 75.
            Assert.Equal(75, processor.HalfwayPercentage);
            Assert.Equal(100, processor.CalculateTotalProgressPercentage());
        }

        [Fact]
        public void CancelEndsTheRunWhileSkipGoesOnWithTheNextItem()
        {
            RecordingProcessor cancelled = new RecordingProcessor { Hold = true };
            cancelled.Start(Items(1, 2));
            cancelled.Cancel();

            RecordingProcessor skipped = new RecordingProcessor { Hold = true };
            skipped.Start(Items(1, 2));
            skipped.SkipCurrentItem();

            // Cancel ends item 1 as cancelled and goes straight to "total", so item 2 never
            // starts.
            Assert.Equal(new[] { "start 1 1/2", "done 1 cancelled", "total" }, cancelled.Log);
            // TotalCancelled stays false here even though the run ended through Cancel.
            Assert.False(cancelled.TotalCancelled);
            // A skip also ends item 1 as cancelled, but the run goes on: item 2 starts with Hold
            // already cleared and completes normally.
            Assert.Equal(new[] { "start 1 1/2", "done 1 cancelled", "start 2 2/2", "done 2", "total" }, skipped.Log);
        }

        [Fact]
        public void EmptyListCompletesAtOnceAndNullIsRejected()
        {
            RecordingProcessor processor = new RecordingProcessor();

            processor.Start(new List<LocalUpdateItem>());

            Assert.Equal(new[] { "total" }, processor.Log);
            // With no items, the total percentage is 0 and the total event is the only one raised.
            Assert.Equal(0, processor.CalculateTotalProgressPercentage());
            Assert.Throws<ArgumentNullException>(() => processor.Start(null));
        }
    }
}
