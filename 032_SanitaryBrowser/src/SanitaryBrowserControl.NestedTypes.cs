/*
 * Holds the browser control's nested helpers: a filter list entry, event delegate types,
 * comparison helpers, and a background worker that fills in polygon counts for list rows. The
 * worker walks every row of the owner's objectView on its own thread. For each sub-item tagged
 * "Polygons" on a row whose tag is an ISanitary, it builds the object and posts the count back to
 * the UI thread. Small context objects chain a sub-item to its row and to the worker, so the
 * posted callback can reach the owner's list. The cancellation token is checked before each row
 * and each sub-item.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;
using WPFControls.LandingControl;

namespace SanitaryBrowser
{
	public partial class SanitaryBrowserControl : UserControl
	{
		/// <summary>
		/// The numeric constructor leaves StringID and FilterObject null. The string constructor
		/// prefixes the text with the ID, so ("A1", "Bath") displays as "A1 Bath".
		/// </summary>
		public class FilterItem
		{
			public uint ID { get; }

			public string StringID { get; }

			public string Text { get; }

			public object FilterObject { get; }

			public FilterItem(uint id, string text)
			{
				ID = id;
				Text = text;
			}

			public FilterItem(string stringId, string text, object filterObject)
			{
				StringID = stringId;
				Text = stringId + " " + text;
				FilterObject = filterObject;
			}

			/// <summary>
			/// Falls back to the numeric ID only when Text is null or empty, so (7, "") shows "7".
			/// The string constructor always yields text containing a space, so it never takes this
			/// path.
			/// </summary>
			public override string ToString()
			{
				if (!string.IsNullOrEmpty(Text))
				{
					return Text;
				}
				return ID.ToString();
			}
		}

		public delegate void CellValueChangedHandler(string columnName, object newValue, ISanitary sanitaryObject);

		public delegate void SanitaryObjectEventHandler(object sender, ISanitary sanitaryObject);

		public delegate void ExportPriceClickHandler(object sender, List<ISanitary> sanitaryObjcts);

		public delegate void ExtendedInfoClickHandler(object sender, bool showInfo);

		public delegate void LandingItemClickHandler(object tag);

		[Serializable]
		private sealed class ItemComparers
		{
			public static Comparison<object> ObjectComparer;

			public static Comparison<IDMTypeKeys> TypeKeyComparer;

			public static Comparison<object> ObjectNameComparer;

			public static Comparison<SeriesLandingListItem> SeriesItemComparer;

			public static readonly ItemComparers Default;

			static ItemComparers()
			{
				Default = new ItemComparers();
			}

			internal int CompareAsStrings(object x, object y)
			{
				return x.ToString().CompareTo(y.ToString());
			}

			/// <summary>
			/// Higher priority sorts first because the comparison is reversed: x at 5 and y at 2
			/// gives 2.CompareTo(5) &lt; 0, so x comes first. Equal priorities fall back to
			/// ordering by type key name.
			/// </summary>
			internal int CompareSeriesKeys(
			  IDMTypeKeys x,
			  IDMTypeKeys y)
			{
				int priority1 = IDMSeriesSorter.Instance.GetPriority(x);
				int priority2 = IDMSeriesSorter.Instance.GetPriority(y);
				if (priority1 == priority2)
				{
					return string.Compare(IDMStringHelper.GetTypeKeyName(x), IDMStringHelper.GetTypeKeyName(y));
				}
				return priority2.CompareTo(priority1);
			}

			internal int CompareItemsAsStrings(object x, object y)
			{
				return x.ToString().CompareTo(y.ToString());
			}

			internal int CompareItemNames(
			  SeriesLandingListItem x,
			  SeriesLandingListItem y)
			{
				return x.Name.CompareTo(y.Name);
			}
		}
		private sealed class ObjectLoadWorker
		{
			public SanitaryBrowserControl owner;

			public CancellationTokenSource cancellationSource;

			/// <summary>
			/// The brand of the first row picks the manufacturer database. Its connection is opened
			/// once for the whole pass and closed in the finally block, even when the pass ends
			/// early through cancellation.
			/// </summary>
			internal void RefreshItemsInBackground()
			{
				Thread.CurrentThread.IsBackground = true;
				// An empty list returns before any database lookup or connection is made.
				if (owner.objectView.Items.Count == 0)
				{
					return;
				}
				SaniManufacturerDBManager manufacturerDbManager = null;
				ISanitary tag = owner.objectView.Items[0].Tag as ISanitary;
				if (SanitaryDatabaseManager.Instance.GetDatabase(tag.BrandID) is SaniDatabase database)
				{
					manufacturerDbManager = SaniDBManager.Instance.GetManufacturerDBManager(database.Database);
				}
				try
				{
					if (manufacturerDbManager != null)
					{
						manufacturerDbManager.OpenConnection();
					}
					foreach (SanitaryListViewItem jw in owner.objectView.Items)
					{
						// Each row and sub-item gets its own context object, so every queued
						// callback keeps pointing at its own sub-item rather than at a loop
						// variable that later iterations overwrite.
						ItemRefreshContext crContext = new ItemRefreshContext();
						crContext.refresher = this;
						crContext.item = jw;
						if (cancellationSource.IsCancellationRequested)
						{
							return;
						}
						foreach (ListViewItem.ListViewSubItem subItem in ((ListViewItem)crContext.item).SubItems)
						{
							SubItemRefreshContext csContext = new SubItemRefreshContext();
							csContext.itemContext = crContext;
							csContext.subItem = subItem;
							if (cancellationSource.IsCancellationRequested)
							{
								return;
							}
							string tag1 = csContext.subItem.Tag as string;
							if (tag1 != null && tag1 == "Polygons" && ((ListViewItem)csContext.itemContext.item).Tag is ISanitary tag2)
							{
								SubItemUpdate ctContext = new SubItemUpdate();
								ctContext.subItemContext = csContext;
								// Stays empty when Build returns something that is not an
								// Object3D, so the cell is cleared rather than left stale.
								ctContext.polygonCountText = string.Empty;
								Object3D object3D = tag2.Build() as Object3D;
								if (object3D != null)
								{
									ctContext.polygonCountText = object3D.GetCountPolygons().ToString();
								}
								// Sub-item text must be changed on the UI thread. BeginInvoke
								// queues the update without making the worker wait for it.
								owner.objectView.BeginInvoke(new Action(ctContext.ApplyPolygonCount));
							}
						}
					}
				}
				catch
				{
				}
				finally
				{
					if (manufacturerDbManager != null)
					{
						manufacturerDbManager.CloseConnection();
					}
				}
			}
		}
		private sealed class ItemRefreshContext
		{
			public SanitaryListViewItem item;

			public ObjectLoadWorker refresher;
		}
		private sealed class SubItemRefreshContext
		{
			public ListViewItem.ListViewSubItem subItem;

			public ItemRefreshContext itemContext;
		}

		private sealed class SubItemUpdate
		{
			public string polygonCountText;

			public SubItemRefreshContext subItemContext;

			/// <summary>
			/// Runs on the UI thread: it writes the count into the cell, then redraws only that
			/// row.
			/// </summary>
			internal void ApplyPolygonCount()
			{
				subItemContext.subItem.Text = polygonCountText;
				subItemContext.itemContext.refresher.owner.objectView.RefreshSingleItem(subItemContext.itemContext.item, false, true);
			}
		}
	}
}
