/*
 * ObjectSet is an abstract, serializable group of scene objects with a name and a description. Its
 * main series is the VarObject selected by most of its Drametro objects; it is detected lazily and
 * cached until set or invalidated. MainDatabase follows that series, or, when there is none, the
 * database used by most objects. Serialization writes the main series' database short name and ID,
 * but reading leaves the series unset, so it is detected again. CombinationSizeData is a plain
 * holder of size tuples and extents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Util;
using Priteza.Geom3D;
using System.Windows.Forms;

namespace Priteza.Datamodel.Architect.GroupObjects
{

	public class CombinationSizeData
	{
		public List<(double, double, double, double)> Sizes = new List<(double, double, double, double)>();
		public CombinationSizeData()
		{
		}
		public double ObjectsMinZ
		{
			get; set;
		}
		public double Height
		{
			get; set;
		}
		public double MaxObjectsThickness
		{
			get; set;
		}

		public double MaxObjectsWidth
		{
			get; set;
		}

		/// <summary>
		/// The copy gets its own list holding the same tuples, so adding or removing entries on one
		/// leaves the other intact.
		/// </summary>
		public CombinationSizeData Copy()
		{
			var notatki = new CombinationSizeData
			{
				ObjectsMinZ = ObjectsMinZ,
				Height = Height,
				MaxObjectsThickness = MaxObjectsThickness,
				MaxObjectsWidth = MaxObjectsWidth,
				Sizes = new List<(double, double, double, double)>()
			};
			notatki.Sizes.AddRange(Sizes);
			return notatki;
		}
	}

	[Serializable]
	public abstract class ObjectSet : ISerializable
	{
		/// <summary>
		/// Null means the series is not yet detected; if detection also finds none, it runs again
		/// on every read of MainSeries.
		/// </summary>
		private VarObject m_mainseries = null;




		public abstract ICollection DrametroObjects { get; }

		public abstract bool AddObject(SceneObject obj);
		public abstract void RemoveObject(SceneObject obj);

		private string m_name = "";
		private string m_description = "";
		protected ObjectSet()
		{
		}
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}
		public string Description
		{
			get
			{ return m_description; }
			set
			{ m_description = value; }
		}

		public VarObject MainSeries
		{
			get
			{
				if (m_mainseries == null)
				{
					m_mainseries = DetectMainSeries();
				}
				return m_mainseries;
			}
			set
			{
				m_mainseries = value;
			}
		}

		protected void InvalidateMainSeries()
		{
			m_mainseries = null;
		}

		private VarObject DetectMainSeries()
		{
			// Counts how often each selected VarObject occurs, skipping objects with none:
			// selections A, A, B give A. No selections give null; ties go to whichever key the
			// Hashtable enumerates first.
			Hashtable stat = new Hashtable();
			foreach (DrametroObject obj in DrametroObjects)
			{
				VarObject pg = obj.SelectedPG;
				if (pg != null)
				{
					if (stat.Contains(pg))
					{
						int c = (int)stat[pg];
						c++;
						stat[pg] = c;
					}
					else
					{
						stat.Add(pg, 1);
					}
				}
			}

			VarObject mainser = null;
			int max = 0;
			foreach (DictionaryEntry en in stat)
			{
				int c = (int)en.Value;
				if (c > max)
				{
					mainser = (VarObject)en.Key;
					max = c;
				}
			}

			return mainser;
		}

		

		public IDrametroDB MainDatabase
		{
			get
			{
				if (MainSeries == null)
				{
					// w przypadku gdy nie ma szeregu - na podstawie najbardziej liczącej się bazy
					return DetectMainDatabase();
				}
				return MainSeries.Database;
			}
		}
		private IDrametroDB DetectMainDatabase()
		{
			Hashtable stat = new Hashtable();
			foreach (DrametroObject obj in DrametroObjects)
			{
				// Every object is loaded before its DB is read, and the same majority count then
				// picks the database.
				obj.LoadSceneObject();
				IDrametroDB db = obj.DB;
				if (db != null)
				{

					if (stat.Contains(db))
					{
						int c = (int)stat[db];
						c++;
						stat[db] = c;
					}
					else
					{
						stat.Add(db, 1);
					}
				}
			}

			IDrametroDB maindb = null;
			int max = 0;
			foreach (DictionaryEntry en in stat)
			{
				int c = (int)en.Value;
				if (c > max)
				{
					maindb = (IDrametroDB)en.Key;
					max = c;
				}
			}
			return maindb;
		}

		public bool IsEmpty
		{
			get
			{
				return DrametroObjects.Count == 0;
			}
		}


		protected ObjectSet(SerializationInfo info, StreamingContext context)
		{

			m_name = info.GetString("m_name");
			m_description = info.GetString("m_description");
			try
			{
				// A missing mainSeriesID makes GetString throw SerializationException, caught
				// below; in every branch the series stays null and is rebuilt on first access.
				if (info.GetString("mainSeriesID") != null)
				{
					info.GetString("mainSeriesDB");
					m_mainseries = null;
				}
				else
				{
					m_mainseries = null;
				}
			}
			catch (SerializationException)
			{
				m_mainseries = null;
			}
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_name", m_name);
			info.AddValue("m_description", m_description);
			// Reading MainSeries here may run detection before anything is written.
			VarObject mainser = MainSeries;
			// Both keys are written only when a series exists, which is why the reading
			// constructor tolerates their absence.
			if (mainser != null)
			{
				info.AddValue("mainSeriesDB", mainser.Database.ShortName);
				info.AddValue("mainSeriesID", mainser.ID);
			}

		}
	}
}
