/*
 * Implements the MvvmCross IMvxTrace logger with all three Trace overloads left empty, so every
 * level, tag and message passed in is discarded.
 */
using Cirrious.CrossCore.Platform;
using System;

namespace Callera.Droid
{
	public class DebugTrace : IMvxTrace
	{
		#region IMvxTrace implementation

		public void Trace (MvxTraceLevel level, string tag, Func<string> message)
		{
		}

		public void Trace (MvxTraceLevel level, string tag, string message)
		{
		}

		public void Trace (MvxTraceLevel level, string tag, string message, params object[] args)
		{
		}

		#endregion
	}
}
