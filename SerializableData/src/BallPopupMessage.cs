/*
 * Protobuf data for a ball popup; PopupMessage<BallPopupMessage> carries it under include tag 3.
 */
using ProtoBuf;

namespace SerializableData
{
    [ProtoContract]
    public class BallPopupMessage
    {
        [ProtoMember(1)]
        public string myPlayMakerPath;
        /// <summary>
        /// The brand goes on the wire as its integer enum value.
        /// </summary>
        [ProtoMember(2)]
        public BallBrands myBallBrand;
        [ProtoMember(3)]
        public int myBallIndex;
        [ProtoMember(4)]
        public string myLocation;
        [ProtoMember(5)]
        public string myItem;
    }
}
