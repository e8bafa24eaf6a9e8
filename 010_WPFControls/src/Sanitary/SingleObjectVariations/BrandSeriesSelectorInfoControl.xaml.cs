/*
 * Shows the order number, size, price and name of a room object and lets the user pick another
 * brand, object type and series for it. SetSelectedBransSeries fills the three combo boxes at once
 * from the object's own database, then starts a background task that loads every database of the
 * same subcategory and puts them into the brand combo on the UI thread. Two flags keep the
 * selection handlers quiet while lists are filled in code. A brand change refills the types, a
 * type change refills the series, and a series change raises SelectedValueChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Sanitary;
using Priteza.Utils.WPF;

namespace WPFControls.Sanitary.SingleObjectVariations;

/// <summary>
/// Interaction logic for BrandSeriesSelectorControl.xaml
/// </summary>
public partial class BrandSeriesSelectorInfoControl : UserControl
{
    /// <summary>
    /// Cleared whenever an edition loads, so the next ShowObjectInfo sets the caption texts from
    /// FrameworkStrings again.
    /// </summary>
    private bool m_isTranslated;

    public BrandSeriesSelectorInfoControl()
    {
        InitializeComponent();
        Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;
    }

    private void OnEditionManager_EditionLoadedEvent()
    {
        m_isTranslated = false;
    }

    public delegate void SelectedIndexChangedHandler(ISanitaryDatabase database, ISanitarySeries series, SanitarySubCategoryTypes subCategorType, SanitaryObjectType objectType);

    public event SelectedIndexChangedHandler SelectedValueChanged;

    private SanitarySubCategoryTypes SubCategorType { get; set; }

    private SanitaryObjectType SelectedObjectType { get; set; }

    /// <summary>
    /// Gates the brand handler; it stays false until the background brand load finishes or fails,
    /// so the temporary one-brand list causes no refill.
    /// </summary>
    private bool AllowHandlingBrandComboboxEvents { get; set; }

    /// <summary>
    /// Gates the type and series handlers while their combo boxes are filled in code.
    /// </summary>
    private bool AllowHandlingEvents { get; set; }

    public void SetSelectedBransSeries(RoomObject ro)
    {
        // Both gates are cleared first, so an early return below leaves all three handlers
        // inactive.
        AllowHandlingBrandComboboxEvents = false;
        AllowHandlingEvents = false;
        if (ro == null)
        {
            return;
        }

        ISanitary sanitary = ro.SanitaryObject;
        if (sanitary == null)
        {
            return;
        }

        if (sanitary.Series == null)
        {
            return;
        }

        // Stops the previous call's brand load through both the CancelEventArgs passed to
        // GetDatabases and the token checked in its loop.
        if (CancelEventArg != null)
        {
            //Stop asyncronous processes about filling comboboxes
            CancelEventArg.Cancel = true;
            CancellationTokenSource.Cancel();
        }

        SubCategorType = sanitary.GetObjectSubcategory();
        SelectedObjectType = null;
        m_brandComboBox.IsEnabled = false;
        m_brandComboBox.Opacity = 0.7;
        //Load items for: BrandCombobox, SubCategoriesCombobox and SeriesCombobox   
        ISanitaryDatabase database = sanitary.Series.Database;
        // Temporary one-entry list with the object's own brand, shown until the full brand list
        // arrives.
        List<SanitaryDatabaseWrapper> wrappers = new();
        SanitaryDatabaseWrapper wrapper = new(ro.SanitaryObject.Series.Database);
        wrappers.Add(wrapper);
        ImageSource bmp = GetBrandLogo(database);
        if (bmp != null)
        {
            wrapper.BrandLogo = bmp;
        }

        m_brandName.Text = database.BrandName;
        // The brand gate is still false, so selecting index 0 below refills nothing. Entry 0 of
        // the type combo is the subcategory, and the series list is filled for all types (null).
        FillComboBoxSubCategorie(database);
        m_brandComboBox.ItemsSource = wrappers;
        m_brandComboBox.SelectedIndex = 0;
        SelectSubCategory();
        FillComboBoxSeries(database, SubCategorType, null);
        // Preselects the object's series by SeriesID; the leading "all series" text entry fails
        // the cast and is skipped.
        foreach (var i in m_seriesComboBox.Items)
        {
            ISanitarySeries ss = i as ISanitarySeries;
            if (ss != null && sanitary.Series != null && sanitary.Series.SeriesID == ss.SeriesID)
            {
                m_seriesComboBox.SelectedItem = i;
                break;
            }
        }

        AllowHandlingEvents = true;
        // A fresh token and args for the new task; the task does not run if its token is cancelled
        // before it starts.
        CancellationTokenSource = new CancellationTokenSource();
        CancelEventArg = new CancelEventArgs();
        Task task = new(new Action(FillComboBoxBrand), CancellationTokenSource.Token);
        task.Start();
    }

    private CancellationTokenSource CancellationTokenSource { get; set; }

    private CancelEventArgs CancelEventArg { get; set; }

    private void SelectSubCategory()
    {
        m_subCategoriesComboBox.SelectedIndex = 0;
    }

    private ImageSource GetBrandLogo(ISanitaryDatabase database)
    {
        string logoFile = database.GetLogoFileName();
        if (File.Exists(logoFile))
        {
            return WpfImageUtils.ToImageSource(System.Drawing.Image.FromFile(logoFile));
        }

        return null;
    }

    private void FillComboBoxBrand()
    {
        // Local copy, because a later SetSelectedBransSeries replaces the property with a new
        // source while this task must keep checking its own.
        CancellationTokenSource source = CancellationTokenSource;
        try
        {
            //Loads databases only for SubCategorType
            List<ISanitaryDatabase> databases = SanitaryDatabaseManager.Instance.GetDatabases(SubCategorType, CancelEventArg);
            if (databases == null)
            {
                return;
            }

            // Sorted by BrandName with culture-sensitive string comparison.
            databases.Sort(new DadatbaseComparer());
            List<SanitaryDatabaseWrapper> sanitaryDatabaseWrappers = new();
            foreach (ISanitaryDatabase item in databases)
            {
                if (source.IsCancellationRequested)
                {
                    //The task received stop signal. So stop work.
                    return;
                }

                SanitaryDatabaseWrapper wrapper = new(item);
                ImageSource logo = GetBrandLogo(item);
                if (logo != null)
                {
                    wrapper.BrandLogo = logo;
                    // Freezing lets a logo created on this worker thread be used by the combo box
                    // on the UI thread.
                    wrapper.BrandLogo.Freeze();
                }

                sanitaryDatabaseWrappers.Add(wrapper);
            }

            // Runs on the UI thread and blocks the worker until done. The new wrappers are
            // different objects from the temporary one, so the selection is found again by BrandID
            // while the brand gate is still closed, and the gate opens last.
            Action action = delegate
            {
                SanitaryDatabaseWrapper previousSelectedWrapper = m_brandComboBox.SelectedItem as SanitaryDatabaseWrapper;
                m_brandComboBox.ItemsSource = sanitaryDatabaseWrappers;
                m_brandComboBox.IsEnabled = true;
                foreach (SanitaryDatabaseWrapper wr in m_brandComboBox.Items)
                {
                    if (previousSelectedWrapper.Database.BrandID == wr.Database.BrandID)
                    {
                        m_brandComboBox.SelectedItem = wr;
                        break;
                    }
                }

                m_brandComboBox.Opacity = 1;
                AllowHandlingBrandComboboxEvents = true;
            };
            m_brandComboBox.Dispatcher.Invoke(action);
        }
        catch
        {
            // On any exception the opacity is restored and the brand handler enabled, while the
            // combo keeps its temporary list and stays disabled.
            Action action = delegate
            {
                m_brandComboBox.Opacity = 1;
                AllowHandlingBrandComboboxEvents = true;
            };
            m_brandComboBox.Dispatcher.Invoke(action);
        }
    }

    private void FillComboBoxSubCategorie(ISanitaryDatabase database)
    {
        // Collects the distinct object types in the database whose subcategory matches
        // SubCategorType; st becomes the subcategory of the last match, or null if none matched.
        List<SanitaryObjectType> filledObjectTypes = new();
        SanitarySubCategory st = null;
        foreach (ISanitary sani in SanitaryDatabaseManager.Instance.GetSanitaryObjects(database))
        {
            if (!filledObjectTypes.Contains(sani.GetObjectType()))
            {
                if (SubCategorType == sani.GetObjectType().SubCategory.Type)
                {
                    filledObjectTypes.Add(sani.GetObjectType());
                    st = sani.GetObjectType().SubCategory;
                }
            }
        }

        m_subCategoriesComboBox.Items.Clear();
        // Entry 0 is the subcategory and is not a SanitaryObjectType, so selecting it gives a null
        // type to the series filter, meaning all types.
        m_subCategoriesComboBox.Items.Add(st);
        foreach (SanitaryObjectType type in filledObjectTypes)
        {
            m_subCategoriesComboBox.Items.Add(type);
        }
    }

    private void FillComboBoxSeries(ISanitaryDatabase database, SanitarySubCategoryTypes subCategorType, SanitaryObjectType objectType)
    {
        m_seriesComboBox.Items.Clear();
        List<ISanitary> objects = SanitaryDatabaseManager.Instance.GetSanitaryObjects(database, subCategorType);
        List<string> filledSeries = new();
        // Entry 0 is an "all series" text; series follow in object order, one per SeriesID, e.g.
        // objects in series A, A, B give all, A, B.
        m_seriesComboBox.Items.Add(FrameworkStrings.ALL + " " + FrameworkStrings.ARGEOBJECT_SERIES);
        foreach (ISanitary sani in objects)
        {
            if (sani.Series != null)
            {
                if (objectType == null || sani.GetObjectTypeID() == objectType.ObjectTypeID)
                {
                    if (!filledSeries.Contains(sani.Series.SeriesID))
                    {
                        m_seriesComboBox.Items.Add(sani.Series);
                        filledSeries.Add(sani.Series.SeriesID);
                    }
                }
            }
        }
    }

    public void ShowObjectInfo(RoomObject roomObject)
    {
        TranslateIfNecessary();
        ISanitary sani = roomObject.SanitaryObject;
        // Order number and size are shown even when the room object has no sanitary object.
        m_textBoxOrderNumber.Text = roomObject.OrderNumber;
        m_textBoxSize.Text = GetObjectSizeString(roomObject);
        if (sani == null)
        {
            m_priceTextBox.Text = "";
            m_textBlockObjectName.Text = "";
            return;
        }

        m_priceTextBox.Text = GetObjectPriceString(sani);
        m_textBlockObjectName.Text = sani.Name;
    }

    public void ClearFields()
    {
        m_textBoxOrderNumber.Text = "";
        m_textBoxSize.Text = "";
        m_priceTextBox.Text = "";
        m_textBlockObjectName.Text = "";
    }

    /// <summary>
    /// A zero price or an exception while reading it gives an empty string.
    /// </summary>
    private static string GetObjectPriceString(ISanitary sani)
    {
        try
        {
            decimal price = sani.Price;
            if (price != 0)
            {
                // Currency format with no symbol, ',' decimals and '.' groups, e.g. 1234.567
                // rounds to 1234.57 and prints as 1.234,57.
                NumberFormatInfo nfi = new()
                {
                    CurrencyDecimalDigits = 2,
                    CurrencyDecimalSeparator = ",",
                    CurrencyGroupSeparator = ".",
                    CurrencySymbol = "",
                    NumberDecimalSeparator = ",",
                    NumberGroupSeparator = "."
                };
                nfi.CurrencySymbol = string.Empty;
                decimal r = Math.Round(price, 2);
                return r.ToString("C", nfi);
            }
        }
        catch
        {
        }

        return string.Empty;
    }

    /// <summary>
    /// Dimensions are divided by 10, width and depth rounded to one decimal and height to a whole
    /// number, e.g. 1234 gives 123.4 and 857 gives 86. In English units the rounded value is
    /// multiplied back by 10 (860) and converted from millimetres to feet.
    /// </summary>
    private static string GetObjectSizeString(RoomObject ro)
    {
        if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.English)
        {
            string width = Unit.ConvertMillimetersToFeet(Math.Round(((RoomElement)ro).Width / 10, 1) * 10).ToString();
            string depth = Unit.ConvertMillimetersToFeet(Math.Round(((RoomElement)ro).Thickness / 10, 1) * 10).ToString();
            string height = Unit.ConvertMillimetersToFeet(Math.Round(((RoomElement)ro).Height / 10) * 10).ToString();
            return width + "; " + depth + "; " + height;
        }
        else
        {
            return Math.Round(((RoomElement)ro).Width / 10, 1) + " ; " + Math.Round(((RoomElement)ro).Thickness / 10, 1) + " ; " +
                   Math.Round(((RoomElement)ro).Height / 10);
        }
    }

    private void OnBrandComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (!AllowHandlingBrandComboboxEvents)
        {
            return;
        }

        // With the type handler off, the types are refilled. Selecting entry 0 afterwards triggers
        // it, which refills the series and selects "all", which in turn raises
        // SelectedValueChanged.
        if (m_brandComboBox.SelectedItem != null)
        {
            ISanitaryDatabase database = (m_brandComboBox.SelectedItem as SanitaryDatabaseWrapper).Database;
            m_brandName.Text = database.BrandName;
            AllowHandlingEvents = false;
            FillComboBoxSubCategorie(database);
            AllowHandlingEvents = true;
            SelectSubCategory();
        }
    }

    private void OnSubCategoriesComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (!AllowHandlingEvents)
        {
            return;
        }

        if (m_subCategoriesComboBox.SelectedItem != null)
        {
            SanitaryDatabaseWrapper wr = m_brandComboBox.SelectedItem as SanitaryDatabaseWrapper;
            SanitaryObjectType ot = m_subCategoriesComboBox.SelectedItem as SanitaryObjectType;
            FillComboBoxSeries(wr.Database, SubCategorType, ot);
            m_seriesComboBox.SelectedIndex = 0;
        }
        else
        {
            // No type selected, e.g. after the combo was cleared, reports null database and
            // series.
            SelectedValueChanged(null, null, SubCategorType, null);
        }
    }

    private void OnSeriesComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (!AllowHandlingEvents)
        {
            return;
        }

        ISanitarySeries ss = m_seriesComboBox.SelectedItem as ISanitarySeries;
        SanitaryObjectType otype = null;
        if (m_subCategoriesComboBox.SelectedItem != null)
        {
            otype = m_subCategoriesComboBox.SelectedItem as SanitaryObjectType;
        }

        if (ss != null)
        {
            SelectedValueChanged(ss.Database, ss, SubCategorType, otype);
        }
        else
        {
            // The "all series" entry is not a series, so the event carries the brand's database
            // with a null series.
            ISanitaryDatabase database = (m_brandComboBox.SelectedItem as SanitaryDatabaseWrapper).Database;
            SelectedValueChanged(database, null, SubCategorType, otype);
        }
    }

    public void TranslateIfNecessary()
    {
        if (m_isTranslated)
        {
            return;
        }

        m_textBlockObjectNameTitle.Text = FrameworkStrings.ITEM_VARIATIONS_OBJECT_NAME;
        m_textBoxSizeTitle.Text = FrameworkStrings.ITEM_VARIATIONS_SIZE;
        m_textBoxOrderNumberTitle.Text = FrameworkStrings.ITEM_VARIATIONS_ORDER_NUMBER;
        m_priceTextBoxTitle.Text = FrameworkStrings.ITEM_VARIATIONS_PRICE;
        m_isTranslated = true;
    }
}

/// <summary>
/// Orders brands by BrandName for the brand combo.
/// </summary>
internal class DadatbaseComparer : IComparer<ISanitaryDatabase>
{
    public int Compare(ISanitaryDatabase db1, ISanitaryDatabase db2)
    {
        return db1.BrandName.CompareTo(db2.BrandName);
    }
}

/// <summary>
/// Brand combo item pairing a database and its BrandName with an optional logo image.
/// </summary>
internal class SanitaryDatabaseWrapper
{
    public SanitaryDatabaseWrapper(ISanitaryDatabase database)
    {
        Database = database;
    }

    public ImageSource BrandLogo { get; set; }

    public string BrandName => Database.BrandName;

    public ISanitaryDatabase Database { get; set; }
}
