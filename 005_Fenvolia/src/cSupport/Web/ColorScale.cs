/*
 * Names eight color scales with explicit values 0 to 7, so reordering members leaves each value
 * unchanged.
 */
namespace Fenvolia.cSupport.Web
{

    public enum ColorScale
    {
        Rainbow = 0,
        Heated = 1,
        WhiteToBlack = 2,
        Red = 3,
        Green = 4,
        Yellow = 5,
        Benguela_White = 6,
        Benguela_NoGreen = 7,
    }
}
