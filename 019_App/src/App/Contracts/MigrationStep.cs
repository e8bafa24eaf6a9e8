/*
 * Contract for one format conversion: bytes in SourceFormatId go in, bytes in TargetFormatId come
 * out.
 */
namespace App.Contracts
{
    using System;

    public abstract class MigrationStep
    {
        public abstract Guid SourceFormatId { get; }

        public abstract Guid TargetFormatId { get; }

        public abstract MigrationResult Migrate(byte[] data);
    }
}
