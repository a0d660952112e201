using System;
using System.Collections.Generic;

namespace Selriro.MileVex.BrDc
{
    /// <summary>
    /// Settings of the directory or REST service that validates users (see AuthenticationManager).
    /// </summary>
    public class AuthenticationCfg
    {
        public List<string> avstrServer = new List<string>();
        public string ivstrSearchContext;
        public Int32 ivnumPort;
        public string ivstrProtocol;
        public string ivstrPwdUser;
        public string ivcodUser;
        public string ivstrAttribute;
        public Int32 ieTipoAutenticacionUsua;
        public string ivstrUrlIDM;
    }
}
