/*
 * Reads segment records from temp.txt, links touching segments into chains, and writes each chain
 * to standard output as a sampled cubic spline. jwcload parses the file, with the quiet flag
 * choosing which segments are taken and which lines are echoed. senSort and trial merge Rensen
 * chains, and paint samples each chain through splineG, which uses triDiagonal to find node
 * derivatives. Output blocks start with pl and end with #.
 */
using System;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Drawing.Imaging;
using System.IO;
using System.Text;


using App.Drawing;


namespace ConsoleApplication1
{
    public class DrawSpline
    {	static private List <PointD> zahyou = new List<PointD>();

    	    public void Init()
    	    {
    	    }

        public static void paint(List<PointD> Kiten,
            bool CloseSen,string param)
        {
			int i;
			List<float> xs = new List<float>();
			List<float> ys = new List<float>();
			foreach( PointD p in Kiten)
			{
				xs.Add( (float )p.X );
				ys.Add( (float )p.Y );
			}
			int length = xs.Count ;
			// param is the sample count per segment, and Max counts all samples; for example, 4
			// points with 10 divisions give 3*10+1 = 31.
			int divs = Convert.ToInt32(param);
			int Max = (length-1)* divs + 1;

			float[] xint =new float[Max] ,yint =new float[Max]  ;

			// Closed chains use condition 1 with the fixed end derivatives (1, 100) at both ends,
			// while open chains use the natural condition 0.
			int bcs  = CloseSen ? 1 : 0;
			int bce = CloseSen ? 1 : 0;
			float[] end0 = new float[]{ 1, 100 };
			float[] endN =new float[]{ 1, 100 };

			splineG(xs ,ys, length ,xint, yint
				,Max,bcs,end0 ,bce,endN);
			Console.WriteLine("pl");
			for( i = 0; i < Max ; i++ )
			{
				Console.WriteLine("{0} {1}",xint[i] ,yint[i] );
			}
			Console.WriteLine("#");
			Console.WriteLine("pl");
			// The second block lists the original nodes only in quiet mode; otherwise it is
			// written empty.
			if(Program.QuietMode)
			{
				for( i = 0; i < xs.Count ; i++ )
				{
					Console.WriteLine("{0} {1}",xs[i] ,ys[i] );
				}
			}
			Console.WriteLine("#");
        }

