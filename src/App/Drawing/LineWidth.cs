/*
 * Stores a line width parsed from a regex capture as an unsigned 16-bit number; non-numeric text
 * or values outside 0–65535 throw during construction.
 */
using System;
using System.Text.RegularExpressions;
using System.Drawing.Drawing2D;

namespace App.Drawing
{
    public class LineWidth
    {
        private ushort LW;

        public LineWidth(Group ust1)
        {
             LW = System.Convert.ToUInt16(ust1.ToString());
        }
        public ushort LineWidthValue
        {
            get { return LW; }
            set { LW = value; }
        }
    }
}
