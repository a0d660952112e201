/*
 * Exception for a concurrent-modification case that stores a user code and an action timestamp
 * next to the message. Serialization writes both fields by name in GetObjectData, and the matching
 * constructor reads them back.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Selriro.MileVex.UiBrDc
{
    [Serializable]
    public class BrObjetoModificadoConcurrentementeException : Exception, ISerializable
    {
        private string mivcodUsua;
        private DateTime mivdtmAccion;

        public BrObjetoModificadoConcurrentementeException() { }
        public BrObjetoModificadoConcurrentementeException(string vivobsMessage) : base(vivobsMessage) { }
        public BrObjetoModificadoConcurrentementeException(string vivobsMessage, Exception vioException) : base(vivobsMessage, vioException) { }
        public string ivcodUsua { get { return mivcodUsua; } }
        public DateTime ivdtmAccion { get { return mivdtmAccion; } }

        /// <summary>
        /// Entries are looked up by name, so the order of reads does not matter. Only the key
        /// strings must match the ones written in GetObjectData.
        /// </summary>
        public BrObjetoModificadoConcurrentementeException(SerializationInfo vioInfo, StreamingContext vioContext) : base(vioInfo, vioContext)
        {
            mivcodUsua  = vioInfo.GetString("ivcodUsua");
            mivdtmAccion = vioInfo.GetDateTime("ivdtmAccion"); 
        }
        void ISerializable.GetObjectData(SerializationInfo vioInfo, StreamingContext vioContext)
        {
            vioInfo.AddValue("ivcodUsua", mivcodUsua);
            vioInfo.AddValue("ivdtmAccion",mivdtmAccion);
            base.GetObjectData(vioInfo, vioContext);
        }
        /// <summary>
        /// The message joins the code and the timestamp with "~". For example, code "U2" gives
        /// "U2~" followed by the date in current-culture format. The raw values are kept in the
        /// fields for callers that need them typed.
        /// </summary>
        public BrObjetoModificadoConcurrentementeException(string vivcodUsua, DateTime vivdtmAccion) : base(vivcodUsua + "~" + vivdtmAccion)
        {
            mivcodUsua = vivcodUsua;
            mivdtmAccion = vivdtmAccion;
        }
    }
}
