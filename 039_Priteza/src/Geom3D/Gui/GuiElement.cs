using System;
using System.Collections.Generic;

using Priteza.Datamodel.Priteza.Geom3D.GUI;

namespace Priteza.Geom3D.Gui
{
    /// <summary>
    /// Элемент интерфейса. Представляет из себя множество примитивов.
    /// </summary>
    public abstract class GuiElement
    {
        /// <summary>
        /// Gives each new element the next number, starting at 0.
        /// </summary>
        private static int s_idCounter;

        /// <summary>
        /// Идентификатор интерфейса.
        /// </summary>
        public int ID { get; private set; }

        /// <summary>
        /// Имя интерфейса.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Описание интерфейса.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Множество примитивов, которые входят в интерфейс.
        /// </summary>
        public abstract IList<GuiPrimitive> Primitives { get; }

        /// <summary>
        /// Конструктор.
        /// </summary>
        protected GuiElement(string name)
        {
            // The ID joins the hash, so two elements with the same content still differ.
            ID = s_idCounter++;
            Name = name;
        }

        /// <summary>
        /// Управляет видимостью интерфейса.
        /// </summary>
        /// <param name="isEnabled">Включить интерфейс.</param>
        public void SetEnableForAllPrimitives(bool isEnabled)
        {
            foreach (var primitive in Primitives)
            {
                primitive.IsEnabled = isEnabled;
            }
        }

        public override int GetHashCode()
        {
            int hash = 17;
            hash = hash * 23 + ID.GetHashCode();
            // Blank names and empty descriptions are left out of the hash.
            if (!String.IsNullOrWhiteSpace(Name))
            {
                hash = hash * 23 + Name.GetHashCode();
            }
            if (!String.IsNullOrEmpty(Description))
            {
                hash = hash * 23 + Description.GetHashCode();
            }
            // Null primitives are skipped, so partly built elements can still be hashed.
            foreach (GuiPrimitive item in Primitives)
            {
                if (item != null)
                {
                    hash = hash * 23 + item.GetHashCode();
                }
            }

            return hash;
        }
    }
}
