using System;
using System.Globalization;

namespace Priteza.CommonInternet.TransferData
{
	/// <summary>
	/// The version of a product or a data set (tiles, sanitaries, materials, help) as the update
	/// service compares them: four numbers, compared in order. A data set dated by its last change
	/// gets year, month, day and the time of day as hhmmss.
	/// </summary>
	[Serializable()]
	public class Version : IComparable<Version>
	{
		private int m_major;
		private int m_minor;
		private int m_build;
		private int m_revision;

		public Version()
		{
		}

		public Version(int major, int minor)
			: this(major, minor, 0, 0)
		{
		}

		public Version(int major, int minor, int build)
			: this(major, minor, build, 0)
		{
		}

		public Version(int major, int minor, int build, int revision)
		{
			m_major = major;
			m_minor = minor;
			m_build = build;
			m_revision = revision;
		}

		public Version(DateTime date)
			: this(date.Year, date.Month, date.Day, date.Hour * 10000 + date.Minute * 100 + date.Second)
		{
		}

		/// <summary>
		/// Reads the form that ToString writes, see FromString.
		/// </summary>
		public Version(string version)
		{
			Version read = FromString(version);
			m_major = read.m_major;
			m_minor = read.m_minor;
			m_build = read.m_build;
			m_revision = read.m_revision;
		}

		public int Major
		{
			get { return m_major; }
			set { m_major = value; }
		}

		public int Minor
		{
			get { return m_minor; }
			set { m_minor = value; }
		}

		public int Build
		{
			get { return m_build; }
			set { m_build = value; }
		}

		public int Revision
		{
			get { return m_revision; }
			set { m_revision = value; }
		}

		/// <summary>
		/// Reads "major.minor[.build[.revision]]", e.g. "2025.1.3"; missing parts are 0. Text that is
		/// not of this form throws FormatException.
		/// </summary>
		public static Version FromString(string version)
		{
			string[] parts = version.Trim().Split('.');
			if (parts.Length < 2 || parts.Length > 4)
			{
				throw new FormatException("Not a version: '" + version + "'");
			}

			int[] numbers = new int[4];
			for (int i = 0; i < parts.Length; i++)
			{
				numbers[i] = int.Parse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture);
			}

			return new Version(numbers[0], numbers[1], numbers[2], numbers[3]);
		}

		public int CompareTo(Version other)
		{
			if (ReferenceEquals(other, null))
			{
				return 1;
			}

			int result = m_major.CompareTo(other.m_major);
			if (result == 0)
			{
				result = m_minor.CompareTo(other.m_minor);
			}
			if (result == 0)
			{
				result = m_build.CompareTo(other.m_build);
			}
			if (result == 0)
			{
				result = m_revision.CompareTo(other.m_revision);
			}

			return result;
		}

		public static bool operator <(Version left, Version right)
		{
			return Compare(left, right) < 0;
		}

		public static bool operator >(Version left, Version right)
		{
			return Compare(left, right) > 0;
		}

		public static bool operator <=(Version left, Version right)
		{
			return Compare(left, right) <= 0;
		}

		public static bool operator >=(Version left, Version right)
		{
			return Compare(left, right) >= 0;
		}

		/// <summary>
		/// Equal numbers, as the update manager matches an installed version with the server's.
		/// </summary>
		public static bool operator ==(Version left, Version right)
		{
			return Compare(left, right) == 0;
		}

		public static bool operator !=(Version left, Version right)
		{
			return Compare(left, right) != 0;
		}

		public override bool Equals(object obj)
		{
			return obj is Version && CompareTo((Version)obj) == 0;
		}

		public override int GetHashCode()
		{
			return ((m_major * 397 ^ m_minor) * 397 ^ m_build) * 397 ^ m_revision;
		}

		/// <summary>
		/// Null is lower than any version.
		/// </summary>
		private static int Compare(Version left, Version right)
		{
			if (ReferenceEquals(left, null))
			{
				return ReferenceEquals(right, null) ? 0 : -1;
			}

			return left.CompareTo(right);
		}

		public override string ToString()
		{
			return ToString(".");
		}

		public string ToString(string separator)
		{
			return m_major + separator + m_minor + separator + m_build + separator + m_revision;
		}
	}
}
