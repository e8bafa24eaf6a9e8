/*
 * Records which scene objects depend on each material and gives each material's dependents as a
 * list that skips duplicates. ProcessObjectGroup walks a collection of wrapper objects and files
 * each object's associated object, plus the given association, under that object's material. A
 * lookup creates an empty list when none exists, so a caller always gets a list back. The
 * constructor registers the manager for document-closed notification, and that event drops the
 * whole map.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Document;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Wrapper3D.MaterialEditing
{
	public sealed class MaterialDependenciesManager : IOnDocumentClosedListener
	{
		private Dictionary<Material, MaterialDependenciesList> materialToObjects;	//часть объекта сцены, которые зависят от данного материала

		public MaterialDependenciesManager()
		{
			// Materials are keyed by reference, so two distinct Material instances get separate
			// lists even if they compare equal.
			materialToObjects = new Dictionary<Material, MaterialDependenciesList>( ReferenceEqualityComparer<Material>.Instance );

			OnDocumentClosedProxyListener<MaterialDependenciesManager>.Register( this );
		}

		/// <summary>
		/// Reading a material that has no entry yet adds an empty list for it, so a lookup also
		/// grows the map.
		/// </summary>
		private MaterialDependenciesList this[Material material]
		{
			get
			{
				Material work = material;
				if (!materialToObjects.ContainsKey( work ))
					materialToObjects[work] = new MaterialDependenciesList();
				return materialToObjects[work];
			}
		}

		public MaterialDependenciesList GetDependentObjectsListFor( Material material )
		{
			return this[material];
		}

		public void ClearMapping()
		{
			materialToObjects.Clear();
		}

		public void ProcessObjectGroup(WrapperObjectCollection geometry, AbstractChild association)
		{
			foreach ( WrapperObject obj in geometry )
			{
				// Each object's Material is used as a dictionary key, so it must not be null.
				MaterialDependenciesList depList = GetDependentObjectsListFor( obj.Material );
				if ( obj.AssociatedObject != null )
					depList.Add( obj.AssociatedObject );

				// The same association is offered once per object; Add drops the repeats, so it
				// ends up listed once.
				if ( association != null )
					depList.Add( association );
			}
		}

		void IOnDocumentClosedListener.OnDocumentClosed()
		{
			// Replaces the map instead of clearing it, so lists handed out earlier keep their
			// contents but are no longer reachable from here.
			materialToObjects = new Dictionary<Material, MaterialDependenciesList>( ReferenceEqualityComparer<Material>.Instance );
		}
	}

	[DebuggerDisplay( "Count = {Count}" )]
	public class MaterialDependenciesList: ICollection<object>
	{
		/// <summary>
		/// Keeps items in insertion order; itemSet mirrors the list only after it grows past 100
		/// items, to speed up the duplicate check in Add.
		/// </summary>
		readonly List<object> itemList = new List<object>();
		HashSet<object> itemSet = null;

		#region IEnumerable<object> Members

		public IEnumerator<object> GetEnumerator()
		{
			return itemList.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		public void Add( object item )
		{
			// An item is new when the hash set, once it exists, lacks it; otherwise the list is
			// scanned by reference, which also catches items the set already holds.
			if ( (itemSet != null && !itemSet.Contains( item )) || 
				 !itemList.Contains( item, ReferenceEqualityComparer<object>.Instance ) )
			{
				itemList.Add( item );
				if ( itemSet != null )
				{
					itemSet.Add( item );
				}

				//жутко оптимизирует поиск если список больше 100
				if ( itemSet == null && itemList.Count > 100 )
				{
					itemSet = new HashSet<object>( itemList, ReferenceEqualityComparer<object>.Instance );
				}
			}
		}

		public void Clear()
		{
			itemList.Clear();
		}

		public bool Contains( object item )
		{
			return itemList.Contains( item, ReferenceEqualityComparer<object>.Instance );
		}

		public void CopyTo( object[] array, int arrayIndex )
		{
			itemList.CopyTo( array, arrayIndex );
		}

		public bool Remove( object item )
		{
			return itemList.Remove( item );
		}

		public int Count
		{
			get { return itemList.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}
	}

}
