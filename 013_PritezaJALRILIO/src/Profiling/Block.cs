/*
 * Holds an immutable snapshot of one profiled block and its children, produced from the mutable
 * nested Builder. Counters are set on a builder while profiling; Build then walks the builder tree
 * depth first and adds each child's totals to the builder's own, so every Block reports inclusive
 * counts for its whole subtree. Disposing a builder releases its profiling token and those of all
 * its descendants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalmeRel;



namespace Priteza.JALRILIO.Profiling
{
	public sealed class Block
	{
		/// <summary>
		/// Stores the values as given; when called from Builder.Build, the counts are already
		/// inclusive of all descendants.
		/// </summary>
		public Block(string name, BlockSeverity severity, Float4 color, TimeSpan duration, int drawCalls, int numberDrawnVetexes, int numberCalculatedThreads, int numberPlaneMirrors, int numberCubeMaps, int numberShadowMaps, int numberXvgiVoxelization, int numberVxgiComputeGi, Block[] children)
		{
			Name = name;
			Severity = severity;
			Color = color;
			Duration = duration;
			DrawCalls = drawCalls;
			NumberDrawnVetexes = numberDrawnVetexes;
			NumberCalculatedThreads = numberCalculatedThreads;
			NumberPlaneMirrors = numberPlaneMirrors;
			NumberCubeMaps = numberCubeMaps;
			NumberShadowMaps = numberShadowMaps;
			NumberXvgiVoxelization = numberXvgiVoxelization;
			NumberVxgiComputeGI = numberVxgiComputeGi;

			Children = children;	
		}



		public string Name { get; }
		public BlockSeverity Severity { get; }
		public Float4 Color { get; }
		public TimeSpan Duration { get; }
		public int DrawCalls { get; }
		public int NumberDrawnVetexes { get; }
		public int NumberCalculatedThreads { get; }
		public int NumberPlaneMirrors { get; }
		public int NumberCubeMaps { get; }
		public int NumberShadowMaps { get; }
		public int NumberXvgiVoxelization;
		public int NumberVxgiComputeGI;

		public Block[] Children { get; }



		/// <summary>
		/// Mutable node filled while a block is open; Children receives nested builders as they are
		/// ended.
		/// </summary>
		public class Builder : IDisposable
		{
			public readonly List<Builder> Children = new List<Builder>();
			public string Name;
			public BlockSeverity Kind;
			public Float4 Color;
			/// <summary>
			/// Token obtained when the block began; Build reads the duration from it and Dispose
			/// releases it.
			/// </summary>
			public IProfilingToken ProfilingToken;

			public int DrawCalls;
			public int NumberDrawnVetexes;
			public int NumberCalculatedThreads;
			public int NumberPlaneMirrors;
			public int NumberCubemaps;
			public int NumberShadowMaps;
			public int NumberVxgiVoxelizationCalls;
			public int NumberVxgiComputeGICalls;

			/// <summary>
			/// Example: a builder with 2 draw calls whose children report 3 and 4 inclusive draw
			/// calls yields a Block with 9. The same summing applies to every counter, recursively,
			/// so the root's counts cover the whole tree.
			/// </summary>
			public Block Build()
			{
				var children = new List<Block>();
				int drawCalls = 0;
				int numberDrawnVetexes = 0;
				int numberCalculatedThreads = 0;
				int numberPlaneMirrors = 0;
				int numberCubeMaps = 0;
				int numberShadowMaps = 0;
				int numberXvgiVoxelization = 0;
				int numberxvgiComputeGi = 0;
				Block item;
				foreach(var child in this.Children)
				{
					item = child.Build();
					children.Add(item);
					drawCalls += item.DrawCalls;
					numberDrawnVetexes += item.NumberDrawnVetexes;
					numberCalculatedThreads += item.NumberCalculatedThreads;
					numberPlaneMirrors += item.NumberPlaneMirrors;
					numberCubeMaps += item.NumberCubeMaps;
					numberShadowMaps += item.NumberShadowMaps;
					numberXvgiVoxelization += item.NumberXvgiVoxelization;
					numberxvgiComputeGi += item.NumberVxgiComputeGI;
				}

				// Duration is the block's own token duration, not a sum; the Children array passed
				// on comes from calling Build on each child builder again rather than reusing the
				// list built above.
				Block result = new Block(this.Name, this.Kind, Color, this.ProfilingToken.GetDutation(), this.DrawCalls + drawCalls,
								this.NumberDrawnVetexes + numberDrawnVetexes, this.NumberCalculatedThreads + numberCalculatedThreads, this.NumberPlaneMirrors + numberPlaneMirrors,
								this.NumberCubemaps + numberCubeMaps, this.NumberShadowMaps + numberShadowMaps,
								this.NumberVxgiVoxelizationCalls + numberXvgiVoxelization, this.NumberVxgiComputeGICalls + numberxvgiComputeGi,
								this.Children.Select(child => child.Build()).ToArray());
				return result;
			}

			/// <summary>
			/// Disposes this token first and then recurses into each child, so disposing a root
			/// releases every token in its tree.
			/// </summary>
			public void Dispose()
			{
				ProfilingToken.Dispose();
				foreach(var item in this.Children)
				{
					item.Dispose();
				}
			}
		}
	}
}
