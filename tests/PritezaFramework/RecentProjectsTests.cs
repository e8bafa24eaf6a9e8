using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Datamodel.Document;
using Priteza.Framework.Document;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The recent-projects list as the program keeps it in the user's history folder: written when a project is
	/// added, read back (through the document binder, which trusts the framework's assembly) by a new list.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class RecentProjectsTests
	{
		[Fact]
		public void TwoProjectsAddedToTheRecentListAreReadBackNewestFirst()
		{
			string folder = Path.Combine(Path.GetTempPath(), "RecentProjects-" + Guid.NewGuid().ToString("N"));
			try
			{
				ProjectRecord kitchen = Project(folder, "Kitchen"), bath = Project(folder, "Bath");
				RecentProjects written = new RecentProjects();
				written.AddToRecent(kitchen);
				written.AddToRecent(bath);

				List<ProjectRecord> read = new RecentProjects().GetRecords();

				Assert.Equal(new[] { bath.ProjectFileName, kitchen.ProjectFileName }, read.Take(2).Select(r => r.ProjectFileName));
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void TypesOfAnAssemblyNotTrustedAreStillRefused()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, new List<Untrusted> { new Untrusted() });
				stream.Position = 0;
				BinaryFormatter reader = new BinaryFormatter { Binder = new DocumentSerializationBinder() };
				Assert.Throws<SerializationBinderException>(() => reader.Deserialize(stream));
			}
		}

		/// <summary>
		/// A trusted collection that names a type of an untrusted assembly only as its type argument (an empty
		/// dictionary of them) is refused as well.
		/// </summary>
		[Fact]
		public void TypeArgumentsOfAnAssemblyNotTrustedAreRefused()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, new Dictionary<string, Untrusted>());
				stream.Position = 0;
				BinaryFormatter reader = new BinaryFormatter { Binder = new DocumentSerializationBinder() };
				Assert.Throws<SerializationBinderException>(() => reader.Deserialize(stream));
			}
		}

		[Serializable]
		public class Untrusted
		{
		}

		private static ProjectRecord Project(string folder, string name)
		{
			ProjectRecord project = new ProjectRecord(name) { ProjectFolder = Path.Combine(folder, name) };
			Directory.CreateDirectory(project.ProjectFolder);
			File.WriteAllText(Path.Combine(project.ProjectFolder, name + ".vpr"), "");
			return project;
		}
	}
}
