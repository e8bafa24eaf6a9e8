/*
 * Option values for the Windows WinVerifyTrust call: what kind of object to check (UnionChoice),
 * how much UI to show, how verifier state is handled, revocation checking, the UI context, and
 * provider flags. AllocMethod chooses between HGlobal and CoTaskMem allocation.
 */
namespace Priteza.MiroTo.OnlineServices
{
    internal enum AllocMethod
    {
        HGlobal = 0,
        CoTaskMem = 1,
    }

    internal enum RevocationCheckFlags
    {
        None = 0,
        WholeChain = 1,
    }

    internal enum StateAction
    {
        Ignore = 0,
        Verify = 1,
        Close = 2,
        AutoCache = 3,
        AutoCacheFlush = 4,
    }

    /// <summary>
    /// Each member is a single bit, from 1 up to 2048, so several can be combined with bitwise OR.
    /// </summary>
    internal enum TrustProviderFlags
    {
        UseIE4Trust = 1,
        NoIE4Chain = 2,
        NoPolicyUsage = 4,
        RevocationCheckNone = 16,
        RevocationCheckEndCert = 32,
        RevocationCheckChain = 64,
        RecovationCheckChainExcludeRoot = 128,
        Safer = 256,
        HashOnly = 512,
        UseDefaultOSVerCheck = 1024,
        LifetimeSigning = 2048,
    }

    internal enum UIContext
    {
        Execute = 0,
        Install = 1,
    }

    internal enum UiChoice
    {
        All = 1,
        NoUI = 2,
        NoBad = 3,
        NoGood = 4,
    }

    internal enum UnionChoice
    {
        File = 1,
        Catalog = 2,
        Blob = 3,
        Signer = 4,
        Cert = 5,
    }
}
