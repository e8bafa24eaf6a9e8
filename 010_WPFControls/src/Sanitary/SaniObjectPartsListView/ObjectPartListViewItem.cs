/*
 * Wraps one ObjectPart for display in a WPF list, with a preview image and a light flag. Both
 * raise PropertyChanged only when their value actually changes. LightImageSource instead builds a
 * fresh icon image every time it is read.
 */
namespace WPFControls.Sanitary.SaniObjectPartsListView {
    using System.Drawing.Imaging;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Priteza.Datamodel.Sani;
    using Priteza.Framework;

    public class ObjectPartListViewItem : INotifyPropertyChanged {
        #region Variables
        private ImageSource m_objectImageSource;
        private bool m_hasLight;
        #endregion Variables
        #region Properties

        public ImageSource ObjectImageSource
        {
            get => m_objectImageSource;

            set
            {
                // An unchanged value raises no notification. This matters because the list
                // control's Refresh assigns HasLight to every item on each call, and the rendering
                // pass reassigns previews.
                if (value != m_objectImageSource)
                {
                    m_objectImageSource = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool HasLight
        {
            get => m_hasLight;

            set
            {
                if (value != m_hasLight)
                {
                    m_hasLight = value;
                    OnPropertyChanged();
                }
            }
        }

        public ImageSource LightImageSource
        {
            get
            {
                // Fetches the skin's light icon at size 32 and re-encodes it as PNG into a
                // MemoryStream, which BitmapFrame.Create decodes. Each read of the property
                // creates a new ImageSource.
                using (var bitmap = Get.SkinManager.GetIconById(@"LevelEditor\Light.ico", 32).ToBitmap())
                {
                    var memoryStream = new MemoryStream();
                    bitmap.Save(memoryStream, ImageFormat.Png);
                    return BitmapFrame.Create(memoryStream);
                }
            }
        }

        public ObjectPart ObjectPart { get; set; }
        #endregion Properties

        #region Constructor
        public ObjectPartListViewItem(ObjectPart objectPart)
        {
            ObjectPart = objectPart;
        }
        #endregion Constructor
        #region Helper methods
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the calling setter's name, so each property reports itself
        /// without a string literal.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion Helper methods
    }
}
