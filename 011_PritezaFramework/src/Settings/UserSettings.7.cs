using Gma.System.MouseKeyHook;
using System;
using System.CodeDom.Compiler;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using Priteza.Framework.Archive;
using Priteza.Framework.Utilities.MathC;
using Priteza.Geometry.Points;
using Priteza.Utilities.Logging;
using Priteza.Utilities.Messaging;

namespace Priteza.Framework.Settings
{
	public partial class UserSettings
	{
		/// <summary>
		/// Every size property keeps two independent nodes: a metric key and an "_I" key used when
		/// IsHistorycalUnitsUsed() is true. Switching units never overwrites the other system's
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
				double result;
				// The historical branch returns early. The metric node is neither read nor created
				// while historical units are on.
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						result = Convert.ToDouble(fgr.SubNodes["BlockThickness_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("BlockThickness_I", fpb);
						result = Convert.ToDouble(fpb);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(fgr.SubNodes["BlockThickness"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 200. It is written as text and then parsed back, so
					// the stored form and the returned value match.
					CreateSettingsTree("BlockThickness", "200");
					result = Convert.ToDouble("200");
					return result;
				}
			}
			// The setter mirrors the getter. If the node is missing, it is first created with the
			// default and then overwritten with the given value.
			set
			{
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						// The return keeps the historical write from falling through to the metric
						// key.
						fgr.SubNodes["BlockThickness_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("BlockThickness_I", fpb);
						fgr.SubNodes["BlockThickness_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					fgr.SubNodes["BlockThickness"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("BlockThickness", "200");
					fgr.SubNodes["BlockThickness"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double BlockHeight
		{
			get
			{
				double result;
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						result = Convert.ToDouble(fgr.SubNodes["BlockHeight_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("BlockHeight_I", fpe);
						result = Convert.ToDouble(fpe);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(fgr.SubNodes["BlockHeight"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default height is 1200.
					CreateSettingsTree("BlockHeight", "1200");
					result = Convert.ToDouble("1200");
					return result;
				}
			}
			set
			{
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						fgr.SubNodes["BlockHeight_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("BlockHeight_I", fpe);
						fgr.SubNodes["BlockHeight_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					fgr.SubNodes["BlockHeight"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("BlockHeight", "1200");
					fgr.SubNodes["BlockHeight"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double CornerWidth
		{
			get
			{
				double result;
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						result = Convert.ToDouble(fgr.SubNodes["CornerWidth_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("CornerWidth_I", fph);
						result = Convert.ToDouble(fph);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(fgr.SubNodes["CornerWidth"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default width is 450.
					CreateSettingsTree("CornerWidth", "450");
					result = Convert.ToDouble("450");
					return result;
				}
			}
			set
			{
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						fgr.SubNodes["CornerWidth_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("CornerWidth_I", fph);
						fgr.SubNodes["CornerWidth_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					fgr.SubNodes["CornerWidth"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("CornerWidth", "450");
					fgr.SubNodes["CornerWidth"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double CornerThickness
		{
			get
			{
				double result;
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						result = Convert.ToDouble(fgr.SubNodes["CornerThickness_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("CornerThickness_I", fpj);
						result = Convert.ToDouble(fpj);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(fgr.SubNodes["CornerThickness"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default thickness is 450, the same as CornerWidth.
					CreateSettingsTree("CornerThickness", "450");
					result = Convert.ToDouble("450");
					return result;
				}
			}
			set
			{
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						fgr.SubNodes["CornerThickness_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("CornerThickness_I", fpj);
						fgr.SubNodes["CornerThickness_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					fgr.SubNodes["CornerThickness"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("CornerThickness", "450");
					fgr.SubNodes["CornerThickness"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double CornerHeight
		{
			get
			{
				double result;
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						result = Convert.ToDouble(fgr.SubNodes["CornerHeight_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("CornerHeight_I", fpn);
						result = Convert.ToDouble(fpn);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(fgr.SubNodes["CornerHeight"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default height is 1200.
					CreateSettingsTree("CornerHeight", "1200");
					result = Convert.ToDouble("1200");
					return result;
				}
			}
			set
			{
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						fgr.SubNodes["CornerHeight_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("CornerHeight_I", fpn);
						fgr.SubNodes["CornerHeight_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					fgr.SubNodes["CornerHeight"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("CornerHeight", "1200");
					fgr.SubNodes["CornerHeight"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double ColumnWidth
		{
			get
			{
				double result;
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						result = Convert.ToDouble(fgr.SubNodes["ColumnWidth_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("ColumnWidth_I", fpr);
						result = Convert.ToDouble(fpr);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(fgr.SubNodes["ColumnWidth"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 250.
					CreateSettingsTree("ColumnWidth", "250");
					result = Convert.ToDouble("250");
					return result;
				}
			}
			set
			{
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						fgr.SubNodes["ColumnWidth_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("ColumnWidth_I", fpr);
						fgr.SubNodes["ColumnWidth_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					fgr.SubNodes["ColumnWidth"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("ColumnWidth", "250");
					fgr.SubNodes["ColumnWidth"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double ColumnThickness
		{
			get
			{
				double result;
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						result = Convert.ToDouble(fgr.SubNodes["ColumnThickness_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("ColumnThickness_I", fpu);
						result = Convert.ToDouble(fpu);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(fgr.SubNodes["ColumnThickness"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 250.
					CreateSettingsTree("ColumnThickness", "250");
					result = Convert.ToDouble("250");
					return result;
				}
			}
			set
			{
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						fgr.SubNodes["ColumnThickness_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("ColumnThickness_I", fpu);
						fgr.SubNodes["ColumnThickness_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					fgr.SubNodes["ColumnThickness"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("ColumnThickness", "250");
					fgr.SubNodes["ColumnThickness"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double ColumnHeight
		{
			get
			{
				double result;
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						result = Convert.ToDouble(fgr.SubNodes["ColumnHeight_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("ColumnHeight_I", RhtZ5RhtZ5);
						result = Convert.ToDouble(RhtZ5RhtZ5);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(fgr.SubNodes["ColumnHeight"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 2500.
					CreateSettingsTree("ColumnHeight", "2500");
					result = Convert.ToDouble("2500");
					return result;
				}
			}
			set
			{
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						fgr.SubNodes["ColumnHeight_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("ColumnHeight_I", RhtZ5RhtZ5);
						fgr.SubNodes["ColumnHeight_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					fgr.SubNodes["ColumnHeight"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("ColumnHeight", "2500");
					fgr.SubNodes["ColumnHeight"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double PipeShaftWidth
		{
			get
			{
				double result;
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						// In historical units this property reads and writes the node
						// "BlockWidth_I", not a "PipeShaftWidth_I" node. Values already saved
						// under that key depend on the name staying as it is.
						result = Convert.ToDouble(fgr.SubNodes["BlockWidth_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						// The historical default is 508 and the metric default is 500, so the two
						// unit systems start from different numbers.
						CreateSettingsTree("BlockWidth_I", "508");
						result = Convert.ToDouble("508");
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(fgr.SubNodes["PipeShaftWidth"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("PipeShaftWidth", "500");
					result = Convert.ToDouble("500");
					return result;
				}
			}
			set
			{
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						fgr.SubNodes["BlockWidth_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("BlockWidth_I", "508");
						fgr.SubNodes["BlockWidth_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					fgr.SubNodes["PipeShaftWidth"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("PipeShaftWidth", "500");
					fgr.SubNodes["PipeShaftWidth"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double PipeShaftThickness
		{
			get
			{
				double result;
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						result = Convert.ToDouble(fgr.SubNodes["PipeShaftThickness_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("PipeShaftThickness_I", HdfljZHdfljZ);
						result = Convert.ToDouble(HdfljZHdfljZ);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(fgr.SubNodes["PipeShaftThickness"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 300.
					CreateSettingsTree("PipeShaftThickness", "300");
					result = Convert.ToDouble("300");
					return result;
				}
			}
			set
			{
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						fgr.SubNodes["PipeShaftThickness_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("PipeShaftThickness_I", HdfljZHdfljZ);
						fgr.SubNodes["PipeShaftThickness_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					fgr.SubNodes["PipeShaftThickness"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("PipeShaftThickness", "300");
					fgr.SubNodes["PipeShaftThickness"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double PipeShaftSideThickness
		{
			get
			{
				double result;
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						result = Convert.ToDouble(fgr.SubNodes["PipeShaftSideThickness_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("PipeShaftSideThickness_I", ETshpZETshpZ);
						result = Convert.ToDouble(ETshpZETshpZ);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(fgr.SubNodes["PipeShaftSideThickness"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 100.
					CreateSettingsTree("PipeShaftSideThickness", "100");
					result = Convert.ToDouble("100");
					return result;
				}
			}
			set
			{
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						fgr.SubNodes["PipeShaftSideThickness_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("PipeShaftSideThickness_I", ETshpZETshpZ);
						fgr.SubNodes["PipeShaftSideThickness_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					fgr.SubNodes["PipeShaftSideThickness"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("PipeShaftSideThickness", "100");
					fgr.SubNodes["PipeShaftSideThickness"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double FreeMuralHeight
		{
			get
			{
				double result;
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						result = Convert.ToDouble(fgr.SubNodes["FreeMuralHeight_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("FreeMuralHeight_I", EKdF8EKdF8);
						result = Convert.ToDouble(EKdF8EKdF8);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(fgr.SubNodes["FreeMuralHeight"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 200.
					CreateSettingsTree("FreeMuralHeight", "200");
					result = Convert.ToDouble("200");
					return result;
				}
			}
			set
			{
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						fgr.SubNodes["FreeMuralHeight_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("FreeMuralHeight_I", EKdF8EKdF8);
						fgr.SubNodes["FreeMuralHeight_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					fgr.SubNodes["FreeMuralHeight"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("FreeMuralHeight", "200");
					fgr.SubNodes["FreeMuralHeight"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double CountertopWidth
		{
			get
			{
				double result;
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						// The historical-units key is spelled "CounertopWidth_I", and the setter
						// uses the same spelling. Changing it in only one place would split reads
						// from writes.
						result = Convert.ToDouble(fgr.SubNodes["CounertopWidth_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						// The historical default is 1016 and the metric default is 1000.
						CreateSettingsTree("CounertopWidth_I", "1016");
						result = Convert.ToDouble("1016");
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(fgr.SubNodes["CountertopWidth"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("CountertopWidth", "1000");
					result = Convert.ToDouble("1000");
					return result;
				}
			}
			set
			{
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						fgr.SubNodes["CounertopWidth_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("CounertopWidth_I", "1016");
						fgr.SubNodes["CounertopWidth_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					fgr.SubNodes["CountertopWidth"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("CountertopWidth", "1000");
					fgr.SubNodes["CountertopWidth"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double CountertopThickness
		{
			get
			{
				double result;
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						result = Convert.ToDouble(fgr.SubNodes["CountertopThickness_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("CountertopThickness_I", izpOIZizpOIZ);
						result = Convert.ToDouble(izpOIZizpOIZ);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(fgr.SubNodes["CountertopThickness"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 600.
					CreateSettingsTree("CountertopThickness", "600");
					result = Convert.ToDouble("600");
					return result;
				}
			}
			set
			{
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						fgr.SubNodes["CountertopThickness_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("CountertopThickness_I", izpOIZizpOIZ);
						fgr.SubNodes["CountertopThickness_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					fgr.SubNodes["CountertopThickness"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("CountertopThickness", "600");
					fgr.SubNodes["CountertopThickness"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double CountertopHeight
		{
			get
			{
				double result;
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						result = Convert.ToDouble(fgr.SubNodes["CountertopHeight_I"].Value);
						return result;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("CountertopHeight_I", fqm);
						result = Convert.ToDouble(fqm);
						return result;
					}
				}
				try
				{
					result = Convert.ToDouble(fgr.SubNodes["CountertopHeight"].Value);
					return result;
				}
				catch (ArchiveFormatException)
				{
					// The metric default is 15.
					CreateSettingsTree("CountertopHeight", "15");
					result = Convert.ToDouble("15");
					return result;
				}
			}
			set
			{
				if (IsHistorycalUnitsUsed())
				{
					try
					{
						fgr.SubNodes["CountertopHeight_I"].Value = value.ToString();
						return;
					}
					catch (ArchiveFormatException)
					{
						CreateSettingsTree("CountertopHeight_I", fqm);
						fgr.SubNodes["CountertopHeight_I"].Value = value.ToString();
						return;
					}
				}
				try
				{
					fgr.SubNodes["CountertopHeight"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("CountertopHeight", "15");
					fgr.SubNodes["CountertopHeight"].Value = value.ToString();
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
					return Convert.ToBoolean(fgr.SubNodes["IsFreeDividerMode"].Value);
				}
				catch (ArchiveFormatException)
				{
					// A missing node defaults to true.
					CreateSettingsTree("IsFreeDividerMode", true.ToString());
					return true;
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["IsFreeDividerMode"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("IsFreeDividerMode", true.ToString());
					fgr.SubNodes["IsFreeDividerMode"].Value = value.ToString();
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
					return Convert.ToBoolean(fgr.SubNodes["ContiniousLoop"].Value);
				}
				catch (ArchiveFormatException)
				{
					// A missing node defaults to true, so the animation loops until it is switched
					// off.
					CreateSettingsTree("ContiniousLoop", "true");
					return Convert.ToBoolean("true");
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["ContiniousLoop"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("ContiniousLoop", "true");
					fgr.SubNodes["ContiniousLoop"].Value = value.ToString();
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
					return Convert.ToUInt16(fgr.SubNodes["AnimationSpeed"].Value);
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("AnimationSpeed", "3");
					return Convert.ToInt16("3");
				}
			}
			set
			{
				// The old value is read first, through the getter, so the change event can report
				// it. A node that does not exist yet is created with "3" as a side effect.
				int value2 = AnimationSpeed;
				try
				{
					fgr.SubNodes["AnimationSpeed"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("AnimationSpeed", "3");
					fgr.SubNodes["AnimationSpeed"].Value = value.ToString();
				}
				// The change event fires only when the value actually differs, so assigning the
				// current speed again stays silent.
				if (value2 != value)
				{
					Get.PritezaSettings.InvokeSettingChanged("AnimationSpeed", value2, value);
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
					return Convert.ToInt32(fgr.SubNodes["Teselation3D"].Value);
				}
				catch (ArchiveFormatException)
				{
					// A missing node defaults to 250.
					CreateSettingsTree("Teselation3D", "250");
					return Convert.ToInt16("250");
				}
			}
			set
			{
				// The stored key is spelled "Teselation3D", as the getter reads it, so settings
				// already saved under that name stay readable.
				try
				{
					fgr.SubNodes["Teselation3D"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("Teselation3D", "250");
					fgr.SubNodes["Teselation3D"].Value = value.ToString();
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
					HighlightSelectionStyles result;
					// Parsing ignores case, and an unrecognised name falls back to Lines. In that
					// case the stored text is left unchanged.
					return (HighlightSelectionStyles)(Enum.TryParse<HighlightSelectionStyles>(fgr.SubNodes["highlight-selection-style"].Value, true, out result) ? result : HighlightSelectionStyles.Lines);
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("highlight-selection-style", HighlightSelectionStyles.Lines.ToString());
					return HighlightSelectionStyles.Lines;
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["highlight-selection-style"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					// When the node is missing, it is created directly with the new value, so no
					// second write is needed.
					CreateSettingsTree("highlight-selection-style", value.ToString());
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
					return int.TryParse(fgr.SubNodes["RenderingMode"].Value, out result) ? result : 1;
				}
				catch (ArchiveFormatException)
				{
					CreateSettingsTree("RenderingMode", 1.ToString(System.Globalization.CultureInfo.InvariantCulture));
					return 1;
				}
			}
			set
			{
				// Reading the getter first also ensures the node exists, because the getter
				// creates it when it is missing. The direct indexer write below relies on that.
				int value2 = RenderingMode;
				fgr.SubNodes["RenderingMode"].Value = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				if (value2 != value)
				{
					Get.PritezaSettings.InvokeSettingChanged("RenderingMode", value2, value);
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
	                return int.TryParse(fgr.SubNodes["NextRenderingMode"].Value, out result) ? result : -1;
	            }
	            catch (ArchiveFormatException)
	            {
	                var defValue = -1;
	                CreateSettingsTree("NextRenderingMode", defValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
	                return defValue;
	            }
	        }
	        set
	        {
	            try
	            {
	                fgr.SubNodes["NextRenderingMode"].Value = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
	            }
	            catch (ArchiveFormatException)
	            {
	                var defValue = -1;
	                CreateSettingsTree("NextRenderingMode", defValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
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
	                return bool.TryParse(fgr.SubNodes[KEY_SHOW_MESSAGE_ABOUT_LOW_DISK_SPACE].Value, out result)
	                    ? result
	                    : true;
	            }
	            catch (ArchiveFormatException)
	            {
	                CreateSettingsTree(KEY_SHOW_MESSAGE_ABOUT_LOW_DISK_SPACE, true.ToString(System.Globalization.CultureInfo.InvariantCulture));
	                return true;
	            }
	        }
	        set
	        {
	            try
	            {
	                fgr.SubNodes[KEY_SHOW_MESSAGE_ABOUT_LOW_DISK_SPACE].Value = value.ToString(System.Globalization.CultureInfo.InvariantCulture);

	            }
	            catch (ArchiveFormatException)
	            {
	                CreateSettingsTree(KEY_SHOW_MESSAGE_ABOUT_LOW_DISK_SPACE, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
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
	                return bool.TryParse(fgr.SubNodes[KEY_PT_PREVIEW_STATE].Value, out result)
	                    ? result
	                    : false;
	            }
	            catch (ArchiveFormatException)
	            {
	                CreateSettingsTree(KEY_PT_PREVIEW_STATE, false.ToString(System.Globalization.CultureInfo.InvariantCulture));
	                return false;
	            }
	        }
	        set
	        {
	            try
	            {
	                fgr.SubNodes[KEY_PT_PREVIEW_STATE].Value = value.ToString(System.Globalization.CultureInfo.InvariantCulture);

	            }
	            catch (ArchiveFormatException)
	            {
	                CreateSettingsTree(KEY_PT_PREVIEW_STATE, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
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
				    return bool.TryParse(fgr.SubNodes[KEY_PT_FUR_RENDERING].Value, out result)
					    ? result
					    : false;
			    }
			    catch (ArchiveFormatException)
			    {
				    CreateSettingsTree(KEY_PT_FUR_RENDERING, false.ToString(System.Globalization.CultureInfo.InvariantCulture));
				    return false;
			    }
		    }
		    set
		    {
			    try
			    {
				    // The value is written with InvariantCulture, and bool.TryParse reads it back
				    // regardless of the UI culture.
				    fgr.SubNodes[KEY_PT_FUR_RENDERING].Value = value.ToString(System.Globalization.CultureInfo.InvariantCulture);

			    }
			    catch (ArchiveFormatException)
			    {
				    CreateSettingsTree(KEY_PT_FUR_RENDERING, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			    }
		    }
	    }
	}
}
