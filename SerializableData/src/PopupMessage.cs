/*
 * Lets either popup payload be serialized through the abstract base: protobuf-net picks the
 * subtype from its include tag, then reads the payload from that subtype's field 2.
 */
using System;

using ProtoBuf;

namespace SerializableData
{
    [ProtoContract]
    [ProtoInclude(1, typeof(PopupMessage<GymPopupMessage>))]
    [ProtoInclude(3, typeof(PopupMessage<BallPopupMessage>))]
    public abstract class PopupMessage
    {
        /// <summary>
        /// ItemType and ValueUntyped let callers inspect the payload without knowing T.
        /// </summary>
        public abstract Type ItemType { get; }
        
        public abstract object ValueUntyped { get; }
    }
    
    [ProtoContract]
    public class PopupMessage<T> : PopupMessage
    {
        T myValue;
        
        [ProtoMember(2)]
        public T Value { get { return myValue; } set { myValue = value; } }
        
        public override Type ItemType { get { return typeof(T); } }
        public override object ValueUntyped { get { return myValue; } }
    }
}
