using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using log4net;

namespace ValteMex.JobEngine.Diagnostics
{
	/// <summary>
	/// Logging class containing logging functions used globally throughout the code.
	/// Function names are self-descriptive.
	/// </summary>
	internal class JobEngineLogTracer
	{
		private readonly ILog log;

		public JobEngineLogTracer()
		{
			log = LogManager.GetLogger(GetCallerType());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Type GetCallerType()
		{
			// Frame 0 is this method and frame 1 is the constructor, so frame 2 is the code
			// creating the tracer; NoInlining keeps that frame count correct.
			return new StackFrame(2, false).GetMethod().DeclaringType;
		}

		public IDisposable TraceMethod()
		{
			// When debug logging is off, null is returned, which a using statement accepts, and no
			// stack walk is done.
			if (!log.Logger.IsEnabledFor(log4net.Core.Level.Debug))
				return null;

			// Passing 1 skips this method, so the logged name is the method that called
			// TraceMethod.
			return new ScopeTracer(log, "Enter {0}", "Leave {0}", GetCallingMethodName(1), null, null);
		}

		public IDisposable TraceMethod(string format, params object[] args)
		{
			if (!log.Logger.IsEnabledFor(log4net.Core.Level.Debug))
				return null;

			return new ScopeTracer(log, "Enter {0}", "Leave {0}", GetCallingMethodName(1), format, args);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetCallingMethodName(int skipFrames)
		{
			// One more frame is skipped to step over this method itself.
			return new StackFrame(skipFrames + 1, false).GetMethod().Name;
		}
	}
}
