/*
 * Runs the message center: a message list beside an embedded MessageBrowserControl, hosted in
 * m_host, that shows the selected message's body. InitControl creates the browser once, rebuilds
 * the list from MessageHelper and starts a short timer that selects the first message if nothing
 * is selected. Selecting an item loads its body and records its address for the browser's Back
 * check. It also starts a two-second timer whose tick marks the current message read and raises
 * ReadMessage. List commands mark, unmark or delete the selected messages, and toolbar borders
 * drive the browser's back, forward, reload and home actions.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Priteza.CommonInternet.TransferData;
using static Priteza.Framework.Get;
using Priteza.Framework.Util.FileUtils;
using Priteza.Utils.WPF;
using Priteza.MiroTo.OnlineServices;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.MiroTo.WelcomeScreen;

namespace Priteza.MiroTo.WelcomeScreenNew
{
    /// <summary>
    /// Interaction logic for MessagesControl.xaml
    /// </summary>
    public partial class MessagesControl : UserControl
    {
        /// <summary>
        /// One-shot 600 ms timer that stops itself on its first tick, giving the list time to build
        /// before the first message is selected.
        /// </summary>
        private DispatcherTimer m_selectFirstMessageTimer;
        /// <summary>
        /// One-shot two-second delay before a message counts as read. The tick marks m_currentItem,
        /// that is, whatever item is selected when the timer fires.
        /// </summary>
        private DispatcherTimer m_timer;
        private MessageBrowserControl m_browser;
        private const string AddressPrefix = "file:///";
        /// <summary>
        /// Last selected item, used by ShowMainPage and the read timer. It stays null until the
        /// first selection.
        /// </summary>
        private MessageListItem m_currentItem;

        public MessagesControl()
        {
            InitializeComponent();

            m_listViewMessages.SelectedItemChanged += OnListViewMessages_SelectedItemChanged;
            m_listViewMessages.DeleteSelectedItems += OnListControl_DeleteSelectedItems;
            m_listViewMessages.MarkAsReadSelectedItems += OnListControl_MarkAsReadSelectedItems;
            m_listViewMessages.MarkAsUnReadSelectedItems += OnListControl_MarkAsUnReadSelectedItems;
            m_listViewMessages.ShowDeletedItems += OnListControl_ShowDeletedItems;

            m_selectFirstMessageTimer = new DispatcherTimer();
            m_timer = new DispatcherTimer();
            m_selectFirstMessageTimer.Tick += OnSelectFirstMessageTimer_Tick;
            m_timer.Tick += OnTimer_Tick;
            m_selectFirstMessageTimer.Interval = new TimeSpan(0, 0, 0, 0, 600);
            m_timer.Interval = new TimeSpan(0, 0, 0, 2);
        }

        private void OnSelectFirstMessageTimer_Tick(object sender, EventArgs e)
        {
            m_selectFirstMessageTimer.Stop();
            if (m_listViewMessages.SelectedItems == null || m_listViewMessages.SelectedItems.Count ==0)
                 m_listViewMessages.SelectFirstMessage();
        }

        /// <summary>
        /// The body returned by OperationManager is treated as an address: LoadText navigates to
        /// it, and the caller stores it as the item's URL. An empty or non-string result loads
        /// empty HTML and returns an empty string, and that empty URL makes the browser's Back
        /// check refuse to navigate.
        /// </summary>
        private string ShowBodyOfMessage(MessageListItem item)
        {
            object result = OperationManager.Execute("string InternetMessage::GetMessageBodyByID(uint)", new object[] { item.MessageID });
            string messageBody = result as string;

            if (string.IsNullOrEmpty(messageBody))
            {
                m_browser.LoadHtmlText(string.Empty);
                return string.Empty;
            }
            m_browser.LoadText(messageBody);
           
            return messageBody;
        }

        /// <summary>
        /// The browser is created only on the first call. Later calls just rebuild the list and
        /// restart the first-selection timer.
        /// </summary>
        internal void InitControl()
        {
            if (m_browser == null)
            {
                Priteza360BrowserHelper.InitializeCefSettings();
                m_browser = new MessageBrowserControl();
                m_browser.Init();
                m_host.Child = m_browser;
            }
            RefreshMessageCenterInfo();
            m_selectFirstMessageTimer.Start();
        }

        private string CurrentBrowserMessageStatus { get; set; }

        private void OnChromiumWebBrowser_StatusMessage(object sender, CefSharp.StatusMessageEventArgs e)
        {
            CurrentBrowserMessageStatus = e.Value;
        }

        /// <summary>
        /// Rebuilds the whole list from scratch. Project-type messages are always left out, and
        /// deleted ones appear only while the list's show-deleted option is on. Unread messages get
        /// bold text, and items keep the newest-first order from GetAllMessages.
        /// </summary>
        internal void RefreshMessageCenterInfo()
        {
            var results = MessageHelper.GetAllMessages();

            var itemsSource = new System.Collections.ObjectModel.ObservableCollection<MessageListItem>();
            foreach (PritezaMessage message in results)
            {
                if (message.Type == PritezaMessageType.PritezaProject)
                {
                    continue;
                }
                if (!message.IsDeleted || m_listViewMessages.DoShowDeletedItems)
                {
                    string updateTime = UpdateInfoListItemHelper.GetConvertedUpdateDate(message.Date);
                    System.Windows.FontWeight updateFontWeight = message.IsRead ? FontWeights.Normal : FontWeights.Bold;
                    MessageListItem item = new MessageListItem(message.Header, message.MessageID, GetMessageItemImage(message), updateTime,updateFontWeight);
                    itemsSource.Add(item);
                }
            }
            m_listViewMessages.BuildView(itemsSource);
        }

        internal void InitSkinResources()
        {
            m_imageBack.Source = WpfImageUtils.ToImageSource(SkinManager.GetIconById("\\Menu\\b_back.ico",16));
            m_imageForward.Source = WpfImageUtils.ToImageSource(SkinManager.GetIconById("\\Menu\\b_forward.ico",16));
            m_imageHome.Source = WpfImageUtils.ToImageSource(SkinManager.GetIconById("\\Menu\\b_home.ico",16));
            m_imageRefresh.Source = WpfImageUtils.ToImageSource(SkinManager.GetIconById("\\Menu\\b_refresh.ico",16));
            m_imageClose.Source = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WellcomeScreen\\Close_Button.png"));

            m_imagerefreshMessages.Source = WpfImageUtils.ToImageSource(SkinManager.GetIconById("\\Menu\\b_refresh.ico", 16));
        }

        /// <summary>
        /// Picks one of four images by priority and read state: high priority or normal, each in a
        /// read or unread form.
        /// </summary>
        private System.Windows.Media.ImageSource GetMessageItemImage(PritezaMessage message)
        {
            if (message.HighPriority)
            {
                return WpfImageUtils.ToImageSource(SkinManager.GetImageById(message.IsRead ?
                    "MessageCenter\\HPmessageRead.png" :
                    "MessageCenter\\HPmessage.png"));
            }
            return WpfImageUtils.ToImageSource(SkinManager.GetImageById(message.IsRead ?
                "MessageCenter\\messageRead.png" :
                "MessageCenter\\message.png"));
        }

        private void OnHomeBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ShowMainPage();
        }

        /// <summary>
        /// Asks for new messages to be received before rebuilding the list, so the rebuilt list
        /// includes whatever that call stored.
        /// </summary>
        private void OnRefreshMessagesBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            OperationManager.Execute("void InternetMessage::RecievePritezaMessages()", null);
            RefreshMessageCenterInfo(); 
        }

        private void OnPreviousPageBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Back();
        }

        private void OnNextPageBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Forward();
        }

        private void OnRefreshBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            RefreshBrowser();
        }

        private void RefreshBrowser()
        {
            m_browser.RefreshBrowser();
        }

        internal void InitStringResources()
        {
            m_refreshLabel.Content = ControlsStrings.REFRESH;
            m_listViewMessages.InitStringResources();
        }

        private void Forward()
        {
            m_browser.Forward();
        }

        private void Back()
        {
            m_browser.Back();
        }

        /// <summary>
        /// Reloads the selected message's body, which returns the browser to it after link
        /// navigation. Does nothing before the first selection.
        /// </summary>
        private void ShowMainPage()
        {
            if (m_currentItem == null)
                return;
            ShowBodyOfMessage(m_currentItem);
        }

        private void OnListControl_ShowDeletedItems()
        {
            RefreshMessageCenterInfo();
        }

        private void OnListControl_MarkAsUnReadSelectedItems()
        {
            SetMessageStatusIsRead(false);
        }

        private void OnListControl_MarkAsReadSelectedItems()
        {
            SetMessageStatusIsRead(true);
        }

        /// <summary>
        /// Only messages whose read flag actually changes get a new thumbnail and font weight, and
        /// items whose message can no longer be found are skipped. Unlike the single-item overload,
        /// this raises no ReadMessage event.
        /// </summary>
        private void SetMessageStatusIsRead(bool isRead)
        {
            foreach (MessageListItem item in m_listViewMessages.SelectedItems)
            {
                PritezaMessage message = MessageHelper.GetMessage(item.MessageID);
                if (message != null)
                {   
                    if(message.IsRead != isRead)
                    {
                        message.IsRead = isRead;
                        System.Windows.FontWeight updateFontWeight = message.IsRead ? FontWeights.Normal : FontWeights.Bold;

                        item.Thumbnail = GetMessageItemImage(message);
                        item.FontWeight = updateFontWeight;
                    }
                }
            }
        }

        private void OnListControl_DeleteSelectedItems()
        {
            DeleteSelectedMessages();
        }

        /// <summary>
        /// The deleted flag is read before RemoveMessage because the choice depends on the state
        /// before removal. With show-deleted off every removed item leaves the list; with it on,
        /// only items already deleted leave it, so a first deletion keeps the row. Rows are
        /// collected first and removed after the loop, so SelectedItems is not changed while it is
        /// being enumerated.
        /// </summary>
        private void DeleteSelectedMessages()
        {
            List<MessageListItem> itemsToRemove = new List<MessageListItem>();
            foreach (MessageListItem item in m_listViewMessages.SelectedItems)
            {
                PritezaMessage message = MessageHelper.GetMessage(item.MessageID);
                if (message != null)
                {
                    bool isDeleted = message.IsDeleted;

                    MessageHelper.RemoveMessage(message);

                    if (!m_listViewMessages.DoShowDeletedItems || isDeleted)
                    {
                        itemsToRemove.Add(item);
                    }
                }
                // The browser is cleared once for every selected item, whether or not its message
                // was found.
                m_browser.LoadHtmlText("");
            }
            foreach (MessageListItem item in itemsToRemove)
            {
                m_listViewMessages.RemoveItem(item);
            }
        }

        /// <summary>
        /// Order matters. The body is shown first because its return value becomes the URL that the
        /// browser's Back check guards. The read timer starts only after m_currentItem is set,
        /// because its tick reads that field.
        /// </summary>
        private void OnListViewMessages_SelectedItemChanged(MessageListItem item)
        {
            string url = ShowBodyOfMessage(item);
            m_browser.SetCurrentMessageListItemUrl(IOUtils.FixPathSlashes(url));
            m_currentItem = item;
            m_timer.Start();
        }

        private void OnTimer_Tick(object sender, EventArgs e)
        {
            m_timer.Stop();
            SetMessageStatusIsRead(m_currentItem, true);
        }

        /// <summary>
        /// Raised with a null sender each time the timed read marking finds its message.
        /// </summary>
        public event EventHandler ReadMessage;
        /// <summary>
        /// Sets the read flag unconditionally, unlike the list-command overload, and then notifies
        /// ReadMessage listeners.
        /// </summary>
        private void SetMessageStatusIsRead(MessageListItem item, bool isRead)
        {
            PritezaMessage message = MessageHelper.GetMessage(item.MessageID);
            if(message != null)
            {
                message.IsRead = isRead;
                System.Windows.FontWeight updateFontWeight = message.IsRead ? FontWeights.Normal : FontWeights.Bold;

                item.FontWeight = updateFontWeight;
                item.Thumbnail = GetMessageItemImage(message);
                ReadMessage?.Invoke(null,new EventArgs());
            }
        }

        /// <summary>
        /// When the first column's width Value is zero, the column is set to a default GridLength
        /// and the close image is shown. Otherwise the column is set to zero width and the basket
        /// icon replaces the close image.
        /// </summary>
        private void OnButtonClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.GridLength width = m_grid.ColumnDefinitions[0].Width;
            if (width.Value == 0)
            {
                m_grid.ColumnDefinitions[0].Width = new System.Windows.GridLength();
                m_imageClose.Source = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WellcomeScreen\\Close_Button.png"));
            }
            else
            {
                m_grid.ColumnDefinitions[0].Width = new System.Windows.GridLength(0);
                m_imageClose.Source = WpfImageUtils.ToImageSource(SkinManager.GetIconById("Main\\BasketShow.ico",16));                
            }
        }
    }
}
