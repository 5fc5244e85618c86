using System;
using System.Runtime.InteropServices; 
using System.Windows.Forms;

namespace DRAVEVIO.MCSize.UI
{
	/// <summary>
	/// It Supports GC and memory optimization.
	/// </summary>
	internal class DisposeMemory
	{
		/// <summary>
		/// Instantiates Memory Cleaner.
		/// </summary>
		public DisposeMemory()
		{
			PerformCleanUp();
		}
		/// <summary>
		/// Dll to set process working memory.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint="SetProcessWorkingSetSize")]
		public static extern bool SetProcessWorkingSetSize(IntPtr proc,int min,int max);
 
		/// <summary>
		/// Cleans the memory with GC Collector and Dll to set process working memory.
		/// </summary>
		internal  void PerformCleanUp()
		{
			// Collecting, then waiting for finalizers, lets objects released by finalizers be
			// freed before the working set is trimmed.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			if(Environment.OSVersion.Platform==PlatformID.Win32NT) 
			{
				// Passing -1 for both limits asks Windows to trim the process working set; the
				// return value is ignored.
				SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle,-1,-1);    
			}
		}
	}
}
