using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Common;
using static Priteza.Datamodel.Document.Updator;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect
{
    /// <summary>
    /// Kolekce objektů místností
    /// </summary>
    [Serializable]
    public sealed class RoomObjectCollection : MultiselectCollection<RoomObject>
    {
        ///<summary>
        ///Delegát objektů místnosti
        ///</summary>
        public delegate void RoomObjectHandler(RoomObject roomObject);

        /// <summary>
        /// Konstruktor
        /// </summary>
        public RoomObjectCollection()
        { }

        internal RoomObjectCollection(Room room)
            : base(room)
        { }

        /// <summary>
        /// Událost přidanného objektu
        /// </summary>
        public event RoomObjectHandler ObjectAdded;

        /// <summary>
        /// Událost odebraného objektu
        /// </summary>
        public event RoomObjectHandler ObjectRemoved;

        /// <summary>
        /// Přidá objekt do kolekce
        /// </summary>
        /// <param name="value">Objekt přidaný do kolekce</param>
        public new void Add(RoomObject value)
        {
            // Subscribers are notified only after the base add has completed, so handlers see the
            // object already in the collection.
            base.Add(value);
            if (this.ObjectAdded != null)
            {
                this.ObjectAdded(value);
            }
        }

        /// <summary>
        /// Kontroluje zda je položka obsažena v kolekci.
        /// </summary>
        /// <param name="item">Kontrolovaný objekt</param>
        /// <returns>True pokud objekt je obsažen</returns>
        public bool ContainsBySanitaryObjectID(RoomObject item)
        {
            // A null sanitary object on the argument returns false before the lookup. Calling with
            // a null item itself still throws here.
            if (item.SanitaryObject == null)
            {
                return false;
            }

            // Items without a sanitary object never match, and the null-conditional with ?? false
            // turns their null result into false instead of throwing.
            return this.Any(roomObject => roomObject.SanitaryObject?.EqualsObjectID(item.SanitaryObject) ?? false);
        }
        
        /// <summary>
        /// Kontroluje zda se v kolekci nachází daný sanitární objekt a pokud ano,
        /// zda mají oba zároveň obnovené stejné pořadové číslo.
        /// </summary>
        /// <param name="item">Kontrolovaný objekt</param>
        /// <returns>True pokud <paramref name="item"/> je obsažen a zároveň je stejné pořadové číslo</returns>
        public bool ContainsBySanitaryObjectOrderNumber(ISanitary item)
        {
            if (item == null)
            {
                return false;
            }

            // Matches on object identity first and then on order number. A sanitary object with
            // the same identity but a different order number gives false.
            return this.Cast<RoomObject>()
                .Where(obj => obj.SanitaryObject != null)
                .Where(obj => obj.SanitaryObject.EqualsObjectID(item))
                .Any(obj => obj.SanitaryObject.OrderNumber == item.OrderNumber);
        }

        /// <summary>
        /// Vloží objekt v jeho pořadí. Používá se pro správné načítání objektů z datového souboru,
        /// kde musí být zachována správná pozice při načítání, protože metody jako je vkládaní do místnosti,
        /// se u stolů spárují na podlahové svody. Tudíš dojde k duplicitě.
        /// </summary>
        /// <param name="index">Pozice na které je objekt umístěn.</param>
        /// <param name="value">Objekt vkládaný do kolekce</param>
        public new void Insert(int index, RoomObject value)
        {
            // The object is placed at its index before ObjectAdded fires, keeping load order
            // intact for handlers that pair objects.
            base.Insert(index, value);
            if (this.ObjectAdded != null)
            {
                this.ObjectAdded(value);
            }
        }

        /// <summary>
        /// Vymění byvalý objekt za nový
        /// </summary>
        /// <param name="index">Pozice na které je objekt umístěn.</param>
        /// <param name="connectedElements">Kolekce připojených vkládán do bodu</param>
        /// <param name="value">Nový objekt</param>
        public void Exchange(int index, Dictionary<RoomObject, int> connectedElements, RoomObject value)
        {
            // When the collection has entries and index is at or past their count, index is
            // shifted back by that count. For example, index 7 with 3 connected entries gives 6.
            // An index below the count, or an empty or null dictionary, leaves the index
            // unchanged.
            if (connectedElements != null && index >= connectedElements.Count && connectedElements.Count > 0)
            {
                index -= connectedElements.Count;
            }

            this.Exchange(index, value);

            // ObjectAdded is raised for the new object after the exchange. ObjectRemoved is never
            // raised here, so subscribers do not hear about the replaced object.
            if (ObjectAdded != null)
            {
                ObjectAdded(value);
            }
        }

        /// <summary>
        /// Odebere objekt z kolekce
        /// </summary>
        /// <param name="obj">Odebíraný objekt</param>
        public new void Remove(RoomObject obj)
        {
            // ObjectRemoved fires even if the object was not in the collection, since the base
            // result is not checked.
            base.Remove(obj);
            if (this.ObjectRemoved != null)
            {
                this.ObjectRemoved(obj);
            }
        }

        /// <summary>
        /// Deserialization constructor; the base restores the items and no handlers are attached
        /// afterwards.
        /// </summary>
        private RoomObjectCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// Zneplatní vybrané objekty místnosti.
        /// </summary>
        protected override void OnSelChange()
        {
            // Selection changes refresh the shared selected room object view.
            SelRoomObject.Invalidate();
        }

        /// <summary>
        /// Aktualizuje dokument.
        /// </summary>
        protected override void OnCurrentChange()
        {
            // Current item changes refresh the shared current room object view.
            CurRoomObject.Invalidate();
        }
    }
}
