/*
 * Holds one ModuleProperties object, created when the type initializes and returned by Instance.
 */
namespace MelneNix
{
    public class ModuleProperties
    {
        private ModuleProperties()
        {

        }

        private static ModuleProperties instance = new ModuleProperties();
        public static ModuleProperties Instance
        {
            get
            {
                return instance;
            }
        }

    }
}
