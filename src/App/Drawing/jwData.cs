using System;
using System.Drawing;
using System.Text.RegularExpressions;
namespace App.Drawing
{
//=======================================================
public struct PointD{
    double x;
    double y;
    public PointD(double myX,double myY){
        x = myX;
        y = myY; 
    }
    public double X{
        get{ return x;}
        set{ x = value; }
    }
    public double Y{
        get{ return y;}
        set{ y = value; }
    }
    /// <summary>
    /// Narrows both coordinates to float for GDI+, so large or very fine values can lose precision.
    /// </summary>
    public PointF PF{
        get{
            return new PointF((float)x,(float)y);
        }
    }
}
//=======================================================
public class JwwPoint {
    double myx1;
    double myy1;
    public JwwPoint(double strx,double stry){
        myx1 = strx;
        myy1 = stry;
    }
    public JwwPoint(string strx, string stry){
        myx1=Convert.ToDouble(strx);
        myy1=Convert.ToDouble(stry);
    }
    /// <summary>
    /// Parses each group's captured text, so an empty or non-numeric capture throws
    /// FormatException.
    /// </summary>
    public JwwPoint(Group strx, Group stry){
        myx1 = Convert.ToDouble(strx.ToString());
        myy1 = Convert.ToDouble(stry.ToString());
    }
    public double x{
        get{return myx1;}
        set{myx1 = value;}
    }
    public double y{
        get{return myy1;}
        set{myy1 = value;}
    }
    public void draw(ref Graphics grf,Pen pn){}
    public void cwrite(){
            Console.WriteLine("pt {0} {1}",myx1,myy1);
    }
    /// <summary>
    /// Writes only the coordinates, without the pt tag that cwrite adds.
    /// </summary>
    public void pllineWrite(){
            Console.WriteLine(" {0} {1}",myx1,myy1);
    }
}
//=======================================================
public class JwwLine{
    double myx1;
    double myy1;
    double myx2;
    double myy2;
//=======
    public JwwLine(){}
    /// <summary>
    /// Copies the coordinates, so later changes to either JwwPoint do not move the line.
    /// </summary>
    public JwwLine(JwwPoint ten1,JwwPoint ten2){
        myx1 = ten1.x;
        myy1 = ten1.y;
        myx2 = ten2.x;
        myy2 = ten2.y;
    }
    public JwwLine(double d1,double d2,double d3,double d4){
        myx1 = d1;
        myy1 = d2;
        myx2 = d3;
        myy2 = d4;
    }
    public JwwLine(Group d1,Group d2,Group d3,Group d4){
        myx1 = Convert.ToDouble(d1.ToString());
        myy1 = Convert.ToDouble(d2.ToString());
        myx2 = Convert.ToDouble(d3.ToString());
        myy2 = Convert.ToDouble(d4.ToString());
    }
    /// <summary>
    /// Returns a new PointD on each read, so changing the returned value does not move the line;
    /// assign the whole property instead.
    /// </summary>
    public PointD BeginPoint{
        get{return new PointD(myx1,myy1);}
        set{ myx1 = value.X;
             myy1 = value.Y; }
    }
    public PointD EndPoint{
        get{return new PointD(myx2,myy2);}
        set{ myx2 = value.X;
             myy2 = value.Y; }
    }
    public double x1{
        get{return myx1;}
        set{myx1 = value;}
    }
    public double y1{
        get{return myy1;}
        set{myy1 = value;}
    }
    public double x2{
        get{return myx2;}
        set{myx2 = value;}
    }
    public double y2{
        get{return myy2;}
        set{myy2 = value;}
    }
    /// <summary>
    /// Draws in raw drawing coordinates narrowed to float; no scaling or Y flip is applied here.
    /// </summary>
    public void draw(ref Graphics grf,Pen pn){
        grf.DrawLine(pn,(float)myx1,(float)myy1,(float)myx2,(float)myy2);
    }
    public void cwrite(){
            Console.WriteLine(" {0} {1} {2} {3}",myx1,myy1,myx2,myy2);
    }
}
//=======================================================
public class JwwTriangle{
    /// <summary>
    /// Three vertices here and four in JwwQuad; the x/y accessors index this array directly.
    /// </summary>
    protected PointD[] Points;
    /// <summary>
    /// A Win32 color value as read by ColorTranslator.FromWin32, combined with alfa in Color.
    /// </summary>
    protected int    rgb;
    protected ushort alfa;
    public JwwTriangle(){
        Points = new PointD[3];
        alfa=255;
    }
    /// <summary>
    /// Group 0 is normally the whole match; if it does not parse, the exception is thrown before j
    /// advances and the catch skips it. Odd groups then set X, and even groups set Y and advance j,
    /// so groups 1–2, 3–4 and 5–6 become vertices 0, 1 and 2. Groups beyond these index past the
    /// array and that exception is swallowed too.
    /// </summary>
    public JwwTriangle(GroupCollection Gr){
        short count=0;
        short j=0;
        Points = new PointD[3];
        alfa=255;
        foreach(Group g in Gr){
            try{
                if(count % 2 == 1){
                    Points[j].X = Convert.ToDouble(g.ToString());
                }else{
                    Points[j].Y = Convert.ToDouble(g.ToString());
                    ++j;
                }
            }catch{}
            ++count;
        }
    }
    public int Rgb{
        get{return rgb;}
        set{rgb=value;}
    }
    /// <summary>
    /// Uses alfa as the alpha channel, which the constructors set to 255.
    /// </summary>
    public Color Color{
        get{
            return Color.FromArgb(alfa,ColorTranslator.FromWin32(rgb));
        }
    }
    public ushort Alfa{
        get{return alfa;}
        set{ alfa = value; }
    }
    public double x1{
        get{return Points[0].X;}
        set{Points[0].X=value;}
    }
    public double y1{
        get{return Points[0].Y;}
        set{Points[0].Y=value;}
    }
    public double x2{
        get{return Points[1].X;}
        set{Points[1].X=value;}
    }
    public double y2{
        get{return Points[1].Y;}
        set{Points[1].Y=value;}
    }
    public double x3{
        get{return Points[2].X;}
        set{Points[2].X=value;}
    }
    public double y3{
        get{return Points[2].Y;}
        set{Points[2].Y=value;}
    }
    /// <summary>
    /// Builds a fresh float array on each read, for FillPolygon.
    /// </summary>
    public PointF[] PointFs{
        get{
            PointF[] pf=new PointF[3];
            short j;
            for(j=0;j<=2;j++){
                pf[j].X=Convert.ToSingle(Points[j].X);
                pf[j].Y=Convert.ToSingle(Points[j].Y);
            }
            return pf;
        }
    }
                
