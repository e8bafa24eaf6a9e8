/*
 * Describes a product series that sanitary objects belong to. It carries a name, description,
 * folder name, an optional series group and the database info that SaniObject.DBInfo reads through
 * it. The database info has no setter and is fixed by the constructors. GetObjectData writes each
 * field under a key, and the protected constructor reads the same keys back. DeepCloneHelper sends
 * DeepClone to the copy constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Priteza.Datamodel.Document;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.Sani;

namespace Priteza.Datamodel.Sani
{
	[Serializable]
	public class SaniSeries : DeepCloneable, ISerializable
	{
		private uint m_seriesID;
		private string m_name;
		private string m_description;
		private string m_folderName;
		private SaniDBInfo m_saniDbInfo;

		/// <summary>
		/// Description and folder name are not taken here, so they stay null until they are set
		/// through their properties.
		/// </summary>
		public SaniSeries(uint seriesID, string name, SaniDBInfo saniDbInfo)
		{
			m_seriesID = seriesID;
			m_saniDbInfo = saniDbInfo;
			m_name = name;
		}

		public uint SeriesID
		{
			get { return m_seriesID; }
		}
		
		public void SetSeriesID(uint id)
		{
			m_seriesID = id;
		}
		
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		public string FolderName
		{
			get { return m_folderName; }
			set { m_folderName = value; }
		}

		public SaniDBInfo DBInfo
		{
			get { return m_saniDbInfo; }
		}

		public SaniSeriesGroup SeriesGroup { get; set; }

		public override string ToString()
		{
			return Name;
		}

		protected SaniSeries(SerializationInfo info, StreamingContext context)
		{
			this.m_seriesID = info.GetUInt32("m_seriesID");
			this.m_name = info.GetString("m_name");
			this.m_description = info.GetString("m_description");
			this.m_folderName = info.GetString("m_folderName");
			this.m_saniDbInfo = (SaniDBInfo)info.GetValue("m_saniDbInfo", typeof(SaniDBInfo));
			// SeriesGroup is the only value read through SerializationInfoEx with a default. The
			// other fields use the plain SerializationInfo getters, which throw if their key is
			// missing.
			var infoEx = new SerializationInfoEx(info);
			this.SeriesGroup = infoEx.GetValue<SaniSeriesGroup>("SeriesGroup", default(SaniSeriesGroup));
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_seriesID", this.m_seriesID);
			info.AddValue("m_name", this.m_name);
			info.AddValue("m_description", this.m_description);
			info.AddValue("m_folderName", this.m_folderName);
			info.AddValue("m_saniDbInfo", this.m_saniDbInfo);
			info.AddValue("SeriesGroup", this.SeriesGroup);
		}

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new SaniSeries(this, mapDict);
		}

		/// <summary>
		/// The DB info and the series group go through CopyIfNotNull with the shared mapDict, while
		/// the ID and the strings are copied directly.
		/// </summary>
		protected SaniSeries(SaniSeries s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			this.m_seriesID = s.m_seriesID;
			this.m_name = s.m_name;
			this.m_description = s.m_description;
			this.m_folderName = s.m_folderName;
			this.m_saniDbInfo = CopyIfNotNull(s.m_saniDbInfo, mapDict);
			this.SeriesGroup = CopyIfNotNull(s.SeriesGroup, mapDict);
		}
	}
}
