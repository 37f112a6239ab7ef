/*
 * Gives integer codes to layer states; several names share a value, so they compare equal and
 * casting from an integer cannot tell them apart.
 */
namespace App.Drawing {
    /// <summary>
    /// JWWの線種定義
    /// </summary>
    public enum LayerState {
        ActualOne=0,
        Has1=2,
        Has2=1,
        Has3=1,
        Ssas1=3,
        Ssas2=3,
        Wsas1=4,
        Wsas2=4,
        Auxiliary=5,
        ActualZero=0,
        /// <summary>
        /// Rnd1 through DoubleFour all equal Auxiliary (5), so calling ToString on 5 may return any
        /// of these names.
        /// </summary>
        Rnd1 = 5,
        Rnd2 = 5,
        Rnd3 = 5,
        Rnd4 = 5,
        Rnd5 = 5,
        DoubleOne = 5,
        DoubleTwo = 5,
        DoubleThree = 5,
        DoubleFour = 5
    }
}
