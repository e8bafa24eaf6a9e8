/*
 * Keeps one process-wide instance of each pluggable service interface in static properties. They
 * are filled at startup through Initialize, or one at a time with AddManager. AddManager tests the
 * incoming object against the interfaces in a fixed order and stores it only in the first slot
 * that matches, so an object implementing several of them fills just one. Registering another
 * object of the same kind replaces the earlier one. Each property stays null until something is
 * registered for it.
 */
using System;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.IDM;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.ExternalManagment.SerializingManager;
using Priteza.Datamodel.Priteza.Datamodel.ExternalManagment;

namespace Priteza.Datamodel.ExternalManagment {
	public static class ExternalManagers {
		public static IApertureSerializer ApertureManager { get; private set; }

		public static IMaterialsManager MaterialManager { get; private set; }

		public static IConstructionMaterialManager ConstructionMaterialManager { get; private set; }

		public static ITextureImageLoader TextureImageLoader { get; private set; }

		public static ISaniBuilder SaniBuilder { get; private set; }

		public static IIDMDbBuilder IDMDbBuilder { get; private set; }

		public static ISanitaryObjectTypeManager SanitaryObjectTypeManager { get; private set; }

		public static IPritezaVersionInfo VersionInfo { get; private set; }

		public static ISerializingManager SerializingManager { get; private set; }

		public static IVariationsManager VariationsManager { get; private set; }

		public static IPriteZaServerProtection PriteZaServerProtection { get; private set; }

		/// <summary>
		/// Registers in array order, so a later manager of the same kind wins. If an entry is
		/// unsupported, its exception stops the loop, and the entries before it stay registered.
		/// </summary>
		public static void Initialize(params IExternalManager[] managers) {
			foreach (IExternalManager manager in managers) {
				AddManager(manager);
			}
		}

		/// <summary>
		/// The order of the type tests decides where a multi-interface object goes; moving a branch
		/// can change which property receives it. A null argument matches no test and reaches the
		/// else branch, where GetType throws NullReferenceException instead of
		/// NotSupportedException.
		/// </summary>
		public static void AddManager(IExternalManager externalManager) {
			if (externalManager is IMaterialsManager) {
				MaterialManager = (IMaterialsManager)externalManager;
			}
			else if (externalManager is IConstructionMaterialManager) {
				ConstructionMaterialManager = (IConstructionMaterialManager)externalManager;
			}
			else if (externalManager is ITextureImageLoader) {
				TextureImageLoader = (ITextureImageLoader)externalManager;
			}
			else if (externalManager is ISaniBuilder) {
				SaniBuilder = (ISaniBuilder)externalManager;
			}
			else if (externalManager is IIDMDbBuilder) {
				IDMDbBuilder = (IIDMDbBuilder)externalManager;
			}
			else if (externalManager is ISanitaryObjectTypeManager) {
				SanitaryObjectTypeManager = (ISanitaryObjectTypeManager)externalManager;
			}
			else if (externalManager is IPritezaVersionInfo) {
				VersionInfo = (IPritezaVersionInfo)externalManager;
			}
			else if (externalManager is ISerializingManager) {
				SerializingManager = (ISerializingManager)externalManager;
			}
			else if (externalManager is IVariationsManager) {
				VariationsManager = (IVariationsManager)externalManager;
			}
			else if (externalManager is IApertureSerializer) {
				ApertureManager = (IApertureSerializer)externalManager;
			}
			else if (externalManager is IPriteZaServerProtection) {
				PriteZaServerProtection = (IPriteZaServerProtection)externalManager;
			}
			else {
				throw new NotSupportedException(string.Format("External manager with type {0} is not supported.", externalManager.GetType()));
			}
		}
	}
}
