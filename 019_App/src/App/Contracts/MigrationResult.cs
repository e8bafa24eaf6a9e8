/*
 * Pairs migrated bytes with the format id they now carry.
 */
namespace App.Contracts
{
    using System;

    public class MigrationResult
    {
        public readonly byte[] Data;
        public readonly Guid FormatId;

        public MigrationResult(Guid formatId, byte[] data)
        {
            Data = data;
            FormatId = formatId;
        }
    }
}
