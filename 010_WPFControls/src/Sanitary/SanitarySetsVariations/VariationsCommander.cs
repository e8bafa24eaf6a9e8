/*
 * Applies a whole set, or a single object, to the current room by creating and invoking the
 * matching command. It is reached through one shared instance that is created on first use.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Util;
using NineRays.Obfuscator;
using WPFControls.PanoramaViewer;
using WPFControls.Utils;
using ApertureCommands;

namespace WPFControls.Sanitary.SanitarySetsVariations
{
	[NotObfuscateAttribute]
	internal sealed class VariationsCommander
	{
		#region Singleton properties

		private static VariationsCommander m_variationsCommander;
		/// <summary>
		/// Created on first access and reused for every later call.
		/// </summary>
		public static VariationsCommander Instance
		{
			get
			{
				return m_variationsCommander ??
					(m_variationsCommander = new VariationsCommander());
			}
		}

		#endregion

		/// <summary>
		/// Dispatches on the set's runtime type, checking SanitarySet, then ArmatureSet, then
		/// AccessorySet. The wait cursor is shown while the command runs and is disposed by the
		/// using block even when an unknown type throws.
		/// </summary>
		public void ChangeVariations(ObjectSet set)
		{
			using (new WaitCursor())
			{
				SanitarySet sanitarySet = set as SanitarySet;
				if (sanitarySet != null)
				{
					new ReplaceSanitaryObjectsCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, sanitarySet).Invoke();
					return;
				}

				ArmatureSet armatureSet = set as ArmatureSet;
				if (armatureSet != null)
				{
					new ArmatureInsertCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, armatureSet).Invoke();
					return;
				}

				AccessorySet accessorySet = set as AccessorySet;
				if (accessorySet != null)
				{
					new AccessorySetCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, accessorySet).Invoke();
					return;
				}

                throw new NotImplementedException("Unknown type of the set");
			}
		}

		/// <summary>
		/// Replaces Get.CurRoomObject with a new room object built from the wrapper's sanitary
		/// object; a null wrapper throws NullReferenceException.
		/// </summary>
		public void ChangeObjectVariation( SanitaryObjectWrapper selectedObject )
		{
			RoomObject roomObject = new RoomObject( selectedObject.Sanitary, true );
			new ChangeObjectVariationCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, Get.CurRoomObject, roomObject).Invoke();
		}
	}
}
