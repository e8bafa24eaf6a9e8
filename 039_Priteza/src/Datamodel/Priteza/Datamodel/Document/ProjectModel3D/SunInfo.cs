namespace Priteza.Datamodel.Priteza.Datamodel.Document.ProjectModel3D
{
    /// <summary>
    /// Информация о направленном солнечном источнике света сцены
    /// </summary>
    public class SunInfo
    {
        /// <summary>
        /// Сила света
        /// </summary> 
        public double Brightness
        {
            get;
            set;
        }

        /// <summary>
        /// Положение SunLight-а по горизонтали 
        /// </summary> 
        public double Azimuth
        {
            // Azimuth and Altitude carry no unit or range check here.
            get;
            set;
        }

        /// <summary>
        /// Положение SunLight-а по вертикали 
        /// </summary> 
        public double Altitude
        {
            get;
            set;
        }

        /// <summary>
        /// Флаг включения свечения
        /// </summary> 
        public bool IsEnabled
        {
            get;
            set;
        }
    }
}
