/*
 * Builds a tree of TransformableObject3DPart nodes from the animated object part groups, one level
 * per call. The first call has no parent map, so it builds the roots: groups whose parent
 * animation ID is 0. Each later call first removes from the caller's list the groups the previous
 * level built. It then builds every group whose parent ID is a key of the current map, under that
 * parent, and recurses with the new level as the map. BuildObject3DGroup turns one group's parts
 * into an Object3DGroup and adds their part IDs to the shared output list.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Sani;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.Sanitary.ObjectBuilder.Internal
{
    class AnimationPartsBuilder
    {
        /// <summary>
        /// Mutates all three lists: animationObjectPartGroups shrinks level by level, while
        /// transformableObject3DParts and animationObjectPartIDs collect results in build order.
        /// Example with A (ID 1, parent 0), B (ID 2, parent 1) and C (ID 3, parent 2): call 0
        /// builds A as a root, removes A and builds B under A. That leaves [B, C], two entries, so
        /// call 1 removes B and builds C under B. The list is then [C], which ends the recursion.
        /// </summary>
        public static void Build(List<ObjectPartGroup> animationObjectPartGroups, 
        List<TransformableObject3DPart> transformableObject3DParts, List<uint> animationObjectPartIDs,
        Dictionary<uint, TransformableObject3DPart> mapParentTransformableObject3DParts = null,
        bool assingReferenceToObjectPart = false,
            int depthOfstack = 0)
        {
            if (mapParentTransformableObject3DParts == null)
            {
                // Two root groups with the same AnimationPropertiesID make Add throw, because the
                // map needs unique keys.
                mapParentTransformableObject3DParts = new Dictionary<uint, TransformableObject3DPart>();
                foreach (ObjectPartGroup animationObjectPartGroup in animationObjectPartGroups)
                {
                    if (animationObjectPartGroup.AnimationProperties != null)
                    {
                        if (animationObjectPartGroup.AnimationProperties.ParetntAnimationPropertiesID == 0)
                        {
                            TransformableObject3DPart fatherTransformableObject3DPart = 
                                new TransformableObject3DPart(
                                    BuildObject3DGroup(animationObjectPartGroup, animationObjectPartIDs, assingReferenceToObjectPart),
                                    animationObjectPartGroup.AnimationProperties, null);
                            mapParentTransformableObject3DParts.Add(animationObjectPartGroup.AnimationProperties.AnimationPropertiesID, 
                                fatherTransformableObject3DPart);
                            transformableObject3DParts.Add(fatherTransformableObject3DPart);
                        }
                    }
                }
            }

            // Groups built at the previous level are collected first and removed afterwards,
            // because removing from the list while enumerating it would throw.
            List<ObjectPartGroup> alreadyAddedObjectPartGroups = new List<ObjectPartGroup>();
            foreach (var mapParentTransformableObject3DPart in mapParentTransformableObject3DParts)
            {
                foreach (var animationObjectPartGroup in animationObjectPartGroups)
                {
                    // Groups without AnimationProperties are skipped, as in the surrounding code.
                    if (animationObjectPartGroup.AnimationProperties != null &&
                        animationObjectPartGroup.AnimationProperties.AnimationPropertiesID == mapParentTransformableObject3DPart.Key)
                    {
                        alreadyAddedObjectPartGroups.Add(animationObjectPartGroup);
                    }
                }
            }
            foreach (var alreadyAddedObjectPartGroup in alreadyAddedObjectPartGroups)
            {
                animationObjectPartGroups.Remove(alreadyAddedObjectPartGroup);
            }

            Dictionary<uint, TransformableObject3DPart> nextMapParentTransformableObject3DParts = new Dictionary<uint, TransformableObject3DPart>();
            // A group whose parent ID is not in the current map stays in the list for a deeper
            // call; a group whose parent is never built is never built itself.
            foreach (ObjectPartGroup animationObjectPartGroup in animationObjectPartGroups)
            {
                if (animationObjectPartGroup.AnimationProperties != null)
                {
                    if (mapParentTransformableObject3DParts.ContainsKey(animationObjectPartGroup.AnimationProperties.ParetntAnimationPropertiesID))
                    {
                        Object3DGroup object3DGroup =
                            BuildObject3DGroup(animationObjectPartGroup, animationObjectPartIDs, assingReferenceToObjectPart);
                        TransformableObject3DPart fatherTransformableObject3DPart =
                            mapParentTransformableObject3DParts[animationObjectPartGroup.AnimationProperties.ParetntAnimationPropertiesID];
                        TransformableObject3DPart transformableObject3DPart =
                            new TransformableObject3DPart(
                                object3DGroup,
                                animationObjectPartGroup.AnimationProperties, fatherTransformableObject3DPart);
                        transformableObject3DParts.Add(transformableObject3DPart);
                        nextMapParentTransformableObject3DParts.Add(
                            animationObjectPartGroup.AnimationProperties.AnimationPropertiesID,
                            transformableObject3DPart);
                    }
                }
            }

            // Groups built in this call are still in the list at this check and are removed only
            // at the start of the next call; recursion ends when one or no group remains, or after
            // depth 1000.
            if (animationObjectPartGroups.Count > 1 && depthOfstack <= 1000)
            {
                depthOfstack++;
                Build(animationObjectPartGroups, transformableObject3DParts, animationObjectPartIDs, nextMapParentTransformableObject3DParts, assingReferenceToObjectPart, depthOfstack);
            }
        }
        /// <summary>
        /// Each part becomes an Object3D tagged with either the ObjectPart itself or only its name,
        /// depending on the flag, and its ID is appended to the caller's list, so IDs follow the
        /// order in which groups are built.
        /// </summary>
        private static Object3DGroup BuildObject3DGroup(ObjectPartGroup objectPartGroup, List<uint> animationObjectPartIDs, bool assingReferenceToObjectPart = false)
        {
            Object3DGroup object3DGroup = new Object3DGroup();
            foreach (ObjectPart objectPart in objectPartGroup.ObjectParts)
            {
                Object3D object3D = Priteza.Framework.Sanitary.ObjectBuilder.Internal.SanitaryBuilderHelper.BuildObject3D(objectPart);
                if (assingReferenceToObjectPart)
                {
                    object3D.Tag = objectPart;
                }
                else
                {
                    object3D.Tag = objectPart.Name;
                }
                object3DGroup.Children.Add(object3D);
                animationObjectPartIDs.Add(objectPart.ObjectPartID);
            }
            return object3DGroup;
        }
    }
}
