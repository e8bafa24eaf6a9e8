/*
 * Adapts an OutputSymbol to the DraftElementShell shape interface and collects the colours used in
 * a symbol's metafile. GetShape builds a rectangle from the symbol's stored size or its picture
 * shape and passes it through the symbol's own transformation; GetBounds takes the bounds of that
 * shape. DefineSymbolColors replays an EMF through a callback that reads pen and brush records and
 * adds each distinct colour to the symbol's Colors list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.DraftElements
{
    /// <summary>
    /// Wrap the OutputSymbol so it can be used as Shape.
    /// </summary>
    public class OutputSymbolShell : DraftElementShell
    {
        /// <summary>
        /// Set once in the constructor and never null.
        /// </summary>
        private readonly OutputSymbol outputSymbol;


        /// <summary>
        /// Create a new instance of OutputSymbolShell
        /// </summary>
        public OutputSymbolShell(OutputSymbol symbol)
        {
            if (symbol == null)
                throw new ArgumentNullException("symbol");
            outputSymbol = symbol;
        }

        /// <summary>
        /// OuputSymbol this OutputSymbolShell can wrap.
        /// </summary>
        private OutputSymbol Symbol
        {
            get { return outputSymbol; }
        }

        /// <summary>
        /// Create a new shape by applying a transformation.
        /// </summary>
        public override Shape GetShape(double scale, double innerScale, double unitScale, bool invertedView)
        {
            SimpleOutputSymbol symbol1 = Symbol as SimpleOutputSymbol;
            if (symbol1 != null)
            {
                // A simple symbol's stored size is divided by innerScale times ten. A width of 200
                // and height of 100 with innerScale 2 give a 10 by 5 rectangle.
                Rectangle2D rectangle =
                    new Rectangle2D(0, 0, symbol1.Width / (innerScale * 10), symbol1.Height / (innerScale * 10));
                AffineTransform transformation = Symbol.GetTransformation(rectangle);
                return transformation.CreateTransformedShape(rectangle);
            }
            PictureOutputSymbol symbol = Symbol as PictureOutputSymbol;
            if (symbol != null)
            {
                // A picture symbol's stored shape is used unscaled. Neither branch uses scale,
                // unitScale or invertedView.
                Rectangle2D shape = symbol.Shape;
                AffineTransform transformation = Symbol.GetTransformation(shape);
                return transformation.CreateTransformedShape(shape);
            }
            else
            {
                // Any other OutputSymbol subclass throws here, and so does GetBounds.
                throw new NotSupportedException("Unsupported output symbol type.");
            }
        }

        /// <summary>
        /// Gets the bounds of data.
        /// </summary>
        public override Rectangle2D GetBounds(double scale, double innerScale, double unitScale, bool invertedView)
        {
            // The transformed shape is rebuilt on every call.
            return GetShape(scale, innerScale, unitScale, invertedView).GetBounds();
        }

        /// <summary>
        /// Collects colors of the emf file that will be scaled.
        /// </summary>
        /// <param name="metafile">Metafile where colors will be collected.</param>
        public void DefineSymbolColors(Metafile metafile)
        {
            var simpleOutputSymbol = Symbol as SimpleOutputSymbol;
            if (simpleOutputSymbol == null)
                return;
            // The list is replaced, so colours from an earlier call are dropped. Picture symbols
            // are returned from early and left untouched.
            simpleOutputSymbol.Colors = new List<Color>();
            // The small bitmap only supplies a Graphics to enumerate with; its pixels are never
            // used.
            using (Graphics graphics = Graphics.FromImage(new Bitmap(10, 10)))
            {
                graphics.EnumerateMetafile(metafile,
                                           new PointF(0.0f, 0.0f),
                                           GetEmfColor);
            }
        }

        private bool GetEmfColor(EmfPlusRecordType recordType,
            int flags,
            int dataSize,
            IntPtr data,
            System.Drawing.Imaging.PlayRecordCallback callbackData)
        {
            // Records with no data pointer are skipped.
            if (!(data.Equals(System.IntPtr.Zero)))
            {
                // Copy the unmanaged record to a managed byte buffer.
                if (recordType == EmfPlusRecordType.EmfCreatePen || recordType == EmfPlusRecordType.EmfCreateBrushIndirect)
                {
                    byte[] dataArray = new byte[dataSize];
                    Marshal.Copy(data, dataArray, 0, dataSize);
                    if (recordType == EmfPlusRecordType.EmfCreatePen)
                    {
                        // The size checks stop reads past the end of a short record. Three bytes
                        // at fixed offsets are then taken as red, green and blue.
                        if (dataSize < 20) return true;
                        AddColor(dataArray[16], dataArray[17], dataArray[18]);
                        return true;
                    }
                    if (recordType == EmfPlusRecordType.EmfCreateBrushIndirect)
                    {
                        if (dataSize < 12) return true;
                        AddColor(dataArray[8], dataArray[9], dataArray[10]);
                        return true;
                    }
                }
            }
            // Returning true on every path keeps the enumeration going through all records.
            return true;
        }

        private void AddColor(int red, int green, int blue)
        {
            // FromArgb with three components gives full alpha, so duplicates are compared as
            // opaque colours.
            Color color = Color.FromArgb(red, green, blue);
            // The cast holds because AddColor is reached only from DefineSymbolColors, after its
            // type check.
            SimpleOutputSymbol simpleOutputSymbol = (SimpleOutputSymbol)this.outputSymbol;
            if (!simpleOutputSymbol.Colors.Contains(color))
                simpleOutputSymbol.Colors.Add(color);
        }
    }
}
