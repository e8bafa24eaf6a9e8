/*
 * Shows a drag prompt whose text comes from a static field; Translate changes it only for controls
 * created afterwards, since each constructor copies the text once.
 */
using System.Windows.Controls;

namespace WPFControls.LanlaNo.ObjectSets
{
    /// <summary>
    /// Interaction logic for DragHereControl.xaml
    /// </summary>
    [NineRays.Obfuscator.NotObfuscate]
    public partial class DragHereControl : UserControl
    {
        static string m_dragHereText = "Drag here";

        public DragHereControl()
        {
            InitializeComponent();
            m_textBlockDragHere.Text = m_dragHereText;
        }

        public static void Translate(string dragHereText)
        {
            m_dragHereText = dragHereText;
        }
    }
}
