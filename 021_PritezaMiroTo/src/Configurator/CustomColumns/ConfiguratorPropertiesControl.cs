using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;

namespace Priteza.MiroTo.Configurator.CustomColumns
{
    /// <summary>
    /// Столбец с функционалом конфигуратора
    /// </summary>
    public partial class ConfiguratorPropertiesControl : UserControl
    {
        public ConfiguratorPropertiesControl()
        {
            InitializeComponent();
            // Handlers are attached after InitializeComponent because layoutOptionControl is
            // created there; doing it earlier would hit a null field.
            layoutOptionControl.UpdateLayouts += LayoutOptionControl_UpdateLayouts;
            layoutOptionControl.UpdateShowerControl += LayoutOptionControl1_UpdateShowerControl;
            layoutOptionControl.UpdateFurnitureControl += LayoutOptionControl_UpdateFurnitureControl;
        }

        /// <summary>
        /// The three handlers re-raise the inner control's events with this column as sender, so
        /// subscribers see the column, not the hosted control.
        /// </summary>
        private void LayoutOptionControl_UpdateLayouts(object sender, EventArgs e)
        {
            // Обновился список планировок
            UpdateLayouts?.Invoke(this, new EventArgs());
        }

        private void LayoutOptionControl1_UpdateShowerControl(object sender, EventArgs e)
        {
            // Обновился список вариантов душа
            UpdateShowerControl?.Invoke(this, new EventArgs());
        }

        private void LayoutOptionControl_UpdateFurnitureControl(object sender, EventArgs e)
        {
            // Обновился список вариантов мебели
            UpdateFurnitureControl?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Обновился список планировок
        /// </summary>
        public event EventHandler UpdateLayouts;

        /// <summary>
        /// Обновился список душевых кабин
        /// </summary>
        public event EventHandler UpdateShowerControl;

        /// <summary>
        /// Обновился список вариантов мебели
        /// </summary>
        public event EventHandler UpdateFurnitureControl;

        /// <summary>
        /// Инициализирует контрол
        /// </summary>
        public void InitControl()
        {
            layoutOptionControl.InitControl();
        }

        /// <summary>
        /// Устанавливает имя конфигуратора
        /// </summary>
        internal void SetConfiguratorName(string configuratorName)
        {
            // The name is shown as the text of the top button, which also carries the menu from
            // SetTextButtonMenu.
            m_topButton.Text = configuratorName;
        }

        /// <summary>
        /// Устанавливает контекстное меню для кнопки
        /// </summary>
        internal void SetTextButtonMenu(ContextMenuStrip menu)
        {
            // Passing null removes the menu from the button.
            m_topButton.ContextMenuStrip = menu;
        }

        /// <summary>
        /// Инициализирует цветовой стиль контрола
        /// </summary>
        public void InitSkinResources()
        {
            // The inner control's skin resources are set first, then the skin walks this column's
            // whole control tree; the empty list passes no types.
            layoutOptionControl.InitSkinResources();
            SkinManager.Skin.ProcessControlHirerarchy(this, new List<Type>());
        }

        /// <summary>
        /// Устанавливает состояние контрола по умолчанию
        /// </summary>
        internal void SetDefaultState()
        {
            layoutOptionControl.InitControl();
        }

        /// <summary>
        /// Устанавливает состояние контрола ванны
        /// </summary>
        internal void SetBathtubButtonChecked()
        {
            layoutOptionControl.SetBathtubButtonChecked();
        }
    }
}
