/*
 * Declares part of a partial class that holds a list of private named integer constants and one
 * static table, shared by all instances, mapping string keys to pairs of integers.
 */
namespace aj
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing.Drawing2D;
    using System.IO.Compression;
    using System.Runtime.CompilerServices;
    internal partial class CliparTextContext
    {
        /// <summary>
        /// Each constant's name only repeats its own value, so the names say nothing about use; as
        /// const fields, the values are fixed at compile time and copied into any code that reads
        /// them.
        /// </summary>
        private const int Value16 = 16;
        private const int Value38 = 38;
        private const int Value40 = 40;
        private const int Value50 = 50;
        private const int Value55 = 55;
        private const int Value120 = 120;
        private const int Value142 = 142;
        private const int Value178 = 178;
        private const int Value258 = 258;
        private const int Value287 = 287;
        private const int Value312 = 312;
        private const int Value354 = 354;
        private const int Value359 = 359;
        private const int Value380 = 380;
        private const int Value385 = 385;
        private const int Value386 = 386;
        private const int Value389 = 389;
        private const int Value390 = 390;
        private const int Value395 = 395;
        private const int Value400 = 400;
        private const int Value431 = 431;
        private const int Value459 = 459;
        /// <summary>
        /// The list runs in ascending order from 16 to 1364, and no two constants share a value.
        /// </summary>
        private const int Value465 = 465;
        private const int Value470 = 470;
        private const int Value576 = 576;
        private const int Value590 = 590;
        private const int Value594 = 594;
        private const int Value600 = 600;
        private const int Value603 = 603;
        private const int Value604 = 604;
        private const int Value648 = 648;
        private const int Value686 = 686;
        private const int Value720 = 720;
        private const int Value758 = 758;
        private const int Value792 = 792;
        private const int Value889 = 889;
        private const int Value936 = 936;
        private const int Value964 = 964;
        private const int Value1033 = 1033;
        private const int Value1062 = 1062;
        private const int Value1178 = 1178;
        private const int Value1292 = 1292;
        private const int Value1323 = 1323;
        private const int Value1364 = 1364;
        /// <summary>
        /// One table serves every instance; it stays null until assigned, and each string key maps
        /// to exactly one pair.
        /// </summary>
        private static Dictionary<string, (int, int)> ranges;
    }
}
