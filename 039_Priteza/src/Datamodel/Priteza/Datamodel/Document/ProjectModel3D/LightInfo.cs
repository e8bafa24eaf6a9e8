namespace Priteza.Datamodel.Priteza.Datamodel.Document.ProjectModel3D
{
    using global::Priteza.Geom3D;
    using System.Drawing;

    /// <summary>
    /// Class, represents information about a light source of the scene.
    /// </summary>
    public class LightInfo
    {
        /// <summary>
        /// Id
        /// </summary>
        public string ID
        {
            get;
            set;
        }

        /// <summary>
        /// Имя источника освещения
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        ///  Тип источника освещения
        /// </summary>
        public string LightType
        {
            get;
            set;
        }

        /// <summary>
        ///  Интенсивность источника  
        /// </summary> 
        public double IntensityLumen
        {
            // The unit is given by the name as lumen; values are not range-checked here.
            get;
            set;
        }

        ///  <summary>
        ///  Радиус источника (для точечного и направленного источников) 
        ///  </summary>
        public double Radius
        {
            // Defaults to 1 so a light that never sets a radius still has a non-zero size.
            get;
            set;
        } = 1;

        /// <summary>
        /// Размер самого светящегося объекта для площадного источника
        /// </summary>
        public double SourceRadius
        {
            get;
            set;
        }

        /// <summary>
        /// Цвет источника 
        /// </summary>
        public System.Drawing.Color Color
        {
            // This is System.Drawing.Color; the default value is the empty color, not black.
            get;
            set;
        }

        /// <summary>
        /// Координаты нахождения источника
        /// </summary>
        public Point3D Location
        {
            // Location and Direction come from Priteza.Geom3D types, so their units follow that
            // library and are not scaled here.
            get;
            set;
        }

        /// <summary>
        /// Направление для направленного источника
        /// </summary>
        public Vector3D Direction
        {
            get;
            set;
        }

        /// <summary>
        /// Угол(размер) источника 
        /// </summary>
        public double Angle
        {
            get;
            set;
        }

        /// <summary>
        /// Угол (размер падения светового пятна ) или Hotspot
        /// </summary>
        public double ConeAngle
        {
            get;
            set;
        }

        /// <summary>
        /// IES - текстура для источника
        /// </summary>
        public string IesMap
        {
            get;
            set;
        }

        /// <summary>
        /// Тип объекта сцены, к которому привязан источник
        /// </summary>
        public string RoomObjectLightType
        {
            get;
            set;
        }

        /// <summary>
        /// Вектор roll-поворота источника 
        /// </summary>
        public Vector3D Roll
        {
            get;
            set;
        }

        /// <summary>
        /// Id объекта сцены, к которому привязан источник
        /// </summary>
        public string RoomObjectID
        {
            get;
            set;
        }


        /// <summary>
        /// Id detail объекта сцены, к которому привязан источник
        /// </summary>
        public string RoomObjectGeometryPartID
        {
            get;
            set;
        }

        /// <summary>
        /// Флаг включения источника 
        /// </summary>
        public bool IsEnabled
        {
            get;
            set;
        }
    }
}
