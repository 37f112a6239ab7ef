/*
 * Quiet mode is off only when the first argument, after its first two characters, is 1; the second
 * argument minus its first character is the division count.
 */
using System;
namespace ConsoleApplication1
{
	class Program
	{
		static void Main(string[] args)
		{
			QuietMode = args[0].Substring(2) != "1";
			Console.WriteLine(QuietMode);
            DrawSpline.jwcload(args[1].Substring(1));
		}
        static public bool QuietMode = false;
	}
}