    /// <summary>
    /// The brush is created and disposed on every call.
    /// </summary>
    public void draw(ref Graphics grf){
        SolidBrush sb = new SolidBrush(Color);
        grf.FillPolygon(sb,PointFs);
        sb.Dispose();
    }
}
//=======================================================
public class JwwQuad :JwwTriangle {
    /// <summary>
    /// Four-vertex version that reuses the base color, alpha and x1–y3 accessors. Its PointFs, draw
    /// and cwrite hide rather than override the base members, so a call through a JwwTriangle
    /// reference fills only the first three vertices.
    /// </summary>
    public JwwQuad(){
        Points = new PointD[4];
        alfa=255;
    }
    /// <summary>
    /// Parses groups exactly like the JwwTriangle constructor, filling four vertices from groups
    /// 1–8.
    /// </summary>
    public JwwQuad(GroupCollection Gr){
        Points = new PointD[4];
        alfa=255;
        short count=0;
        short j=0;
        foreach(Group g in Gr){
            try{
                if(count % 2 == 1){
                    Points[j].X = Convert.ToDouble(g.ToString());
                }else{
                    Points[j].Y = Convert.ToDouble(g.ToString());
                    ++j;
                }
            }catch{}
            ++count;
        }
    }
    /// <summary>
    /// Vertices run bottom-left, top-left, top-right, bottom-right, using Top and Bottom as
    /// RectangleF defines them.
    /// </summary>
    public JwwQuad(RectangleF Rect){
        Points = new PointD[4];
        Points[0].X=Rect.X;      Points[0].Y=Rect.Bottom;
        Points[1].X=Rect.Left;   Points[1].Y=Rect.Top;
        Points[2].X=Rect.Right;  Points[2].Y=Rect.Top;
        Points[3].X=Rect.Right;  Points[3].Y=Rect.Bottom;
    }
    /// <summary>
    /// Width is measured along the top edge. Setting it moves vertices 2 and 3 so both horizontal
    /// edges get the new length; with x0 = x1 = 10, a value of 5 puts x2 and x3 at 15.
    /// </summary>
    public double Width{
        get{return Points[2].X-Points[1].X;}
        set{Points[2].X=Points[1].X+value; Points[3].X=Points[0].X+value;}
    }
    /// <summary>
    /// Taken from the left edge only, and never negative.
    /// </summary>
    public double Height{
        get{return Math.Abs(Points[1].Y-Points[0].Y);}
    }
    public double x4{
        get{return Points[3].X;}
        set{Points[3].X=value;}
    }
    public double y4{
        get{return Points[3].Y;}
        set{Points[3].Y=value;}
    }
    public PointF[] PointFs{
        get{
            PointF[] pf=new PointF[4];
            short j;
            for(j=0;j<=3;j++){
                pf[j].X=Convert.ToSingle(Points[j].X);
                pf[j].Y=Convert.ToSingle(Points[j].Y);
            }
            return pf;
        }
    }
                
