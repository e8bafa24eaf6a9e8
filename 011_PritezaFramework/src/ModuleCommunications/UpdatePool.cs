/*
 * Queues pending changes per object for ViewUpdator, which adds them through AddSimilar and later
 * partitions them by aspect. UpdateUnit pairs an object with a change aspect and a priority. When
 * filled through AddSimilar, UpdatePool keeps at most one unit per object and merges repeated
 * changes. UpdateUnitComparer orders units by priority.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework.ObjectShells;

namespace Priteza.Framework.ModuleCommunications
{
    internal class UpdateUnit
    {
        private readonly object obj;
        private readonly ChangeAspect aspect;
        private readonly int priority;

        public UpdateUnit(object sender, object obj, ChangeAspect aspect, int priority)
        {
            // Units are matched by their object, so a null object is refused at creation.
            if (obj == null)
                throw new ArgumentNullException("obj");

            this.Sender = sender;
            this.obj = obj;
            this.aspect = aspect;
            this.priority = priority;
        }

        public object Sender { get; set; }

        public object Object
        {
            get { return this.obj; }
        }
        public ChangeAspect Aspect
        {
            get { return this.aspect; }
        }
        public int Priority
        {
            get { return this.priority; }
        }

        public bool Equals(UpdateUnit unit)
        {
            // Object is compared by reference, and Sender is ignored.
            return Aspect == unit.Aspect && Object == unit.Object && Priority == unit.Priority;
        }
    }


    internal class UpdatePool : List<UpdateUnit>
    {
        static readonly UpdatePool empty = new UpdatePool();

        public static UpdatePool Empty
        {
            get { return empty; }
        }

        public void Add(object sender, object obj, ChangeAspect aspect)
        {
            // The priority comes from the object's shell. ViewUpdator does not use this overload;
            // it builds its units with priority -1.
            this.Add(new UpdateUnit(sender, obj, aspect, ObjectShellFactory.GetShell(obj).GetUpdatePriority()));
        }

        public void Add(object obj, ChangeAspect aspect)
        {
            this.Add(null, obj, aspect);
        }

        /// <summary>
        /// Returns 0 when the object was new and the unit was added, 1 when the unit replaced a
        /// weaker entry, and -1 when nothing was added. A Create followed by a Remove for the same
        /// object, or the reverse, cancels both and leaves the object out of the pool. Otherwise
        /// the entry with the numerically higher ChangeAspect value stays, and a tie keeps the
        /// existing entry.
        /// </summary>
        public int AddSimilar(UpdateUnit unit)
        {
            UpdateUnit similarUnit = GetSimilar(unit);
            if (similarUnit != null)
            {
                if (IsAntagonist(unit.Aspect, similarUnit.Aspect))
                {
                    Remove(similarUnit);
                    return -1;
                }
                
                if (unit.Aspect > similarUnit.Aspect)
                {
                    Remove(similarUnit);
                    Add(unit);
                    return 1;
                }
                
                return -1;
            }
            Add(unit);
            return 0;
        }

        private bool IsAntagonist(ChangeAspect a, ChangeAspect b)
        {
            return a == ChangeAspect.Create && b == ChangeAspect.Remove ||
                   a == ChangeAspect.Remove && b == ChangeAspect.Create;
        }

        private UpdateUnit GetSimilar(UpdateUnit unit)
        {
            return this.FirstOrDefault(p=>p.Object == unit.Object);
        }

    }

    internal class UpdateUnitComparer : IComparer<UpdateUnit>
    {
        public int Compare(UpdateUnit x, UpdateUnit y)
        {
            // A null on either side counts as equal rather than throwing.
            if (x == null || y == null)
                return 0;

            return x.Priority.CompareTo(y.Priority);
        }
    }
}
