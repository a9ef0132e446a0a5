/*
 * Shop states for ball and exercise levels, numbered from 1; NR_OF_STATES is 9, one past the last.
 */
using ProtoBuf;

namespace SerializableData
{
    public enum ShopLevelState
    {
        LOCKEDFIX = 1,
        PURCHASE = 2,
        WAITING = 3,
        RETRIEVEABLE = 4,
        EQUIPPABLE = 5,
        EQUIPPED = 6,
        PURCHASE_REAL_MONEY = 7,
        LOCKED_SPINNER = 8,
        NR_OF_STATES = 9
    }
}
