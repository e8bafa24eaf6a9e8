/*
 * Runs one schema-driven pruning pass over fixed file names: it builds a SchemaXmlPruner from
 * schema.xsd, prunes input.xml into cleaned.xml and prints a message chosen by the returned flag.
 * Any exception from loading the schema or from reading, pruning or writing the files is caught
 * and printed with its inner message and stack trace.
 */
using System;

namespace SanitaryBrowser
{
    public class CleanerRunner
    {
        public static void Run(string[] args)
        {
            try
            {
                string schemaPath = "schema.xsd";
                string inputPath = "input.xml";
                string outputPath = "cleaned.xml";
                // The three paths are relative, so they resolve against the process's current
                // working directory; the constructor already loads and compiles the schema and can
                // throw here.
                SchemaXmlPruner pruner = new SchemaXmlPruner(schemaPath);
                if (pruner.CleanFile(inputPath, outputPath))
                {
                    Console.WriteLine("Successfully cleaned " + inputPath + 
                        " to " + outputPath + " according to schema " + schemaPath);
                }
                else
                {
                    Console.WriteLine("Cleaning completed with warnings. " + 
                        "Check console output for details.");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
                if (ex.InnerException != null)
                {
                    Console.WriteLine("Inner exception: " + 
                        ex.InnerException.Message);
                }
                Console.WriteLine(ex.StackTrace);
            }
        }
    }
}