    public void draw(ref Graphics grf){
        SolidBrush sb = new SolidBrush(Color);
        grf.FillPolygon(sb,PointFs);
        sb.Dispose();
    }
    /// <summary>
    /// Prints an sl record with the four vertices in order.
    /// </summary>
    public void cwrite(){
            Console.WriteLine("sl {0} {1} {2} {3} {4} {5} {6} {7}",
                                Points[0].X,Points[0].Y,Points[1].X,Points[1].Y,
                                Points[2].X,Points[2].Y,Points[3].X,Points[3].Y);
    }
}
//=======================================================
public class SolidGrid{
    /// <summary>
    /// Pairs a color slot per index with an optional quad stored under the same integer key; the
    /// color indexer and cwrite need indices in 0..Width-1.
    /// </summary>
    protected int width;
    protected int height;
    protected int[] color;
    protected System.Collections.Hashtable SolidTable;
    public SolidGrid(){}
    /// <summary>
    /// Every color starts as -1, and Width is also the table's capacity hint.
    /// </summary>
    public SolidGrid(int Width){
        width = Width;
        color = new int[Width];
        ColorInit();
        SolidTable = new System.Collections.Hashtable(Width);
    }
    /// <summary>
    /// The color array is copied, but Hashtable.Clone is shallow, so both grids share the same
    /// JwwQuad objects.
    /// </summary>
    public SolidGrid(SolidGrid SG){
        width = SG.Width;
        color = (int[])SG.color.Clone();
        SolidTable = (System.Collections.Hashtable)SG.SolidTable.Clone();
    }
    public int this[int num]{
        get{return color[num];}
        set{color[num]=value;}
    }
    /// <summary>
    /// Assigning through the Hashtable indexer adds a missing key or replaces an existing one.
    /// </summary>
    public void SetSolid(int num,JwwQuad Solid){
        try{
            SolidTable[num] = Solid;
        }catch{
             SolidTable.Add(num,Solid);
        }
    }
    /// <summary>
    /// Returns null when num has no quad.
    /// </summary>
    public JwwQuad GetSolid(int num){
        return (JwwQuad)SolidTable[num];
    }
    /// <summary>
    /// Removing a key that is not present does nothing in a Hashtable.
    /// </summary>
    public void Delkey(int num){
        try{
            SolidTable.Remove(num);
        }catch{}
    }
    public void Clear(){
        SolidTable.Clear();
        ColorInit();
    }
    /// <summary>
    /// Moves the quad from prenum to num, overwriting any quad already at num; the colors stay
    /// where they are, and nothing happens if prenum is empty.
    /// </summary>
    public void ShiftSolid(int prenum,int num){
        if(SolidTable.ContainsKey(prenum)){
            JwwQuad sl=(JwwQuad)SolidTable[prenum];
            SolidTable.Remove(prenum);
            SetSolid(num,sl);
        }
    }
    /// <summary>
    /// For each stored quad, prints its color line and then the quad, in Hashtable order rather
    /// than sorted.
    /// </summary>
    public void cwrite(){
        foreach(int num in SolidTable.Keys){
            Console.WriteLine("lc10 {0}",color[num]);
            ((JwwQuad)SolidTable[num]).cwrite();
        }
    }
    private void ColorInit(){
        for(int i=0;i<width;i++){
            color[i]=-1;
        }
    }
    public int Width{
        get{ return width; }
    }
}

//=======================================================
public class JwwText{
    /// <summary>
    /// Text record: a type tag, an insertion point x1/y1, two more values exposed as dx and dy, and
    /// the content string.
    /// </summary>
    protected string Mtype;
    protected double myx1;
    protected double myy1;
    protected double myx2;
    protected double myy2;
    private string strM;
    public JwwText(){}
    public JwwText(string Ptype,double d1,double d2,double d3,double d4,string str){
        Mtype = Ptype;
        myx1 = d1;
        myy1 = d2;
        myx2 = d3;
        myy2 = d4;
        strM = str;
    }
    public JwwText(Group Ptype,Group d1,Group d2,Group d3,Group d4,Group str)
    {
        Mtype = Ptype.ToString();
        myx1 = Convert.ToDouble(d1.ToString());
        myy1 = Convert.ToDouble(d2.ToString());
        myx2 = Convert.ToDouble(d3.ToString());
        myy2 = Convert.ToDouble(d4.ToString());
        strM = str.ToString();
    }
    /// <summary>
    /// Leaves Content null.
    /// </summary>
    public JwwText(Group Ptype,Group d1,Group d2,Group d3,Group d4){
        Mtype = Ptype.ToString();
        myx1 = Convert.ToDouble(d1.ToString());
        myy1 = Convert.ToDouble(d2.ToString());
        myx2 = Convert.ToDouble(d3.ToString());
        myy2 = Convert.ToDouble(d4.ToString());
    }
    public string chType{
        get{return Mtype;}
        set{Mtype = value;}
    }
    public double x1{
        get{return myx1;}
        set{myx1 = value;}
    }
    public double y1{
        get{return myy1;}
        set{myy1 = value;}
    }
    public double dx{
        get{return myx2;}
        set{myx2 = value;}
    }
    public double dy{
        get{return myy2;}
        set{myy2 = value;}
    }
    public string Content{
        get{return strM;}
        set{strM = value;}
    }
}
//=======================================================
public class JwwBitmap :  JwwText{
    /// <summary>
    /// An image placed in the drawing as a text record whose content begins with a marker and the
    /// file path. The constructors fix bairituX/bairituY (pixels per drawing unit, with Y negated
    /// because image rows grow downward) and ofsetx/ofsety from the insertion point. getPixel,
    /// getGridPoint and getGRect use these values, and changing x1, y1, ScaleX or ScaleY later does
    /// not update them.
    /// </summary>
    private string path1;
    private string fname1;
    private string ext1;
    private float  byx1;
    private float  byy1;
    private float  dpi;
    private float  sizeX;
    private float  sizeY;
    private Bitmap bmp0;
    private int ix;
    private int iy;
    private float bairituX;
    private float bairituY;
    private float ofsetx;
    private float ofsety;
    public JwwBitmap(){}
    /// <summary>
    /// The regex splits a Windows path into directory (group 2), file name (group 3) and a three-
    /// or four-character extension (group 4); "C:\img\a.bmp" gives "C:\img", "a" and "bmp". The
    /// file is then opened from those parts.
    /// </summary>
    public JwwBitmap(string str):base("ch",0,0,1,0,"^@BM"+str+",100,100"){//ファイル名のみからとる
        Regex Bm = new Regex(@"^((.*)?\\)?([^\\].*)\.(....?)$");    //**yobidasi**
        GroupCollection Colle = Bm.Match(str).Groups;               //**yobidasi**
        path1 = Colle[2].ToString();
        fname1 = Colle[3].ToString();
        ext1 = Colle[4].ToString();
        bmp0 = new Bitmap(path1+"\\"+fname1+"."+ext1);
        sizeY = bmp0.Height;
        sizeX = bmp0.Width;
        // Physical size in millimetres from the image DPI: 1000 pixels at 100 dpi gives
        // 25.4/100*1000 = 254.
        byx1 = Convert.ToSingle( 25.4d/bmp0.HorizontalResolution*sizeX);
        byy1 = Convert.ToSingle( 25.4d/bmp0.VerticalResolution*sizeY);
        // Pixels per unit; the Y ratio is negative so a larger Y moves up the image.
        bairituX = sizeX / byx1;
        bairituY = -sizeY / byy1;
        // With these offsets a point maps to ix = (X - x1)*bairituX and iy = sizeY - (Y -
        // y1)*sizeY/byy1, so x1/y1 is the image's lower-left corner.
        ofsetx = 0.0f-(float)(x1*sizeX/byx1);
        ofsety = sizeY+(float)(y1*sizeY/byy1);
    }
    /// <summary>
    /// Copies the given image and takes only the path parts from filename; the content holds just
    /// the marker.
    /// </summary>
    public JwwBitmap(Image image,string filename):base("ch",0,0,1,0,"^@BM"){//ファイル名のみからとる
        Regex Bm = new Regex(@"^((.*)?\\)?([^\\].*)\.(....?)$");    //**yobidasi**
        GroupCollection Colle = Bm.Match(filename).Groups;               //**yobidasi**
        path1 = Colle[2].ToString();
        fname1 = Colle[3].ToString();
        ext1 = Colle[4].ToString();
        bmp0 = new Bitmap(image);
        sizeY = bmp0.Height;
        sizeX = bmp0.Width;
        byx1 = Convert.ToSingle( 25.4d/bmp0.HorizontalResolution*sizeX);
        byy1 = Convert.ToSingle( 25.4d/bmp0.VerticalResolution*sizeY);
        bairituX = sizeX / byx1;
        bairituY = -sizeY / byy1;
        ofsetx = 0.0f-(float)(x1*sizeX/byx1);
        ofsety = sizeY+(float)(y1*sizeY/byy1);
    }
    /// <summary>
    /// The caller gives the image size in drawing units instead of deriving it from DPI.
    /// </summary>
    public JwwBitmap(string str,float byx, float byy):base("ch",0,0,1,0,"^@BM"+str){//ファイル名だけからとり、長さを与える
        Regex Bm = new Regex(@"^((.*)?\\)?([^\\].*)\.(....?)$");    //**yobidasi**
        GroupCollection Colle = Bm.Match(str).Groups;               //**yobidasi**
        path1 = Colle[2].ToString();
        fname1 = Colle[3].ToString();
        ext1 = Colle[4].ToString();
        byx1=byx;      byy1=byy;
        bmp0 = new Bitmap(path1+"\\"+fname1+"."+ext1);
        sizeY = bmp0.Height;
        sizeX = bmp0.Width;
        bairituX = sizeX / byx1;
        bairituY = -sizeY / byy1;
        ofsetx = 0.0f-(float)(x1*sizeX/byx1);
        ofsety = sizeY+(float)(y1*sizeY/byy1);
    }
    /// <summary>
    /// The float parameters hide the inherited x1/y1 properties, so the offsets read this.x1 and
    /// this.y1, which the base constructor set from the same values.
    /// </summary>
    public JwwBitmap(float x1,float y1,string str,float byx, float byy):base("ch",x1,y1,1,0,"^@BM"+str){//ファイル名のみから、
        Regex Bm = new Regex(@"^((.*)?\\)?([^\\].*)\.(....?)$");    //**yobidasi**
        GroupCollection Colle = Bm.Match(str).Groups;
        path1 = Colle[2].ToString();
        fname1 = Colle[3].ToString();
        ext1 = Colle[4].ToString();
        byx1=byx;      byy1=byy;
        bmp0 = new Bitmap(path1+"\\"+fname1+"."+ext1);
        sizeY = bmp0.Height;
        sizeX = bmp0.Width;
        bairituX = sizeX / byx1;
        bairituY = -sizeY / byy1;
        ofsetx = 0.0f-(float)(this.x1*sizeX/byx1);
        ofsety = sizeY+(float)(this.y1*sizeY/byy1);
    }
    /// <summary>
    /// If the Y scale does not parse, the X scale is used for it too, giving square pixels.
    /// </summary>
    public JwwBitmap(Group Ptype,Group d1,Group d2,Group d3,Group d4,string Path,
                            Group Fname,Group Ext,Group byX,Group byY):base(Ptype,d1,d2,d3,d4){
        path1 = Path;
        fname1 = Fname.ToString();
        ext1 = Ext.ToString();
        byx1=Convert.ToSingle(byX.ToString());
        try{
            byy1=Convert.ToSingle(byY.ToString());
        }catch{
            byy1=byx1;
        }
        bmp0 = new Bitmap(path1+"\\"+fname1+"."+ext1);
        sizeY = bmp0.Height;
        sizeX = bmp0.Width;
        bairituX = sizeX / byx1;
        bairituY = -sizeY / byy1;
        ofsetx = 0.0f-(float)(x1*sizeX/byx1);
        ofsety = sizeY+(float)(y1*sizeY/byy1);
    }

