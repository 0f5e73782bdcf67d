/*
 * Declares the partial App class with an empty constructor, suppressing platform-compatibility
 * warning CA1416.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace ErrorReporter
{
	[SuppressMessage("Compiler", "CA1416:Validate platform compatibility", Justification = "Not net6")]
	public partial class App
	{
		public App()
		{
		}
	}
}
