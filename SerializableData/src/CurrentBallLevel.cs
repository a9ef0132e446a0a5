/*
 * Protobuf record of one ball's shop progress, held in CurrentBallLevelList; member numbers fix
 * the wire layout, so renaming fields keeps saved data readable but renumbering does not.
 */
using ProtoBuf;

namespace SerializableData
{
    [ProtoContract]
    public class CurrentBallLevel
    {
        [ProtoMember(1)]
        public int myCurrentIndex;
        [ProtoMember(2)]
        public bool myOnTimer;
        [ProtoMember(3)]
        public bool myReadyToBeRetrieved;
        [ProtoMember(4)]
        public bool myIsLocked;
        [ProtoMember(5)]
        public ShopLevelState myState;
        [ProtoMember(6)]
        public string myLockKey;
    }
}