    public Bitmap Bitmap{
        get{return bmp0;}
        set{bmp0 = value;}
    }
    /// <summary>
    /// Releases the bitmap; the class does not implement IDisposable, so callers have to call this
    /// themselves.
    /// </summary>
    public void Dispose(){
        bmp0.Dispose();
    }
    public string Path{
        get{return path1;}
        set{path1 = value;}
    }
    public string FileName{
        get{return fname1;}
        set{fname1 = value;}
    }
    public string Ext{
        get{return ext1;}
        set{ext1 = value;}
    }
    public float ScaleX{
        get{return byx1;}
        set{byx1 = value;}
    }
    public float ScaleY{
        get{return byy1;}
        set{byy1 = value;}
    }
    public float Dpi{
        get{return dpi;}
        set{dpi = value;}
    }
    /// <summary>
    /// Pixels per drawing unit, the inverse of PixSizeX.
    /// </summary>
    public float DpmmX{
        get{return sizeX/byx1;}
    }
    public float DpmmY{
        get{return sizeY/byy1;}
    }
    public float SizeX{
        get{return sizeX;}
        set{sizeX = value;}
    }
    public float SizeY{
        get{return sizeY;}
        set{sizeY = value;}
    }
    public int getX{
        get{return ix;}
    }
    public int getY{
        get{return iy;}
    }

