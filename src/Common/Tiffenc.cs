namespace Common {
    /// <summary>
    /// Each value is explicit; changing one changes every stored or cast value.
    /// </summary>
    public enum Tiffenc:long {
        CCITT3=3,//G3符号化
        CCITT4=4,//G4符号化
        LZW=2,//LZW符号化
        None=6,//無圧縮
        Rle=5//ランレングス符号化
    }
}
