/*
 * Holds a one-character layer code and an optional name, both set only by the constructors.
 */
namespace App.Drawing
{
	public class Layer
	{
		private char LAY;
		private string layname;
		
		public Layer(char strlay)
		{
			LAY = strlay;
		}

		public Layer(char strlay ,string strlayname)
		{
			LAY = strlay;
			layname = strlayname;
		}
	}
}