    /// <summary>
    /// Drawing units covered by one pixel, the step that getNearGrid snaps to.
    /// </summary>
    public float PixSizeX{
        get{return byx1/sizeX;}
    }
    public float PixSizeY{
        get{return byy1/sizeY;}
    }
    public float Dpp{
        get{return byy1;}
    }

    public string FullPath{
        get{return path1+"\\"+fname1+"."+ext1;}
        // Re-parses with the same regex; a value that does not match leaves all three parts empty.
        set{Regex Bm = new Regex(@"^((.*)?\\)?([^\\].*)\.(....?)$");    //**yobidasi**
            GroupCollection Colle = Bm.Match(value).Groups;
            path1 = Colle[2].ToString();
            fname1 = Colle[3].ToString();
            ext1 = Colle[4].ToString();
        }
    }

    public void cwrite(){
            // @"""" is one double-quote character, so the line reads ch x y dx dy
            // "marker+path,scaleX,scaleY.
            string str = @""""+"^@BM"+path1+"\\"+fname1+"."+ext1;
            Console.WriteLine("ch {0} {1} {2} {3} {4},{5},{6}",x1,y1,dx,dy,str,byx1,byy1);
    }
    /// <summary>
    /// Writes the file name alone when the bitmap is in the same directory as Folder, and the full
    /// path otherwise.
    /// </summary>
    public void Write(string Folder){
        string str;
        if(IsFolderMatch(Folder))
                   {str = '"'+"^@BM"+fname1+"."+ext1;}
        else{
                str = '"'+"^@BM"+path1+"\\"+fname1+"."+ext1;
        }
        Console.WriteLine("ch {0} {1} {2} {3} {4},{5},{6}",x1,y1,dx,dy,str,byx1,byy1);
    }

    /// <summary>
    /// Maps a drawing point to pixel indices, stores them for getX/getY and returns the pixel as a
    /// Win32 color. The int cast truncates toward zero, and an index outside the bitmap makes
    /// GetPixel throw.
    /// </summary>
    public int getPixel(double X,double Y){
        ix = (int)( X * bairituX + ofsetx);
        iy = (int)( Y * bairituY + ofsety);
        return ColorTranslator.ToWin32(bmp0.GetPixel(ix,iy));
    }
    public int getiPixel(int X,int Y){
        return ColorTranslator.ToWin32(bmp0.GetPixel(X,Y));
    }
    /// <summary>
    /// Snaps each coordinate onto the pixel grid anchored at x1/y1: with x1 = 0 and PixSizeX 0.254,
    /// X = 1.0 becomes 1.0 - 0.238 = 0.762. C# % keeps the dividend's sign, so values below the
    /// anchor move up toward it.
    /// </summary>
    public void getNearGrid(ref double X,ref double Y){
        X=X-(X-x1)%PixSizeX;
        Y=Y-(Y-y1)%PixSizeY;
    }
    /// <summary>
    /// Same mapping as getPixel, but an axis outside the bitmap becomes -1 instead of throwing;
    /// with y1 = 0, Y = 0 maps to iy = sizeY, one past the last row, so it also gives -1.
    /// </summary>
    public Point getGridPoint(double X,double Y){
        ix = (int)( X * bairituX + ofsetx);
        iy = (int)( Y * bairituY + ofsety);
        if(sizeX <= ix || ix < 0){ix=-1;}
        if(sizeY <= iy || iy < 0){iy=-1;}
        return new Point(ix,iy);
    }
    /// <summary>
    /// maxY maps to the upper pixel row because the Y ratio is negative. The right and bottom
    /// indices are clamped to the last column and row, and the left and top to zero; the last two
    /// Rectangle arguments are those clamped indices plus one.
    /// </summary>
    public Rectangle getGRect(double minX,double maxY,double maxX,double minY){
        int minsa = (int)( minX * bairituX + ofsetx);
        int maxsa = (int)( maxY * bairituY + ofsety);
        int minme = (int)( maxX * bairituX + ofsetx);
        int maxme = (int)( minY * bairituY + ofsety);
        if(sizeX <= minme){minme=(int)sizeX-1;}
        if(minsa < 0){minsa=0;}
        if(sizeY <= maxme){maxme=(int)sizeY-1;}
        if(maxsa < 0){maxsa=0;}
        return new Rectangle(minsa,maxsa,minme+1,maxme+1);
    }
    
    /// <summary>
    /// Folder is treated as a file path, and its directory is compared to path1 as an exact,
    /// case-sensitive string.
    /// </summary>
    public bool IsFolderMatch(string Folder){
        string dname=System.IO.Path.GetDirectoryName(Folder);
        if(dname.Equals(path1)){return true;}
        return false;
    }
}
//=======================================================
public class JwwCircle{
    /// <summary>
    /// Center and radius, parsed from numbers, strings or groups.
    /// </summary>
    double myx1;
    double myy1;
    double rrr;

    public JwwCircle(double strx,double stry,double strR){
        myx1 = strx;
        myy1 = stry;
        rrr  = strR;
    }
    public JwwCircle(string strx,string stry,string strR){
        myx1=Convert.ToDouble(strx);
        myy1=Convert.ToDouble(stry);
        rrr=Convert.ToDouble(strR);
    }
    public JwwCircle(Group strx,Group stry,Group strR){
        myx1 = Convert.ToDouble(strx.ToString());
        myy1 = Convert.ToDouble(stry.ToString());
        rrr = Convert.ToDouble(strR.ToString());
    }
    public double x{
        get{return myx1;}
        set{myx1 = value;}
    }
    public double y{
        get{return myy1;}
        set{myy1 = value;}
    }
    public double Radius{
        get{return rrr;}
        set{rrr = value;}
    }
}
//=======================================================
public class jwEnko{
    /// <summary>
    /// Elliptical arc: center, radius, start and end angles, the ratio of the second axis to the
    /// radius, and the axis angle.
    /// </summary>
    double myx1;
    double myy1;
    double rrr;
    double bAng;
    double eAng;
    double henpei;
    double jkaku;
    public jwEnko(double strx,double stry,double strR,double sikaku,double shukaku,double Henp,double jikukaku){
        myx1 = strx;
        myy1 = stry;
        rrr  = strR;
        bAng = sikaku;
        eAng = shukaku;
        henpei = Henp;
        jkaku  = jikukaku;
    }
    /// <summary>
    /// Only the center and radius are set; the angles, ratio and axis angle stay 0, so draw gives a
    /// zero-height ellipse.
    /// </summary>
    public jwEnko(string strx,string stry,string strR){
        myx1=Convert.ToDouble(strx);
        myy1=Convert.ToDouble(stry);
        rrr=Convert.ToDouble(strR);
    }
    public jwEnko(Group strx,Group stry,Group strR,Group sikaku,Group shukaku,Group Henp,Group jikukaku){
        myx1 = Convert.ToDouble(strx.ToString());
        myy1 = Convert.ToDouble(stry.ToString());
        rrr = Convert.ToDouble(strR.ToString());
        bAng = Convert.ToDouble(sikaku.ToString());
        eAng = Convert.ToDouble(shukaku.ToString());
        henpei = Convert.ToDouble(Henp.ToString());
        jkaku = Convert.ToDouble(jikukaku.ToString());
    }
    public double x{
        get{return myx1;}
        set{myx1 = value;}
    }
    public double y{
        get{return myy1;}
        set{myy1 = value;}
    }
    public double Radius{
        get{return rrr;}
        set{rrr = value;}
    }
    public double StartAngle{
        get{return bAng;}
        set{bAng = value;}
    }
    public double EndAngle{
        get{return eAng;}
        set{eAng = value;}
    }
    public double Ratio{
        get{return henpei;}
        set{henpei = value;}
    }
    public double AxisAngle{
        get{return jkaku;}
        set{jkaku = value;}
    }
    /// <summary>
    /// The bounding box is 2r wide and 2r*ratio high. The matrix translates by (r*ratio, r) and
    /// Rotate prepends, so the center is first rotated by minus the axis angle about the origin and
    /// then offset, and the result is the box's top-left corner.
    /// </summary>
    public void draw(ref Graphics grf,Pen pn){
        PointF[] Pf = {new PointF((float)myx1,(float)myy1)};
        float Diamx = (float)rrr * 2.0f;
        float Diamy = (float)(rrr * 2.0 * henpei);
        System.Drawing.Drawing2D.Matrix mmt = new System.Drawing.Drawing2D.Matrix(1,0,
                                   0,1,
                                   (float)rrr * (float)henpei,(float)rrr );
        mmt.Rotate((float)(-jkaku )); 
        mmt.TransformPoints(Pf);
        // Wraps the sweep to stay positive: start 300, end 30 gives 30 - 300 + 360 = 90 degrees.
        grf.DrawArc(pn,Pf[0].X,Pf[0].Y,Diamx,Diamy,(float)bAng,(float)(eAng<bAng ? eAng-bAng+360 : eAng-bAng));
        mmt.Dispose();
    }
}
//=======================================================
public class JwwPenNumber{
    /// <summary>
    /// Parsed from one digit character; a non-digit throws FormatException, as does a non-numeric
    /// value given to the setter.
    /// </summary>
    private ushort PN;
    public JwwPenNumber(char chr){
        PN=Convert.ToUInt16(chr.ToString());
    }
    public string PenNumber{
        get{return PN.ToString();}
        set{PN=Convert.ToUInt16(value);}
    }
}
//========================================
public class JwwColorNumber{
    /// <summary>
    /// Non-numeric text throws FormatException, and values above 65535 throw OverflowException.
    /// </summary>
    private ushort CN;
    public JwwColorNumber(Group ust1){
        CN = Convert.ToUInt16(ust1.ToString());
    }
    public string ColorNumber{
        get{return CN.ToString();}
        set{CN=Convert.ToUInt16(value);}
    }
}
}
