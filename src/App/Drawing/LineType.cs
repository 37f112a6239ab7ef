/*
 * Turns a numeric line-type code from a regex capture into a GDI+ dash style through a fixed
 * lookup table; the parameterless constructor keeps the Solid default.
 */
using System;
using System.Drawing.Drawing2D;

namespace App.Drawing
{
    public class LineType
    {
        private ushort LT;

        private DashStyle ds = DashStyle.Solid;
		
		public LineType()
		{
			
		}

        public LineType(System.Text.RegularExpressions.Group ust1)
        {
             LT = System.Convert .ToUInt16 ( ust1 .ToString ());
             LayerState[] LsArray = new LayerState []{
				default(LayerState) ,
				default(LayerState) ,
				LayerState .Has1 ,
				LayerState .Has2 ,
				LayerState .Has2 ,
				LayerState .Ssas1 ,
				LayerState .Ssas1 ,
				LayerState .Wsas1 ,
				LayerState .Wsas1 ,
				LayerState .Auxiliary ,
				default(LayerState) ,
				LayerState .Auxiliary ,
				LayerState .Auxiliary ,
				LayerState .Auxiliary ,
				LayerState .Auxiliary ,
				LayerState .Auxiliary ,
				LayerState .Auxiliary ,
				LayerState .Auxiliary ,
				LayerState .Auxiliary ,
				LayerState .Auxiliary };
            // The table has 20 entries, so codes 0 to 19 work and larger codes throw
            // IndexOutOfRangeException; each LayerState value's underlying number is reused as the
            // DashStyle, and default(LayerState) is 0, which is DashStyle.Solid.
            ds  = (DashStyle ) LsArray [LT];
        }
        public ushort LineTypeIndex
        {
            get { return LT; }
            set { LT = value; }
        }
		public DashStyle Dash {
			get {return ds;}
		}
    }
}
