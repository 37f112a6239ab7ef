/*
 * Represents one chain of segments joined end to end, tracking its free ends Bp and Ep. The Join
 * overloads attach a segment or another chain at whichever end matches, flipping segments with
 * Swap or chains with Reverse so every segment runs in chain order, which points relies on.
 * CloseSen is set when a merge makes the ends meet. Join and Reverse change the JwwLine objects
 * they touch in place.
 */
using System;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Drawing.Imaging;


using App.Drawing;


namespace ConsoleApplication1
{
    //分割したひとつの結線の結合
    class Rensen
    {
        PointD Bp;
        PointD Ep;
        public bool CloseSen = false;
        List<JwwLine> Sens = new List<JwwLine>();
        public Rensen(JwwLine ln)
        {
            Sens.Add(ln);
            Bp = new PointD(ln.x1, ln.y1);
            Ep = new PointD(ln.x2, ln.y2);

        }

        //線分を追加
        public bool Join(JwwLine ln)
        {
            // When ln starts at our start, it is flipped to end there and put in front; after
            // Swap, its begin point is the new chain start.
            if (Bp.Equals(ln.BeginPoint))
            {
                //始点に追加
                if (Bp.Equals(ln.EndPoint))	//1つ目から1つめ
                {
                    // A zero-length segment at the start is rejected.
                    return false;  //入替りはしない
                }
                else
                {
                    Swap(ln);	//xyの入れ替え
                    Sens.Insert(0, ln);	// 始点に挿入

                    Bp = ln.BeginPoint;
                }
            }
            else if (Bp.Equals(ln.EndPoint))
            {
                Sens.Insert(0, ln);
                Bp = ln.BeginPoint;
            }
            else if (Ep.Equals(ln.BeginPoint))	//終点に追加
            {
                if (Ep.Equals(ln.EndPoint))	//1つ目から1つめ
                {
                    //入替りはしない
                    return false;
                }
                else
                {
                    Sens.Add(ln);
                    Ep = ln.EndPoint;
                }
            }
            else if (Ep.Equals(ln.EndPoint))
            {
                // When ln ends at our end, it is flipped before being appended.
                Swap(ln);
                Sens.Add(ln);
                Ep = ln.EndPoint;
            }
            else
            {
                return false;
            }
            return true;
        }

        public bool Join(Rensen ln)
        {

            if (Bp.Equals(ln.Bp))
            {
                // When both ends match, ln closes a loop and is appended reversed, so Ep returns
                // to Bp. Two single-segment chains with the same ends are one segment, so true is
                // returned without merging and the caller drops the duplicate.
                if (Ep.Equals(ln.Ep))
                {
                    if ((ln.Sens.Count == 1) && (Sens.Count == 1))		//くっつける結線が１本の場合は無駄
                    {
                        return true;
                    }
                    ln.Reverse();
                    Sens.AddRange(ln.Sens);
                    //終点設定
                    Ep = ln.Ep;
                    CloseSen = true;
                    return true;
                }
                //始点に追加
                ln.Reverse();
                // After Reverse, ln ends at our start, so its start becomes the chain start.
                Sens.InsertRange(0, ln.Sens);
                //始点設定
                Bp = ln.Bp;
            }
            else if (Bp.Equals(ln.Ep))
            {
                if (Ep.Equals(ln.Bp))
                {
                    if ((ln.Sens.Count == 1) && (Sens.Count == 1))		//くっつける結線が１本の場合は無駄
                    {
                        return true;
                    }
                    // Here ln already runs from our end back to our start, so it is appended
                    // without reversing.
                    Sens.AddRange(ln.Sens);
                    //終点設定
                    Ep = ln.Ep;
                    CloseSen = true;
                    return true;
                }
                //始点に追加
                Sens.InsertRange(0, ln.Sens);
                //始点設定
                Bp = ln.Bp;
            }
            else if (Ep.Equals(ln.Bp))
            {
                Sens.AddRange(ln.Sens);
                Ep = ln.Ep;
            }
            else if (Ep.Equals(ln.Ep))
            {
                ln.Reverse();
                Sens.AddRange(ln.Sens);
                Ep = ln.Ep;
            }
            else
            {
                return false;
            }
            return true;
        }
        public List<PointD> points()
        {
            // Bp followed by each segment's end point; for example, 3 segments give 4 points.
            List<PointD> pointList = new List<PointD>(Sens.Count + 1);
            pointList.Add(Bp);
            for (int i = 0; i < Sens.Count; ++i)
            {
                pointList.Add(Sens[i].EndPoint);
            }
            return pointList;
        }
        public void Reverse()
        {
            PointD tr;
            tr = Bp;
            Bp = Ep;
            Ep = tr;
            Sens.Reverse();
            // Reversing the order is not enough; each segment is also flipped so it still runs
            // begin to end along the chain.
            Sens.ForEach(Swap);
        }
        public static void Swap(JwwLine senB)
        {
            double temp;
            temp = senB.x1;
            senB.x1 = senB.x2;
            senB.x2 = temp;
            temp = senB.y1;
            senB.y1 = senB.y2;
            senB.y2 = temp;
        }
    }
}
