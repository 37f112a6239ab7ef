/*
 * Turns header lines into a name collection that can hold several values per key: "file=name"
 * stores name under file. Any other line is split on spaces into a key followed by its values,
 * which the two-index indexer reads back as floats.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace App.Drawing {
public class JwwHeader : NameValueCollection {
private Regex Sp = new Regex(" +", RegexOptions.Compiled);
public JwwHeader() {
}
//===============================================================================
public void addL(string aR){
 string[] R;
 string[] K;
 if(Common.VbCompatibility.Left(aR,5) == "file="){
    if(aR.Equals("file=")){
        MessageBox.Show("jwwファイルを一度、保存してください");
        GC.Collect();
        Application.ExitThread();
    }else{
        Add("file",aR.Substring(5));
    }
 }else{
    R=Sp.Split(aR);
    if(R.Length >= 2){
     K = new string[R.Length-1];
     Array.Copy(R,1,K,0,R.Length-1);
     // Each token is appended under the same key, so "scale 1 2" gives values 1 and 2 at indexes 0
     // and 1.
     foreach(string S in K){
        Add(R[0],S);
     }
    }
 }
}
//===============================================================================
public float this[string key, int index]{
    get{return Convert.ToSingle(GetValues(key).GetValue(index));}
 }
}
}
