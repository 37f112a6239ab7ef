/*
 * Holds a one-character layer group code, an optional name, and a scale that stays 0 until Scale
 * is set.
 */
using System;


namespace App.Drawing
{
    public class LayerGroup
    {
		private char LG;
		private string lgname;
		private float scale;
		
		public LayerGroup(char strlg)
		{
			LG = strlg;
		}
		public LayerGroup(char strlg ,string strlgname)
		{
			LG = strlg;
			lgname = strlgname;
		}
		public float Scale{
			get{return scale;}
			set{scale = value;}
		}
    }
}
