/*
 * Collects per-frame profiling data as a tree of blocks for each isolation thread. A session owns
 * one stack of Block.Builder per thread. BeginFrame pushes a root on every stack, BeginBlock and
 * EndBlock push and pop nested blocks on the calling thread's stack and attach each ended block to
 * its parent, and the Report calls add to the counters of the block on top. EndFrame pops the
 * roots, ends their tokens and builds them into LastResults. A subclass supplies the timing
 * through OnBeginBlock and OnEndBlock, and any exception while beginning a block disables
 * recording for good through IsValid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalmeRel;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Tools;



namespace Priteza.JALRILIO.Profiling
{
	public abstract class FrameProfiler
	{
		private bool m_isEnabled;

		/// <summary>
		/// Gets whether the profiling is enabled.
		/// </summary>
		public bool IsEnabled
		{
			get
			{
				return m_isEnabled;
			}

			set
			{
				using(new ThreadsSuspendResumeSession(true))
					m_isEnabled = value;
			}
		}

		/// <summary>
		/// Holds one Block per session stack, at the matching index; it is null after EndFrame runs
		/// with profiling off or invalid.
		/// </summary>
		public virtual Block[] LastResults
		{
			get;
			protected set;
		}



		/// <summary>
		/// Does nothing while disabled or invalid; each root is named after the IsolationThreads
		/// value of its stack index.
		/// </summary>
		private void BeginFrame(FrameProfilingSession session)
		{
			if(IsEnabled && IsValid)
			{
				try
				{
					int count = session.Stacks.Length;
					for(int index = 0; index < count; index++)
					{
						Block.Builder root = new Block.Builder { Name = ((IsolationThreads)index).ToString(), Kind = BlockSeverity.High, Color = new Float4(1, 1, 1, 1) };
						root.ProfilingToken = this.OnBeginBlock(root.Name, root.Color);
						session.Stacks[index].Push(root);
					}
				}
				catch(Exception ex)
				{
					// Any failure, such as from OnBeginBlock, marks the profiler invalid, which
					// stops all further recording because IsValid is never set back to true.
					IsValid = false;
					VE2Logger.WriteLine(ex.Message);
				}
			}
		}

		private void BeginBlock(string name, BlockSeverity kind, Float4 color, FrameProfilingSession profilingSession)
		{
			if(this.IsEnabled && IsValid)
			{
				try
				{
					Block.Builder parent = new Block.Builder { Name = name, Kind = kind, Color = color };
					parent.ProfilingToken = this.OnBeginBlock(name, color);
					// Pushes onto the calling thread's stack, so blocks nest per thread and must
					// be ended on the thread that began them.
					profilingSession.Stacks[IsolationThreadsHelper.GetIsolationThreadIndex()].Push(parent);
				}
				catch(Exception ex)
				{
					IsValid = false;
					VE2Logger.WriteLine(ex.Message);
				}
			}
		}

		private void ReportDrawing(int numberPrimitives, FrameProfilingSession profilingSession)
		{
			if(this.IsEnabled && IsValid)
			{
				Block.Builder activity;
				try
				{
					// Peek on an empty stack throws InvalidOperationException, which is rethrown
					// with this message; unlike a failure in BeginBlock, it is not folded into
					// IsValid and reaches the caller.
					activity = profilingSession.Stacks[IsolationThreadsHelper.GetIsolationThreadIndex()].Peek();
				}
				catch(InvalidOperationException)
				{
					throw new InvalidOperationException("Activity wasn't began.");
				}

				activity.DrawCalls++;
				// Each call counts one draw call and adds numberPrimitives to the vertex total, so
				// two calls with 100 and 50 give DrawCalls 2 and NumberDrawnVetexes 150.
				activity.NumberDrawnVetexes += numberPrimitives;
			}
		}

		private void ReportCalculation(int numberThreads, FrameProfilingSession profilingSession)
		{
			if(this.IsEnabled && IsValid)
			{
				Block.Builder activity;
				try
				{
					activity = profilingSession.Stacks[IsolationThreadsHelper.GetIsolationThreadIndex()].Peek();
				}
				catch(InvalidOperationException)
				{
					throw new InvalidOperationException("Activity wasn't began.");
				}

				activity.NumberCalculatedThreads += numberThreads;
			}
		}

		private void ReportPlaneMirrors(int numberPlaneMirrors, FrameProfilingSession profilingSession)
		{
			if(this.IsEnabled && IsValid)
			{
				Block.Builder activity;
				try
				{
					activity = profilingSession.Stacks[IsolationThreadsHelper.GetIsolationThreadIndex()].Peek();
				}
				catch(InvalidOperationException)
				{
					throw new InvalidOperationException("Activity wasn't began.");
				}

				activity.NumberPlaneMirrors += numberPlaneMirrors;
			}
		}

		private void ReportCubeMaps(int numberCubeMaps, FrameProfilingSession profilingSession)
		{
			if(this.IsEnabled && IsValid)
			{
				Block.Builder activity;
				try
				{
					activity = profilingSession.Stacks[IsolationThreadsHelper.GetIsolationThreadIndex()].Peek();
				}
				catch(InvalidOperationException)
				{
					throw new InvalidOperationException("Activity wasn't began.");
				}

				activity.NumberCubemaps += numberCubeMaps;
			}
		}

		private void ReportShadowMaps(int numberShadowMaps, FrameProfilingSession profilingSession)
		{
			if(this.IsEnabled && IsValid)
			{
				Block.Builder activity;
				try
				{
					activity = profilingSession.Stacks[IsolationThreadsHelper.GetIsolationThreadIndex()].Peek();
				}
				catch(InvalidOperationException)
				{
					throw new InvalidOperationException("Activity wasn't began.");
				}

				activity.NumberShadowMaps += numberShadowMaps;
			}
		}

		private void ReportVxgiVoxelizationCall(FrameProfilingSession profilingSession)
		{
			if(this.IsEnabled && IsValid)
			{
				Block.Builder activity;
				try
				{
					activity = profilingSession.Stacks[IsolationThreadsHelper.GetIsolationThreadIndex()].Peek();
				}
				catch(InvalidOperationException)
				{
					throw new InvalidOperationException("Activity wasn't began.");
				}

				activity.NumberVxgiVoxelizationCalls++;
			}
		}

		private void ReportVxgiComputeGICall(FrameProfilingSession profilingSession)
		{
			if(this.IsEnabled && IsValid)
			{
				Block.Builder activity;
				try
				{
					activity = profilingSession.Stacks[IsolationThreadsHelper.GetIsolationThreadIndex()].Peek();
				}
				catch(InvalidOperationException)
				{
					throw new InvalidOperationException("Activity wasn't began.");
				}

				activity.NumberVxgiComputeGICalls++;
			}
		}

		private void EndBlock(FrameProfilingSession profilingSession)
		{
			if(this.IsEnabled && IsValid)
			{
				// Fewer than two entries means only the frame root, or nothing, is left; the root
				// must stay for EndFrame, so trying to end it here throws.
				if(profilingSession.Stacks[IsolationThreadsHelper.GetIsolationThreadIndex()].Count < 2)
					throw new InvalidOperationException("The activity is not begun.");

				Block.Builder child = profilingSession.Stacks[IsolationThreadsHelper.GetIsolationThreadIndex()].Pop();
				// The token ends when the block is popped, before the child joins its parent's
				// Children, where Build later reads its duration.
				this.OnEndBlock(child.ProfilingToken);
				Block.Builder parent = profilingSession.Stacks[IsolationThreadsHelper.GetIsolationThreadIndex()].Peek();
				parent.Children.Add(child);
			}
		}

		/// <summary>
		/// The calling thread's blocks must all be ended; the application thread may still hold
		/// its dispatch block here. An empty stack on any thread means no results are built.
		/// </summary>
		private void EndFrame(FrameProfilingSession profilingSession)
		{
			// With profiling off or invalid, any remaining builders are disposed and the stacks
			// cleared, so the session starts empty next time and no results are kept.
			if(!(this.IsEnabled && IsValid))
			{
				foreach(var stack in profilingSession.Stacks)
				{
					foreach(var activity in stack)
						activity.Dispose();
					stack.Clear();
				}
				LastResults = null;
				return;
			}

			// Only the calling thread's stack is checked for open blocks; other stacks may still
			// hold more than their root.
			if(profilingSession.Stacks[IsolationThreadsHelper.GetIsolationThreadIndex()].Count > 1)
			{
				throw new InvalidOperationException("Not all activities are ended.");
			}

			// With profiling on, an empty stack means the frame was not begun on that thread.
			if(profilingSession.Stacks.Any(stack => stack.Count < 1))
			{
				if(this.IsEnabled && IsValid)
					throw new InvalidOperationException("The fame is not begun.");
				else
					LastResults = null;
			}
			else
			{
				// Reached only when every stack holds at least its root.
				UpdateLastResults(profilingSession);
			}
		}

		/// <summary>
		/// Pops the top builder of each stack, ends its token and builds it, so each result covers
		/// the whole tree under that builder. With only roots left, all three stacks end up empty
		/// and LastResults holds three Blocks.
		/// </summary>
		protected virtual void UpdateLastResults(FrameProfilingSession profilingSession)
		{
			int count = profilingSession.Stacks.Length;
			LastResults = new Block[count];
			for(int index = 0; index < count; index++)
			{
				var activity = profilingSession.Stacks[index].Pop();
				this.OnEndBlock(activity.ProfilingToken);
				LastResults[index] = activity.Build();
			}
		}

		/// <summary>
		/// Each session has its own stacks, so frames in flight keep separate trees while sharing
		/// this profiler's IsEnabled, IsValid and LastResults.
		/// </summary>
		public FrameProfilingSession CreateNewSession()
		{
			return new FrameProfilingSession(this);
		}



		protected FrameProfiler()
		{
		}

		/// <summary>
		/// Starts true and is set to false when beginning a frame or block throws; nothing in this
		/// class sets it back to true.
		/// </summary>
		public bool IsValid { get; private set; } = true;

		protected abstract IProfilingToken OnBeginBlock(string name, Float4 color);
		protected abstract void OnEndBlock(IProfilingToken token);



		public class FrameProfilingSession : IDisposable
		{
			private readonly FrameProfiler m_frameProfiler;
			public readonly Stack<Block.Builder>[] Stacks;

			public FrameProfilingSession(FrameProfiler frameProfiler)
			{
				m_frameProfiler = frameProfiler;
				// Creates three stacks, one per isolation thread index; BeginFrame and
				// UpdateLastResults take their loop counts from this array's length.
				Stacks = new Stack<Block.Builder>[3];
				for(int i = 0; i < 3; i++)
				{
					Stacks[i] = new Stack<Block.Builder>();
				}
			}

			public void BeginFrame()
			{
				m_frameProfiler.BeginFrame(this);
			}

			public void BeginBlock(string name, BlockSeverity kind, Float4 color)
			{
				m_frameProfiler.BeginBlock(name, kind, color, this);
			}

			public void ReportDrawing(int numberPrimitives)
			{
				m_frameProfiler.ReportDrawing(numberPrimitives, this);
			}

			public void ReportCalculation(int numberThreads)
			{
				m_frameProfiler.ReportCalculation(numberThreads, this);
			}

			public void ReportPlaneMirrors(int numberPlaneMirrors)
			{
				m_frameProfiler.ReportPlaneMirrors(numberPlaneMirrors, this);
			}

			public void ReportCubeMaps(int numberCubeMaps)
			{
				m_frameProfiler.ReportCubeMaps(numberCubeMaps, this);
			}

			public void ReportShadowMaps(int numberShadowMaps)
			{
				m_frameProfiler.ReportShadowMaps(numberShadowMaps, this);
			}

			public void ReportVxgiVoxelizationCall()
			{
				m_frameProfiler.ReportVxgiVoxelizationCall(this);
			}

			public void ReportVxgiComputeGICall()
			{
				m_frameProfiler.ReportVxgiComputeGICall(this);
			}

			public void EndBlock()
			{
				m_frameProfiler.EndBlock(this);
			}

			public void EndFrame()
			{
				m_frameProfiler.EndFrame(this);
			}

			/// <summary>
			/// Disposes every builder still on the stacks, which recursively releases their tokens;
			/// the stacks themselves are not cleared.
			/// </summary>
			public void Dispose()
			{
				foreach(var stack in Stacks)
				{
					foreach(var activity in stack)
					{
						activity.Dispose();
					}
				}
			}
		}
	}
}
