/*
 * Minimal selection item holding a description and either an index or an arbitrary object. Keys,
 * key names, language and field values all come back null, and the state is -1.
 */
using Selriro.MileVex.BrDc;

namespace Selriro.MileVex.UiBr
{
    public class SelItemGenerico : IVSelItem
    {
        private int mivnumIdx;

        /// <summary>
        /// Free payload for the caller, settable at any time.
        /// </summary>
        public object io { get; set; }

        public int ivnroIdx
        {
            get { return mivnumIdx; }
        }

        private string mivobsValor = null;

        public SelItemGenerico(string vivobsValor, int vivnroIdx)
        {
            mivobsValor = vivobsValor;
            mivnumIdx = vivnroIdx;
        }

        /// <summary>
        /// Leaves the index at 0, just as the other constructor leaves io null.
        /// </summary>
        public SelItemGenerico(string vivobsValor, object vio)
        {
            mivobsValor = vivobsValor;
            io = vio;
        }


        public object[] aoKeys
        {
            get
            {
                return null;
            }
        }
        public string[] avstrKeyNames
        {
            get
            {
                return null;
            }
        }

        public string ivcodLng
        {
            get
            {
                return null;
            }
        }

        public string ivstrDescripcion
        {
            get
            {
                return mivobsValor;
            }
        }

        public short ieEstado
        {
            get { return -1; }
        }

        public object this[string vivcodFld]
        {
            get
            {
                return null;
            }
        }
    }
}
