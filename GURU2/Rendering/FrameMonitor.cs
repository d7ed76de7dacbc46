/*
 * Publishes the average and count of the frame durations seen in the last second. A loop
 * recomputes them every 30 ms until the kill flag is set.
 */
using GURU.Core.Threading;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GURU2.Rendering
{
	public class FrameMonitor
	{
		private RenderSurface RenderSurface = null;
		private Wrapper<bool> FrameMonKill = new Wrapper<bool>();
		
		public volatile float AvgTime = 0.0f;
		public volatile int nFrames = 0;
		public List<long> FrameTimes = new List<long>();
		public List<double> FrameDurations = new List<double>();
		
		public FrameMonitor(RenderSurface rs)
		{
			RenderSurface = rs;
		}

		private void Begin()
		{
			//Track how long it takes for the frame to update

			while(!FrameMonKill.Value)
			{
				lock(FrameTimes)
				{
					// Ticks are 100 ns, so 1000 * 1000 * 10 ticks is one second. Both lists lose
					// their oldest entry together, so they must stay the same length and
					// index-aligned.
					while (FrameTimes.Count > 1 && (FrameTimes.Last() - FrameTimes.First()) > 1000 * 1000 * 10)
					{
						FrameTimes.RemoveAt(0);
						FrameDurations.RemoveAt(0);
					}

					while (FrameTimes.Count > 0 && (DateTime.Now.Ticks - FrameTimes.Last()) > 1000 * 1000 * 10)
					{
						FrameTimes.RemoveAt(0);
						FrameDurations.RemoveAt(0);
					}

					if (FrameDurations.Count > 0)
					{
						AvgTime = (float)FrameDurations.Average();
						nFrames = FrameDurations.Count;
					}
					else
					{
						// Negative infinity marks an empty window, so it is never mistaken for a
						// real average.
						AvgTime = float.NegativeInfinity;
						nFrames = 0;
					}
				}

				System.Threading.Thread.Sleep(30);
			}
		}
	}
}
