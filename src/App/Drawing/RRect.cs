/*
 * Describes a possibly rotated rectangle by width, height and an angle in radians, built from a
 * rectangle, a text item or raw values; the parameterized constructors set only P[1] of the corner
 * array.
 */
using System;
using System.Drawing;

namespace App.Drawing
{
	public class RRect
	{
		private float Yoko;//文字の幅
		private float Tate;//文字の高さ
		private PointF[] P = new PointF[9];
		private PointF[] LP = new PointF[ 4  ];
		private PointF[] SP = new PointF[ 4  ];
		private float alfa = 0; //角度ラジアン

		public RRect()
		{

		}
		public RRect(RectangleF Ra, float Angdeg)
		{
			Yoko = Ra.Width;
		    Tate = Ra.Height;
			// Converts degrees to radians; for example, 90 becomes π/2, about 1.5708.
			alfa = (float)(Angdeg / 180f * Math.PI );
		    //0 - 1
			//|    |
		    //3 - 2
		    P[1] = new PointF(
		    (float)( Ra.X + Yoko * Math.Sin(alfa )),
		    (float)( Ra.Y - Tate * Math.Cos(alfa ))
		    );
		}
		
		public RRect( JwwText mymoji ,float height)
		{
			// Angle and width come from the text's direction vector; for example, dx 3 and dy 4
			// give a width of 5 and an angle of about 0.927 rad.
			alfa = (float) Math.Atan2( mymoji.dy , mymoji.dx );
			Yoko = (float) Math.Sqrt( mymoji.dx * mymoji.dx + mymoji.dy * mymoji.dy );
		    Tate = height;
		    P[1] = new PointF((float) mymoji.x1 ,(float) mymoji.y1 );
		}
		public RRect(float x1 ,float y1 , float width, float height,float Angdeg)
		{
			Yoko = width;
		    Tate = height;
			alfa = (float)(Angdeg / 180f * Math.PI );
		    //0 - 1
			//|    |
		    //3 - 2
		    P[1] = new PointF(
		    (float)( x1 + Yoko * Math.Sin(alfa )),
		    (float)( y1 - Tate * Math.Cos(alfa ))
		    );
		}
	}
}
