// Stand-in for ServiceStack.Interfaces (not served): the ResponseStatus and ResponseError DTOs
// that the Garvevik responses carry. Plain data contracts; the Garvevik serializer writes them.
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace ServiceStack
{
    [DataContract]
    [ProtoContract]
    public class ResponseStatus
    {
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public string ErrorCode { get; set; }

        [DataMember(Order = 2)]
        [ProtoMember(2)]
        public string Message { get; set; }

        [DataMember(Order = 3)]
        [ProtoMember(3)]
        public string StackTrace { get; set; }

        [DataMember(Order = 4)]
        [ProtoMember(4)]
        public List<ResponseError> Errors { get; set; }

        [DataMember(Order = 5)]
        [ProtoMember(5)]
        public Dictionary<string, string> Meta { get; set; }
    }

    [DataContract]
    [ProtoContract]
    public class ResponseError
    {
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public string ErrorCode { get; set; }

        [DataMember(Order = 2)]
        [ProtoMember(2)]
        public string FieldName { get; set; }

        [DataMember(Order = 3)]
        [ProtoMember(3)]
        public string Message { get; set; }

        [DataMember(Order = 4)]
        [ProtoMember(4)]
        public Dictionary<string, string> Meta { get; set; }
    }
}
