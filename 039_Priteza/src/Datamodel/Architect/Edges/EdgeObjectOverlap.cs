using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;

namespace Priteza.Datamodel.Architect.Edges
{
    /// <summary>
    /// Represents the overlap of an edge - overlap containing <see cref="EdgeObject"/> data
    /// </summary>
    [Serializable]
    public class EdgeObjectOverlap : EdgeOverlap
    {
        #region ObjectData
        private EdgeObject m_edgeObject;
        #endregion

        /// <summary>
        /// <see cref="EdgeObjectOverlap"/> constructor
        /// </summary>
        /// <param name="edgeObject">The commected <see cref="EdgeOverlap"/></param>
        public EdgeObjectOverlap(EdgeObject edgeObject)
        {
            // A null edge object is allowed; the depth properties then fall back to the base
            // EdgeOverlap behaviour.
            m_edgeObject = edgeObject;
        }

        #region Properties
        public EdgeObject EdgeObject
        {
            get
            {
                return m_edgeObject;
            }
        }

        public override double LeftDepthWorking
        {
            get
            {
                if (EdgeObject == null)
                {
                    return base.LeftDepthWorking;
                }

                // A 45-degree joint with a profile ignores the tile-thickness check further down.
                // The sign of the angle between the two surfaces decides whether the profile is
                // subtracted from the tile depth or used alone as a negative depth.
                if (Type == EdgeOverlapType.Angle45 && Edge.Profile != null)
                {
                    if (Edge.Left.GetGlobalAngle(Edge.Right) > 0)
                    {
                        return AutoLeftDepth - EdgeObject.EVisibleHeight;
                    }
                    else
                    {
                        return - EdgeObject.EVisibleWidth;
                    }                        
                }

                // If edge tiles have not been created yet - return
                if (AutoLeftDepth == 0)
                {
                    return 0;
                }

                // Special case, tiles have different directions :
                // There are two case variations:
                // 1: Extends to the left + line direction, vs line direction
                // 2: Extends to the right + line direction, vs line direction
                if (Edge.Profile != null)
                {
                    if (Type == EdgeOverlapType.Left)
                    {
                        return AutoRightDepth - EdgeObject.EVisibleHeight;
                    }
                    else if (Type == EdgeOverlapType.Right)
                    {
                        return AutoRightDepth - EdgeObject.EVisibleWidth;
                    }
                    // Otherwise, no special cases 
                }
                // Without a profile the left surface's own thickness is reduced. For example,
                // thickness 8 and visible width 3 gives 5 for a Left overlap; Angle45 without a
                // profile subtracts the visible height.
                return AutoLeftDepth - (Type == EdgeOverlapType.Left ? EdgeObject.EVisibleWidth : EdgeObject.EVisibleHeight);
            }
        }
        public override double RightDepthWorking
        {
            get
            {
                if (EdgeObject == null)
                {
                    return base.RightDepthWorking;
                }

                if (Type == EdgeOverlapType.Angle45 && Edge.Profile != null)
                {
                    if (Edge.Left.GetGlobalAngle(Edge.Right) > 0)
                    {
                        return AutoRightDepth - EdgeObject.EVisibleHeight;
                    }
                    else
                    {
                        // Unlike the left side, the non-positive-angle case subtracts the visible
                        // height, not the width.
                        return - EdgeObject.EVisibleHeight;
                    }
                }

                // If edge tiles have not been created yet - return
                if (AutoRightDepth == 0)
                {
                    return 0;
                }

                // Special case, tiles have different directions :
                // There are two case variations:
                // 1: Extends to the left + line direction, vs line direction
                // 2: Extends to the right + line direction, vs line direction
                if (Edge.Profile != null)
                {
                    if (Type == EdgeOverlapType.Left)
                    {
                        return AutoLeftDepth - EdgeObject.EVisibleWidth;
                    }
                    else if (Type == EdgeOverlapType.Right)
                    {
                        return AutoLeftDepth - EdgeObject.EVisibleHeight;
                    }
                }
                // Mirrors LeftDepthWorking using the right surface's thickness, with the same
                // width/height choice by overlap type.
                return AutoRightDepth - (Type == EdgeOverlapType.Left ? EdgeObject.EVisibleWidth : EdgeObject.EVisibleHeight);
            }
        }
        #endregion

        #region Deserialization - deserialization constructor
        /// <remarks> 
        /// This used for serialization and deserialization purposes. 
        /// Important: change this tooo if any public/protected/internal 
        ///			metod deserializes an <see cref="EdgeObjectOverlap"/>.
        /// </remarks>
        private EdgeObjectOverlap(SerializationInfo info, StreamingContext context)
            :base(info, context)
    	{ 
            // The key "m_edgeObject" must match GetObjectData; the base fields are restored first
            // by the base constructor.
            m_edgeObject = (EdgeObject)info.GetValue("m_edgeObject", typeof(EdgeObject));
        }
	    #endregion

        #region Serialization - GetObject data
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_edgeObject", m_edgeObject);
        }
		#endregion

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new EdgeObjectOverlap(this, mapDict);
        }

        /// <summary>
        /// Returns a deep clone
        /// </summary>
        /// <remarks>
        /// Serialization:
        /// When serializing and deserializing <see cref="EdgeObjectOverlap"/>, 
        /// it is important to consider undate the copy constructor (used 
        /// by the <see cref="DeepCloneHelper"/> mehtod), which relyes on the 
        /// serialization information.
        /// </remarks>
        private EdgeObjectOverlap(EdgeObjectOverlap s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // The clone goes through mapDict, so an EdgeObject shared by several overlaps stays a
            // single shared instance in the cloned graph.
            m_edgeObject = s.m_edgeObject != null ? (EdgeObject)s.m_edgeObject.DeepClone(mapDict) : null;
        }
    }
}
