using System;
using System.Windows.Controls;

using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.DB;
using Priteza.Utils.WPF;

/// <summary>
/// The welcome screen's list of quick rooms. A click raises RoomSelected, then opens a template
/// project as a project, or the quick room dialog with the clicked shape (empty for drawing walls),
/// as the browser's room entries do.
/// </summary>
public class QuickRoomsListControl : ListBox
{
    public event EventHandler RoomSelected;

    public void BuildList()
    {
        Items.Clear();
        foreach (IDatabaseBrand brand in CommonDatabaseManager.Instance.GetDatabaseBrands(DatabaseTypes.QuickRooms))
        {
            foreach (IDatabaseObject room in CommonDatabaseManager.Instance.GetDatabaseObjects(brand))
            {
                StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal, Tag = room };
                panel.Children.Add(new Image { Width = 32, Height = 32, Source = Get.SkinManager.GetImageById(room.ThumbnailFileName).ToImageSource() });
                panel.Children.Add(new TextBlock { Text = room.Name, Margin = new System.Windows.Thickness(6, 0, 0, 0) });
                Items.Add(panel);
            }
        }
    }

    protected override void OnSelectionChanged(SelectionChangedEventArgs e)
    {
        base.OnSelectionChanged(e);
        QuickRoomDatabaseObject room = (SelectedItem as StackPanel)?.Tag as QuickRoomDatabaseObject;
        if (room == null)
        {
            return;
        }
        SelectedItem = null;
        RoomSelected?.Invoke(this, EventArgs.Empty);
        if (room.IsTemplateProject)
        {
            Priteza.MiroTo.MainPritezaOperations.OpenProjectFromQuickRoomTemplate(room.ID);
        }
        else
        {
            Get.OperationManager.Execute("void LevelEditor::ShowQuickRoomDialog(string)", room.Name == FrameworkStrings.DRAW_WALLS ? string.Empty : room.Name);
        }
    }
}
