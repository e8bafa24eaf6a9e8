/*
 * Int-backed Var object kinds; PL to Root are single bits 32 to 512, others 16 to 24.
 */
using System;

namespace Priteza.Datamodel.Drametro.Var
{
    [Serializable]
    public enum VarObjectType : int
    {
        ObjectFlag = 16,
        MF = 17,
        EN = 18,
        MFB = 19,
        ENB = 20,
        AS = 24,

        PL = 32,
        PG = 64,
        WG = 128,
        BG = 256,
        Root = 512,
    };
}
