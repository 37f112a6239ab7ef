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
			// The value is already a float, so this conversion returns it unchanged.
			set{scale = System.Convert.ToSingle(value);}
		}
    }
}
