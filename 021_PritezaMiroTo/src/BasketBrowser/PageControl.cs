/*
 * Shows a paging strip: previous and next buttons sit around a clickable label that reports which
 * objects the current page holds. Whenever the user moves to another page it raises ChangePage
 * with the zero-based page index. Init stores the totals and derives the page count. The buttons,
 * the label's pop-up menu and the skin handler then change CurrentPage or redraw through
 * UpdateControls and UpdateLabel. The pop-up list of page ranges is rebuilt on the first label
 * click after each Init, and _isInitialized tracks that.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls.AdvancedMenu;

namespace Priteza.MiroTo.BasketBrowser
{
    public partial class PageControl : UserControl
    {  
        /// <summary>
        /// Init sets this and OnLabel_Click clears it after calling GeneratePages, so the menu
        /// items are rebuilt only on the first label click after each Init and reused on later
        /// clicks.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Handlers receive the zero-based index of the newly selected page.
        /// </summary>
        public delegate void ChangePageDelegate(int page);

        public event ChangePageDelegate ChangePage;

        #region Свойства

        /// <summary>
        /// Init derives this by dividing the object count by the page size and rounding up.
        /// </summary>
        public int CountPages
        {
            get;
            private set;
        }

        public int ObjectsCount
        {
            get;
            private set;
        }

        public int ObjectsPerPage
        {
            get;
            private set;
        }

        /// <summary>
        /// Zero-based; the button handlers keep it within 0 to CountPages - 1, but Init stores
        /// whatever value it is given.
        /// </summary>
        public int CurrentPage
        {
            get;
            private set;
        }

        #endregion
      
        #region Конструктор/Инициализация

        public PageControl()
        {
            // The skin is applied right after the designer setup so that it overrides the designer
            // colours; the subscription reapplies it on each later theme change.
            InitializeComponent();
            SkinControl();
            // подписчтка на событие
            Get.SkinManager.SkinThemeChanged += OnSkin_SkinThemeChanged;
        }

        private void OnSkin_SkinThemeChanged(object sender, EventArgs e)
        {
            SkinControl();
        }

        /// <summary>
        /// Выставляет скин
        /// </summary>
        private void SkinControl()
        {
            this.m_buttonPrev.Icon = Get.SkinManager.GetIconById(@"Main\arrow_le.ico", 16);
            this.m_buttonNext.Icon = Get.SkinManager.GetIconById(@"Main\arrow_ri.ico", 16);
            
            this.m_buttonNext.BackColor = this.m_buttonPrev.BackColor = Priteza.Framework.Skin.ColorSchema.PanelBackgroundColor;           
            this.m_label.BackColor = Priteza.Framework.Skin.ColorSchema.PanelBackgroundColor;
            this.m_label.ForeColor = Priteza.Framework.Skin.ColorSchema.FontColor;
            this.BackColor = Priteza.Framework.Skin.ColorSchema.PanelBackgroundColor;           
            this.ForeColor = Priteza.Framework.Skin.ColorSchema.FontColor;
         
            // GeneratePages applies the same style again after it replaces the menu items.
            ContextMenuRenderer.SetContextMenuStyle(m_contextMenuStrip);
        }
 
        /// <summary>
        /// Инициализирует контрол
        /// </summary>        
        /// <param name="objectCount">Всего элементов</param>
        /// <param name="countObjectToShowPerPage">Кол-во элементов на странице</param>
        /// <param name="currentPage">Текущая страница</param>
        public void Init(int objectCount, int countObjectToShowPerPage, int currentPage)
        {
            // Ceiling division: 25 objects at 10 per page gives (25 + 9) / 10 = 3 pages, 20
            // objects gives 29 / 10 = 2, and 0 objects gives 0. A page size of zero throws
            // DivideByZeroException.
            int countPages = (objectCount + countObjectToShowPerPage - 1) / countObjectToShowPerPage;
            ObjectsPerPage = countObjectToShowPerPage;
            ObjectsCount = objectCount;
            CountPages = countPages;
            CurrentPage = currentPage;

            UpdateControls();

            _isInitialized = true;
        }
        
        /// <summary>
        /// Генерирует список доступных страниц - только при клике по метке
        /// </summary>
        private void GeneratePages()
        {
            // Handlers are detached before Clear so that the discarded items no longer hold a
            // reference to this control.
            foreach (ToolStripItem item in m_contextMenuStrip.Items)
            {
                item.Click -= OnSelectMenuItem_Click;
            }
            m_contextMenuStrip.Items.Clear();
            string itemsTitle = FrameworkStrings.ITEMS;
            // Приводим к верхнему регистру первую букву перевода
            if (itemsTitle.Length > 1)
            {
                // Only a title longer than one character is capitalised; a one-character title is
                // left as it is.
                string firstLetter = itemsTitle[0].ToString().ToUpper();
                itemsTitle = itemsTitle.Remove(0, 1);
                itemsTitle = itemsTitle.Insert(0, firstLetter);
            }

            for (int i = 0; i < CountPages; i++)
            {
                // One-based range for page i; with 10 per page, page 2 gives 21 to 30, which the
                // next step clamps to 25 when there are 25 objects.
                int first = i * ObjectsPerPage + 1;
                int last = i * ObjectsPerPage + ObjectsPerPage;

                if (last > ObjectsCount)
                {
                    last = ObjectsCount;
                }

                ToolStripItem item = new ToolStripButton("   " + itemsTitle + " " + first + "..." + last + "   ");
                // The zero-based page index is stored here and read back by
                // OnSelectMenuItem_Click.
                item.Tag = i;
                item.Click += OnSelectMenuItem_Click;
                m_contextMenuStrip.Items.Add(item);
            }
            ContextMenuRenderer.SetContextMenuStyle(m_contextMenuStrip);
        }

        private void OnSelectMenuItem_Click(object sender, EventArgs e)
        {
            // PageChanged fires even when the chosen page is already the current one.
            int page = (int)(sender as ToolStripItem).Tag;            
            CurrentPage = page;
            PageChanged();
            UpdateControls();
        }
        #endregion                

        #region Обработчики событий
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The refresh runs only when the control becomes visible, not when it is hidden.
            if (this.Visible)
            {
                UpdateControls();
            }
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateControls();
        }

        /// <summary>
        /// Обновляем контролы
        /// </summary>
        public void UpdateControls()
        {
            // Если контрол стал слишком маленьким - прячем его
            if (m_buttonNext.Location.X <= 135)
            {
                // When the next button has moved to X of 135 or less, both buttons are hidden and
                // the label text is not refreshed in this branch.
                m_buttonNext.Visible = false;
                m_buttonPrev.Visible = false;               
            }
            else
            {
                m_buttonNext.Visible = true;
                m_buttonPrev.Visible = true;                
                UpdateLabel();
            }

            // Enabled state is set whether or not the buttons are visible. With 3 pages, page 0
            // disables Prev and page 2 disables Next; with 0 pages both are disabled.
            m_buttonNext.Enabled = CurrentPage < CountPages - 1;
            m_buttonPrev.Enabled = CurrentPage > 0;
        }
         
        /// <summary>
        /// Обновляем метку
        /// </summary>
        private void UpdateLabel()
        {
            string itemsTitle = FrameworkStrings.ITEMS;
            // Приводим к верхнему регистру первую букву перевода
            if (itemsTitle.Length > 1)
            {
                string firstLetter = itemsTitle[0].ToString().ToUpper();
                itemsTitle = itemsTitle.Remove(0, 1);
                itemsTitle = itemsTitle.Insert(0, firstLetter);
            }

            int first = CurrentPage * ObjectsPerPage + 1;
            int last = CurrentPage * ObjectsPerPage + ObjectsPerPage;

            if (last > ObjectsCount)
            {
                last = ObjectsCount;
            }

            string fullLabelText = itemsTitle + " " + first + "..." + last + " " + FrameworkStrings.OF + " " + ObjectsCount;

            // If the titled text is wider than the label, the title is dropped and only the range
            // and total remain.
            Size fullTextSize = TextRenderer.MeasureText(fullLabelText, m_label.Font);
            if (fullTextSize.Width > m_label.Width)
            {
                fullLabelText = first + "..." + last + " " + FrameworkStrings.OF + " " + ObjectsCount;
            }

            m_label.Text = fullLabelText;
        
        }

        #endregion

        #region Обработчики событий кнопок

        private void OnButtonNext_Click(object sender, EventArgs e)
        {
            // On the last page nothing is raised, but the controls are still refreshed.
            if (CurrentPage < CountPages - 1)
            {
                CurrentPage++;
                PageChanged();
            }
            UpdateControls();
        }

        private void OnButtonPrev_Click(object sender, EventArgs e)
        {
            if (CurrentPage > 0)
            {
                CurrentPage--;
                PageChanged();
            }
            UpdateControls();
        }
        #endregion

        private void PageChanged()
        {
            // The label is updated before subscribers run, so they already see the new text.
            UpdateLabel();

            if (ChangePage != null)
            {
                ChangePage(CurrentPage);
            }
        }

        private void OnPanel_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The buttons are anchored only to the top and bottom, so resizing the control moves them
        /// sideways; this reruns the width check in UpdateControls.
        /// </summary>
        private void OnButtonNext_LocationChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void OnLabel_Click(object sender, EventArgs e)
        {
            if (_isInitialized)
            {
                GeneratePages();
                _isInitialized = false;
            }
            // A negative Y opens the menu above the label, allowing 22 pixels per page item; for
            // example, 3 pages gives Y = -66.
            Point pos = new Point((m_label.Width / 2) - 50, -(22 * CountPages));             
            m_contextMenuStrip.Show(m_label, pos);
        }
    }
}
