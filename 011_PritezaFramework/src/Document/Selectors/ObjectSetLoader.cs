namespace Priteza.Framework.Document.Selectors
{
    //
    // Summary:
    //     Loading sets
    public sealed class ObjectSetLoader
    {
        /// <summary>
        /// Created on first read of Instance and then reused for the rest of the process.
        /// </summary>
        private static ObjectSetLoader instance;

        //
        // Summary:
        //     Shared instance of the set loader
        //
        // Value:
        //     The instance.

        public static ObjectSetLoader Instance
        {
            get
            {
                // Lazy creation: the first caller builds the instance and every later caller gets
                // the same one.
                if (instance == null)
                {
                    instance = new ObjectSetLoader();
                }

                return ObjectSetLoader.instance;
            }
        }
    }
}
