/*
 * Keeps components in the order they were added and passes each update or render call to every one
 * of them in that order.
 */
using System.Collections.ObjectModel;

namespace VeltaZa.Core.Components
{
    public class ComponentCollection : Collection<IComponent>
    {
        #region Methods

        public void Update(EngineTime engineTime)
        {
            foreach (var component in Items)
            {
                component.OnUpdate(engineTime);
            }
        }

        public void OnRender()
        {
            foreach (var component in Items)
            {
                component.OnRender();
            }
        }

        #endregion
    }
}
