/*
 * Exception that carries a user code and an action timestamp alongside its message, and survives
 * serialization. GetObjectData writes both values as named entries, and the serialization
 * constructor reads them back by the same names.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Selriro.MileVex.UiBrDc
{
    [Serializable]
    public class BrObjetoExistenteException : Exception, ISerializable
    {
        private string mivcodUsua;
        private DateTime mivdtmAccion;

        public BrObjetoExistenteException() { }
        public BrObjetoExistenteException(string vivobsMessage) : base(vivobsMessage) { }
        public BrObjetoExistenteException(string vivobsMessage, Exception vioException) : base(vivobsMessage, vioException) { }
        public string ivcodUsua { get { return mivcodUsua; } }
        public DateTime ivdtmAccion { get { return mivdtmAccion; } }

        /// <summary>
        /// Keys read here must match the ones GetObjectData writes. A key that is not found makes
        /// GetString or GetDateTime throw, so deserialization fails.
        /// </summary>
        public BrObjetoExistenteException(SerializationInfo vioInfo, StreamingContext vioContext) : base(vioInfo, vioContext)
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
        /// The message is the code, a tilde, then the timestamp as current-culture text. For
        /// example, code "U7" gives "U7~" followed by the formatted date, so the text varies with
        /// the machine's culture.
        /// </summary>
        public BrObjetoExistenteException(string vivcodUsua,DateTime vivdtmAccion) : base(vivcodUsua+"~"+vivdtmAccion)
        {
            mivcodUsua = vivcodUsua;
            mivdtmAccion = vivdtmAccion;
        }
    }
}
