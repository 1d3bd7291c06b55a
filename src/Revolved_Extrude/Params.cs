/*
 * Static settings shared by the dialog, the menu handler and the revolve code.
 */
namespace Revolved_Extrude
{
	class Params
	{
		public static Form1 uiForm;

		public static int RadialResolution = 200;
		public static double Tolerance = 0.01;

		public static bool Invert = false;
	}
}
