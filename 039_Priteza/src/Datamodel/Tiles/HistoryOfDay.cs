/*
 * Groups what is recorded for one day: a date, an optional display name, a TileCollection, a
 * TileSetCollection and two untyped ArrayLists. The collections are created empty, exposed through
 * getter-only properties and filled in place by callers. Deserialization replaces them with the
 * stored instances. ToString prefers the name and falls back to text built from the date.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;

namespace Priteza.Datamodel.Tiles{
    /// <summary>
    /// Содержит информацию о тригер-объекте по дням.
    /// </summary>
    [Serializable]
    public class HistoryOfDay: ISerializable{
      // %%%%%%%%%%%%%%%%%%%%% Fields with Serialization rights %%%%%%%%%%%%%%%#
      #region Fields with Serialization rights
      // ---------------------------------------------------------------------#
      private DateTime m_dateOfDay;
      // ---------------------------------------------------------------------#
      private string m_name = "";
      // ---------------------------------------------------------------------#
      private TileCollection m_tiles = new TileCollection();
      // ---------------------------------------------------------------------#
      private TileSetCollection m_tilesets = new TileSetCollection();

      /// <summary>
      /// Untyped list: nothing here checks what is added. WallBoardsFileNames returns this same
      /// instance.
      /// </summary>
      private System.Collections.ArrayList m_wallBoards =
                                       new System.Collections.ArrayList();
      private System.Collections.ArrayList m_floorBoards = 
                                       new System.Collections.ArrayList();
      #endregion Fields with Serialization rights

      // %%%%%%%%%%%%%%%%%%%%% CONSTRUCTORS  %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
      #region CONSTRUCTORS
      public HistoryOfDay() { }

      /// <summary> Конструктор с определением даты
      /// </summary>
      /// <param name="dateOfDay">Время создания экземпляра класса.</param>
      public HistoryOfDay(DateTime dateOfDay) {
         // The date is fixed here, because DateOfDay has no setter. The parameterless constructor
         // leaves it at DateTime.MinValue.
         m_dateOfDay = dateOfDay;
      }
      #endregion CONSTRUCTORS

      // %%%%%%%%%%%%%%%%%%%%%%%%%%%%% PROPERTIES %%%%%%%%%%%%%%%%%%%%%%%%%%%#
      #region PROPERTIES
      /// <summary> Дата сседания экземпляра класса.
      /// </summary>
      public DateTime DateOfDay{get {return m_dateOfDay; }}
      // ---------------------------------------------------------------------#
      /// <summary>Описание.
      /// </summary>
      public string Name{
         // Accepts null, but ToString reads m_name.Length, so a null name makes ToString throw
         // NullReferenceException.
         set{
             m_name = value;
         }
         get{
             return m_name;
          }
      }
      // ---------------------------------------------------------------------#
      /// <summary>Плитки</summary>
      public TileCollection Tiles {
         get{return m_tiles;}
      }
      // ---------------------------------------------------------------------#
      /// <summary>Наборы плиток</summary>
      public TileSetCollection Tilesets {
         get{ return m_tilesets; }
      }
      // ---------------------------------------------------------------------#
      /// <summary>Имена файлов, которыми обозначены наборы стеновых плиток.</summary>
      public System.Collections.ArrayList WallBoardsFileNames {
         get { return m_wallBoards; }
      }
      // ---------------------------------------------------------------------#
      /// <summary>Имена файлов, которыми обозначены наборы напольных плиток.</summary>
      public System.Collections.ArrayList FloorBoardsFileNames {
        get { return m_floorBoards; }
      }
      #endregion PROPERTIES


      // %%%%%%%%%%%%%%%%%%%%%%%%%%%%% METHODS %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
      #region METHODS
      /// <summary>Перегруженный ToString.
      /// <returns>Возвращает строку, `обозначающую текущий экземпляр объекта.</returns>
      ///
      /// Как альтернатива, возвращает строку,
      /// содержащую только дату (в длинном формате) и день недели этой даты.
      /// </summary>
      public override string ToString() {
         // Any non-empty name wins over the date text.
         if(m_name.Length > 0){ return m_name; }
         // ToLongDateString follows the current culture, while DayOfWeek.ToString always gives the
         // enum member name such as Monday. The two parts can therefore be in different languages.
         return DateOfDay.ToLongDateString() + " ( " + DateOfDay.DayOfWeek.ToString() + " )";
      }
      #endregion METHODS

      // %%%%%%%%%%%%%%%%%%%%%%%%%%%% Serialization support %%%%%%%%%%%%%%%%%%%#
      #region Serialization support

      protected HistoryOfDay(SerializationInfo info, StreamingContext context) {
         // A failure reading the date is thrown again, so deserialization stops before any other
         // field is read.
         try{ m_dateOfDay = info.GetDateTime("m_dateOfDay"); }
         catch(Exception e){ throw e; }

         // Keys are read by name, so the order here need not match the order in GetObjectData.
         m_floorBoards = (System.Collections.ArrayList)
                                   info.GetValue("m_floorBoards", typeof(System.Collections.ArrayList));
         m_name = info.GetString("m_name");
         m_tiles = (TileCollection) info.GetValue("m_tiles", typeof(TileCollection));
         m_tilesets = (TileSetCollection)info.GetValue("m_tilesets", typeof(TileSetCollection));
         m_wallBoards = (System.Collections.ArrayList)info.GetValue("m_wallBoards", typeof(System.Collections.ArrayList));
      }

      /// <summary>
      /// Writes the two tile collections as nested objects, so TileCollection and TileSetCollection
      /// must be serializable themselves.
      /// </summary>
      public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
         // Serialize m_dateOfDay.
         info.AddValue("m_dateOfDay", m_dateOfDay);
         info.AddValue("m_floorBoards", m_floorBoards);
         info.AddValue("m_name", m_name);
         info.AddValue("m_tiles", m_tiles);
         info.AddValue("m_tilesets", m_tilesets);
         info.AddValue("m_wallBoards", m_wallBoards);
      }
      #endregion Serialization support
   } // HistoryOfDay
} // namespace Priteza.Datamodel.Tiles
