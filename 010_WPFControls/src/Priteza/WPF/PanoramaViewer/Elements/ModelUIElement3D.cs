/*
 * Base 3D element whose Model dependency property drives what is rendered: each change of Model is
 * copied into Visual3DModel, so a subclass such as Sphere3D only has to assign Model.
 */
using System.Windows;
using System.Windows.Media.Media3D;

namespace Priteza.WPF.PanoramaViewer.Elements
{
	public class ModelUIElement3D : UIElement3D
	{
        static readonly DependencyProperty ModelProperty = DependencyProperty.Register("Model",
                                                                                        typeof(Model3D),
                                                                                        typeof(ModelUIElement3D),
                                                                                        new PropertyMetadata(ModelPropertyChanged));

        private static void ModelPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		    var me = (ModelUIElement3D) d;
		    // Without this copy, a newly assigned Model would not reach the rendered visual.
		    me.Visual3DModel = me.Model;
		}

	    public Model3D Model
	    {
	        get { return (Model3D)GetValue(ModelProperty); }
	        set { SetValue(ModelProperty, value); }
	    }
	}
}
