using Priteza.Datamodel.Common;
using Priteza.Datamodel.Priteza.Geom3D.GUI;

namespace Priteza.Geom3D.Gui
{
    /// <summary>
    /// GUI примитив - описание видимого объекта.
    /// </summary>
    public abstract class GuiPrimitive
    {
        /// <summary>
        /// Включение/выключение примитива.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Порядок сортировки примитива.
        /// </summary>
        public float ZOrder { get; set; }

        /// <summary>
        /// Ordering values run from 0 for first to 1 for last.
        /// </summary>
        public const float ZORDER_FIRST = 0f;

        public const float ZORDER_EARLY = 0.25f; 

        public const float ZORDER_MIDDLE = 0.5f;

        public const float ZORDER_LATE = 0.75f;

        public const float ZORDER_LAST = 1f;

        /// <summary>
        /// Включение/выключение способности объекта быть выбранным мышью/тапом.
        /// </summary>
        public bool IsPickable { get; set; }

        /// <summary>
        /// Радиус выбора точки мышью/тапом.
        /// </summary>
        public float PickRadius { get; set; }

        /// <summary>
        /// Любой объект, с которым ассоциирован примитив.
        /// </summary>
        public object AssociatedObject { get; set; }

        /// <summary>
        /// Пул отрисовки.
        /// </summary>
        public GuiRenderPool Pool { get; set; }

        /// <summary>
        /// Способ смешивания данного GUI на экране.
        /// </summary>
        public GuiBlendingMode BlendingMode { get; set; }

        /// <summary>
        /// New primitives are enabled and placed in the middle of the ordering.
        /// </summary>
        protected GuiPrimitive()
        {
            IsEnabled = true;
            ZOrder = ZORDER_MIDDLE;
        }

        public override int GetHashCode()
        {
            int hash = 17;
            hash = hash * 23 + IsEnabled.GetHashCode();
            hash = hash * 23 + ZOrder.GetHashCode();
            hash = hash * 23 + IsPickable.GetHashCode();
            hash = hash * 23 + PickRadius.GetHashCode();
            // A null associated object is skipped.
            if (AssociatedObject != null)
            {
                hash = hash * 23 + AssociatedObject.GetHashCode();
            }
            hash = hash * 23 + Pool.GetHashCode();
            hash = hash * 23 + BlendingMode.GetHashCode();

            return hash;
        }
    }
}
