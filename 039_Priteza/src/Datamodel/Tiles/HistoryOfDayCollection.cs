using System;
using System.Collections;

namespace Priteza.Datamodel.Tiles{
  /// <summary>
  /// Summary description for HistoryOfDayCollection.
  /// </summary>
  [Serializable]
  public class HistoryOfDayCollection : CollectionBase{
     // %%%%%%%%%%%%%%%%%%%%%  Constructors %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
     #region Constructors
     public HistoryOfDayCollection(){}
     #endregion Constructors

     //##########################################################################
     public HistoryOfDay this[int index]{
         // An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
         get{ return (HistoryOfDay)this.InnerList[index]; }
         set{ this.InnerList[index] = value; }
     }

     //##########################################################################
     /// <summary>
     /// Добавляет даты в конец коллекции.
     /// </summary>
     /// <param name="resource">Источник данных</param>
     /// <returns>Индекс совершенной операции.</returns>
     public int Add(HistoryOfDay resource) {
         // Does not reject a date already in the list; call Contains first to keep one entry per
         // date. InnerList skips the CollectionBase OnInsert and OnValidate hooks.
         return InnerList.Add(resource);
     }

     //##########################################################################
     /// <summary>
     /// Добавляет последовательность дат из массива.
     /// </summary>
     /// <param name="value">Массив</param>
     public void AddRange(HistoryOfDay[] value) {
         InnerList.AddRange(value);
     }

     //##########################################################################
     /// <summary>
     /// Добавляет последовательность дат из коллекции.
     /// </summary>
     /// <param name="value">Коллекция</param>
     public void AddRange(HistoryOfDayCollection value) {
         InnerList.AddRange(value);
     }

     //##########################################################################
     /// <summary>
     /// Проверяет наличие в коллекции заданной даты.
     /// </summary>
     /// <param name="value">Заданная дата</param>
     /// <returns>TRUE если дата в коллекции найдена.</returns>
     public bool Contains(HistoryOfDay value) {
        // Matches on DateOfDay, not on reference. DateTime == compares ticks only and ignores
        // Kind.
        if(value == null) { return false; }
        foreach(HistoryOfDay d in this){
           if(d.DateOfDay == value.DateOfDay){ return true; }
        }
        return false;
     }

     //##########################################################################
     public int IndexOf(HistoryOfDay value) {
         // Uses reference equality, since HistoryOfDay does not override Equals. A different
         // object for the same date gives -1 even where Contains returns true.
         return InnerList.IndexOf(value);
     }

     //##########################################################################
     public void Insert(int index, HistoryOfDay value) {
         InnerList.Insert(index, value);
     }

     //##########################################################################
     public void Remove(HistoryOfDay value) {
         // Removes by reference, so a different object with an equal date is not removed.
         InnerList.Remove(value);
     }

     //##########################################################################
     /// <summary>
     /// GetByDate(DateTime date).
     /// </summary>
     /// <param name="date">Требуемая дата.</param>
     /// <returns>Если дата найдена, то она возвращается. Иначе - null.</returns>
     public HistoryOfDay GetByDate(DateTime date) {
       // Exact tick match; the first entry in current list order wins, or null if none.
       foreach(HistoryOfDay hd in this){
          if(hd.DateOfDay == date){ return hd; }
       }
       return null;
     }

     //##########################################################################
     /// <summary>
     /// Copy to.
     /// </summary>
     /// <param name="array"></param>
     /// <param name="index"></param>
     public void CopyTo(Array array, int index) {
         InnerList.CopyTo(array, index);
     }

     //##########################################################################
     /// <summary>
     /// Сортирует коллекцию по дате.
     /// </summary>
     public void SortByDate() {
         // Ascending order, oldest first. ArrayList.Sort is not stable, so entries with the same
         // date may change places.
         InnerList.Sort(new SortHistoriesByDate());
     }

     //##########################################################################
     /// <summary>
     /// Меняет порядок элементов на обратный.
     /// </summary>
     public void Reverse() {
         // Calling this after SortByDate gives newest-first order.
         InnerList.Reverse();
     }

     // %%%%%%%%%%%%%%%%%%%%%  SortHistoriesByDate %%%%%%%%%%%%%%%%%%%%%%%%%%%#
     #region SortHistoriesByDate
     private class SortHistoriesByDate : IComparer {
        int IComparer.Compare(Object o1, Object o2) {
           // Both items must be HistoryOfDay, or the casts throw InvalidCastException.
           HistoryOfDay hd1 = (HistoryOfDay)o1;
           HistoryOfDay hd2 = (HistoryOfDay)o2;
           // Returns 0, 1 or -1 in the same order as DateTime.Compare on DateOfDay.
           if(hd1.DateOfDay == hd2.DateOfDay){return 0;}
           else if(hd1.DateOfDay > hd2.DateOfDay){return 1;}
           else return -1;
        }
     }
     #endregion SortHistoriesByDate
   }
 }