		//3次スプライン曲線を引きます。
		//x(),y()座標配列,number点数,xint(),yint()補間配列,MAX補間数,
		//bcs 始点条件,begin0 始点情報,bce 終点条件,end=情報
		//自然境界条件      0
		//終端における１次微分値指定, 1
		public static void splineG(List<float> x,
				List<float> y,
				int No, float[] xint,
				float[] yint,int Max,
				int bcs,
				float[] end0,
				int bce,
				float[] endN)
		{
			// d and e start as right-hand sides and, after triDiagonal, hold dx/dt and dy/dt at
			// each node, with t running from 0 to 1 over each segment.
			var a=new float[No];
			var b=new float[No];
			var c=new float[No];
			var d=new float[No]; 
			var e=new float[No]; 
			int j,k,div,idx;
			float h,i,p,q,r,s,t,u,step,w;

			if( bcs == 0 )
			{
				b[0] = 2;
				c[0] = 1;
				d[0] = -3*(x[0]-x[1]);
				e[0] = -3*(y[0]-y[1]);
			}else if( bcs == 1 )
			{
				b[0] = 1;
				c[0] = 0;
				d[0] = end0[0];
				e[0] = end0[1];
			}
	
			// Interior rows state D[j-1] + 4D[j] + D[j+1] = 3(x[j+1] - x[j-1]), and the natural
			// first row is 2D[0] + D[1] = 3(x[1] - x[0]).
			for( j=1; j < No-1; j++ )
			{
				a[j] = 1;
				b[j] = 4;
				c[j] = 1;
				d[j] = -3*(x[j-1]-x[j+1]);
				e[j] = -3*(y[j-1]-y[j+1]); 
			}
	 if( bce == 0 )
	 {
		 a[No-1] = 1;
		 b[No-1] = 2;
		 d[No-1] = -3*(x[No-2]-x[No-1]);
		 e[No-1] = -3*(y[No-2]-y[No-1]);
	 }else if( bce  == 1 )
	 {
		 a[No-1] = 0;
		 b[No-1] = 1;
		 d[No-1] = endN[0];
		 e[No-1] = endN[1];
	 }

	 // b is passed as the main diagonal, c as the upper and a as the lower; all five arrays are
	 // overwritten.
	 triDiagonal(b ,c ,a ,d ,e);

	 // Needs at least two nodes; a Rensen chain always yields at least two.
	 div=(Max-1)/(No-1);

	 step =1.0f/ div;
	 idx =0;
	 for(j=0;j<No-1;j++)
	 {
		// These are the Hermite coefficients from node j to j+1, evaluated by Horner's rule; at w
		// = 0 the curve gives x[j] with slope D[j].
		h=2*(x[j]-x[j+1])+d[j]+d[j+1] ;
		i=3*(x[j+1]-x[j])-2*d[j]-d[j+1] ;
		p=d[j] ;
		r=x[j] ;

		u=2*(y[j]-y[j+1])+e[j]+e[j+1] ;
		t=3*(y[j+1]-y[j])-2*e[j]-e[j+1] ;
		q=e[j] ;
		s=y[j] ;
		for(k=0 ;k < div ; k ++)
		{
			w = step * k;
			xint[idx]=((h*w+i)*w+p)*w+r ;
			yint[idx]=((u*w+t)*w+q)*w+s ;
			idx++;
		}
		}
		// Each segment emits div samples from w = 0 up to just below 1, so the last node is
		// written separately.
		xint[Max-1] = x[No-1];
		yint[Max-1] = y[No-1];
    }

		// 3項連立方程式を解く。
		//d[],上対角要素,u[],下対角要素,l[],
		//右辺の係数,x,y ,N,要素数
		public static void triDiagonal(
				float[] d,
				float[] u,
				float[] l,
				float[] x,
				float[] y)
		{
		// Thomas algorithm: the forward sweep turns d into pivots and u into normalized upper
		// entries, then both right-hand sides x and y reuse them for forward and back
		// substitution, and the results replace x and y.
		int xx;
		int N = d.Length ;
		u[0] =u[0] / d[0];
	
		for(xx = 1; xx < N-1 ; xx++)
		{
			d[xx]=d[xx] - u[xx-1]*l[xx];
			u[xx]=u[xx] / d[xx] ;
		}
			d[N-1] = d[N-1] - u[N-2]*l[N-1] ;
			x[0] =x[0] /d[0];

			for(xx=1; xx < N ;xx ++)
			{
				x[xx]=(x[xx]-l[xx]*x[xx-1] )/ d[xx] ;
			}
			y[0]=y[0]/d[0] ;
			for(xx=1;xx <N ;xx ++)
			{
				y[xx]=(y[xx]-l[xx]*y[xx-1])/d[xx];
			}

			for(xx=N-2;xx >=0 ;xx--)
			{
				x[xx]=x[xx]-x[xx+1]*u[xx] ;
			}

			for(xx=N-2;xx>= 0;xx--)
			{
				y[xx]=y[xx]-y[xx+1]*u[xx] ;
			}
			
		}
    

