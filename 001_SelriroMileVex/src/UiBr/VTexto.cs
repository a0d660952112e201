

/*
 * Selection item made of a text and an optional code object; the text is shown and described, and
 * the code is the key.
 */
namespace Selriro.MileVex.UiBr
{
    public class VTexto : IVSelItem
    {
        private string mivstr;
        private object miocod = null;

        /// <summary>
        /// Leaves the code null, so aoKeys returns a one-element array holding null.
        /// </summary>
        public VTexto(string vivstr)
        {
            mivstr = vivstr;
        }

        public VTexto(string vivcod, string vivstr)
        {
            miocod = vivcod;
            mivstr = vivstr;
        }

        public VTexto(object viocod, string vivstr)
        {
            miocod = viocod;
            mivstr = vivstr;
        }

        public object[] aoKeys
        {
            get
            {
                return new object[] { miocod};
            }
        }
        /// <summary>
        /// The key name matches the iocod property.
        /// </summary>
        public string[] avstrKeyNames
        {
            get {
                return new string[] { "iocod" };
            }
        }


        public short ieEstado
        {
            get { return -1; }
        }

        public object iocod
        {
            get
            {
                return miocod;
            }

            set
            {
                miocod = value;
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
            get { return mivstr; }
            set { mivstr = value; }
        }

        /// <summary>
        /// Returns the text whatever field name is asked for.
        /// </summary>
        public object this[string vivcodFld]
        {
            get
            {
                return mivstr;
            }
        }

        /// <summary>
        /// Lets list controls show the text directly.
        /// </summary>
        public override string ToString()
        {
            return mivstr;
        }
    } 
}
