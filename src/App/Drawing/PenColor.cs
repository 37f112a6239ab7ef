/*
 * Describes a pen colour by a colour index, an optional direct Win32 colour value and an alpha,
 * and resolves the display colour in Argb: one index uses the stored value directly, while every
 * other index reads a hex colour from the current user's registry.
 */
using System;
using System.Text.RegularExpressions;
using System.Drawing;

namespace App.Drawing
{
	/// <summary>
	/// ペン色情報
	/// </summary>
    public class PenColor
    {
        private ushort senshoku;
        private int nini;
		private ushort alfa;
		public PenColor() {}
        public PenColor(Group strlc)
        {
            senshoku = System.Convert.ToUInt16(strlc.ToString());
			alfa = 255;
        }
		
        public PenColor(Group strlc, Group strnini)
        {
            senshoku = System.Convert.ToUInt16(strlc.ToString());
            // An empty capture leaves nini at 0.
            if ( strnini.Length != 0 )
            {
                nini = System.Convert.ToInt32(strnini.ToString());
            }
			alfa = 255;
        }
		/// <summary>
		/// 表示色
		/// </summary>
		public Color Argb {
			get
			{
				Color tempBcolor;
				// Index 10 takes the stored Win32 value as is, so Alfa is not applied on this
				// path.
				if ( senshoku == 10 )
				{
					tempBcolor = ColorTranslator.FromWin32( nini );
				}else
				{
					string rgstr = @"Software\Jw_cad\jw_win\Pen" ;
					// The value name is padded to two digits; for example, index 3 reads the value
					// Color03.
					string rgkey = @"Color" + senshoku.ToString("00");
					string Bcolor;
					Bcolor = Common.RegistryReader.Readreg( rgstr ,  rgkey  ,  "0" );
					// The registry text is parsed as hex, and FromWin32 reads it as 0x00BBGGRR
					// before the alpha is applied.
					int temprgb = int.Parse(Bcolor , System.Globalization.NumberStyles.AllowHexSpecifier  );
					
					tempBcolor = Color.FromArgb ( alfa, ColorTranslator.FromWin32( temprgb ) );
				}
				
				return tempBcolor;
			}
		}
        public int Rgb
        {
            get
            {
                return nini;
            }
        }
		/// <summary>
		/// 透過度(0～255)
		/// </summary>
		public ushort Alfa{
			get
			{
				return alfa;
			}
			set
			{
				alfa = value ;
			}
		}
		public ushort Senshoku
		{
			get
			{
				return senshoku;
			}
		}
		
    }
}
