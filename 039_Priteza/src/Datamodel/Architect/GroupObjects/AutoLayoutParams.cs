using Priteza.Datamodel.drametro;

namespace Priteza.Datamodel.Architect.GroupObjects
{
    /// <summary>
    /// Singleton class containing the parameters for the autolayout feature
    /// </summary>
    public sealed class AutoLayoutParams
    {
        /// <summary>
        /// Created on first read of Instance and reused afterwards, so values changed through the
        /// setters are seen by every caller.
        /// </summary>
        private static AutoLayoutParams m_instance;

        //values which may change only if the house type changes
        private const double m_defaultBackMuralWidth = 150; //mm
        private const double m_defaultBackMuralHeight = 1200; //mm
        public double DefaultBackMuralThickness { get; } = 200; //mm

        public double DefaultBackWashbasinThickness { get; } = 125; //mm
        public double DefaultBackWashbasinHeight { get; } = 1200; //mm
        public double BathMuralLengthDifference { get; set; } = 501; //mm
        public double BathTubMuralEnlargement { get; set; } = 50;
        public bool BathTubMuralCutCorners { get; set; } = true;

        public double FlankWalkDoor { get; private set; } = 400; // mm walking space in front of the door


        public static AutoLayoutParams Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new AutoLayoutParams();
                }

                return m_instance;
            }
        }

        /// <summary>
        /// Reads the standard access tables, where index 0 holds the front walking space and index
        /// 1 the flank walking space.
        /// </summary>
        private AutoLayoutParams()
        {
            //get standard values
            FlankWalkShower = DrametroManager.ShowerAccessValues[1];
            FlankWalkWCBidet = DrametroManager.WCAccessValues[1];
            FlankWalkWashbasin = DrametroManager.WashBasinAccessValues[1];
            FlankWalkBath = DrametroManager.BathAccessValues[1];
            FrontWalkWCBidet = DrametroManager.WCAccessValues[0];
            FrontWalkWashbasin = DrametroManager.WashBasinAccessValues[0];
            FrontWalkBath = DrametroManager.BathAccessValues[0];
            FrontWalkShower = DrametroManager.ShowerAccessValues[0];

            BackMuralWidth = m_defaultBackMuralWidth;
            BackMuralThickness = DefaultBackMuralThickness;
            BackMuralHeight = m_defaultBackMuralHeight;
            BackMuralThicknessShower = DefaultBackWashbasinThickness;

            CornerMuralMinWidthAddition = 100; //mm, added to WashbasinWidth, hard-minimum!!!
            ShowerMuralEnlargeWidth = 80; //mm, afterwards total length and height gets stretched by (100 + 30)/100 in every direction
            // The shower thickness enlargement reuses the default back mural width, so it starts
            // at 150 mm.
            ShowerMuralEnlargeThickness = m_defaultBackMuralWidth; //mm, only in width

            // Mural enlargements heightAxis for bottom aligned washbasins -> bottom preferred
            MinBottomMuralEnlargeWidth = 100;
            MinBottomMuralEnlargeThickness = 100;

            StretchPercents = 30;

            ObjectMinMountingHeight = 5; // mm
        }

        /// <summary>
        /// Overwrites every front and flank walking space, and the door flank, with the values for
        /// the chosen room size.
        /// </summary>
        public void InitProperties(bool smallRoom)
        {
            // The small-room flag is set before the access values are fetched, so the fetch sees
            // the chosen room size.
            DrametroManager.UseSmallRoom = smallRoom;
            var accessValues = DrametroManager.GetAccessValues();

            var bath = accessValues[SaniObjectType.BathTub];
            FrontWalkBath = bath.FrontAccessibility;
            FlankWalkBath = bath.FlankAccessibility;

            var shower = accessValues[SaniObjectType.Shower];
            FrontWalkShower = shower.FrontAccessibility;
            FlankWalkShower = shower.FlankAccessibility;

            var washBasin = accessValues[SaniObjectType.WashBasin];
            FrontWalkWashbasin = washBasin.FrontAccessibility;
            FlankWalkWashbasin = washBasin.FlankAccessibility;

            var wc = accessValues[SaniObjectType.WC];
            FrontWalkWCBidet = wc.FrontAccessibility;
            FlankWalkWCBidet = wc.FlankAccessibility;

            // The compact room halves the door walking space to 200 mm; otherwise it stays at the
            // 400 mm initial value.
            FlankWalkDoor = smallRoom ? 200 : 400;
        }

        public bool SnapToGrid { get; set; }

        public double FrontWalkWCBidet { get; private set; } // mm, walking space in front of the object
        public double FlankWalkWCBidet { get; set; } // mm, walking space to the side of the object
        public double FrontWalkWashbasin { get; private set; } // mm, walking space in front of the object
        public double FlankWalkWashbasin { get; private set; } // mm, walking space to the side of the object
        public double FrontWalkBath { get; private set; } // mm, walking space in front of the object
        public double FlankWalkBath { get; private set; } // mm, walking space to the side of the object
        public double FrontWalkShower { get; private set; } // mm, walking space in front of the world element
        public double FlankWalkShower { get; private set; } // mm, walking space to the side of the world element

        public double ObjectMinMountingHeight { get; private set; } //mm

        //backMural parameters
        public double BackMuralWidth { get; set; }
        public double BackMuralThickness { get; set; }
        public double BackMuralHeight { get; set; }
        public double BackMuralThicknessShower { get; set; }

        //parameters for generative design
        public double CornerMuralMinWidthAddition { get; private set; } // mm
        public double ShowerMuralEnlargeWidth { get; private set; } // mm
        public double ShowerMuralEnlargeThickness { get; private set; } // mm
        public double MinBottomMuralEnlargeWidth { get; private set; } // mm
        public double MinBottomMuralEnlargeThickness { get; private set; } // mm
        public int StretchPercents { get; private set; }

        public double GetBackMuralHeight()
        {
            // A NaN, zero or negative height falls back to the default, so a height of 0 returns
            // 1200.
            if (!double.IsNaN(BackMuralHeight) && BackMuralHeight > 0)
            {
                return BackMuralHeight;
            }

            return m_defaultBackMuralHeight;
        }

        public double GetBackMuralWidth()
        {
            // A NaN, zero or negative width falls back to the default, so a width of -5 returns
            // 150.
            if (!double.IsNaN(BackMuralWidth) && BackMuralWidth > 0)
            {
                return BackMuralWidth;
            }

            return m_defaultBackMuralWidth;
        }


        public double DistanceWCBidet { get; set; } // mm, distance between wc and bidet

        /// <summary>
        /// Returns the constant 150 even after BackMuralWidth has been changed, unlike
        /// GetBackMuralWidth.
        /// </summary>
        public double GetDefaultBackMuralWidth()
        {
            return m_defaultBackMuralWidth;
        }

        /// <summary>
        /// Returns the constant 1200 even after BackMuralHeight has been changed, unlike
        /// GetBackMuralHeight.
        /// </summary>
        public double GetDefaultBackMuralHeight()
        {
            return m_defaultBackMuralHeight;
        }
    }
}
