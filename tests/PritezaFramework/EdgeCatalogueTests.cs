using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework;
using Priteza.Framework.DB.Edge;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The edge catalogue read through Get.EdgeDBManager and the Access adapter's queries, on a
	/// SQLite file the test makes (as EdgeSQLDBAdapter swaps in its own connection).
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class EdgeCatalogueTests : IDisposable
	{
		private sealed class SQLiteEdgeAdapter : EdgeMSAccessDBAdapter
		{
			public override void CreateConnection(string path)
			{
				_connection = new SQLiteConnection("URI=file:" + path, true);
			}
		}

		private readonly string m_file = Path.Combine(Path.GetTempPath(), "edges-" + Guid.NewGuid().ToString("N") + ".db");

		public void Dispose()
		{
			Get.EdgeDBManager.CloseConnection();
			SQLiteConnection.ClearAllPools();
			File.Delete(m_file);
		}

		[Fact]
		public void ConfigurationsOfASeriesComeFromItsEdgeProfilesNotFromItsCornerPieces()
		{
			using (SQLiteConnection connection = new SQLiteConnection("URI=file:" + m_file, true))
			{
				connection.Open();
				SQLiteCommand command = connection.CreateCommand();
				// Series 5: an outer edge profile of shape 11 and an inner corner piece of shape 90.
				command.CommandText =
					"CREATE TABLE EMaterial (EMaterialID INTEGER PRIMARY KEY, EBaseMaterialID INTEGER);" +
					"CREATE TABLE EdgeObject (EdgeObjectID INTEGER PRIMARY KEY, SeriesID INTEGER, ShapeID INTEGER, ShapeID2 INTEGER, EMaterialID INTEGER, ObjectType INTEGER);" +
					"INSERT INTO EMaterial VALUES (3, 2);" +
					"INSERT INTO EdgeObject VALUES (1, 5, 11, NULL, 3, " + (int)EdgeObjectType.EdgeOuter + ");" +
					"INSERT INTO EdgeObject VALUES (2, 5, 90, NULL, 3, " + (int)EdgeObjectType.CornerInner + ");";
				command.ExecuteNonQuery();
			}
			SQLiteEdgeAdapter adapter = new SQLiteEdgeAdapter();
			adapter.CreateConnection(m_file);
			Get.EdgeDBManager.InitializeAdapter(adapter);

			EdgeConfiguration configuration = Get.EdgeDBManager.GetEdgeConfiguratinBySerie(new ESeries(5)).Single();

			Assert.Equal(11u, configuration.ShapeID);
			Assert.Equal(2u, configuration.BaseMaterialID);
		}
	}
}
