/*
 * Holds one shared Window2 reference that any code can reach.
 */
using System.Windows;
using RadarControl;

namespace WpfApplication1
{
	public static class Groal
	{
		/// <summary>
		/// Null until some code assigns it.
		/// </summary>
		public static Window2 SecondWindow;
	}
}
