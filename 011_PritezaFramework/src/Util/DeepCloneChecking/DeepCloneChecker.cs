/*
 * Checks that DeepClone on a Level gives a copy equal to the original by comparing the two with
 * CompareNetObjects, and returns the outcome as a bool. TimeProfiler times the cloning and the
 * comparison, each with its own Start/End pair. The comparison looks at fields, including private
 * and read-only ones, but not at properties. It skips the listed types and members, treats doubles
 * within 1E-5 as equal and prints each difference to the console.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.Util.DeepCloneChecking {
    using KellermanSoftware.CompareNetObjects;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Architect.Apertures;
    using Priteza.Datamodel.Materials;

    public static class DeepCloneChecker {
        public static bool CheckDeepClone_Level(Level level) {
            TimeProfiler.Start("cloning of current Level....................................................................................................");
            // The cast expects DeepClone to return a Level; any other type throws
            // InvalidCastException here.
            var cloned_level = (Level)level.DeepClone();
            TimeProfiler.End();

            // With CompareProperties off, auto-properties are seen only through their
            // compiler-generated backing fields. That is why names of the form
            // "<Name>k__BackingField" appear in MembersToIgnore next to the plain field names.
            var compareLogic = new CompareLogic(
                new ComparisonConfig {
                    CompareChildren             = true,
                    CompareFields               = true,
                    ComparePrivateFields        = true,
                    ComparePrivateProperties    = false,
                    CompareProperties           = false,
                    CompareReadOnly             = true,
                    CompareStaticFields         = false,
                    CompareStaticProperties     = false,
                    SkipInvalidIndexers         = true,
                    DoublePrecision             = 1E-5,
                    ShowBreadcrumb              = false,
                    MaxDifferences              = 20,
                    MaxStructDepth              = 100,

                    ClassTypesToIgnore =
                        new List<Type> {
                                           typeof(LandArea),
                                           typeof(Building),
                                           typeof(MaterialParameter),
                                           typeof(ApertureSchematicPresentation)
                                       },
                    MembersToIgnore = new List<String> { "m_internalID",
                                                         "<InternalID>k__BackingField",
                                                         "<CachedSchematicPresentationOnFloor>k__BackingField",
                                                         "<CachedTransformableSchematicPresentationOnFloor>k__BackingField",
                                                         "InternalID",
                                                         "cachedBounds",
                                                         "LandArea",
                                                         "m_randomID",
                                                         "m_sortedElements",
                                                         "m_readonly",
                                                         "PropertyChanged",
                                                         "m_tileRegionsValid",
                                                         "m_tileRegions",
                                                         "m_removedTransformableParts"
                    },
                    DifferenceCallback = (difference) => {
                                             // Runs once per difference found. With MaxDifferences
                                             // at 20, a badly mismatched clone prints at most 20
                                             // lines before the comparison stops.
                                             Console.WriteLine(difference.ToString());
                    }
                });

            TimeProfiler.Start("comparing instances....................................................................................................");
            ComparisonResult result = compareLogic.Compare(level, cloned_level);
            TimeProfiler.End();

            // True only when no difference turns up outside the ignored types and members. For
            // example, 2.000001 against 2.000004 differs by 0.000003, which is below 1E-5, so it
            // counts as equal.
            return result.AreEqual;
        }
    }
}
