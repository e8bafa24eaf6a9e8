/*
 * Classifies a room object as sanitary or unknown from the category of its sanitary object,
 * through one shared instance. The first GetType call triggers Init, which loads two lists of
 * unsigned integers from configuration files in the all-users output directory.
 */
using System;
using System.Collections;
using System.IO;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Framework
{
	public class RoomObjectTypeComparator : IRoomObjectTypeComparator
	{
		
		private ArrayList sanitaryArray;
		private ArrayList furnitureArray;

        private static RoomObjectTypeComparator instance = new RoomObjectTypeComparator();
		public static RoomObjectTypeComparator Instance
		{
            get { return instance; }
		}
		
		/// <summary>
		/// Each line must hold one unsigned integer; surrounding whitespace is trimmed, but a blank
		/// or non-numeric line throws and stops the read, leaving the earlier values in the list.
		/// </summary>
		private void ReadIntegersFrom(ArrayList integers, string FileName )
		{
			using (StreamReader reader = File.OpenText(FileName))
			{
				string buffer;
				while(true)
				{
					buffer = reader.ReadLine();
					if(buffer == null)
						break;

					integers.Add(UInt32.Parse(buffer.Trim()));
				}
			}
		}

		private void Init()
		{
			// Both lists are created before any file is read, so after a failed read they are
			// still non-null and GetType does not call Init again.
			sanitaryArray = new ArrayList();
			furnitureArray = new ArrayList();
			try
			{	
				string sd = Priteza.Framework.Settings.AllUsersDataPaths.OutputDirectoryPath+"\\";

				ReadIntegersFrom(sanitaryArray,sd+"sanitary.cfg");
				ReadIntegersFrom(furnitureArray,sd+"furniture.cfg");
			}
			catch (Exception e)
			{
                Diagnostics.ErrorManager.Report("RoomObjectTypeComparator::Init", "", e, "", true);
			}
		}

		private RoomObjectTypeComparator()
		{
		}
		
		public RoomObjectType GetType(RoomObject obj)
		{
			if(sanitaryArray == null)
				Init();


			UInt32 typeID = 0;		
			// typeID stays 0 without a sanitary object, so the category checks below run only when
			// SanitaryObject exists.
			if(obj.SanitaryObject != null)
				typeID = obj.SanitaryObject.GetObjectTypeID();
			if (typeID == 0) return RoomObjectType.Unknown;

			// Only showers, bathtubs and mirrors count as sanitary; any other category returns
			// Unknown.
			if(obj.SanitaryObject.GetObjectType().SubCategory.Category.Type == SanitaryCategoryTypes.Shower)
				return RoomObjectType.Sanitary;
			
			if(obj.SanitaryObject.GetObjectType().SubCategory.Category.Type == SanitaryCategoryTypes.Bathtub)
				return RoomObjectType.Sanitary;

			if(obj.SanitaryObject.GetObjectType().SubCategory.Category.Type == SanitaryCategoryTypes.Mirror)
				return RoomObjectType.Sanitary;

			return RoomObjectType.Unknown;
		}



		
	}
}
