using System.Collections.Generic;
using Priteza.Datamodel.Materials;

namespace VeltaZa.Exporter
{
    /// <summary>
    /// Accepts a Priteza.Datamodel.Common.AbstractChild as argument and returns all IDs of DrawingObjects
    /// that are associated with the argument (e.g.: for a level will return IDs of all DrawingObjects of
    /// the level's schemas including all winow "submodels"; for window can return IDs of DrawingObjects
    /// for nested handling etc).
    /// A Priteza.Datamodel.Materials.Material, can be passed as an optional argument to indicate for a filter.
    /// </summary>
    /// <param name="assosiatedObject"></param>
    /// <returns></returns>
    public delegate IList<int> GetObjectsIdsByAssociatiation(object assosiatedObject, Material material = null);
}
