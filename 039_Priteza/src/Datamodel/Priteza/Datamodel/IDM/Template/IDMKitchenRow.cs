/*
 * Models one kitchen row along a wall as a list of row items that are also doubly linked through
 * their Previous and Next references. Adding, swapping, cutting and removing items keep the list
 * order and the links in step. CurrentRowItem marks the tail where the next added item is
 * attached. AddBottomCabinet can mark a corner-shaped cabinet as ConnectedToEndRowItem. Each
 * bottom cabinet added after that is swapped with the corner item, so the corner item stays last.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Template
{
    [Serializable()]
    public class IDMKitchenRow : ISerializable
    {
        public List<IDMKitchenRow> ConnectedRows { get; set; } = new List<IDMKitchenRow>();
        /// <summary>
        /// The order of this list is the row order. Each item's Previous and Next must match its
        /// neighbours here.
        /// </summary>
        public List<IDMKitchenRowItem> RowItems { get; private set; } = new List<IDMKitchenRowItem>(); //row items contains obgects all
        /// <summary>
        /// The wall is wrapped in an IDMWallInfo, and the Wall property reads it back from there.
        /// </summary>
        public IDMKitchenRow(global::Priteza.Datamodel.Architect.Wall wall, bool placeObjectFromRightToLeft = false)
        {
            WallInfo = new IDMWallInfo(wall);
            PlaceObjectFromRightToLeft = placeObjectFromRightToLeft;
        }

        public global::Priteza.Datamodel.Architect.Wall Wall
        {
            get { return WallInfo.Wall; }
        }

        public IDMWallInfo WallInfo { get; set; }
        public double LocationX { get; set; }
        public double LocationY { get; set; }
        public bool Island { get; set; }
        public bool PlaceObjectFromRightToLeft { get; set; }
        public IDMKitchenRowItem CurrentRowItem { get; set; }
        public IDMKitchenRowItem ConnectedToEndRowItem { get; set; }

        /// <summary>
        /// Attaches the item after the current tail and makes it the new tail. It does not check
        /// for a corner item the way AddBottomCabinet does.
        /// </summary>
        public void AddRowItem(IDMKitchenRowItem iDMKitchenRowItem)
        {
            iDMKitchenRowItem.Previous = CurrentRowItem;
            if (CurrentRowItem != null)
            {
                CurrentRowItem.Next = iDMKitchenRowItem;
            }
            RowItems.Add(iDMKitchenRowItem);
            CurrentRowItem = iDMKitchenRowItem;
        }

        public IDMKitchenRowItem AddBottomCabinet(IDMObject obj, bool virtualCornerCabinet = false)
        {
            IDMKitchenRowItem newItem = new IDMKitchenRowItem();
            newItem.Previous = CurrentRowItem;
            newItem.AddBottomCabinet(obj, virtualCornerCabinet);
            if (CurrentRowItem != null)
            {
                CurrentRowItem.Next = newItem;
            }
            RowItems.Add(newItem);

            CurrentRowItem = newItem;

            // A corner item is only recorded when it is not the first item in the row and the row
            // has at least two connected rows.
            if (IsCornerShape(obj) && RowItems.Count > 1 && ConnectedRows.Count > 1)
            {
                ConnectedToEndRowItem = newItem;
            }
            // Example: with items X and corner C recorded, adding D first gives X, C, D. The swap
            // then gives X, D, C, and the tail pointer goes back to C.
            if (ConnectedToEndRowItem != null && ConnectedToEndRowItem != newItem)
            {
                Swap(ConnectedToEndRowItem, newItem);
                CurrentRowItem = ConnectedToEndRowItem;
            }


            return newItem;
        }

        public bool Contains(IDMObject obj)
        {
            foreach (var el in RowItems)
            {
                if (el.BottomCabintes.Contains(obj))
                    return true;
                if (el.TopCabintes.Contains(obj))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Sums the width of every item, so an empty row gives 0.
        /// </summary>
        public double GetTotalLenght()
        {
            double lenght = 0;

            foreach (var rowItem in RowItems)
            {
                lenght += rowItem.GetWidth();
            }
            return lenght;
        }
        public List<IDMObject> GetCornerCabinets()
        {
            List<IDMObject> objects = new List<IDMObject>();

            foreach (var rowItem in RowItems)
            {
                objects.AddRange(rowItem.GetBottomCornerCabinets());
            }
            return objects;
        }
        /// <summary>
        /// Returns the first item that lists the equipment type. A requested Cooker falls back to
        /// the first Hob item. Returns null when nothing matches.
        /// </summary>
        public IDMKitchenRowItem GetRowItemBy(IDMEquipmentTypes equipmentType)
        {
            foreach (var rowItem in RowItems)
            {
                if (rowItem.EquipmentTypes.Contains(equipmentType))
                {
                    return rowItem;
                }
            }
            if (equipmentType == IDMEquipmentTypes.Cooker)
            {
                foreach (var rowItem in RowItems)
                {
                    if (rowItem.EquipmentTypes.Contains(IDMEquipmentTypes.Hob))
                    {
                        return rowItem;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Both items must be in RowItems; otherwise IndexOf returns -1 and the indexer throws. The
        /// two ternaries handle items that sit next to each other. Traced for X&lt;-&gt;C&lt;-&gt;D
        /// with Swap(C, D): D takes X as Previous and C as Next, C takes D as Previous and null as
        /// Next, and the fix-ups give X&lt;-&gt;D&lt;-&gt;C.
        /// </summary>
        public void Swap(IDMKitchenRowItem rowItem1, IDMKitchenRowItem rowItem2)
        {
            if (rowItem1 == rowItem2) return;

            // Визначаємо індекси елементів
            int index1 = RowItems.IndexOf(rowItem1);
            int index2 = RowItems.IndexOf(rowItem2);

            // Зберігаємо посилання на сусідів
            var tempPrevious = rowItem2.Previous == rowItem1 ? rowItem2 : rowItem2.Previous;
            var tempNext = rowItem2.Next == rowItem1 ? rowItem2 : rowItem2.Next;
            var hasCollisionWithAperture = rowItem2.HasCollisionWithAperture;

            // Міняємо місцями в списку
            RowItems[index1] = rowItem2;
            RowItems[index2] = rowItem1;

            // Оновлюємо сусідів для rowItem2
            rowItem2.Previous = rowItem1.Previous == rowItem2 ? rowItem1 : rowItem1.Previous;
            rowItem2.Next = rowItem1.Next == rowItem2 ? rowItem1 : rowItem1.Next;

            // Оновлюємо сусідів для rowItem1
            rowItem1.Previous = tempPrevious;
            rowItem1.Next = tempNext;
            // The aperture collision flag is exchanged too, so it stays with the position rather
            // than with the item.
            rowItem2.HasCollisionWithAperture = rowItem1.HasCollisionWithAperture;
            rowItem1.HasCollisionWithAperture = hasCollisionWithAperture;
            // Оновлюємо зв’язки
            if (rowItem1.Previous != null)
                rowItem1.Previous.Next = rowItem1;
            if (rowItem1.Next != null)
                rowItem1.Next.Previous = rowItem1;
            if (rowItem2.Previous != null)
                rowItem2.Previous.Next = rowItem2;
            if (rowItem2.Next != null)
                rowItem2.Next.Previous = rowItem2;
        }


        /// <summary>
        /// Joins the item's neighbours to each other, detaches the item and removes it from the
        /// list. If it was the tail, the tail moves to its former Previous.
        /// </summary>
        public void CutRowItem(IDMKitchenRowItem rowItem)
        {
            // Get neighbors
            var prev = rowItem.Previous;
            var next = rowItem.Next;

            // Update links
            if (prev != null)
                prev.Next = next;

            if (next != null)
                next.Previous = prev;

            // Remove links from this item
            rowItem.Previous = null;
            rowItem.Next = null;
            RowItems.Remove(rowItem);
            if (CurrentRowItem == rowItem)
            {
                CurrentRowItem = prev;
            }
            if (ConnectedToEndRowItem == rowItem)
            {
                ConnectedToEndRowItem = null;
            }
        }


        /// <summary>
        /// First takes the object out of every item's bottom and top lists. Then it cuts each item
        /// left with no cabinets, walking a copy of the list because CutRowItem changes RowItems.
        /// </summary>
        public void RemoveObject(IDMObject obj)
        {
            foreach (var el in RowItems)
            {
                if (el.BottomCabintes.Contains(obj))
                    el.BottomCabintes.Remove(obj);

                if (el.TopCabintes.Contains(obj))
                    el.TopCabintes.Remove(obj);
            }

            foreach (var el in new List<IDMKitchenRowItem>(RowItems))
            {
                if (el.BottomCabintes.Count + el.TopCabintes.Count == 0)
                {
                    CutRowItem(el);
                    if (ConnectedToEndRowItem == el)
                    {
                        ConnectedToEndRowItem = null;
                    }
                }
            }
        }

        /// <summary>
        /// Links the new head to the former first item. The new item's Previous and CurrentRowItem
        /// are left unchanged, so on an empty row CurrentRowItem stays null.
        /// </summary>
        public void InserRowItemToHead(IDMKitchenRowItem rowItem)
        {
            RowItems.Insert(0, rowItem);
            if (RowItems.Count > 1)
            {
                rowItem.Next = RowItems[1];
                RowItems[1].Previous = rowItem;
            }
        }
        /// <summary>
        /// Returns the items whose bottom cabinet type matches and whose aperture collision flag is
        /// set, in row order.
        /// </summary>
        public List<IDMKitchenRowItem> GetRowItemsWithAppertureCollisions(IDMTypeKeys typeKey)
        {
            var appRowItems = new List<IDMKitchenRowItem>();
            foreach (var item in RowItems)
            {
                if (item.BottomCabinetType == typeKey && item.HasCollisionWithAperture == true)
                {
                    appRowItems.Add(item);
                }
            }
            return appRowItems;
        }

        public override string ToString()
        {
            return " Row WallID: " + this.WallInfo.Name + "; Count items: " + this.RowItems.Count;
        }

        /// <summary>
        /// Three carcase shape codes count as corner shapes here.
        /// </summary>
        private bool IsCornerShape(IDMObject idm)
        {
            if (idm.CarcaseShapeNumber == "27")
                return true;

            if (idm.CarcaseShapeNumber == "20")
                return true;

            if (idm.CarcaseShapeNumber == "18")
                return true;

            return false;
        }

        #region ISerializable Members

        /// <summary>
        /// The tail and corner references are read from the same serialized graph as RowItems, so
        /// they point at items in that list.
        /// </summary>
        protected IDMKitchenRow(SerializationInfo info, StreamingContext context)
            : base()
         {
            SerializationInfoEx aSerInfo = new SerializationInfoEx(info);

            ConnectedRows = (List<IDMKitchenRow>)info.GetValue("ConnectedRows", typeof(List<IDMKitchenRow>));
            WallInfo = (IDMWallInfo)info.GetValue("WallInfo", typeof(IDMWallInfo));
            LocationX = info.GetDouble("LocationX");
            LocationY = info.GetDouble("LocationY");
            Island = info.GetBoolean("Island");
            PlaceObjectFromRightToLeft = info.GetBoolean("PlaceObjectFromRightToLeft");
            CurrentRowItem = (IDMKitchenRowItem)info.GetValue("CurrentRowItem", typeof(IDMKitchenRowItem));
            ConnectedToEndRowItem = (IDMKitchenRowItem)info.GetValue("ConnectedToEndRowItem", typeof(IDMKitchenRowItem));
            RowItems = (List<IDMKitchenRowItem>)info.GetValue("RowItems", typeof(List<IDMKitchenRowItem>));
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ConnectedRows", ConnectedRows);
            info.AddValue("WallInfo", WallInfo);
            info.AddValue("LocationX", LocationX);
            info.AddValue("LocationY", LocationY);
            info.AddValue("Island", Island);
            info.AddValue("PlaceObjectFromRightToLeft", PlaceObjectFromRightToLeft);
            info.AddValue("CurrentRowItem", CurrentRowItem);
            info.AddValue("ConnectedToEndRowItem", ConnectedToEndRowItem);
            info.AddValue("RowItems", RowItems);
        }
        #endregion
    }
}
