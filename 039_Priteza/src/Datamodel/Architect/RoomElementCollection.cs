/*
 * Ordered multi-select collection of room elements whose selection-change and current-item-change
 * hooks do nothing. Adding a whole RoomElementCollection, including through the copy constructor,
 * skips elements that are already contained.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Common;
using System.Runtime.Serialization;


namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public sealed class RoomElementCollection : MultiselectCollection<RoomElement>
    {
        #region Construction
        public RoomElementCollection()
        {

        }

        public RoomElementCollection(RoomElementCollection elements)
        {
            AddRange(elements);
        }

        public RoomElementCollection(IEnumerable<RoomElement> elements)
        {
            AddRange(elements);
        }
        #endregion Construction
		#region Overrides
        protected override void OnSelChange()
        {
        }
        protected override void OnCurrentChange()
        {
        }
		#endregion

		#region Add
		public new void Add(RoomElement value)
		{
			 base.Add(value);
		}
		#endregion

		#region AddRange

		public void AddRange(RoomElementCollection elements)
        {
            foreach (RoomElement elem in elements)
            {
                if (!Contains(elem))
                {
                    Add(elem);
                }
            }
        }
		#endregion
		#region ChangeElementIndexInSortedCollection
		public void ChangeElementIndexInSortedCollection(RoomElement element, int newIndex)
        {
			// An index at or past Count is ignored. The index applies after the removal, so moving
			// A to 2 in [A, B, C] gives [B, C, A].
			if(newIndex >= Count)
				return;

			Remove(element);
			Insert(newIndex, element);
        }

        #endregion

        #region ISerializable Members
        private RoomElementCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
