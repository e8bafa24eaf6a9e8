/*
 * Maps a RoofDormerTypes value to a new constructor of the matching subclass, so each dormer gets
 * its own constructor object. A value not listed in the switch yields null.
 */
namespace Priteza.Datamodel.Architect.RoofDormers
{
    public class RoofDormerConstructorClassFactory
    {
        /// <summary>
        /// Private constructor: the factory is used only through its static method.
        /// </summary>
        private RoofDormerConstructorClassFactory()
        {
        }

        public static RoofDormerConstructor CreateConstructor(RoofDormerTypes type)
        {
            switch (type)
            {
                case RoofDormerTypes.Rectangular:
                    {
                        return new RectangularConstructor();
                    }
                case RoofDormerTypes.Triangular:
                    {
                        return new TriangularConstructor();
                    }              
                case RoofDormerTypes.Span:
                    {
                        return new SpanConstructor();
                    }
                 case RoofDormerTypes.Hipped:
                    {
                        return new HippedConstructor();
                    }              
                case RoofDormerTypes.Gable:
                    {
                        return new GableConstructor();
                    }
                  case RoofDormerTypes.TopRounded:
                    {
                        return new TopRoundedConstructor();
                    }    
                    case RoofDormerTypes.RoofDelimiter:
                    {
                        return new RoofDelimiterConstructor();
                    } 
                default:
                    {
                        // A null result would fail in RoofDormer's constructor, which calls
                        // GetShape on it first.
                        return null;
                    }
            }
        }
    }
}
