/*
 * WPF value converters for the parts-list view. One turns a list item into its triangle count as
 * text by dividing the geometry index count by three; the other turns a material into its numeric
 * ID. Both convert one way only.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using Priteza.Datamodel.Sani;
using Priteza.Geom3D.Objects3d;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Markup;

namespace WPFControls.Sanitary.SaniObjectPartsListView {
    public class GetPolygonsCountFromObjectPartConverter : IValueConverter {
        private const int IndexesInTriangle = 3;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            ObjectPartListViewItem item = value as ObjectPartListViewItem;
            if (item == null) return string.Empty;
            // Integer division truncates: 12 indexes give "4", 13 give "4" too, and an empty index
            // list gives "0".
            return (item.ObjectPart.SaniGeometry.Geometry.Indexes.Count / IndexesInTriangle).ToString();
        }

        /// <summary>
        /// Throws, so bindings using this converter must be one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }

    public class GetIDFromSaniMaterialConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            SaniMaterial material = value as SaniMaterial;
            // Anything that is not a SaniMaterial, null included, yields the boxed int 0 rather
            // than an empty string.
            return material != null ? material.MaterialID : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
