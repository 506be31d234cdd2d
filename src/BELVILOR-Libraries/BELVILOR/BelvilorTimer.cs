/*
 * Runs the given action every interval milliseconds on a System.Threading.Timer thread, with the
 * first tick at once, and counts ticks in seconds. Intervals of 200 or less print a message and
 * keep the 200 ms default. Only start creates the timer, so it must come before pause or stop, and
 * both of those zero the count.
 */
using System;
using System.Threading;

namespace TestLibraries
{
	public class BelvilorTimer
	{
		private System.Action _callback;
		private int _seconds = 0;
		private Timer _timer;
		private int _interval = 200;
		public int seconds { get { return _seconds; } }

		public BelvilorTimer(Action tick, int interval)
		{
			_callback = tick;
			if(interval > 200)
			{
				this._interval = interval;
			}
			else 
			{
				Console.Write("Parameter 'delay' must be grater than 200.");
			}
		}

		public void start()
		{
			_timer = new Timer(timerCallback, null, 0, _interval);
		}

		public void timerCallback(object o)
		{
			_seconds++;
			if (_callback != null)
			{
				_callback();
			}
			GC.Collect();
		}

		public void pause()
		{
			_timer.Change(Timeout.Infinite, Timeout.Infinite);
			_seconds = 0;
		}

		public void stop()
		{
			_timer.Dispose();
			_seconds = 0;
		}
	}
}
