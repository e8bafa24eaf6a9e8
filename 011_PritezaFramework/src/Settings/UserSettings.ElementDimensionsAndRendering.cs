/*
 * Exposes element sizes and rendering, animation and photo-tuning flags as typed properties stored
 * as text nodes under userConfigurationRootNode. Each getter reads a node through the SubNodes
 * indexer and converts the text. When the indexer raises ArchiveFormatException, the getter calls
 * CreateDefaultNode and returns the default. Size properties call IsImperialMeasurementSystem on
 * every get and set, so one property can return different numbers after the unit system changes.
 * The AnimationSpeed and RenderingMode setters read the current value first and call
 * Get.PritezaSettings.InvokeSettingChanged when it differs. Text that fails to convert, unlike a
 * missing node, reaches the caller as an exception.
 */
using System;
using System.CodeDom.Compiler;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using Priteza.Framework.Archive;

namespace Priteza.Framework.Settings
{
	public partial class UserSettings
	{
		/// <summary>
		/// Every size property keeps two independent nodes: a metric key and an "_I" key used when
		/// IsImperialMeasurementSystem() is true. Switching units never overwrites the other system's
		/// stored value.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public double BlockThickness
		{
			// A missing node is signalled by ArchiveFormatException. The getter then creates the
			// node with the default for the active unit system and returns that default, so the
			// next read finds it.
			get
			{
				// Every path assigns result just before it returns, so no branch reads it while it
				// is still unset.
				double result;
				// The historical branch returns early. The metric node is neither read nor created
				// while historical units are on.
				if (IsImperialMeasurementSystem())
				{
					try
					{
						result = Convert.ToDouble(userConfigurationRootNode.SubNodes["BlockThickness_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						// default203B holds 203.2 (8 × 25.4), formatted with the culture that was
						// current when the object was built. It is the historical-units
						// counterpart of the metric 200 below.
						CreateDefaultNode("BlockThickness_I", default203B);
						// The default field is parsed back instead of a literal being returned, so
						// the caller gets the same number that was just stored, e.g. 203.2.
						result = Convert.ToDouble(default203B);
						return result;
					}
				}
				try
				{
					// This read runs only when IsImperialMeasurementSystem() returned false,
					// because both the try and the catch of the historical branch return.
					result = Convert.ToDouble(userConfigurationRootNode.SubNodes["BlockThickness"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 200. It is written as text and then parsed back, so
					// the stored form and the returned value match.
					CreateDefaultNode("BlockThickness", "200");
					result = Convert.ToDouble("200");
					return result;
				}
			}
			// The setter mirrors the getter. If the node is missing, it is first created with the
			// default and then overwritten with the given value.
			set
			{
				// The unit system is checked again on each write. If 210 is set while historical
				// units are on, BlockThickness_I becomes "210" and BlockThickness is untouched;
				// after switching back, the getter still returns the metric value, or 200 if it
				// was never set.
				if (IsImperialMeasurementSystem())
				{
					try
					{
						// The return keeps the historical write from falling through to the metric
						// key.
						userConfigurationRootNode.SubNodes["BlockThickness_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						// Creating the node first lets the indexer on the next line find it. The
						// default text is overwritten straight away by the requested value.
						CreateDefaultNode("BlockThickness_I", default203B);
						userConfigurationRootNode.SubNodes["BlockThickness_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					userConfigurationRootNode.SubNodes["BlockThickness"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("BlockThickness", "200");
					userConfigurationRootNode.SubNodes["BlockThickness"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double BlockHeight
		{
			get
			{
				double result;
				// This property uses the same two-key pattern as BlockThickness. Its historical
				// default is default1219A, 1219.2 (48 × 25.4), and its metric default is 1200.
				if (IsImperialMeasurementSystem())
				{
					try
					{
						result = Convert.ToDouble(userConfigurationRootNode.SubNodes["BlockHeight_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						CreateDefaultNode("BlockHeight_I", default1219A);
						result = Convert.ToDouble(default1219A);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(userConfigurationRootNode.SubNodes["BlockHeight"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default height is 1200.
					CreateDefaultNode("BlockHeight", "1200");
					result = Convert.ToDouble("1200");
					return result;
				}
			}
			set
			{
				if (IsImperialMeasurementSystem())
				{
					try
					{
						userConfigurationRootNode.SubNodes["BlockHeight_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateDefaultNode("BlockHeight_I", default1219A);
						// The node is created with 1219.2 as text and then replaced with the given
						// value, so the default never survives this setter.
						userConfigurationRootNode.SubNodes["BlockHeight_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					userConfigurationRootNode.SubNodes["BlockHeight"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("BlockHeight", "1200");
					userConfigurationRootNode.SubNodes["BlockHeight"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double CornerWidth
		{
			get
			{
				double result;
				// The historical default default406A is 406.4 (16 × 25.4) and the metric default
				// is 450. The two are not conversions of each other, because 450 mm is about 17.7
				// × 25.4.
				if (IsImperialMeasurementSystem())
				{
					try
					{
						result = Convert.ToDouble(userConfigurationRootNode.SubNodes["CornerWidth_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						// default406A is read only by CornerWidth. Changing it leaves
						// CornerThickness alone, since that property uses default406B.
						CreateDefaultNode("CornerWidth_I", default406A);
						result = Convert.ToDouble(default406A);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(userConfigurationRootNode.SubNodes["CornerWidth"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default width is 450.
					CreateDefaultNode("CornerWidth", "450");
					result = Convert.ToDouble("450");
					return result;
				}
			}
			set
			{
				if (IsImperialMeasurementSystem())
				{
					try
					{
						userConfigurationRootNode.SubNodes["CornerWidth_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateDefaultNode("CornerWidth_I", default406A);
						userConfigurationRootNode.SubNodes["CornerWidth_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					userConfigurationRootNode.SubNodes["CornerWidth"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("CornerWidth", "450");
					userConfigurationRootNode.SubNodes["CornerWidth"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double CornerThickness
		{
			get
			{
				double result;
				if (IsImperialMeasurementSystem())
				{
					try
					{
						result = Convert.ToDouble(userConfigurationRootNode.SubNodes["CornerThickness_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						// default406B holds the same 406.4 as default406A but is a separate field,
						// so each corner property can get its own historical default.
						CreateDefaultNode("CornerThickness_I", default406B);
						result = Convert.ToDouble(default406B);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(userConfigurationRootNode.SubNodes["CornerThickness"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default thickness is 450, the same as CornerWidth.
					CreateDefaultNode("CornerThickness", "450");
					result = Convert.ToDouble("450");
					return result;
				}
			}
			set
			{
				if (IsImperialMeasurementSystem())
				{
					try
					{
						userConfigurationRootNode.SubNodes["CornerThickness_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateDefaultNode("CornerThickness_I", default406B);
						userConfigurationRootNode.SubNodes["CornerThickness_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					userConfigurationRootNode.SubNodes["CornerThickness"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("CornerThickness", "450");
					userConfigurationRootNode.SubNodes["CornerThickness"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double CornerHeight
		{
			get
			{
				double result;
				if (IsImperialMeasurementSystem())
				{
					try
					{
						result = Convert.ToDouble(userConfigurationRootNode.SubNodes["CornerHeight_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						// default1219B is 1219.2, the same number as BlockHeight's default1219A,
						// but it is a separate field.
						CreateDefaultNode("CornerHeight_I", default1219B);
						result = Convert.ToDouble(default1219B);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(userConfigurationRootNode.SubNodes["CornerHeight"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default height is 1200.
					CreateDefaultNode("CornerHeight", "1200");
					// The metric corner height matches the metric BlockHeight default of 1200.
					result = Convert.ToDouble("1200");
					return result;
				}
			}
			set
			{
				if (IsImperialMeasurementSystem())
				{
					try
					{
						userConfigurationRootNode.SubNodes["CornerHeight_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateDefaultNode("CornerHeight_I", default1219B);
						userConfigurationRootNode.SubNodes["CornerHeight_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					userConfigurationRootNode.SubNodes["CornerHeight"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("CornerHeight", "1200");
					userConfigurationRootNode.SubNodes["CornerHeight"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double ColumnWidth
		{
			get
			{
				double result;
				if (IsImperialMeasurementSystem())
				{
					try
					{
						result = Convert.ToDouble(userConfigurationRootNode.SubNodes["ColumnWidth_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						// default304A is 304.8 (12 × 25.4) and the metric default is 250.
						CreateDefaultNode("ColumnWidth_I", default304A);
						result = Convert.ToDouble(default304A);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(userConfigurationRootNode.SubNodes["ColumnWidth"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 250.
					CreateDefaultNode("ColumnWidth", "250");
					result = Convert.ToDouble("250");
					return result;
				}
			}
			set
			{
				if (IsImperialMeasurementSystem())
				{
					try
					{
						userConfigurationRootNode.SubNodes["ColumnWidth_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateDefaultNode("ColumnWidth_I", default304A);
						userConfigurationRootNode.SubNodes["ColumnWidth_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					userConfigurationRootNode.SubNodes["ColumnWidth"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("ColumnWidth", "250");
					userConfigurationRootNode.SubNodes["ColumnWidth"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double ColumnThickness
		{
			get
			{
				double result;
				if (IsImperialMeasurementSystem())
				{
					try
					{
						result = Convert.ToDouble(userConfigurationRootNode.SubNodes["ColumnThickness_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						// default304B holds the same 304.8 as default304A in a separate field,
						// against a metric 250.
						CreateDefaultNode("ColumnThickness_I", default304B);
						result = Convert.ToDouble(default304B);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(userConfigurationRootNode.SubNodes["ColumnThickness"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 250.
					CreateDefaultNode("ColumnThickness", "250");
					result = Convert.ToDouble("250");
					return result;
				}
			}
			set
			{
				if (IsImperialMeasurementSystem())
				{
					try
					{
						userConfigurationRootNode.SubNodes["ColumnThickness_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateDefaultNode("ColumnThickness_I", default304B);
						userConfigurationRootNode.SubNodes["ColumnThickness_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					userConfigurationRootNode.SubNodes["ColumnThickness"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("ColumnThickness", "250");
					userConfigurationRootNode.SubNodes["ColumnThickness"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double ColumnHeight
		{
			get
			{
				double result;
				if (IsImperialMeasurementSystem())
				{
					try
					{
						result = Convert.ToDouble(userConfigurationRootNode.SubNodes["ColumnHeight_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						// default2438B is 2438.4 (96 × 25.4) and the metric default is 2500. The
						// historical column is therefore about 61.6 units shorter by default.
						CreateDefaultNode("ColumnHeight_I", default2438B);
						result = Convert.ToDouble(default2438B);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(userConfigurationRootNode.SubNodes["ColumnHeight"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 2500.
					CreateDefaultNode("ColumnHeight", "2500");
					result = Convert.ToDouble("2500");
					return result;
				}
			}
			set
			{
				if (IsImperialMeasurementSystem())
				{
					try
					{
						// The setter writes only the key of the active unit system, like every
						// size setter here.
						userConfigurationRootNode.SubNodes["ColumnHeight_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateDefaultNode("ColumnHeight_I", default2438B);
						userConfigurationRootNode.SubNodes["ColumnHeight_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					userConfigurationRootNode.SubNodes["ColumnHeight"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("ColumnHeight", "2500");
					userConfigurationRootNode.SubNodes["ColumnHeight"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double PipeShaftWidth
		{
			get
			{
				double result;
				if (IsImperialMeasurementSystem())
				{
					try
					{
						// In historical units this property reads and writes the node
						// "BlockWidth_I", not a "PipeShaftWidth_I" node. Values already saved
						// under that key depend on the name staying as it is.
						result = Convert.ToDouble(userConfigurationRootNode.SubNodes["BlockWidth_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						// The historical default is 508 and the metric default is 500, so the two
						// unit systems start from different numbers.
						CreateDefaultNode("BlockWidth_I", "508");
						result = Convert.ToDouble("508");
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(userConfigurationRootNode.SubNodes["PipeShaftWidth"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("PipeShaftWidth", "500");
					result = Convert.ToDouble("500");
					return result;
				}
			}
			set
			{
				if (IsImperialMeasurementSystem())
				{
					try
					{
						// The setter writes the same BlockWidth_I node that the getter reads, so
						// reads and writes stay paired while historical units are on.
						userConfigurationRootNode.SubNodes["BlockWidth_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateDefaultNode("BlockWidth_I", "508");
						userConfigurationRootNode.SubNodes["BlockWidth_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					userConfigurationRootNode.SubNodes["PipeShaftWidth"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("PipeShaftWidth", "500");
					userConfigurationRootNode.SubNodes["PipeShaftWidth"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double PipeShaftThickness
		{
			get
			{
				double result;
				if (IsImperialMeasurementSystem())
				{
					try
					{
						result = Convert.ToDouble(userConfigurationRootNode.SubNodes["PipeShaftThickness_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						// default304C is 304.8 (12 × 25.4) and the metric default is 300.
						CreateDefaultNode("PipeShaftThickness_I", default304C);
						result = Convert.ToDouble(default304C);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(userConfigurationRootNode.SubNodes["PipeShaftThickness"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 300.
					CreateDefaultNode("PipeShaftThickness", "300");
					result = Convert.ToDouble("300");
					return result;
				}
			}
			set
			{
				if (IsImperialMeasurementSystem())
				{
					try
					{
						userConfigurationRootNode.SubNodes["PipeShaftThickness_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateDefaultNode("PipeShaftThickness_I", default304C);
						userConfigurationRootNode.SubNodes["PipeShaftThickness_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					userConfigurationRootNode.SubNodes["PipeShaftThickness"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("PipeShaftThickness", "300");
					userConfigurationRootNode.SubNodes["PipeShaftThickness"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double PipeShaftSideThickness
		{
			get
			{
				double result;
				if (IsImperialMeasurementSystem())
				{
					try
					{
						result = Convert.ToDouble(userConfigurationRootNode.SubNodes["PipeShaftSideThickness_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						// default101B is 101.6 (4 × 25.4) and the metric default is 100.
						CreateDefaultNode("PipeShaftSideThickness_I", default101B);
						result = Convert.ToDouble(default101B);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(userConfigurationRootNode.SubNodes["PipeShaftSideThickness"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 100.
					CreateDefaultNode("PipeShaftSideThickness", "100");
					result = Convert.ToDouble("100");
					return result;
				}
			}
			set
			{
				if (IsImperialMeasurementSystem())
				{
					try
					{
						userConfigurationRootNode.SubNodes["PipeShaftSideThickness_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateDefaultNode("PipeShaftSideThickness_I", default101B);
						userConfigurationRootNode.SubNodes["PipeShaftSideThickness_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					userConfigurationRootNode.SubNodes["PipeShaftSideThickness"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("PipeShaftSideThickness", "100");
					userConfigurationRootNode.SubNodes["PipeShaftSideThickness"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double FreeMuralHeight
		{
			get
			{
				double result;
				if (IsImperialMeasurementSystem())
				{
					try
					{
						result = Convert.ToDouble(userConfigurationRootNode.SubNodes["FreeMuralHeight_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						// default203D is 203.2 (8 × 25.4) and the metric default is 200, the same
						// pair of numbers as BlockThickness.
						CreateDefaultNode("FreeMuralHeight_I", default203D);
						result = Convert.ToDouble(default203D);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(userConfigurationRootNode.SubNodes["FreeMuralHeight"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 200.
					CreateDefaultNode("FreeMuralHeight", "200");
					result = Convert.ToDouble("200");
					return result;
				}
			}
			set
			{
				if (IsImperialMeasurementSystem())
				{
					try
					{
						userConfigurationRootNode.SubNodes["FreeMuralHeight_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateDefaultNode("FreeMuralHeight_I", default203D);
						userConfigurationRootNode.SubNodes["FreeMuralHeight_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					userConfigurationRootNode.SubNodes["FreeMuralHeight"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("FreeMuralHeight", "200");
					userConfigurationRootNode.SubNodes["FreeMuralHeight"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double CountertopWidth
		{
			get
			{
				double result;
				if (IsImperialMeasurementSystem())
				{
					try
					{
						// The historical-units key is spelled "CounertopWidth_I", and the setter
						// uses the same spelling. Changing it in only one place would split reads
						// from writes.
						result = Convert.ToDouble(userConfigurationRootNode.SubNodes["CounertopWidth_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						// The historical default is 1016 and the metric default is 1000.
						CreateDefaultNode("CounertopWidth_I", "1016");
						// 1016 is 40 × 25.4. It is written as a literal rather than as a
						// culture-formatted field, so the stored text is "1016" on every machine.
						result = Convert.ToDouble("1016");
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(userConfigurationRootNode.SubNodes["CountertopWidth"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("CountertopWidth", "1000");
					result = Convert.ToDouble("1000");
					return result;
				}
			}
			set
			{
				if (IsImperialMeasurementSystem())
				{
					try
					{
						userConfigurationRootNode.SubNodes["CounertopWidth_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateDefaultNode("CounertopWidth_I", "1016");
						userConfigurationRootNode.SubNodes["CounertopWidth_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					userConfigurationRootNode.SubNodes["CountertopWidth"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("CountertopWidth", "1000");
					userConfigurationRootNode.SubNodes["CountertopWidth"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double CountertopThickness
		{
			get
			{
				double result;
				if (IsImperialMeasurementSystem())
				{
					try
					{
						result = Convert.ToDouble(userConfigurationRootNode.SubNodes["CountertopThickness_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						// default609 is 609.6 (24 × 25.4) and the metric default is 600.
						CreateDefaultNode("CountertopThickness_I", default609);
						result = Convert.ToDouble(default609);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(userConfigurationRootNode.SubNodes["CountertopThickness"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 600.
					CreateDefaultNode("CountertopThickness", "600");
					result = Convert.ToDouble("600");
					return result;
				}
			}
			set
			{
				if (IsImperialMeasurementSystem())
				{
					try
					{
						userConfigurationRootNode.SubNodes["CountertopThickness_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateDefaultNode("CountertopThickness_I", default609);
						userConfigurationRootNode.SubNodes["CountertopThickness_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					userConfigurationRootNode.SubNodes["CountertopThickness"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("CountertopThickness", "600");
					userConfigurationRootNode.SubNodes["CountertopThickness"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double CountertopHeight
		{
			get
			{
				double result;
				if (IsImperialMeasurementSystem())
				{
					try
					{
						result = Convert.ToDouble(userConfigurationRootNode.SubNodes["CountertopHeight_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						// default15 holds 15.2, formatted with the current culture, and the metric
						// default is 15.
						CreateDefaultNode("CountertopHeight_I", default15);
						result = Convert.ToDouble(default15);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(userConfigurationRootNode.SubNodes["CountertopHeight"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 15.
					CreateDefaultNode("CountertopHeight", "15");
					result = Convert.ToDouble("15");
					return result;
				}
			}
			set
			{
				if (IsImperialMeasurementSystem())
				{
					try
					{
						userConfigurationRootNode.SubNodes["CountertopHeight_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateDefaultNode("CountertopHeight_I", default15);
						userConfigurationRootNode.SubNodes["CountertopHeight_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					userConfigurationRootNode.SubNodes["CountertopHeight"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("CountertopHeight", "15");
					userConfigurationRootNode.SubNodes["CountertopHeight"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Internal)]
		public bool IsFreeDividerMode
		{
    		get
			{
				try
				{
					// Convert.ToBoolean accepts "True" or "False" in any case. Other text raises
					// FormatException, which is not caught here.
					return Convert.ToBoolean(userConfigurationRootNode.SubNodes["IsFreeDividerMode"].Value);
				}
				catch (ArchiveFormatException)
				{
					// A missing node defaults to true.
					CreateDefaultNode("IsFreeDividerMode", true.ToString());
					return true;
				}
			}
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["IsFreeDividerMode"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					// The node is created as "True" and then replaced on the next line by the
					// requested value.
					CreateDefaultNode("IsFreeDividerMode", true.ToString());
					userConfigurationRootNode.SubNodes["IsFreeDividerMode"].Value = value.ToString();
				}
			}
		}
		[SettingsType(PriteZaSettingsType.Settings)]
		public bool ContiniousLoop
		{
			get
			{
				try
				{
					return Convert.ToBoolean(userConfigurationRootNode.SubNodes["ContiniousLoop"].Value);
				}
				catch (ArchiveFormatException)
				{
					// A missing node defaults to true, so the animation loops until it is switched
					// off.
					CreateDefaultNode("ContiniousLoop", "true");
					// The default is written as lowercase "true", while the setter writes "True"
					// or "False" from bool.ToString. Convert.ToBoolean reads both.
					return Convert.ToBoolean("true");
				}
			}
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["ContiniousLoop"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("ContiniousLoop", "true");
					userConfigurationRootNode.SubNodes["ContiniousLoop"].Value = value.ToString();
				}
			}
		}
		[SettingsType(PriteZaSettingsType.Settings)]
		public int AnimationSpeed
		{
			get
			{
				try
				{
					// Values are parsed as UInt16, so stored text outside 0..65535 raises
					// OverflowException, and a negative number fails too. Neither error is caught
					// here.
					return Convert.ToUInt16(userConfigurationRootNode.SubNodes["AnimationSpeed"].Value);
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("AnimationSpeed", "3");
					// Convert.ToInt16("3") yields 3, widened to int, matching the text just
					// stored.
					return Convert.ToInt16("3");
				}
			}
			set
			{
				// The old value is read first, through the getter, so the change event can report
				// it. A node that does not exist yet is created with "3" as a side effect.
				int oldValue = AnimationSpeed;
				try
				{
					userConfigurationRootNode.SubNodes["AnimationSpeed"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					// The getter call at the top of this setter normally creates the node already.
					// This branch covers an indexer that still raises ArchiveFormatException.
					CreateDefaultNode("AnimationSpeed", "3");
					userConfigurationRootNode.SubNodes["AnimationSpeed"].Value = value.ToString();
				}
				// The change event fires only when the value actually differs, so assigning the
				// current speed again stays silent.
				if (oldValue != value)
				{
					// When the node was missing, oldValue is 3 because the getter created it.
					// Setting 3 then raises no event, while setting 5 reports the change from 3 to
					// 5.
					Get.PritezaSettings.InvokeSettingChanged("AnimationSpeed", oldValue, value);
				}
			}
		}
		[SettingsType(PriteZaSettingsType.Settings)]
		public int Tessellation3D
		{
			get
			{
				try
				{
					// Any text that is not a whole number raises FormatException, which is not
					// caught here. Only a missing node falls back to the default of 250.
					return Convert.ToInt32(userConfigurationRootNode.SubNodes["Teselation3D"].Value);
				}
				catch (ArchiveFormatException)
				{
					// A missing node defaults to 250.
					CreateDefaultNode("Teselation3D", "250");
					// Convert.ToInt16("250") yields 250, which is widened to int and matches the
					// stored default text.
					return Convert.ToInt16("250");
				}
			}
			set
			{
				// The stored key is spelled "Teselation3D", as the getter reads it, so settings
				// already saved under that name stay readable.
				try
				{
					userConfigurationRootNode.SubNodes["Teselation3D"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("Teselation3D", "250");
					userConfigurationRootNode.SubNodes["Teselation3D"].Value = value.ToString();
				}
			}
		}
		[SettingsType(PriteZaSettingsType.Internal)]
		public HighlightSelectionStyles HighlightSelectionStyle
		{
			get
			{
				try
				{
					// Enum.TryParse also accepts numeric text, so a stored "2" yields value 2
					// whether or not a member has that number.
					HighlightSelectionStyles result;
					// Parsing ignores case, and an unrecognised name falls back to Lines. In that
					// case the stored text is left unchanged.
					return (HighlightSelectionStyles)(Enum.TryParse<HighlightSelectionStyles>(userConfigurationRootNode.SubNodes["highlight-selection-style"].Value, true, out result) ? result : HighlightSelectionStyles.Lines);
				}
				catch (ArchiveFormatException)
				{
					// The default is stored by name, the same form the setter writes through
					// value.ToString().
					CreateDefaultNode("highlight-selection-style", HighlightSelectionStyles.Lines.ToString());
					return HighlightSelectionStyles.Lines;
				}
			}
			set
			{
				try
				{
					// A value with no named member is written as its number, which the getter's
					// TryParse still reads back.
					userConfigurationRootNode.SubNodes["highlight-selection-style"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					// When the node is missing, it is created directly with the new value, so no
					// second write is needed.
					CreateDefaultNode("highlight-selection-style", value.ToString());
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Internal)]
		public int RenderingMode
		{
			get
			{
				try
				{
					int result;
					// The value is parsed with the current culture but written with
					// InvariantCulture. Any text that fails to parse yields mode 1 without
					// rewriting the node.
					return int.TryParse(userConfigurationRootNode.SubNodes["RenderingMode"].Value, out result) ? result : 1;
				}
				catch (ArchiveFormatException)
				{
					// The default mode 1 is written as the text "1", the same form the setter
					// writes.
					CreateDefaultNode("RenderingMode", 1.ToString(System.Globalization.CultureInfo.InvariantCulture));
					return 1;
				}
			}
			set
			{
				// Reading the getter first also ensures the node exists, because the getter
				// creates it when it is missing. The direct indexer write below relies on that.
				int oldValue = RenderingMode;
				// This write has no catch for ArchiveFormatException, unlike the other setters, so
				// it depends on the getter call above having created the node.
				userConfigurationRootNode.SubNodes["RenderingMode"].Value = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				if (oldValue != value)
				{
					// The event compares numbers, not stored text. If the node holds unparseable
					// text, the getter reports 1, so setting 1 rewrites the node to "1" but raises
					// no event.
					Get.PritezaSettings.InvokeSettingChanged("RenderingMode", oldValue, value);
				}
			}
		}

	    [SettingsType(PriteZaSettingsType.Internal)]
	    public int NextRenderingMode
	    {
	        get
	        {
	            try
	            {
	                int result;
	                // -1 is returned both when the node is missing and when its text is not an
	                // integer.
	                return int.TryParse(userConfigurationRootNode.SubNodes["NextRenderingMode"].Value, out result) ? result : -1;
	            }
	            catch (ArchiveFormatException)
	            {
	                var defValue = -1;
	                // -1 is written as "-1" with the invariant culture, and the int.TryParse above
	                // reads it back as -1.
	                CreateDefaultNode("NextRenderingMode", defValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
	                return defValue;
	            }
	        }
	        set
	        {
	            try
	            {
	                // No change event is raised here, unlike RenderingMode, and the old value is
	                // not read first.
	                userConfigurationRootNode.SubNodes["NextRenderingMode"].Value = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
	            }
	            catch (ArchiveFormatException)
	            {
	                // When the node is missing, it is created with the requested value rather than
	                // -1, so the write is not lost.
	                CreateDefaultNode("NextRenderingMode", value.ToString(System.Globalization.CultureInfo.InvariantCulture));
	            }
	        }
	    }

	    /// <summary>
	    /// This flag is marked CurrentSelection rather than Settings. A missing or unparseable
	    /// value means the message is shown.
	    /// </summary>
	    [SettingsType(PriteZaSettingsType.CurrentSelection)]
	    public bool ShowMessageAboutLowDiskSpaceInPhototuning
	    {
	        get
	        {
	            try
	            {
	                bool result;
	                // bool.TryParse accepts "True" or "false" in any case, with surrounding white
	                // space. Any other text, including an empty string, yields true and leaves the
	                // node unchanged.
	                return bool.TryParse(userConfigurationRootNode.SubNodes[KEY_SHOW_MESSAGE_ABOUT_LOW_DISK_SPACE].Value, out result)
	                    ? result
	                    : true;
	            }
	            catch (ArchiveFormatException)
	            {
	                // Boolean.ToString gives "True" whatever format provider is passed, so the
	                // stored default is "True".
	                CreateDefaultNode(KEY_SHOW_MESSAGE_ABOUT_LOW_DISK_SPACE, true.ToString(System.Globalization.CultureInfo.InvariantCulture));
	                return true;
	            }
	        }
	        set
	        {
	            try
	            {
	                userConfigurationRootNode.SubNodes[KEY_SHOW_MESSAGE_ABOUT_LOW_DISK_SPACE].Value = value.ToString(System.Globalization.CultureInfo.InvariantCulture);

	            }
	            catch (ArchiveFormatException)
	            {
	                // The requested value becomes the initial entry, so a later read returns it
	                // rather than true.
	                CreateDefaultNode(KEY_SHOW_MESSAGE_ABOUT_LOW_DISK_SPACE, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
	            }
	        }
	    }

		// PT Preview Rendering State
	    [SettingsType(PriteZaSettingsType.CurrentSelection)]
        public bool PhotoTuningPreviewDefaultStateRendering
        {
	        get
	        {
	            try
	            {
	                bool result;
	                // Missing or unparseable text yields false here, the opposite of the
	                // low-disk-space flag's fallback of true.
	                return bool.TryParse(userConfigurationRootNode.SubNodes[KEY_PT_PREVIEW_STATE].Value, out result)
	                    ? result
	                    : false;
	            }
	            catch (ArchiveFormatException)
	            {
	                // The default is stored as "False", which bool.TryParse in the getter reads
	                // back as false.
	                CreateDefaultNode(KEY_PT_PREVIEW_STATE, false.ToString(System.Globalization.CultureInfo.InvariantCulture));
	                return false;
	            }
	        }
	        set
	        {
	            try
	            {
	                userConfigurationRootNode.SubNodes[KEY_PT_PREVIEW_STATE].Value = value.ToString(System.Globalization.CultureInfo.InvariantCulture);

	            }
	            catch (ArchiveFormatException)
	            {
	                // The requested value becomes the initial entry, so no second write through
	                // the indexer is needed.
	                CreateDefaultNode(KEY_PT_PREVIEW_STATE, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
	            }
	        }
        }

		// PT Fur Rendering Enable Or Disable
	    [SettingsType(PriteZaSettingsType.Internal)]
	    public bool PhotoTuningEnablePreviewFurRendering
	    {
		    // A missing or unparseable value leaves fur rendering in the preview disabled.
		    get
		    {
			    try
			    {
				    bool result;
				    // Only text that parses as true enables fur rendering. "yes", "1" and an empty
				    // string all give false.
				    return bool.TryParse(userConfigurationRootNode.SubNodes[KEY_PT_FUR_RENDERING].Value, out result)
					    ? result
					    : false;
			    }
			    catch (ArchiveFormatException)
			    {
				    // The default is written as "False" and the getter returns false directly,
				    // without parsing it back.
				    CreateDefaultNode(KEY_PT_FUR_RENDERING, false.ToString(System.Globalization.CultureInfo.InvariantCulture));
				    return false;
			    }
		    }
		    set
		    {
			    try
			    {
				    // The value is written with InvariantCulture, and bool.TryParse reads it back
				    // regardless of the UI culture.
				    userConfigurationRootNode.SubNodes[KEY_PT_FUR_RENDERING].Value = value.ToString(System.Globalization.CultureInfo.InvariantCulture);

			    }
			    catch (ArchiveFormatException)
			    {
				    // The requested value becomes the initial entry, so a later read returns it
				    // rather than false.
				    CreateDefaultNode(KEY_PT_FUR_RENDERING, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			    }
		    }
	    }
	}
}
