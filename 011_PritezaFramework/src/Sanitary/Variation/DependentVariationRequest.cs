/*
 * Collects every variation that depends on one selected variation group and item, either directly
 * or through a chain of dependencies. The dependency list is scanned for records whose parent
 * matches the given group and item. Each match is added, then used as the parent in a recursive
 * scan of the same list, so results come out depth-first: each child is followed by its own
 * dependants.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Sani;

namespace Priteza.Framework.Sanitary.Variation
{
  class DependentVariationRequest
  {
    #region Nested types

    public class DependentVariationRequestResult
    {
      #region Constructors

      public DependentVariationRequestResult(UInt32 groupID, UInt32 itemID)
      {
        VariationGroupID = groupID;
        VariationItemID = itemID;
      }

      #endregion

      #region Properties

      public UInt32 VariationGroupID { get; private set; }

      public UInt32 VariationItemID { get; private set; }

      #endregion
    }

    #endregion

    #region Methods

    public static List<DependentVariationRequestResult> GetDependentVariationIDs(UInt32 variationGroupID,
      UInt32 variatonItemID,
      List<DependentVariation> dependentVariations)
    {
      List<DependentVariationRequestResult> dependentVariationIDs = new List<DependentVariationRequestResult>();

      // A target reachable through two parents is added once per path, so the list can hold the
      // same group/item pair more than once.
      foreach (DependentVariation dependentVariation in dependentVariations)
      {
        if (dependentVariation.ParentVariationGroupID == variationGroupID
          && dependentVariation.ParentVariationItemID == variatonItemID)
        {
          DependentVariationRequestResult result = new DependentVariationRequestResult
          (
            dependentVariation.DependedVariationGroupID,
            dependentVariation.DependedVariationItemID
          );

          dependentVariationIDs.Add(result);

          // find neighbours
          List<DependentVariationRequestResult> neighbours = GetDependentVariationIDs
          (
            dependentVariation.DependedVariationGroupID,
            dependentVariation.DependedVariationItemID,
            dependentVariations
          );
          dependentVariationIDs.AddRange(neighbours);
        }
      }

      return dependentVariationIDs;
    }
    #endregion
  }
}
