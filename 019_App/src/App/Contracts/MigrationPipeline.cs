/*
 * Runs a fixed sequence of migration steps over one payload. Each step's output bytes become the
 * next step's input, and the last step's bytes are returned.
 */
namespace App.Contracts
{
    public class MigrationPipeline
    {
        private readonly byte[] data;
        private readonly MigrationStep[] steps;

        public MigrationPipeline(byte[] data, MigrationStep[] steps)
        {
            this.steps = steps;
            this.data = data;
        }

        public byte[] Apply()
        {
            // With no steps, the very array passed to the constructor is returned.
            if (steps.Length == 0)
            {
                return data;
            }

            byte[] current = data;

            foreach (var migrator in steps)
            {
                // Only Data is carried forward; the FormatId in each result is not checked against
                // the next step's SourceFormatId.
                current = migrator.Migrate(current).Data;
            }

            return current;
        }
    }
}
