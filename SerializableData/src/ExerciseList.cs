/*
 * Protobuf wrapper so a list of exercise levels serializes as one message.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace SerializableData
{
    [ProtoContract]
    public class ExerciseList
    {
        [ProtoMember(1)]
        public List<CurrentExerciseLevel> myList;
    }
}
