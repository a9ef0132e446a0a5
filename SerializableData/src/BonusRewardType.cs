/*
 * Kinds of bonus reward; COINS, the first, is the default value.
 */
namespace SerializableData
{
    public enum BonusRewardType
    {
        COINS,
        BALL,
    }
}
