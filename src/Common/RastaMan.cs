/*
 * Keeps the current settings in Opt, whose attributes drive how a property grid shows and edits
 * them, and XmlSettings persists Opt as XML. Sorpini stores and loads any NameValueCollection
 * (Bmhistry derives from it) in SOAP format. MyFolderNameEditor lets the grid pick the working
 * folder that Opt.GetTempFileName uses. VbCompatibility offers string slicing, field splitting and
 * colour splitting helpers, several of which catch errors and return "" or null.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Specialized;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using System.Diagnostics ;

namespace Common
{
    #region 設定情報を扱うクラス
	/// <summary>
	/// カレント情報を扱うクラス
	/// </summary>
	[DefaultProperty("Alfa")]
	public class Opt
	{
		/// <summary>
		/// XmlSerializer skips writing a property whose value equals its DefaultValue, so on reload
		/// these initializers supply that value and must match the attributes.
		/// </summary>
		private ushort alfa=255;
		private ushort mosaic=1;
		private uint dpi=300;
		private ushort hani=15;
		private bool Antialias=true;

		private Tiffenc Tiffc = Tiffenc.None ;
		private long jpegQuality = 100;
		private long Cdepth = 24;
		private int sep = 128;
		private bool settingsChanged = false;
		/// <summary>
		/// Taken from the running assembly; because AppVersion has only a getter, XmlSerializer
		/// does not restore it, so it shows the current build.
		/// </summary>
		private string appVersion = Application .ProductVersion ;
		private string temppath = Application.StartupPath;

		public Opt()
		{
		}
		#region プロパティの作成

        [Category("カレント設定")]
		[Description("作業フォルダ\n十分な空き容量が必要です")]
		[Editor(typeof(MyFolderNameEditor), typeof(UITypeEditor))]
		public string TempPath {
			get{return temppath;}
			set{temppath = value;}
		}

		[Category("カレント設定")]
		[Description("ラスタ変換での透過度(0～255)")]
		[DefaultValue(255)]
		public ushort Alfa
		{
			get{return alfa;}
			set{alfa = value;}
		}

		[Description("アンチエイリアス"
			+ "\n直線、ソリッド領域の境界線に、スムージング (アンチエイリアス処理) を適用するかどうかを指定します。")]
		[Category("カレント設定")]
		public bool AntiAlias
		{
			get{return Antialias;}
			set{Antialias = value;}
		}

		[Category("カレント設定")]
		[Description("ラスター→ソリッド変換での最小ソリッドおおきさ（ピクセル数）1以上")]
		[DefaultValue(1)]
		public ushort Mosaic
		{
			get{return mosaic;}
			set{mosaic = value;}
		}

		[Category("カレント設定")]
		[Description("画像解像度(1以上)")]
		[DefaultValue(300)]
		public uint Dpi
		{
			get{return dpi;}
			set{dpi = value;}
		}

		[Category("カレント設定")]
		[Description("ラスター→ソリッド変換のモノ色変換での色の許容範囲(255以内)RGBに分解した値それぞれがこの範囲に内にあればソリッドを生成する")]
		[DefaultValue(15)]
		public ushort Hani
		{
			get{return hani;}
			set{hani = value;}
		}

		[Category("カレント設定")]
		[Description("Tiff形式保存圧縮方式")]
		[DefaultValue(6L)]
		public Tiffenc TiffEnc
		{
			get{return Tiffc;}
			set{Tiffc = value;}
		}

		[Category("カレント設定")]
		[Description("JPEG品質")]
		[DefaultValue(100L)]
		public long Quality
		{
			get{return jpegQuality;}
			set{jpegQuality = value;}
		}

		[Category("カレント設定")]
		[Description("色深度")]
		[DefaultValue(24L)]
		public long Colordepth
		{
			get{return Cdepth;}
			set{Cdepth = value;}
		}

		[Category("カレント設定")]
		[Description("2階調化のしきい値")]
		[DefaultValue(128)]
		public int Gray
		{
			get{return sep;}
			set{sep = value;}
		}

		/// <summary>
		/// Hidden from the grid and never set inside Opt; it is only a flag for callers.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(false)]
		public bool SettingsChanged
		{
			get{return settingsChanged;}
			set{settingsChanged = value;}
		}

		[Category("バージョン")]
		[DefaultValue("0.03")]
		[ReadOnly(true)]
		public string AppVersion
		{
			get{return appVersion;}
		}
		#endregion
		
		/// <summary>
		/// テンポラリファイルの名前
		/// </summary>
		public string GetTempFileName (string _Path ,string Ext)
		{
			string tmpFile;
			// Path.GetTempFileName creates an empty .tmp file in the system temp folder, and only
			// its base name is reused; for example, tmpAB12.tmp becomes tmpAB12.<Ext> under _Path.
			string tmpName = Path.GetTempFileName();
			tmpFile = Path.GetFileNameWithoutExtension (tmpName);
	
			tmpFile = _Path + "\\" + tmpFile + "." + Ext;
			
			if(Directory.Exists (_Path) )
			{
				// File.Move fails when the target exists, so a leftover file with the same name is
				// removed first.
				if(File.Exists(tmpFile))File.Delete(tmpFile);//同一ファイル名なら削除
				try
				{
					File.Move(tmpName, tmpFile);//作業フォルダ名に移動
				}catch
				{
					// If the move fails, the result is the system temp path with the extension
					// appended; that file is not created, and the empty .tmp file stays where it
					// is.
					tmpFile = tmpName + "." + Ext ;
				}
			}else
			{
				MessageBox.Show("テンポラリフォルダがありあませんWindowsテンポラリフォルダに作成します");
				tmpFile = tmpName + "." + Ext;
			}

			return tmpFile;
		}
	}
    #endregion

    #region 設定の保存/読込を取り扱うクラス
	/// <summary>
	/// 情報保存、読込
	/// </summary>
	public class XmlSettings
	{
		public XmlSettings()
		{
		}
		/// <summary>
		/// XML言語で保存
		/// </summary>
		/// <param name="sysOp">ラスタ情報</param>
		/// <param name="fname">保存先フルパス</param>
		public static void Save(Opt sysOp , string fname)
		{
			// StreamWriter creates or overwrites fname, and the whole Opt object is written as
			// XML.
			System.Xml.Serialization.XmlSerializer sr  =  new System.Xml.Serialization.XmlSerializer(typeof(Opt));
			System.IO.TextWriter writer = new System.IO.StreamWriter(fname);
			sr.Serialize (writer , sysOp);
			writer.Close ();
		}
		/// <summary>
		/// XML言語を読み込んで表示する
		/// </summary>
		public static void Read(ref Opt sysOp , string fname)
		{
            try
            {
                // When the file is missing, sysOp keeps the caller's instance, so its defaults
                // apply.
                if (File.Exists(fname))
                {
                    XmlSerializer sr = new
                        XmlSerializer(typeof(Opt));
                    TextReader reader = new StreamReader(fname);
                    // DTD processing is prohibited and no resolver is set, so the file cannot pull
                    // in external entities or documents.
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    sysOp = (Opt)sr.Deserialize(XmlReader.Create(reader, settings));
                    reader.Close();
                }
            }
            catch
            {
                // Any failure to open or deserialize ends the process right after the message, so
                // callers only ever continue with loaded or default settings.
                MessageBox.Show("RastaMan.xmlの読み込みに失敗しました。\nRastaMan.xmlを一度削除してみて下さい。");
                Process.GetCurrentProcess().Kill();
            }
			
		}
	}
    #endregion

    #region 過去のラスタファイル名を記録するクラス
    /// <summary>
    /// A NameValueCollection keeps several values under one key.
    /// </summary>
    public class Bmhistry : NameValueCollection
    {
        /// <summary>
        /// Static, so one file name is shared by every instance.
        /// </summary>
        public static string FileName;

        public Bmhistry()
        {
        }

        /// <summary>
        /// Adding to an existing key appends the value, so GetValues returns every value for that
        /// key and Get returns them comma-joined.
        /// </summary>
        public void Addhis(string key, string Value)
        {
            base.Add(key, Value);
        }
    }
    #endregion

    #region NameValueCollectionをSOAP形式でシリアライズするクラス
	/// <summary>
	/// NameValueCollectionをシリアライズします
	/// </summary>
	public class Sorpini
	{
		public Sorpini()
		{
		}
		public static void Save(NameValueCollection namValColl , string fname)
		{
			SoapFormatter sf  = new	SoapFormatter();
			// FileMode.Create truncates an existing file before the collection is written.
			System.IO.Stream stream = File.Open(fname ,FileMode.Create,FileAccess.ReadWrite);
			sf.Serialize(stream , namValColl );
			stream.Close ();
		}
		public static NameValueCollection Read(string fname)
		{
			SoapFormatter sf  = new	SoapFormatter();
			NameValueCollection NVC;
			Stream stream =null;
			try
			{
			stream  = File.Open(fname ,FileMode.Open,FileAccess.Read);
			// Any failure, including a missing file or unreadable content, yields null, so callers
			// must check the result.
			NVC  = (NameValueCollection)sf.Deserialize(stream ); 
			}catch
			{
				NVC = null;
			}finally
			{
				if(stream != null) stream.Close ();
			}
			return NVC ;
		}
	}
    #endregion
	/// <summary>
	/// フォルダパス選択ダイヤログのインスタンスを宣言
	/// </summary>
	public class MyFolderNameEditor : UITypeEditor {
		private FolderBrowserDialog folderBrowser;
		public MyFolderNameEditor() {}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
		{
			// The dialog is created once per editor and reused on later edits.
			if (folderBrowser == null) {
				folderBrowser = new FolderBrowserDialog();
				InitializeDialog(folderBrowser);
			}
			if (value is string) {
				folderBrowser.SelectedPath = value.ToString();
			}
			// Cancel returns the original value, leaving the property unchanged.
			if (folderBrowser.ShowDialog() != DialogResult.OK)
			{
				return value;
			}

			return folderBrowser.SelectedPath;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal makes the property grid show a button that opens EditValue.
			return  UITypeEditorEditStyle.Modal;
		}

		protected virtual void InitializeDialog(FolderBrowserDialog browserDialog) {
			browserDialog.Reset();
			browserDialog.ShowNewFolderButton = true;
			browserDialog.RootFolder = Environment.SpecialFolder.MyComputer ;
			browserDialog.Description = "作業フォルダへのパスを選択してください。";
		}
	}
	public class VbCompatibility
	{
		/// <summary>
		/// Left("abcdef", 2) gives "ab"; a negative or too-large len throws inside Substring and
		/// yields "".
		/// </summary>
		public static string Left( string str , int len) 
		{
			try
			{
				return str.Substring(  0,len);
			}catch
			{
				return "";
			}
		}
		/// <summary>
		/// keywordで指定した文字数で先頭から指定した文字数で切り取る
		/// </summary>
		public static string xLeft( string str , int len) 
		{
			// Drops the first len characters; for example, xLeft("abcdef", 2) gives "cdef", and an
			// out-of-range len is not caught.
			return str.Substring( len );
		}
		/// <summary>
		/// Right("abcdef", 2) gives "ef"; an out-of-range len yields "".
		/// </summary>
		public static string Right( string str , int len) 
		{
			try
			{
				return str.Substring( str.Length - len);
			}catch
			{
				return "";
			}
		}
		/// <summary>
		/// keywordで指定した文字数で末尾から指定した文字数で切り取る
		/// </summary>
		public static string xRight( string str , int len) 
		{
			// Drops the last len characters; for example, xRight("abcdef", 2) gives "abcd".
			return str.Substring( 0 , str.Length - len);
		}
		/// <summary>
		/// 文字列の長さ
		/// </summary>
		public static int LenB (string str)
		{
			// Counts bytes in code page 932, not characters, so the result can exceed str.Length.
			int len = System.Text.Encoding.GetEncoding(932).GetByteCount(str);
			if(len >0) return len;else return 0;
		}

		/// <summary>
		/// CSV形式でのフイールドを抽出
		/// </summary>
		public static string Pack(string StrFild)
		{
			char dq = '"';
			// Whitespace is trimmed inside the added quotes, so ' a ' becomes '"a"'; an empty
			// field stays empty.
			if(StrFild != "")StrFild = dq + StrFild.Trim() + dq;
			return StrFild;

		}
		/// <summary>
		/// 指定文字により配列を返す
		/// </summary>
		public static string GetItem(string Value , string delm,UInt16 count)
		{
			string[] Text;
			char [] ch = delm.ToCharArray();
			// Every character of delm acts as a separator; for example, GetItem("a,b;c", ",;", 1)
			// gives "b", and a count past the last piece gives "".
			Text = Value.Split( ch );	//文字列配列に格納
			try
			{
				if(count < Text.Length)
					return Text[count];else
					return "";
			}catch
			{
				return "";
			}
		}
		/// <summary>
		/// 指定文字により配列を返す
		/// </summary>
		public static object GetItem(object[] Value , uint index)
		{	try
			{
				// An index past the end gives null instead of throwing.
				if(index < Value.Length)
					return Value[index];else
                    return null;
			}catch
			{
                return null;
			}
		}
		/// <summary>
		/// Intの値をRGBの値に分割して返す
		/// </summary>
		/// <param name="col1">Intの値</param>
		/// <param name="RR">Red</param>
		/// <param name="GG">Green</param>
		/// <param name="BB">Blue</param>
		public static void RGBsplit(int col1,ref byte RR , ref byte GG , ref byte BB)
		{
			// col1 is read as 0x00BBGGRR; for example, 0x123456 (1193046) gives BB 0x12 (18), GG
			// 0x34 (52) and RR 0x56 (86).
			BB = (byte)(col1/65536);//これはB
			GG = (byte)( (col1-BB*65536)/256);//これはG
			RR =  (byte)( col1-BB*65536-GG*256);//これはR
		}
	}
}
