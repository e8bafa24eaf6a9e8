/*
 * Converts a pattern schema into a module schema. Every pattern element under the main group, at
 * any depth, becomes a RectangularElement. Each snap between two pattern elements becomes a pair
 * of module magnets that share one identifier. All working state is kept in static fields that
 * Reset clears at the start of each ToModuleSchema call. A failure during conversion surfaces as
 * TilingSchemaConverterException, while a missing tile makes the result null.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Patterns;
using Priteza.Datamodel.Tiles.Tiling.Patterns;
using Priteza.Datamodel.Tiles.Tiling.Modules;
using Magnet = Priteza.Datamodel.Tiles.Tiling.Modules.Magnet;
using PatternMagnet = Priteza.Datamodel.Tiling.Patterns.Magnet;

namespace Priteza.Datamodel.Tiles.Tiling
{
	public class TilingSchemaConverter 
	{
		private TilingSchemaConverter() {}

		/// <summary>
		/// Identifier for the next magnet pair; Reset restarts it at 1, and it advances once for
		/// each snapped element.
		/// </summary>
		private static int m_magnetCounter = 1;
		/// <summary>
		/// Holds the caller's tile list during a conversion, and Reset drops whatever list is held
		/// here before it is replaced.
		/// </summary>
		private static IList<Tile> m_tiles = new TileCollection();
		

		private static int MagnetCounter 
		{
			get{ return m_magnetCounter;}
			set{ m_magnetCounter = value;}
		}

        /// <summary>
        /// Pattern elements still waiting for conversion; entries are removed as they are
        /// converted, including parents that are converted out of order.
        /// </summary>
        private static PatternElementCollection ElementsToProcess { get; set; } = new PatternElementCollection();

        /// <summary>
        /// Maps each converted PatternElement to its ModuleElement; its values become the elements
        /// of the result.
        /// </summary>
        private static Hashtable ConvertedElements { get; set; } = new Hashtable();

        private static IList<Tile> Tiles
		{
			get{ return m_tiles; }
			set{ m_tiles = value; }
		}


		public static ModuleSchema ToModuleSchema( PatternSchema patternSchema )
		{
			if (patternSchema == null)
                throw new ArgumentNullException("patternSchema");

			if (patternSchema.Manager == null)
                throw new NullReferenceException("FillManager of passed patternSchema can not be null");

			if (patternSchema.Manager.MainGroup == null)
                throw new NullReferenceException("MainGroup of FillManager in passed patternSchema can not be null");

			// Reset drops the previous run's list of tiles, which may be the tile list passed in
			// on the earlier call.
			Reset();

			Tiles = patternSchema.Tiles;
			TileModule tileModule;
			try
			{
				tileModule = ToTileModule(patternSchema.Manager.MainGroup);
			}
			catch(Exception) 
            {
                // Only the message is kept; the caught exception is not attached.
                throw new TilingSchemaConverterException("Failed to convert MainGroup to TileModule");
			}

			// A null TileModule, caused by an empty main group or by an element whose tile lookup
			// fails, gives a null schema.
			return tileModule != null ? new ModuleSchema( tileModule, patternSchema.Tiles, false ) : null;
		}

		private static TileModule ToTileModule(PatternGroup patternGroup)
		{
			if (patternGroup == null)
                throw new ArgumentNullException("patternGroup");

			RecursivelyCollectPatternElements(patternGroup, ElementsToProcess);

			if (ElementsToProcess == null || ElementsToProcess.Count == 0)
				return null;

			// Loops over a copy because both this loop and ConvertPatternElement remove entries
			// from ElementsToProcess.
			foreach (PatternElement patternElement in ElementsToProcess.Clone())
			{
				if (ConvertedElements.ContainsKey(patternElement))
				{
					continue;
				}
                ModuleElement element = ConvertPatternElement(patternElement);
                // A single element without a tile abandons the whole conversion.
                if (element == null)
                {
                    return null;
                }
				if(ElementsToProcess.Contains(patternElement))
				{
					ElementsToProcess.Remove(patternElement);
				}
				// Elements already converted recursively are skipped above, so each key is added
				// once.
				ConvertedElements.Add(patternElement, element);
			}

			TileModule resultModule = new TileModule();
			// Hashtable enumeration does not follow insertion order, so the module's element order
			// need not match the pattern's.
			foreach(ModuleElement element in ConvertedElements.Values )
			{
				resultModule.Elements.Add(element);
			}
			return resultModule;
		}

		private static void Reset()
		{
			ElementsToProcess.Clear();
			ConvertedElements.Clear();
			MagnetCounter = 1;

			Tiles = new TileCollection();
		}
	

		private static ModuleElement ConvertPatternElement( PatternElement patternElement )
		{
			Tile tileID = GetTileID( patternElement );
            // Just a fix because sometimes DB doesn't have template with index we try to get
            if (tileID == null)
            {
                return null;
            }

            // The same Template lookup supplies both the constructor's tile and the Tile set in
            // the initializer.
            ModuleElement res =  new RectangularElement( tileID,  patternElement.Size, 0.0, 0 )
				                     {Tile = GetTile( patternElement )};

			PatternElement snapedToElement = GetSnapedToPatternElement( patternElement );
			if( snapedToElement != null )
			{
				ModuleElement parent;
				// A parent that is still pending is converted here, recursively, so it exists
				// before magnets are attached to it; otherwise it is read from ConvertedElements,
				// where an unknown key yields null.
				if(ElementsToProcess.Contains(snapedToElement))
				{
					// A parent converted here is removed from the pending list and recorded in
					// ConvertedElements, so the main loop does not convert it again.
					ElementsToProcess.Remove(snapedToElement);
					parent = ConvertPatternElement(snapedToElement);
					ConvertedElements.Add(snapedToElement, parent);
				}
				else
				{
					parent = (ModuleElement) ConvertedElements[snapedToElement];
				}

				// The magnet on the parent holds ratios on the parent's box and points at the
				// child, and the magnet on the child holds ratios on its own box and points at the
				// parent. Both get the same MagnetCounter value, so the child's GetAbsolutePoint
				// finds the matching entry in the parent's ChildMagnets.
				Magnet parentMagnet = ConvertMagnet(GetSnapedToMagnet( patternElement ), res, MagnetCounter );
				parent.ChildMagnets.Add( parentMagnet );

				Magnet childMagnet = ConvertMagnet(GetSnapedWithMagnet( patternElement ), parent, MagnetCounter );			
				res.ParentMagnets.Add( childMagnet );

				MagnetCounter++;
			}

			return res;
		}
		
		private static Tile GetTile( PatternElement patternElement)
		{
			try
			{
				// Any exception from the lookup, such as an unknown template index, gives null.
				return Tiles[ patternElement.Template ];
			}
			catch 
			{ 
				return null; 
			}	
		}

		private static Tile GetTileID( PatternElement element )
		{
			try
			{
				return Tiles[element.Template];
			}
			catch
			{
				return null;
			}
		}

		private static PatternMagnet GetSnapedWithMagnet( PatternElement patternElement )
		{
			// ConvertPatternElement reaches this only for pulled elements, because
			// GetSnapedToPatternElement returns null for the others.
			if( !patternElement.Pulled )
				throw new InvalidOperationException("Pattern element is not pulle!");
			try
			{
				return patternElement.PEMagnets[ patternElement.SnapedWithMagnet ];
			}
			catch(IndexOutOfRangeException)
			{
				return null;
			}
		}

		private static Modules.Magnet ConvertMagnet(PatternMagnet patternMagnet, 
													ModuleElement parent, 
													int magnetID)
		{
			if (patternMagnet == null)
                throw new ArgumentNullException("patternMagnet");

			float ratioX, ratioY;
			CalculateMagnetRatios( patternMagnet, out ratioX, out ratioY );
			Magnet resMagnet =  new Magnet( magnetID, parent, ratioX, ratioY );
			return resMagnet;
		}

		private static void CalculateMagnetRatios(PatternMagnet magnet, 
												  out float ratioX, 
												  out float ratioY)
		{
			PointF parentBoxLocation = magnet.Parent.BoundingBoxLocation;
			SizeF parentBoxSize = magnet.Parent.ShapeSize();

			// The ratios place the magnet relative to its owner's bounding box: a box at (10, 20)
			// of size 50 x 40 with a magnet at (35, 60) gives (0.5, 1.0).
			ratioX = ( magnet.Location.X - parentBoxLocation.X ) / parentBoxSize.Width;
			ratioY = ( magnet.Location.Y - parentBoxLocation.Y ) / parentBoxSize.Height;
		}

		private static PatternMagnet GetSnapedToMagnet( PatternElement patternElement )
		{
			// The value -1 marks an element that is not snapped; the null returned here makes
			// ConvertMagnet throw ArgumentNullException.
			if( patternElement.SnapedToElement == -1 )
				return null;

			PatternElement snapedToElement = GetSnapedToPatternElement( patternElement );
			if( snapedToElement == null )
				return null;

			return snapedToElement.PEMagnets[ patternElement.SnapedToMagnet ];
		}

		private static PatternElement GetSnapedToPatternElement( PatternElement patternElement )
		{
			if (patternElement == null)
                throw new ArgumentNullException("patternElement");
			if( !patternElement.Pulled )
				return null;
			try
			{
				// SnapedToElement indexes the owner group's Items, so it refers to a sibling
				// within the same group.
				return (PatternElement)patternElement.Owner.Items[ patternElement.SnapedToElement ];
			}
			catch(IndexOutOfRangeException)
			{
				return null;
			}
		}

		private static void RecursivelyCollectPatternElements(PatternGroup group, PatternElementCollection patternElements)
		{
			if (group == null)
                throw new ArgumentNullException();

			// Walks depth-first, so nested groups are flattened in order; items that are neither
			// groups nor elements are skipped.
			foreach (IPattern iPat in group.Items)
			{
				if (iPat is PatternGroup)
				{
					RecursivelyCollectPatternElements((PatternGroup)iPat, patternElements);
				}
				else if (iPat is PatternElement)
				{
					patternElements.Add((PatternElement)iPat);
				}
			}
		}
	} 

	public class TilingSchemaConverterException : Exception
	{
		public TilingSchemaConverterException(string message) : base (message){}
	}
}
