/*
 * Protobuf record of one gym exercise's shop progress, like CurrentBallLevel but with no lock flag
 * or lock key.
 */
using ProtoBuf;

namespace SerializableData
{
    [ProtoContract]
    public class CurrentExerciseLevel
    {
        [ProtoMember(1)]
        public int myCurrentIndex;
        [ProtoMember(2)]
        public bool myOnTimer;
        [ProtoMember(3)]
        public bool myReadyToBeRetrieved;
        [ProtoMember(4)]
        public ShopLevelState myState;
    }
}
