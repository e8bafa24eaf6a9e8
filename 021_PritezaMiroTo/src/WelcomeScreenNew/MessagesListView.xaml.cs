/*
 * Shows message items in a WPF list, keeps the selection across rebuilds by matching MessageID,
 * and turns context-menu clicks into events that the host handles. BuildView swaps in a new
 * collection, held in m_messages, which SelectItem, SelectFirstMessage and RemoveItem then work
 * on. The selection handler copies selection state onto each item's IsSelectedItem flag. It raises
 * SelectedItemChanged only when exactly one item is selected. Each time the context menu opens,
 * its entries are shown or hidden from the read state of the selected messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Priteza.CommonInternet.TransferData;
using Priteza.Utils.WPF;

using Priteza.Framework.UI;
using Priteza.Framework;
using Priteza.MiroTo.WelcomeScreen;

namespace Priteza.MiroTo.WelcomeScreenNew
{
  public partial class MessagesListView : UserControl
  {
    public delegate void SelectedItemChangedHandler( MessageListItem item );
    public delegate void ShowDeletedItemsHandler();
    public delegate void DeleteSelectedItemsHandler();
    public delegate void MarkAsReadSelectedItemsHandler();
    public delegate void MarkAsUnReadSelectedItemsHandler();

    /// <summary>
    /// Starts as an empty collection so that SelectFirstMessage and RemoveItem can run before
    /// BuildView. BuildView replaces it with the caller's collection by reference.
    /// </summary>
    private ObservableCollection< MessageListItem > m_messages = new ObservableCollection<MessageListItem>();  

    public MessagesListView()
    {
      InitializeComponent();
      // TryFindResource returns null when the key is missing, and the as-cast returns null when
      // the resource is not a FrameworkElement.
      LayoutUtils.CompensateDpiScaling( this, TryFindResource( "m_sortContextMenu" ) as FrameworkElement, false );
    }

    public void BuildView( ObservableCollection< MessageListItem > messages )
    {
      MessageListItem item = null;
      // The selected object belongs to the old collection, so its ID is looked up in the new one.
      // For example, if message 7 was selected and the new list holds a different object with ID
      // 7, that object is selected afterwards.
      if ( m_listViewMessages.SelectedItem is MessageListItem selected )
      {
        item = GetMessageById( selected.MessageID, messages );
      }
      // build content
      m_messages = messages;
      // Binds the list view straight to the caller's collection, so later Add or Remove calls on
      // it show up in the list.
      m_listViewMessages.ItemsSource = messages;
      // restore selected element
      if ( item != null )
      {
        m_listViewMessages.SelectedItem = item;
      }
    }

    /// <summary>
    /// Linear scan that returns the first item with a matching ID, or null when none matches.
    /// </summary>
    private MessageListItem GetMessageById( uint messageID, ObservableCollection<MessageListItem> messages )
    {
      foreach ( MessageListItem item in messages )
      {
        if ( item.MessageID == messageID )
        {
          return item;
        }
      }
      return null;
    }

    public event SelectedItemChangedHandler SelectedItemChanged;

    /// <summary>
    /// Selects the first item by its ID rather than by index. Does nothing on an empty list.
    /// </summary>
    internal void SelectFirstMessage()
    {
      if ( m_messages.Count == 0 )
      {
        return;
      }
      SelectItem( m_messages[ 0 ].MessageID );
    }

    /// <summary>
    /// Because the list view is bound to this ObservableCollection, removing the item here also
    /// removes its row.
    /// </summary>
    internal void RemoveItem( MessageListItem item )
    {
      if ( m_messages.Contains( item ) )
      {
        m_messages.Remove( item );
      }
    }

    /// <summary>
    /// A null ID clears the selection. An ID that is not in the list leaves the current selection
    /// unchanged. Only the first match is selected.
    /// </summary>
    internal void SelectItem( uint? messageID )
    {
      if ( !messageID.HasValue )
      {
        m_listViewMessages.SelectedItem = null;
        return;
      }
      foreach ( MessageListItem item in m_messages )
      {
        if ( item.MessageID == messageID )
        {
          m_listViewMessages.SelectedItem = item;
          break;
        }
      }
    }

    #region event handling

    /// <summary>
    /// Returns the list view's live selection list, not a snapshot.
    /// </summary>
    public IList SelectedItems
    {
      get { return m_listViewMessages.SelectedItems; }
    }

    /// <summary>
    /// Runs once per item from the selection handler, so the cost grows with the item count times
    /// the selection count.
    /// </summary>
    private bool IsItemSelected( uint messageID )
    {
      foreach ( MessageListItem item in m_listViewMessages.SelectedItems )
      {
        if ( item.MessageID == messageID )
        {
          return true;
        }
      }
      return false;
    }

    private void ContextMenu_Opened( object sender, RoutedEventArgs e )
    {
      // Menu entries are addressed by position: 0 is mark as unread, 1 is mark as read and 3 is
      // delete. A menu with fewer than four entries is left as it is.
      ContextMenu cm = TryFindResource( "m_sortContextMenu" ) as ContextMenu;

      if ( cm == null || cm.Items.Count < 4 )
      {
        return;
      }

      if ( cm.Items[ 3 ] is MenuItem menuItem_deleted )
      {
        menuItem_deleted.Visibility = m_listViewMessages.SelectedItems.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
      }

      if ( cm.Items[ 0 ] is MenuItem menuItem_markAsUnRead )
      {
        // Mark-as-unread is shown if any selected message is read, and mark-as-read if any is
        // unread. A mixed selection shows both entries, and an empty selection shows neither.
        menuItem_markAsUnRead.Visibility = IsMessagesRead( true ) ? Visibility.Visible : Visibility.Collapsed;
      }

      if ( cm.Items[ 1 ] is MenuItem menuItem_markAsRead )
      {
        menuItem_markAsRead.Visibility = IsMessagesRead( false ) ? Visibility.Visible : Visibility.Collapsed;
      }   
    }

    /// <summary>
    /// Returns true as soon as one selected message has IsRead equal to the argument. Messages that
    /// MessageHelper cannot find are skipped, and an empty selection gives false.
    /// </summary>
    private bool IsMessagesRead( bool isRead )
    {
      foreach( MessageListItem item in m_listViewMessages.SelectedItems )
      {
        PritezaMessage msg = MessageHelper.GetMessage( item.MessageID );
        if ( msg != null && msg.IsRead == isRead )
          return true;
      }
      return false;
    }

    public event ShowDeletedItemsHandler ShowDeletedItems;

    public bool DoShowDeletedItems
    {
      get;
      private set;
    }

    private void OnMenuItemShowDeletedItems_Click( object sender, RoutedEventArgs e )
    {
      MenuItem item = sender as MenuItem;
      if ( item == null )
      {
        return;
      }
      // The property is set before the event fires, so subscribers read the new check state.
      DoShowDeletedItems = item.IsChecked;
      ShowDeletedItems?.Invoke();
    }

    public event DeleteSelectedItemsHandler DeleteSelectedItems;

    /// <summary>
    /// These events carry no arguments; the selection they act on is available through
    /// SelectedItems.
    /// </summary>
    private void OnMenuItemDelete_Click( object sender, RoutedEventArgs e )
    {
      DeleteSelectedItems?.Invoke();
    }

    public event MarkAsReadSelectedItemsHandler MarkAsReadSelectedItems;

    private void OnMenuItemmarkAsRead_Click( object sender, RoutedEventArgs e )
    {
      MarkAsReadSelectedItems?.Invoke();
    }

    public event MarkAsUnReadSelectedItemsHandler MarkAsUnReadSelectedItems;

    private void OnMenuItemMarkAsUnread_Click( object sender, RoutedEventArgs e )
    {
      MarkAsUnReadSelectedItems?.Invoke();
    }

    private void OnListViewMessages_SelectionChanged( object sender, SelectionChangedEventArgs e )
    {
      // Every item's flag is refreshed, so deselected items are set back to false.
      foreach ( MessageListItem item in m_messages )
        item.IsSelectedItem = IsItemSelected( item.MessageID );

      // given the way the messages are handeled, we enter here quite often without 
      // an actual change in selection, causing an endless loop if triggerin again the event
      if( m_listViewMessages.SelectedItems.Count == 1 )
        SelectedItemChanged?.Invoke( m_listViewMessages.SelectedItems[ 0 ] as MessageListItem );
    }
    #endregion

    internal void InitStringResources()
    {
      ContextMenu cm = m_listViewMessages.ContextMenu;
      // Headers are matched by the MenuItem's Name. Entries that are not MenuItems, or that have
      // other names, keep their headers.
      foreach( dynamic item in cm.Items )
      {
        MenuItem mitem = item as MenuItem;
        if( mitem != null )
        { 
          switch( mitem.Name )
          {
            case "m_menuItemMarkAsUnread" :
               mitem.Header = ControlsStrings.MARK_AS_UNREAD;
              break;

            case "m_menuItemmarkAsRead" :
               mitem.Header = ControlsStrings.MARK_AS_READ;
              break;

            case "m_menuItemDelete" :
               mitem.Header = ControlsStrings.DELETE;
               break;

            case "m_menuItemShowDeletedItems":
              mitem.Header = ControlsStrings.SHOW_DELETED_ITEMS;
              break;
          }
        }
      }
    }
  }
}
