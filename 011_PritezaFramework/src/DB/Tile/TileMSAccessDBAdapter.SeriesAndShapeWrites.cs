/*
 * Writes and reads tile catalogue records in an Access database through OLE DB: brands, series,
 * series groups, colours, formats, 3D profiles, translations, shapes, price groups, tile-set links
 * and tiles. Each method creates a command from the shared this.connection, builds SQL by joining
 * table and field names from Table, Field and TableDotField with the values, runs it, and calls
 * CloseConnection in finally. Most methods go on only when TryOpenConnection(true) succeeds, but
 * AppendTileColor and the readers ignore its result. Text values are written as quoted literals
 * with each single quote doubled. Series dates go in as positional OleDbParameters, while series
 * group dates are written as text from FormatDate. Error handling differs from method to method:
 * some wrap OleDbException in TileDBException, some swallow every failure and return 0 or -1, and
 * the readers report the error and return null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using Priteza.Datamodel;
using Priteza.Datamodel.Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Diagnostics;
namespace Priteza.Framework.DB.Tile
{
    public partial class TileMSAccessDBAdapter : DatabaseEncoder, ITileDBAdapter
	{
		/// <summary>
		/// Sets IsActual and HasImages of one brand to the same flag in a single statement, so both
		/// columns always end up with the same value.
		/// </summary>
		public int HideUnhideBrand(Brand brand, string boolConstant)
		{
			// Stays 0 when the connection does not open, so 0 means either that nothing was
			// attempted or that no brand had this ID.
			int result = 0;
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					// The flag is written unquoted into the SQL for both columns, so it must
					// already be a literal Access accepts (for example True or False). Returns the
					// rows changed, or -1 after reporting a database error.
					dbCommand.CommandText = string.Concat(new object[]
					{
						"UPDATE ",
						this.Table("Brand"),
						" SET ",
						this.Field("Brand", "IsActual"),
						"=",
						boolConstant,
						", ",
						this.Field("Brand", "HasImages"),
						"=",
						boolConstant,
						" WHERE ",
						this.Field("Brand", "BrandID"),
						"=",
						brand.BrandID
					});
					// The brand ID is written as a bare number; one matching brand gives a return
					// value of 1.
					result = dbCommand.ExecuteNonQuery();
				}
			}
			catch (OleDbException ex)
			{
				result = -1;
				// This error is reported, not rethrown, unlike most writers in this class; the
				// caller sees only the -1.
				ErrorManager.Report("TileMSDBAdapter::HideUnhideBrand", ex);
			}
			finally
			{
				// Runs on every path, including when TryOpenConnection returned false and when the
				// error was reported.
				this.CloseConnection();
			}
			return result;
		}
		/// <summary>
		/// The join goes from Series through Tile to TileDominantColors, so it finds rows only
		/// while both the series row and its tile rows still exist. Call it before
		/// DeleteTiles(Series) and DeleteSeries(Series).
		/// </summary>
		public void DeleteCustomTileDominantColors(Series seria)
		{
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					// Removes the dominant colour rows of every tile in the series through the two
					// joins; the tiles and the series themselves stay.
					dbCommand.CommandText = string.Concat(new object[]
					{
						"DELETE ",
						this.Table("TileDominantColors"),
						".* FROM (",
						this.Table("Series"),
						" INNER JOIN ",
						this.Table("Tile"),
						" ON ",
						this.TableDotField("Series.SeriesID"),
						"=",
						this.TableDotField("Tile.SeriesID"),
						") INNER JOIN ",
						this.Table("TileDominantColors"),
						" ON ",
						this.TableDotField("Tile.TileID"),
						"=",
						this.TableDotField("TileDominantColors.TileID"),
						" WHERE ",
						this.TableDotField("Series.SeriesID"),
						"=",
						seria.SeriesID
					});
					// The number of deleted rows is discarded; the caller gets no count.
					dbCommand.ExecuteNonQuery();
				}
			}
			catch (OleDbException ex)
			{
				// Database errors become TileDBException; when the connection does not open, the
				// method returns quietly having deleted nothing.
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
		}
		/// <summary>
		/// Inserts the series under the SeriesID it already carries; unlike AppendSeriesGroup, no
		/// ID is generated here. It returns 1 for the inserted row, -1 for any failure inside the
		/// inner block, and 0 when the connection does not open.
		/// </summary>
		public int AppendSeries(Series seria)
		{
			int result = 0;
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					try
					{
						// A series without a group is stored with group ID 0.
						uint seriesGroupID = (seria.SeriesGroup != null) ? seria.SeriesGroup.SeriesGroupID : 0u;
						// Dates go in as OLE DB parameters, which are matched by position, not by
						// name; the order the parameters are added must match the order of their
						// markers in the text below.
						OleDbParameter newDateParameter = new OleDbParameter("@NewDate", OleDbType.Date)
						{
							Value = seria.NewDate
						};
						dbCommand.Parameters.Add(newDateParameter);
						OleDbParameter deleteDateParameter = new OleDbParameter("@DeleteDate", OleDbType.Date)
						{
							Value = seria.DeleteDate
						};
						dbCommand.Parameters.Add(deleteDateParameter);
						// When a parameter object is concatenated, its ToString is inserted, and
						// that is its parameter name, so the text holds @NewDate and @DeleteDate
						// at those places. Actual and IsNew become True or False, which Access
						// takes as boolean literals. For example, a series with Actual true and
						// IsNew false ends with "..., True,False)".
						dbCommand.CommandText = string.Concat(new object[]
						{
							"INSERT INTO ",
							this.Table("Series"),
							"(",
							this.Field("Series", "SeriesID"),
							",",
							this.Field("Series", "BrandID"),
							",",
							this.Field("Series", "SeriesGroupID"),
							",",
							this.Field("Series", "FolderName"),
							",",
							this.Field("Series", "Name"),
							",",
							this.Field("Series", "Description"),
							",",
							this.Field("Series", "NewDate"),
							",",
							this.Field("Series", "DeleteDate"),
							",",
							this.Field("Series", "IsActual"),
							",",
							this.Field("Series", "IsNew"),
							") VALUES ( ",
							seria.SeriesID,
							",",
							seria.Brand.BrandID,
							",",
							seriesGroupID,
							",'",
							seria.FolderName.Replace("'", "''"),
							"','",
							seria.Name.Replace("'", "''"),
							"','",
							seria.Description.Replace("'", "''"),
							"', ",
							newDateParameter,
							", ",
							deleteDateParameter,
							", ",
							seria.Actual.ToString(),
							",",
							seria.IsNew.ToString(),
							")"
						});
						// Holds 1 when the row is inserted.
						result = dbCommand.ExecuteNonQuery();
					}
					catch
					{
						// This catch takes every exception, not just database ones. A null Brand,
						// FolderName, Name or Description throws NullReferenceException while the
						// text is built, and that also ends as -1.
						result = -1;
					}
				}
			}
			catch (OleDbException ex)
			{
				// Because the inner catch takes everything, this handler only sees OleDbExceptions
				// raised by opening the connection or creating the command.
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
			return result;
		}
		/// <summary>
		/// Inserts a new series group under a freshly generated ID and returns the number of rows
		/// inserted. Only OleDbException is wrapped. A null Name, Description or Brand throws
		/// NullReferenceException, which passes out unwrapped after the connection is closed.
		/// </summary>
		public int AppendSeriesGroup(SeriesGroup seriesGroup)
		{
			int result = 0;
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					// The new ID is taken before the insert and written back to the group only
					// after ExecuteNonQuery returns, so a failed insert leaves the group's ID
					// unchanged.
					uint newID = this.GetNewID(seriesGroup);
					uint infoID = 0u;
					// A group without info is stored with InfoID 0.
					if (seriesGroup.Info != null)
					{
						infoID = seriesGroup.Info.InfoID;
					}
					// NewDate and DeleteDate are written as quoted text produced by FormatDate,
					// not as parameters, so the column's parsing of that text decides the stored
					// date.
					dbCommand.CommandText = string.Concat(new object[]
					{
						"INSERT INTO ",
						this.Table("SeriesGroup"),
						"(",
						this.Field("SeriesGroup", "SeriesGroupID"),
						",",
						this.Field("SeriesGroup", "Name"),
						",",
						this.Field("SeriesGroup", "Description"),
						",",
						this.Field("SeriesGroup", "BrandID"),
						",",
						this.Field("SeriesGroup", "isActual"),
						",",
						this.Field("SeriesGroup", "InfoID"),
						",",
						this.Field("SeriesGroup", "NewDate"),
						",",
						this.Field("SeriesGroup", "DeleteDate"),
						") VALUES ( ",
						newID,
						",'",
						seriesGroup.Name.Replace("'", "''"),
						"','",
						seriesGroup.Description.Replace("'", "''"),
						"',",
						seriesGroup.Brand.BrandID,
						",",
						seriesGroup.Actual.ToString(),
						",",
						infoID,
						",'",
						this.FormatDate(seriesGroup.NewDate),
						"','",
						this.FormatDate(seriesGroup.DeleteDate),
						"' )"
					});
					// If this throws, the SetSeriesGroupID call below is skipped.
					result = dbCommand.ExecuteNonQuery();
					seriesGroup.SetSeriesGroupID(newID);
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
			return result;
		}
		/// <summary>
		/// Returns 1 when the row is inserted and 0 on any failure, because the inner catch
		/// swallows every exception. WordID is derived as 300 plus the colour ID; for example,
		/// colour 7 gets word 307. The addition is on uint in an unchecked context, so it wraps for
		/// IDs above 4294966995.
		/// </summary>
		public int AppendTileColor(TileColor tileColor)
		{
			int result = 0;
			try
			{
				// The result of OpenDb is ignored here, unlike most methods in this class;
				// CreateCommand runs even if opening failed.
				this.TryOpenConnection(true);
				DbCommand dbCommand = this.connection.CreateCommand();
				try
				{
					// Missing texture text is stored as an empty string rather than NULL.
					string texture = "";
					string textureDescription = "";
					if (!string.IsNullOrEmpty(tileColor.Texture))
					{
						texture = tileColor.Texture.Replace("'", "''");
					}
					if (!string.IsNullOrEmpty(tileColor.TextureDescription))
					{
						textureDescription = tileColor.TextureDescription.Replace("'", "''");
					}
					// Name is not checked for null; a null name throws inside the inner try and is
					// swallowed like any other failure, so the method returns 0.
					dbCommand.CommandText = string.Concat(new object[]
					{
						"INSERT INTO ",
						this.Table("TileColor"),
						"(",
						this.Field("TileColor", "TileColorID"),
						",",
						this.Field("TileColor", "WordID"),
						",",
						this.Field("TileColor", "Name"),
						",",
						this.Field("TileColor", "Texture"),
						",",
						this.Field("TileColor", "TextureDescription"),
						") VALUES ( ",
						tileColor.TileColorID,
						",",
						Convert.ToString(300u + tileColor.TileColorID),
						",'",
						tileColor.Name.Replace("'", "''"),
						"','",
						texture,
						"','",
						textureDescription,
						"')"
					});
					// Gives 1 when the insert succeeds; because failures are swallowed, the caller
					// must test for 0 to detect them.
					result = dbCommand.ExecuteNonQuery();
				}
				catch
				{
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
			return result;
		}
		/// <summary>
		/// Inserts a format row and reports nothing. Every failure inside the inner try, including
		/// a duplicate ID or a null Name, is swallowed. Width and Height are written inside quotes,
		/// like the text values.
		/// </summary>
		public void AppendFormat(Format format)
		{
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					try
					{
						dbCommand.CommandText = string.Concat(new object[]
						{
							"INSERT INTO ",
							this.Table("Format"),
							" (",
							this.Field("Format", "FormatID"),
							",",
							this.Field("Format", "Name"),
							",",
							this.Field("Format", "Width"),
							",",
							this.Field("Format", "Height"),
							") VALUES ( ",
							format.FormatID,
							",'",
							format.Name.Replace("'", "''"),
							"','",
							format.Width,
							"','",
							format.Height,
							"')"
						});
						dbCommand.ExecuteNonQuery();
					}
					catch
					{
					}
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
		}
		/// <summary>
		/// A null profile returns 0 without touching the connection. Each text field falls back to
		/// an empty string, so null members never throw here. OleDbException from the insert is
		/// wrapped in TileDBException; the outer handler wraps errors from opening the connection.
		/// </summary>
		public int AppendProfile3D(Profile3D profile3D)
		{
			if (profile3D == null)
			{
				return 0;
			}
			int result = 0;
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					try
					{
						// When UseCoding is false, the image column is written as the literal
						// [Image] rather than through Field. The ID is converted with ToString
						// because this Concat takes a string array.
						dbCommand.CommandText = string.Concat(new string[]
						{
							"INSERT INTO ",
							this.Table("Profile3D"),
							" (",
							this.Field("Profile3D", "Profile3DID"),
							",",
							this.Field("Profile3D", "Name"),
							",",
							this.Field("Profile3D", "Data"),
							",",
							this.Field("Profile3D", "Description"),
							",",
							this.UseCoding ? this.Field("Profile3D", "Image") : "[Image]",
							") VALUES ( ",
							profile3D.Profile3DID.ToString(),
							",'",
							(profile3D.Name ?? "").Replace("'", "''"),
							"','",
							(profile3D.Data ?? "").Replace("'", "''"),
							"','",
							(profile3D.Description ?? "").Replace("'", "''"),
							"','",
							(profile3D.ImageFileName ?? "").Replace("'", "''"),
							"')"
						});
						// Holds 1 when the row is inserted.
						result = dbCommand.ExecuteNonQuery();
					}
					catch (OleDbException ex2)
					{
						throw new TileDBException(ex2);
					}
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
			return result;
		}
		/// <summary>
		/// Inserts one translation row and reports nothing. This method wraps the table and field
		/// names in square brackets itself. A null Translated text, or any database error inside
		/// the inner try, is swallowed.
		/// </summary>
		public void AppendTranslation(TileTranslation translation)
		{
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					try
					{
						dbCommand.CommandText = string.Concat(new object[]
						{
							"INSERT INTO [",
							this.Table("translation"),
							"] ([",
							this.Field("translation", "WordID"),
							"],[",
							this.Field("translation", "Translated"),
							"],[",
							this.Field("translation", "LanguageID"),
							"]) VALUES ( ",
							translation.WortID,
							",'",
							translation.Translated.Replace("'", "''"),
							"',",
							translation.LanguageID,
							")"
						});
						dbCommand.ExecuteNonQuery();
					}
					catch
					{
					}
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
		}
		/// <summary>
		/// Returns the shape linked to the tile through Tile.TileShapeID. The result of
		/// TryOpenConnection is ignored here. Only OleDbException is turned into a null result;
		/// other exceptions propagate after the connection is closed.
		/// </summary>
		public TileShape GetTileShape(Priteza.Datamodel.Tiles.Tile tile)
		{
			TileShape result = null;
			try
			{
				this.TryOpenConnection(true);
				DbCommand dbCommand = this.connection.CreateCommand();
				// Joins on the tile's shape ID; if several rows match, the last one read wins, and
				// null is returned when none match.
				dbCommand.CommandText = string.Concat(new object[]
				{
					"SELECT ",
					this.Table("TileShape"),
					".*  FROM ",
					this.Table("TileShape"),
					", ",
					this.Table("Tile"),
					" WHERE ",
					this.Table("TileShape"),
					".",
					this.Field("TileShape", "TileShapeID"),
					" = ",
					this.Table("Tile"),
					".",
					this.Field("Tile", "TileShapeID"),
					" AND ",
					this.Table("Tile"),
					".",
					this.Field("Tile", "TileID"),
					" = ",
					tile.TileID
				});
				// The reader is closed in its own finally before the outer finally closes the
				// connection.
				DbDataReader dataReader = dbCommand.ExecuteReader();
				try
				{
					while (dataReader.Read())
					{
						// Convert.ToString turns a DBNull Data column into an empty string, so
						// Data is never null here.
						result = new TileShape(Convert.ToUInt32(dataReader[this.Field("TileShape", "TileShapeID")]))
						{
							Data = Convert.ToString(dataReader[this.Field("TileShape", "Data")])
						};
					}
				}
				finally
				{
					dataReader.Close();
				}
			}
			catch (OleDbException ex)
			{
				// Read errors are reported and turned into a null result instead of an exception;
				// callers must check for null.
				ErrorManager.Report("TileMSAccessDBAdapter::GetTileShape", "", ex, "", true);
				return null;
			}
			finally
			{
				this.CloseConnection();
			}
			return result;
		}
		/// <summary>
		/// Looks up a shape directly by its ID, with no join. It returns null both when no row
		/// matches and when a database error is reported.
		/// </summary>
		public TileShape GetTileShape(uint tileShapeID)
		{
			TileShape result = null;
			try
			{
				this.TryOpenConnection(true);
				DbCommand dbCommand = this.connection.CreateCommand();
				dbCommand.CommandText = string.Concat(new object[]
				{
					"SELECT ",
					this.Table("TileShape"),
					".*  FROM ",
					this.Table("TileShape"),
					" WHERE ",
					this.Field("TileShape", "TileShapeID"),
					" = ",
					tileShapeID
				});
				DbDataReader dataReader = dbCommand.ExecuteReader();
				try
				{
					while (dataReader.Read())
					{
						// The ID passed in is used directly rather than read back from the row.
						result = new TileShape(tileShapeID)
						{
							Data = Convert.ToString(dataReader[this.Field("TileShape", "Data")])
						};
					}
				}
				finally
				{
					dataReader.Close();
				}
			}
			catch (OleDbException ex)
			{
				ErrorManager.Report("TileMSAccessDBAdapter::GetTileShape", "", ex, "", true);
				return null;
			}
			finally
			{
				this.CloseConnection();
			}
			return result;
		}
		/// <summary>
		/// Loads every shape, one TileShape per row. There is no ORDER BY, so the list comes in
		/// whatever order the database returns the rows.
		/// </summary>
		public List<TileShape> GetTileShapes()
		{
			List<TileShape> shapes = new List<TileShape>();
			try
			{
				this.TryOpenConnection(true);
				DbCommand dbCommand = this.connection.CreateCommand();
				dbCommand.CommandText = "SELECT " + this.Table("TileShape") + ".*  FROM " + this.Table("TileShape");
				DbDataReader dataReader = dbCommand.ExecuteReader();
				try
				{
					while (dataReader.Read())
					{
						shapes.Add(new TileShape(Convert.ToUInt32(dataReader[this.Field("TileShape", "TileShapeID")]))
						{
							Data = Convert.ToString(dataReader[this.Field("TileShape", "Data")])
						});
					}
				}
				finally
				{
					dataReader.Close();
				}
			}
			catch (OleDbException ex)
			{
				// Uses the same report label as the single-shape lookups.
				ErrorManager.Report("TileMSAccessDBAdapter::GetTileShape", "", ex, "", true);
				// Returns null on a read error, but an empty list when the table has no rows.
				return null;
			}
			finally
			{
				this.CloseConnection();
			}
			return shapes;
		}
		/// <summary>
		/// Loads every 3D profile. DBNull columns become empty strings through Convert.ToString.
		/// The image column is always read through Field mapping, whatever UseCoding is, unlike
		/// AppendProfile3D.
		/// </summary>
		public List<Profile3D> GetTileProfile3D()
		{
			List<Profile3D> profiles = new List<Profile3D>();
			try
			{
				this.TryOpenConnection(true);
				DbCommand dbCommand = this.connection.CreateCommand();
				dbCommand.CommandText = "SELECT * FROM " + this.Table("Profile3D");
				DbDataReader dataReader = dbCommand.ExecuteReader();
				try
				{
					while (dataReader.Read())
					{
						profiles.Add(new Profile3D(Convert.ToUInt32(dataReader[this.Field("Profile3D", "Profile3DID")]))
						{
							Name = Convert.ToString(dataReader[this.Field("Profile3D", "Name")]),
							Data = Convert.ToString(dataReader[this.Field("Profile3D", "Data")]),
							Description = Convert.ToString(dataReader[this.Field("Profile3D", "Description")]),
							ImageFileName = Convert.ToString(dataReader[this.Field("Profile3D", "Image")])
						});
					}
				}
				finally
				{
					dataReader.Close();
				}
			}
			catch (OleDbException ex)
			{
				ErrorManager.Report("TileMSAccessDBAdapter::GetProfile3D", "", ex, "", true);
				// Returns null on a read error, an empty list when there are no profiles.
				return null;
			}
			finally
			{
				this.CloseConnection();
			}
			return profiles;
		}
		public int GetMaxTileShapeID()
		{
			// Produces a single value named MaxID. This method does not open the connection
			// itself; AppendTileShape calls it while it holds the connection open.
			string selectCmd = "SELECT Max(" + this.Field("TileShape", "TileShapeID") + ") as MaxID FROM " + this.Table("TileShape");
			// The value from TryGetMaxID is cast to int; the caller casts it back to uint.
			return (int)this.ExtractNewID(selectCmd);
		}
		/// <summary>
		/// Returns the shape's ID after a successful insert, or 0 when the shape is null or no row
		/// was written. Only OleDbException is wrapped, so a null Data throws
		/// NullReferenceException, which passes out unwrapped.
		/// </summary>
		public int AppendTileShape(TileShape tileShape)
		{
			// A null shape writes nothing and returns 0, the same value as an insert that matched
			// no row.
			if (tileShape == null)
			{
				return 0;
			}
			int result = 0;
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					try
					{
						// An ID of 0 means "not yet assigned": the next ID is the current maximum
						// plus one, e.g. a maximum of 41 gives 42. Two writers reading the same
						// maximum would produce the same ID.
						uint tileShapeID = tileShape.TileShapeID;
						if (tileShapeID == 0u)
						{
							// The int from GetMaxTileShapeID is cast back to uint before the
							// increment.
							tileShapeID = (uint)this.GetMaxTileShapeID();
							tileShapeID += 1u;
						}
						dbCommand.CommandText = string.Concat(new object[]
						{
							"INSERT INTO ",
							this.Table("TileShape"),
							" (",
							this.Field("TileShape", "TileShapeID"),
							", ",
							this.Field("TileShape", "Data"),
							") VALUES (",
							tileShapeID,
							", '",
							tileShape.Data.Replace("'", "''"),
							" ')"
						});
						// A non-zero row count is the only success signal used below.
						result = dbCommand.ExecuteNonQuery();
						// On success the return value changes from a row count to the assigned ID,
						// and the ID is written back to the shape so later updates address the
						// same row.
						if (result > 0)
						{
							result = (int)tileShapeID;
							tileShape.TileShapeID = tileShapeID;
						}
					}
					catch (OleDbException ex2)
					{
						throw new TileDBException(ex2);
					}
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
			return result;
		}
		/// <summary>
		/// Rewrites only the Data column of the shape with the same ID and returns the rows
		/// changed. A null shape returns 0 without opening the connection, as does a shape whose ID
		/// matches no row.
		/// </summary>
		public int UpdateTileShape(TileShape tileShape)
		{
			if (tileShape == null)
			{
				return 0;
			}
			int result = 0;
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					try
					{
						// Data is not null-checked; a null value throws NullReferenceException,
						// which neither catch handles, so it passes to the caller unwrapped.
						dbCommand.CommandText = string.Concat(new object[]
						{
							"UPDATE ",
							this.Table("TileShape"),
							" SET ",
							this.Field("TileShape", "data"),
							"='",
							tileShape.Data.Replace("'", "''"),
							"'  WHERE ",
							this.Field("TileShape", "TileShapeID"),
							"=",
							tileShape.TileShapeID
						});
						result = dbCommand.ExecuteNonQuery();
					}
					catch (OleDbException ex2)
					{
						throw new TileDBException(ex2);
					}
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
			return result;
		}
		/// <summary>
		/// Updates Name, Data and Description and leaves the image column as it is. Unlike
		/// AppendProfile3D, null text fields are not replaced with empty strings, so they throw
		/// NullReferenceException, which passes out unwrapped. The return value is the rows
		/// changed, or 0 for a null profile.
		/// </summary>
		public int UpdateProfile3D(Profile3D profile3D)
		{
			if (profile3D == null)
			{
				return 0;
			}
			int result = 0;
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					try
					{
						dbCommand.CommandText = string.Concat(new object[]
						{
							"UPDATE ",
							this.Table("Profile3D"),
							" SET ",
							this.Field("Profile3D", "Name"),
							"='",
							profile3D.Name.Replace("'", "''"),
							"', ",
							this.Field("Profile3D", "Data"),
							"='",
							profile3D.Data.Replace("'", "''"),
							"', ",
							this.Field("Profile3D", "Description"),
							"='",
							profile3D.Description.Replace("'", "''"),
							"' WHERE ",
							this.Field("Profile3D", "Profile3DID"),
							"=",
							profile3D.Profile3DID
						});
						result = dbCommand.ExecuteNonQuery();
					}
					catch (OleDbException ex2)
					{
						throw new TileDBException(ex2);
					}
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
			return result;
		}
		/// <summary>
		/// Inserts a price group row and reports nothing; every failure inside the inner try is
		/// swallowed. Price and BrandID are written inside quotes, using their default string form.
		/// </summary>
		public void AppendPriceGroup(PriceGroup priceGroup)
		{
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					try
					{
						dbCommand.CommandText = string.Concat(new object[]
						{
							"INSERT INTO ",
							this.Table("PriceGroup"),
							" (",
							this.Field("PriceGroup", "PriceGroupID"),
							",",
							this.Field("PriceGroup", "PriceGroupCode"),
							",",
							this.Field("PriceGroup", "Price"),
							",",
							this.Field("PriceGroup", "BrandID"),
							") VALUES ( ",
							priceGroup.PriceGroupID,
							",'",
							priceGroup.PriceGroupCode.Replace("'", "''"),
							"','",
							priceGroup.Price,
							"','",
							priceGroup.BrandID,
							"')"
						});
						dbCommand.ExecuteNonQuery();
					}
					catch
					{
					}
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
		}
		/// <summary>
		/// Inserts one link between a tile set and a tile with its priority. Duplicates and other
		/// failures inside the inner try are swallowed, so the caller cannot tell whether the row
		/// was written.
		/// </summary>
		public void AppendTileSetToTiteRef(TileSetToTiteRef tileSetToTiteRef)
		{
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					try
					{
						dbCommand.CommandText = string.Concat(new object[]
						{
							"INSERT INTO ",
							this.Table("TilesetToTileRef"),
							" (",
							this.Field("TilesetToTileRef", "TileSetID"),
							",",
							this.Field("TilesetToTileRef", "TileID"),
							",",
							this.Field("TilesetToTileRef", "TilePriority"),
							") VALUES ( ",
							tileSetToTiteRef.TileSetID,
							", ",
							tileSetToTiteRef.TileID,
							",",
							tileSetToTiteRef.TilePriority,
							")"
						});
						dbCommand.ExecuteNonQuery();
					}
					catch
					{
					}
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
		}
		/// <summary>
		/// Returns the rows changed. It returns 0 for a null group, for an unsaved group, when the
		/// connection does not open, and on any failure inside the inner try, which is swallowed. A
		/// null PriceGroupCode is stored as an empty string.
		/// </summary>
		public int UpdatePriceGroup(PriceGroup priceGroup)
		{
			if (priceGroup == null)
			{
				return 0;
			}
			// ID 0 marks a price group that was never stored, so no update is attempted.
			if (priceGroup.PriceGroupID == 0u)
			{
				return 0;
			}
			int result = 0;
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					try
					{
						string commandText = string.Concat(new object[]
						{
							"UPDATE ",
							this.Table("PriceGroup"),
							" SET ",
							this.Field("PriceGroup", "PriceGroupCode"),
							"='",
							(priceGroup.PriceGroupCode ?? "").Replace("'", "''"),
							"', ",
							this.Field("PriceGroup", "Price"),
							"='",
							priceGroup.Price,
							"', ",
							this.Field("PriceGroup", "BrandID"),
							"='",
							priceGroup.BrandID,
							"' WHERE ",
							this.Field("PriceGroup", "PriceGroupID"),
							"=",
							priceGroup.PriceGroupID
						});
						dbCommand.CommandText = commandText;
						// Holds 1 when the price group with this ID exists.
						result = dbCommand.ExecuteNonQuery();
					}
					catch
					{
					}
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
			return result;
		}
		/// <summary>
		/// Deletes only the series row. Its tiles and their dominant colours are untouched, and the
		/// join in DeleteCustomTileDominantColors can no longer reach those colours once this row
		/// is gone.
		/// </summary>
		public void DeleteSeries(Series seria)
		{
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					dbCommand.CommandText = string.Concat(new object[]
					{
						"DELETE FROM ",
						this.Table("Series"),
						" WHERE ",
						this.Field("Series", "SeriesID"),
						"=",
						seria.SeriesID
					});
					dbCommand.ExecuteNonQuery();
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
		}
		/// <summary>
		/// Deletes only the group row; series rows keep their SeriesGroupID value.
		/// </summary>
		public void DeleteSeriesGroup(SeriesGroup seriesGroup)
		{
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					dbCommand.CommandText = string.Concat(new object[]
					{
						"DELETE FROM ",
						this.Table("SeriesGroup"),
						" WHERE ",
						this.Field("SeriesGroup", "SeriesGroupID"),
						"=",
						seriesGroup.SeriesGroupID
					});
					dbCommand.ExecuteNonQuery();
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
		}
		/// <summary>
		/// Deletes only the brand's series rows; the tiles belonging to them must be removed first
		/// with DeleteTiles(Brand), whose join needs the series rows to still exist.
		/// </summary>
		public void DeleteSeries(Brand brand)
		{
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					dbCommand.CommandText = string.Concat(new object[]
					{
						"DELETE FROM ",
						this.Table("Series"),
						" WHERE ",
						this.Field("Series", "BrandID"),
						"=",
						brand.BrandID
					});
					dbCommand.ExecuteNonQuery();
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
		}
		/// <summary>
		/// Rewrites every stored column of the series except SeriesID and returns the rows changed.
		/// It returns 0 when no series has this ID or the connection does not open.
		/// </summary>
		public int UpdateSeries(Series seria)
		{
			int result = 0;
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					try
					{
						// As in AppendSeries, the parameters are bound by position, so NewDate
						// must be added before DeleteDate to match their order in the SET clause.
						OleDbParameter newDateParameter = new OleDbParameter("@Newdate", OleDbType.Date)
						{
							Value = seria.NewDate
						};
						dbCommand.Parameters.Add(newDateParameter);
						OleDbParameter deleteDateParameter = new OleDbParameter("@DeleteDate", OleDbType.Date)
						{
							Value = seria.DeleteDate
						};
						dbCommand.Parameters.Add(deleteDateParameter);
						// A series without a group is written with group ID 0, the same value
						// AppendSeries stores.
						uint seriesGroupID = (seria.SeriesGroup != null) ? seria.SeriesGroup.SeriesGroupID : 0u;
						dbCommand.CommandText = string.Concat(new object[]
						{
							"UPDATE ",
							this.Table("Series"),
							" SET ",
							this.Field("Series", "Name"),
							"='",
							seria.Name.Replace("'", "''"),
							"', ",
							this.Field("Series", "FolderName"),
							"='",
							seria.FolderName.Replace("'", "''"),
							"', ",
							this.Field("Series", "IsActual"),
							"=",
							seria.Actual.ToString(),
							", ",
							this.Field("Series", "NewDate"),
							" = ",
							newDateParameter,
							", ",
							this.Field("Series", "DeleteDate"),
							" = ",
							deleteDateParameter,
							" , ",
							this.Field("Series", "Description"),
							"='",
							seria.Description.Replace("'", "''"),
							"', ",
							this.Field("Series", "BrandID"),
							"=",
							seria.Brand.BrandID,
							", ",
							this.Field("Series", "SeriesGroupID"),
							"=",
							seriesGroupID,
							", ",
							this.Field("Series", "IsNew"),
							"=",
							seria.IsNew.ToString(),
							" WHERE ",
							this.Field("Series", "SeriesID"),
							"=",
							seria.SeriesID
						});
						result = dbCommand.ExecuteNonQuery();
					}
					catch
					{
						// Any failure, including null text fields, is returned as -1 rather than
						// thrown.
						result = -1;
					}
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
			return result;
		}
        /// <summary>
        /// There is no inner catch here: a null Name, Description or Brand throws
        /// NullReferenceException, which passes out unwrapped, while database errors become
        /// TileDBException. On success the return value is the rows changed.
        /// </summary>
        public int UpdateSeriesGroup(SeriesGroup seriesGroup)
		{
			int result = 0;
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					// A group without info is stored with InfoID 0.
					uint infoID = (seriesGroup.Info != null) ? seriesGroup.Info.InfoID : 0u;
					// As in AppendSeriesGroup, both dates are written as quoted FormatDate text
					// rather than as parameters.
					dbCommand.CommandText = string.Concat(new object[]
					{
						"UPDATE ",
						this.Table("SeriesGroup"),
						" SET ",
						this.Field("SeriesGroup", "Name"),
						"='",
						seriesGroup.Name.Replace("'", "''"),
						"', ",
						this.Field("SeriesGroup", "Description"),
						"='",
						seriesGroup.Description.Replace("'", "''"),
						"', ",
						this.Field("SeriesGroup", "BrandID"),
						"=",
						seriesGroup.Brand.BrandID,
						", ",
						this.Field("SeriesGroup", "IsActual"),
						"=",
						seriesGroup.Actual.ToString(),
						", ",
						this.Field("SeriesGroup", "InfoID"),
						"=",
						infoID,
						", ",
						this.Field("SeriesGroup", "NewDate"),
						" = '",
						this.FormatDate(seriesGroup.NewDate),
						"' , ",
						this.Field("SeriesGroup", "DeleteDate"),
						"= '",
						this.FormatDate(seriesGroup.DeleteDate),
						"'  WHERE ",
						this.Field("SeriesGroup", "SeriesGroupID"),
						"=",
						seriesGroup.SeriesGroupID
					});
					result = dbCommand.ExecuteNonQuery();
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
			return result;
		}
		/// <summary>
		/// Deletes tiles by their SeriesID column directly, so unlike DeleteTiles(Brand) it works
		/// even after the series row is gone.
		/// </summary>
		public void DeleteTiles(Series seria)
		{
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					dbCommand.CommandText = string.Concat(new object[]
					{
						"DELETE FROM ",
						this.Table("Tile"),
						" WHERE ",
						this.Field("Tile", "SeriesID"),
						"=",
						seria.SeriesID
					});
					dbCommand.ExecuteNonQuery();
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
		}
		/// <summary>
		/// Removes every tile of every series of the brand in one statement.
		/// </summary>
		public void DeleteTiles(Brand brand)
		{
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					// Tiles are found through their series, so this must run before
					// DeleteSeries(Brand).
					dbCommand.CommandText = string.Concat(new object[]
					{
						"DELETE ",
						this.Table("Tile"),
						".* FROM ",
						this.Table("Series"),
						" INNER JOIN ",
						this.Table("Tile"),
						" ON ",
						this.TableDotField("Series.SeriesID"),
						"=",
						this.TableDotField("Tile.SeriesID"),
						" WHERE ",
						this.TableDotField("Series.BrandID"),
						"=",
						brand.BrandID
					});
					dbCommand.ExecuteNonQuery();
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
		}
		/// <summary>
		/// Deletes a single tile by its ID; a missing tile deletes nothing and raises no error.
		/// </summary>
		public void DeleteTiles(Priteza.Datamodel.Tiles.Tile tile)
		{
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					dbCommand.CommandText = string.Concat(new object[]
					{
						"DELETE FROM ",
						this.Table("Tile"),
						" WHERE ",
						this.Field("Tile", "TileID"),
						"=",
						tile.TileID
					});
					dbCommand.ExecuteNonQuery();
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
		}
		public void DeleteTiles(TileCollection tiles)
		{
			// A null or empty collection returns before any connection is opened.
			if (tiles == null)
			{
				return;
			}
			if (tiles.Count == 0)
			{
				return;
			}
			try
			{
				if (this.TryOpenConnection(true))
				{
					DbCommand dbCommand = this.connection.CreateCommand();
					// One command object is reused and each tile is deleted by its own statement;
					// an error stops the loop with the earlier deletes already done.
					foreach (Priteza.Datamodel.Tiles.Tile tile in tiles)
					{
						// A null element in the collection throws NullReferenceException here,
						// which passes out unwrapped after the earlier deletes.
						dbCommand.CommandText = string.Concat(new object[]
						{
							"DELETE FROM ",
							this.Table("Tile"),
							" WHERE ",
							this.Field("Tile", "TileID"),
							"=",
							tile.TileID
						});
						dbCommand.ExecuteNonQuery();
					}
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
		}
		/// <summary>
		/// Returns 1 plus the rows updated (e.g. 1 + 1 = 2 for one matched row), 1 when the built
		/// command text is empty, 0 when the database could not be opened or the update threw; the
		/// advanced material step runs even after a failed update.
		/// </summary>
		public int UpdateTile(Priteza.Datamodel.Tiles.Tile tile, bool updateAdvancedMaterial = false)
		{
			// Starts at 1 so that a call with an empty command text still reports success; only a
			// thrown exception sets it to 0.
			int result = 1;
			try
			{
				if (!this.TryOpenConnection(true))
				{
					// Returning from inside the try still runs the finally, so CloseConnection is
					// called on this path too.
					return 0;
				}
				DbCommand dbCommand = this.connection.CreateCommand();
				try
				{
					// The builder receives the command as well as the tile, so it may add
					// parameters to it before the text is assigned.
					string commandText = this.UpdateString(tile, dbCommand);
					if (commandText.Length > 0)
					{
						dbCommand.CommandText = commandText;
						result += dbCommand.ExecuteNonQuery();
					}
				}
				catch (Exception)
				{
					// This catch takes every exception, including one thrown by UpdateString, so
					// the caller learns of the failure only from the 0.
					result = 0;
				}
				// An OleDbException thrown by UpdateTileAdvancedMaterial reaches the outer handler
				// and is rethrown as TileDBException, which discards the main update's result.
				if (updateAdvancedMaterial)
				{
					// Runs after the main update and while the connection is still open; it is
					// skipped only when the flag is false or an OleDbException escapes above.
					this.UpdateTileAdvancedMaterial(tile);
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				this.CloseConnection();
			}
			return result;
		}
	}
}
