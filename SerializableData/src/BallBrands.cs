/*
 * Lists ball brands numbered 0 to 4; NR_OF_BALL_BRANDS gets value 5, their count.
 */
namespace SerializableData
{
    public enum BallBrands
    {
        APEX,
        AVIAN,
        CLASSICA,
        GAZELLE,
        OLYMP,
        NR_OF_BALL_BRANDS,
    }
}
