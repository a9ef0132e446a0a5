/*
 * Protobuf data for a gym popup naming one exercise; PopupMessage<GymPopupMessage> carries it
 * under include tag 1.
 */
using ProtoBuf;

namespace SerializableData
{
    [ProtoContract]
    public class GymPopupMessage
    {
        [ProtoMember(1)]
        public string myPlayMakerPath;
        [ProtoMember(2)]
        public GymExercises myExercise;
        [ProtoMember(3)]
        public string myLocation;
        [ProtoMember(4)]
        public string myItem;
    }
}
