/*
 * Loads the welcome-screen solution tile images from the current skin manager into their Image
 * controls.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Utils.WPF;

namespace Priteza.MiroTo.WelcomeScreenNew
{
  /// <summary>
  /// Interaction logic for SolutionsControl.xaml
  /// </summary>
  public partial class SolutionsControl : UserControl
  {
    public SolutionsControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// All images are set in one try block. If any lookup or conversion throws, the images after it
    /// are not set, the ones before it stay set, and the exception is swallowed.
    /// </summary>
    public void InitSkinResources()
    {
      try
      {
        m_imagePriteZaBasket.Source = Get.SkinManager.GetImageById( "WellcomeScreen\\PriteZa Basket.png" ).ToImageSource();
        m_imageVisionAR.Source = Get.SkinManager.GetImageById( "WellcomeScreen\\ViSion AR.png" ).ToImageSource();
        m_imagePritezaAR.Source = Get.SkinManager.GetImageById( "WellcomeScreen\\AR.png" ).ToImageSource();
        m_imagePriteZaMeasureAR.Source = Get.SkinManager.GetImageById( "WellcomeScreen\\PriteZa Measure AR.png" ).ToImageSource();
        m_imagePritezaVR.Source = Get.SkinManager.GetImageById( "WellcomeScreen\\PriteZa VR.png" ).ToImageSource();
        m_imagePritezaSmart.Source = Get.SkinManager.GetImageById( "WellcomeScreen\\ViSmart.png" ).ToImageSource();
        m_imagePriteZa360.Source = Get.SkinManager.GetImageById( "WellcomeScreen\\PriteZa 360.png" ).ToImageSource();
        m_imageVision.Source = Get.SkinManager.GetImageById( "WellcomeScreen\\ViSion.png" ).ToImageSource();
        m_imagePritezaPlan.Source = Get.SkinManager.GetImageById( "WellcomeScreen\\ViPlan.png" ).ToImageSource();
        m_imageLorleRel.Source = Get.SkinManager.GetImageById( "WellcomeScreen\\Viewer.png" ).ToImageSource();
        m_imagePritezaServer.Source = Get.SkinManager.GetImageById( "WellcomeScreen\\Server.png" ).ToImageSource();
      }
      catch
      {
      }
    }
  }
}
