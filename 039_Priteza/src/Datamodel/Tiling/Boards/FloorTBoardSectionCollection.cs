/*
 * Holds the ordered outer sections of a floor board, deep-copies them and moves a given section
 * one place up or down or to either end. Each move returns false when it cannot be made and true
 * once it is done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Tiling.Boards
{
    [Serializable]
    public sealed class FloorTBoardSectionCollection : CollectionBaseEx<FloorTileBoardSection>
    {
        public FloorTBoardSectionCollection() { }

        public FloorTBoardSectionCollection Clone()
        {
            var clone = new FloorTBoardSectionCollection();
            clone.AddRange(this.Select(section => section.Clone()));
            return clone;
        }

        public bool MoveUp(FloorTileBoardSection value)
        {
            int index = IndexOf(value);
            if (index <= 0)
                return false;
            // Reversing the two-item range at index - 1 swaps the section with the one before it;
            // an index of -1 (absent) or 0 (already first) has already returned false.
            Reverse(index - 1, 2);
            return true;
        }

        public bool MoveDown(FloorTileBoardSection value)
        {
            if (!Contains(value))
                return false;
            int index = IndexOf(value);
            if (index + 1 == Count)
                return false;
            Reverse(index, 2);
            return true;
        }

        public bool MoveToTop(FloorTileBoardSection value)
        {
            if (IndexOf(value) <= 0)
                return false;
            Remove(value);
            Insert(0, value);
            return true;
        }

        public bool MoveToBottom(FloorTileBoardSection value)
        {
            // Only absence fails here; a section that is already last is removed, added again and
            // still returns true.
            if (IndexOf(value) < 0)
                return false;
            Remove(value);
            Add(value);
            return true;
        }

        private FloorTBoardSectionCollection(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
