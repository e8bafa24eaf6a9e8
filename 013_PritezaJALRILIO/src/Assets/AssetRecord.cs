/*
 * Mutable cache entry pairing a resource with its kind and holder count.
 */
using System;



namespace Priteza.JALRILIO.Assets
{
	public sealed class AssetRecord
	{
		public AssetRecordTypes RecordType;
        public IDisposable Resource;
        public int UsageCounter;
    }
}
