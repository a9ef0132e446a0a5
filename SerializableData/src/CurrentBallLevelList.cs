/*
 * Protobuf wrapper so a list of ball levels serializes as one message.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace SerializableData
{
    [ProtoContract]
    public class CurrentBallLevelList
    {
        [ProtoMember(1)]
        public List<CurrentBallLevel> myList;
    }
}