		/// <summary>
		/// 線分を結線線分に並び替えて３次スプライン曲線を引く
		/// </summary>
		/// <param name="param">
		/// 分割数
		/// </param>
		//座標情報をうけとって並び替える
		public static void jwcload(string param)
		{
			string strbuf = "";
            bool inPl = false;
            List<JwwLine> sensen = new List<JwwLine>();
            List<Rensen > sensenA = new List<Rensen>();
			
			if( System.IO.File.Exists("temp.txt"))
			{
				StreamReader sr = new StreamReader("temp.txt", System.Text.Encoding.GetEncoding("Shift-JIS"));
				Regex regsen = new Regex("^ (\\S+) (\\S+) (\\S+) (\\S+)$",RegexOptions .Compiled); 
				Regex regline = new Regex("^pl$",RegexOptions .Compiled);
				Regex regcomma = new Regex("#$",RegexOptions .Compiled);
				// A leading hq line is consumed and the next line becomes the first record;
				// otherwise the first line is dropped and the loop starts with an empty buffer.
				if(sr.ReadLine() == "hq")
				{
					strbuf = sr.ReadLine();
				}
                if(Program .QuietMode)
                {
                    Console.WriteLine("hd");
                }
                do
				{
					if(regline .IsMatch (strbuf ) )
					{
                        inPl = true;
                        if (!Program.QuietMode)
                        {
                            // continue in a do-while jumps to the loop condition, so the next line
                            // is still read.
                            continue;
                        }
					}
					
					// The XOR takes segments inside pl blocks in normal mode and outside them in
					// quiet mode; in quiet mode the pl blocks themselves are echoed unchanged.
					if(regsen .IsMatch ( strbuf ) && (inPl ^ Program .QuietMode ) )
					{
						GroupCollection gc = regsen.Match ( strbuf).Groups ;
						double x1 ,y1 ,x2, y2;
						
						x1 = Convert .ToDouble (gc[1].ToString());
						y1 = Convert .ToDouble (gc[2].ToString());
						x2 = Convert .ToDouble (gc[3].ToString());
						y2 = Convert .ToDouble (gc[4].ToString());
						sensen.Add( new JwwLine(x1 ,y1 ,x2 ,y2));
					}else
					{
                        if (regcomma .IsMatch(strbuf ) )
                        {
                            if (inPl)
                            {
                                inPl = false;
                                if (!Program.QuietMode)
                                {
                                    continue;
                                }
                            }
                        }
                        if (Program.QuietMode)
                        {
                            Console.WriteLine(strbuf);
                        }
                    }
				}while((strbuf = sr.ReadLine() ) != null);
				
				//抽出した線分を結線線分に仕分けする
				sensenA = senSort(sensen);
                foreach (Rensen rens in sensenA)
				{
					paint(rens.points(), rens.CloseSen ,param );
				}
					sr.Close();//読み込んだファイルを閉じる

			}
		}
		/// <summary>
		/// 並べ替え
		/// </summary>
		private static List<Rensen> senSort(List<JwwLine> sl)
		{
			int i = 0;
			int t,reN;
			List <Rensen > rs  = new List<Rensen>();

			//最初の結線に追加
			for(i=0;i<sl.Count;i++)
			{
				rs.Add( new Rensen( sl[i]));
			}
			reN = rs.Count;
			do
			{
				t = reN;
				// The loop repeats until a pass merges nothing; the count can only fall, so it
				// ends.
				reN = trial(rs);
			}while(t > reN);//減っているあいだはtrialを繰り返す

			return rs;
		}

		//結線する
		private static int trial(List<Rensen >Rens)
		{
			int i,j;
			List <Rensen > tmp = new List<Rensen>(Rens.Count );
			for(i=0 ;i<(Rens.Count -1);i++)
			{
				// tmp holds the same objects as Rens, so Join grows Rens[i] in place; removals
				// only happen past i, which keeps tmp[i] and Rens[i] aligned.
				tmp.Add(Rens[i]);
				for(j =i+1; j<Rens.Count; j++)
				{
					if(tmp[i].Join(Rens[j]))
					{
						Rens.RemoveAt(j);
						// Steps back so the element shifted into slot j is checked as well.
						j--;
					}
				}
			}
			return Rens.Count ;
		}
    }
	
    }
