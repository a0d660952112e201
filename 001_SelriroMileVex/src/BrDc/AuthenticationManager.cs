/*
 * Checks a user name and password against a list of servers by one of three paths, chosen by the
 * configured authentication type: a JSON POST to a REST service, Active Directory through
 * DirectoryEntry, or an LDAP directory through LdapConnection. The constructor copies the servers,
 * search context, port, protocol, service account and attribute to verify from the configuration.
 * Login logs that setup and dispatches to LoginConInfoAD, LoginConInfoEDir or LoginConInfoREST,
 * and each of these walks the servers in list order until one can be used. Progress goes to
 * handlers added through OnInfo, and whether any are attached also decides in several places
 * whether a failure is logged and returns false or is thrown. On success each path leaves a day
 * count readable through ivnroDiasHastaVencimientoPwd, and two static helpers encrypt and decrypt
 * strings with a fixed symmetric key.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Security;
using System.Security.Cryptography;
using System.Text;

using Selriro.MileVex.UiBrDc;

namespace Selriro.MileVex.BrDc
{
    #region "Class AuthenticationManager"
    /// <summary>
    /// One instance holds one configuration, and the login methods write back into its protocol
    /// field and day count, so several logins through the same instance share that state.
    /// </summary>
    public class AuthenticationManager
    {
        /// <summary>
        /// Multicast handler built up by OnInfo; it stays null until a handler is added, which is
        /// why every logging call checks it first. Its presence also turns several failure cases
        /// from a thrown exception into a logged false result.
        /// </summary>
        private idInfo midInfo;
        /// <summary>
        /// Server names or addresses; every login path and ivstrDir try them in list order.
        /// </summary>
        private List<String> mcvstrDominios;
        /// <summary>
        /// Service account DN used for the first bind in the AD and directory paths; in the AD path
        /// an empty value switches to binding with the user's own credentials instead.
        /// </summary>
        private String mivstrDnSPAC;
        /// <summary>
        /// Password that goes with the service account DN; Login logs it only as asterisks.
        /// </summary>
        private String mivcodPwdSPAC;
        /// <summary>
        /// Its role depends on the path: URL path suffix in REST, domain prefix of the user name in
        /// the AD user bind, and base DN of the directory search.
        /// </summary>
        private String mivstrEntornoBusqueda;
        /// <summary>
        /// Scheme of REST URLs and AD paths; when empty, the REST path sets it to http and the AD
        /// path to LDAP, and that value stays in the field for later calls.
        /// </summary>
        private String mivstrProtocol;
        /// <summary>
        /// Port of the REST URL and of the LDAP connection; the directory path turns on SSL only
        /// when this is 636.
        /// </summary>
        private Int32 mivnumPort;
        /// <summary>
        /// Its meaning depends on the path: key:value pairs added to the REST body, the group DN
        /// matched against memberOf in AD, or an attribute that must equal TRUE in the directory
        /// filter.
        /// </summary>
        private String mivstrAtributoAVerificar;
        /// <summary>
        /// Kept from the configuration and shown in Login's log.
        /// </summary>
        private String mivstrUrlIDM;

        /// <summary>
        /// Encodes the text as UTF-8, runs it through the default symmetric algorithm with the
        /// fixed key and IV, and returns the ciphertext as Base64, the form DecryptString expects.
        /// </summary>
        public static String EncryptString(String ClearText)
        {
            Byte[] clearTextBytes = System.Text.Encoding.UTF8.GetBytes(ClearText);
            SymmetricAlgorithm rijn = SymmetricAlgorithm.Create();
            MemoryStream ms = new MemoryStream();
            Byte[] rgbIV = Encoding.ASCII.GetBytes("IV_PLACEHOLDER16");
            // These key and IV bytes must stay identical to those in DecryptString, or text
            // encrypted earlier can no longer be read back.
            Byte[] key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_0123456789ABCDEF");

            CryptoStream cs = new CryptoStream(ms, rijn.CreateEncryptor(key, rgbIV), CryptoStreamMode.Write);
            cs.Write(clearTextBytes, 0, clearTextBytes.Length);
            // Closing the CryptoStream flushes the final padded block into ms; reading ms before
            // this would lose the tail of the ciphertext.
            cs.Close();
            return Convert.ToBase64String(ms.ToArray());
        }

        /// <summary>
        /// Reverses EncryptString: Base64 to bytes, decrypt with the same key and IV, then read the
        /// plaintext as UTF-8.
        /// </summary>
        public static String DecryptString(String EncryptedText)
        {
            // Input that is not valid Base64 throws FormatException here, before any decryption.
            Byte[] encryptedTextBytes = Convert.FromBase64String(EncryptedText);
            MemoryStream ms = new MemoryStream();
            SymmetricAlgorithm rijn = SymmetricAlgorithm.Create();
            Byte[] rgbIV = Encoding.ASCII.GetBytes("IV_PLACEHOLDER16");
            Byte[] key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_0123456789ABCDEF");

            // The decryptor is used in write mode, so the plaintext collects in ms; a wrong key or
            // altered ciphertext surfaces as a CryptographicException when the stream is closed
            // and padding is removed.
            CryptoStream cs = new CryptoStream(ms, rijn.CreateDecryptor(key, rgbIV), CryptoStreamMode.Write);
            cs.Write(encryptedTextBytes, 0, encryptedTextBytes.Length);
            cs.Close();
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        /// <summary>
        /// Reads the HighPart and LowPart properties of a COM large-integer object by reflection
        /// and joins them into one 64-bit value; the AD path uses it for accountExpires. A null
        /// argument throws at GetType.
        /// </summary>
        private static Int64 LongFromLargeInteger(object largeInteger)
        {
            Type type = largeInteger.GetType();
            int highPart = (int)type.InvokeMember(
                "HighPart", System.Reflection.BindingFlags.GetProperty, null,
                largeInteger, null);
            int lowPart = (int)type.InvokeMember(
                "LowPart", System.Reflection.BindingFlags.GetProperty, null,
                largeInteger, null);
            // The low half is cast to UInt32 so that it is not sign-extended. Example: high 1, low
            // -1 gives 4294967296 | 4294967295 = 8589934591, whereas an int low part would fill
            // the upper bits with ones and yield -1.
            return (Int64)highPart << 32 | (UInt32)lowPart;
        }

        /// <summary>
        /// Replaces the characters that have meaning in an LDAP filter with backslash and hex code,
        /// so the user name can only match as a literal value. Example: "a*(b)" becomes
        /// "a\2a\28b\29".
        /// </summary>
        private static String EscapeLdapFilter(String vivstr)
        {
            // Null and empty input come back unchanged.
            if (String.IsNullOrEmpty(vivstr)) return vivstr;
            StringBuilder vcoSB = new StringBuilder();
            foreach (Char vchr in vivstr)
            {
                switch (vchr)
                {
                    case '\\': vcoSB.Append("\\5c"); break;
                    case '*': vcoSB.Append("\\2a"); break;
                    case '(': vcoSB.Append("\\28"); break;
                    case ')': vcoSB.Append("\\29"); break;
                    case '\0': vcoSB.Append("\\00"); break;
                    default: vcoSB.Append(vchr); break;
                }
            }
            return vcoSB.ToString();
        }

        /// <summary>
        /// Copies every setting from the configuration; the server array is copied into a new list,
        /// so later changes to the configuration array do not reach this instance, and a null array
        /// throws.
        /// </summary>
        public AuthenticationManager(AuthenticationCfg vioCfg)
        {
            mcvstrDominios = new List<string>(vioCfg.avstrServer);
            mivstrEntornoBusqueda = vioCfg.ivstrSearchContext;
            mivnumPort = vioCfg.ivnumPort;
            mivstrProtocol = vioCfg.ivstrProtocol;
            mivcodPwdSPAC = vioCfg.ivstrPwdUser;
            mivstrDnSPAC = vioCfg.ivcodUser;
            mivstrAtributoAVerificar = vioCfg.ivstrAttribute;
            // The numeric type from the configuration becomes the enum that Login switches on; a
            // number outside the handled members ends in the "Not Supported!" exception.
            mieTipoAutenticacionUsua = (eTipoAutenticacionUsua)vioCfg.ieTipoAutenticacionUsua;
            mivstrUrlIDM = vioCfg.ivstrUrlIDM;
        }
        /// <summary>
        /// Handlers are combined, not replaced, so each one added receives every later message
        /// together with its number.
        /// </summary>
        public void OnInfo(idInfo vidInfo)
        {
            midInfo += vidInfo;
        }

        /// <summary>
        /// Returns the live list, so changes made through it affect the next login and ivstrDir.
        /// </summary>
        public List<String> cvstrDominios
        {
            get { return mcvstrDominios; }
        }
        public String ivstrDnSPAC
        {
            set { mivstrDnSPAC = value; }
            get { return mivstrDnSPAC; }
        }
        public String ivcodPwdSPAC
        {
            set { mivcodPwdSPAC = value; }
            get { return mivcodPwdSPAC; }
        }
        public String ivstrEntornoBusqueda
        {
            set { mivstrEntornoBusqueda = value; }
            get { return mivstrEntornoBusqueda; }
        }
        public String ivstrProtocol
        {
            set { mivstrProtocol = value; }
            get { return mivstrProtocol; }
        }

        public Int32 ivnumPort
        {
            set { mivnumPort = value; }
            get { return mivnumPort; }
        }

        public String ivstrAtributoAVerificar
        {
            set { mivstrAtributoAVerificar = value; }
            get { return mivstrAtributoAVerificar; }
        }

        public String ivstrUrlIDM
        {
            set { mivstrUrlIDM = value; }
            get { return mivstrUrlIDM; }
        }

        /// <summary>
        /// Pings each server in list order and returns the first that answers; with no answer it
        /// returns an empty string.
        /// </summary>
        public String ivstrDir
        {
            get
            {
                Ping vcoPing = new Ping();
                foreach (String mvstrDir in mcvstrDominios)
                {
                    PingReply mcoReply = vcoPing.Send(mvstrDir);
                    if (mcoReply.Status == IPStatus.Success) return mvstrDir;
                }
                return "";
            }
        }

        private eTipoAutenticacionUsua mieTipoAutenticacionUsua;
        public eTipoAutenticacionUsua ieTipoAutenticacionUsua
        {
            set { mieTipoAutenticacionUsua = value; }
            get { return mieTipoAutenticacionUsua; }
        }
        /// <summary>
        /// DirectoryEntry authentication flags for the AD path: None for ActiveDirectory,
        /// Encryption for any other type. When reached through Login, the AD path always gets None.
        /// </summary>
        public AuthenticationTypes ieAuthenticationType
        {
            get
            {
                if (mieTipoAutenticacionUsua == eTipoAutenticacionUsua.ActiveDirectory) return AuthenticationTypes.None;
                else return AuthenticationTypes.Encryption;
            }
        }

        /// <summary>
        /// Stays 0 until a login succeeds; 32767 is written where no expiry date is computed, and a
        /// negative value means the computed date has already passed.
        /// </summary>
        private Int32 mivnroDiasHastaVencimientoPwd = 0;
        public Int32 ivnroDiasHastaVencimientoPwd
        {
            get { return mivnroDiasHastaVencimientoPwd; }
        }
        /// <summary>
        /// Writes the current configuration to the log as XML-like lines, then hands the
        /// credentials to the path for the configured type and returns that path's result.
        /// </summary>
        public Boolean Login(String vivstrUser, String vivstrPwd)
        {
            if (midInfo != null)
            {
                midInfo("Login [" + vivstrUser + "]  ", 2);
                midInfo("<authenticationMethod>",2);
                midInfo("<!--0: spac, 10: Active Directory  20: Novell eDirectory -->",2);
                midInfo(" <type>" + Convert.ToInt32(ieTipoAutenticacionUsua) + "</type>",2);
                midInfo(" <port>" + Convert.ToInt32(mivnumPort) + "</port>",2);
                midInfo(" <protocol>" + mivstrProtocol + "</protocol>", 2);
                midInfo(" <servers>", 2);
                for (Int32 vnumInd = 0; vnumInd < mcvstrDominios.Count; vnumInd++)
                {
                    String cvstrDominio = mcvstrDominios[vnumInd];
                    midInfo("  <server>", 2);
                    midInfo("   <ip>" + cvstrDominio + "</ip>", 2);
                    midInfo("  </server>", 2);
                }
                midInfo(" </servers>", 2);
                midInfo(" <dnUser>" + mivstrDnSPAC + "</dnUser>", 2);
                // The service password is never logged; only asterisks stand in its place.
                midInfo(" <pwdUser>" + "*******" + "</pwdUser>", 2);
                midInfo(" <searchContext>" + mivstrEntornoBusqueda + "</searchContext>",2);
                midInfo(" <attribute>" + ivstrAtributoAVerificar + "</attribute>", 2);
                midInfo(" <URL_IDM>" + mivstrUrlIDM + "</URL_IDM>", 2);
                midInfo("</authenticationMethod>",2);
            }
            switch (mieTipoAutenticacionUsua)
            {
                case eTipoAutenticacionUsua.ActiveDirectory:
                    return LoginConInfoAD(vivstrUser, vivstrPwd);
                case eTipoAutenticacionUsua.eDirectory:
                    return LoginConInfoEDir(vivstrUser, vivstrPwd);
                case eTipoAutenticacionUsua.REST:
                    return LoginConInfoREST(vivstrUser, vivstrPwd);
                default:
                    // Any type other than the three handled ones throws before a server is
                    // contacted.
                    throw new Exception("Not Supported!");
            }

        }

        /// <summary>
        /// POSTs the credentials as JSON to each server in turn. A server whose request stream
        /// cannot be opened or written is skipped; the first one that takes the body decides the
        /// result, true for a successful response and false for an error response.
        /// </summary>
        public Boolean LoginConInfoREST(String vivstrUser, String vivstrPwd)
        {
            if (midInfo != null)
            {
                midInfo("Usuario SPAC [" + mivstrDnSPAC + "] Validando (REST)", 2);
            }
            // Set before any request, so even a failed call leaves 32767 here.
            mivnroDiasHastaVencimientoPwd = 32767;
            StringBuilder sb = new StringBuilder();
            // The encoded password is kept in its own variable so the log can find and mask
            // exactly that text in the body.
            String lvstrPwdJson = System.Web.HttpUtility.JavaScriptStringEncode(vivstrPwd);
            
            sb.Append("{");
            sb.Append("\"user\":\"");
            sb.Append(System.Web.HttpUtility.JavaScriptStringEncode(vivstrUser));
            sb.Append("\",\"password\":\"");
            sb.Append(lvstrPwdJson);
            sb.Append("\",\"");
            // Turns the attribute into extra JSON members. Example: "app:X,role:Y" yields
            // {"user":"u","password":"p","app":"X","role":"Y"}. The attribute must not be null
            // here, and its values are inserted without escaping.
            sb.Append(ivstrAtributoAVerificar.Replace(":", "\":\"").Replace(",", "\",\""));
            sb.Append("\"}");
            
            if (string.IsNullOrEmpty(mivstrProtocol)) mivstrProtocol = "http";
            StringBuilder vcoSB = new StringBuilder();
            vcoSB.Append(mivstrProtocol.Trim());
            // "&dominio" marks where each server name goes in the URL template.
            vcoSB.Append("://&dominio");
            vcoSB.Append(":");
            vcoSB.Append(this.ivnumPort);
            vcoSB.Append(mivstrEntornoBusqueda.Trim());
            Boolean mblnIssueWithServers = false;
            Int32 vnumInd = 0;
            // An empty server list throws at once instead of reaching the final connection error.
            if (mcvstrDominios.Count == 0)
            {
                throw (new Exception("Sin Dominios para Validar Identidad."));
            }
            while (vnumInd < mcvstrDominios.Count)
            {
                String vstrUrl = vcoSB.ToString().Replace("&dominio", mcvstrDominios[vnumInd]);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(vstrUrl);

                request.ContentType = "application / json";
                request.Method = "POST";
                request.Accept = "application / json";
                // This assignment replaces the ContentType set a few lines above.
                request.ContentType = "application / json; charset =utf-8";
                byte[] byteArray = Encoding.GetEncoding("utf-8").GetBytes(sb.ToString());
                // Set the ContentLength property of the WebRequest.
                request.ContentLength = byteArray.Length;
                // Get the request stream.
                Stream dataStream = null;
                if (midInfo != null)
                {
                    midInfo("<Url>" + vstrUrl + "</Url>", 2);
                    midInfo("<ContentType>" + @"application / json; charset = utf - 8 " + "</ContentType>", 2);
                    // An empty password is logged as is, because Replace with an empty search
                    // string would throw.
                    midInfo("<requestBody>" + (String.IsNullOrEmpty(vivstrPwd) ? sb.ToString() : sb.ToString().Replace(lvstrPwdJson, "*******")) + "</requestBody>", 2);
                }
                // A server that can't be reached is skipped and the next one is tried.
                try
                {
                    dataStream = request.GetRequestStream();

                    // Write the data to the request stream.
                    dataStream.Write(byteArray, 0, byteArray.Length);

                    // Close the Stream object.
                    dataStream.Close();
                    // True here means the body was sent to this server, so its response settles
                    // the result.
                    mblnIssueWithServers = true;
                }
                catch (System.Net.WebException)
                {
                    // A send failure leaves the flag false, so the index advances to the next
                    // server.
                    mblnIssueWithServers = false;
                }

                if (mblnIssueWithServers)
                {
                    try
                    {
                        // HttpWebRequest throws WebException for error status codes, so reaching
                        // the using block means the server accepted the credentials; the body is
                        // only read when a handler exists to log it.
                        using (HttpWebResponse myHttpWebResponse = (HttpWebResponse)request.GetResponse())
                        {
                            if (midInfo != null)
                            {
                                StreamReader readStream = new StreamReader(myHttpWebResponse.GetResponseStream(), Encoding.GetEncoding("utf-8"));
                                midInfo("" + readStream.ReadToEnd() + "", 10);

                            }
                            return true;
                        }
                    }
                    catch (System.Net.WebException vexc)
                    {
                        if (midInfo != null)
                        {
                            midInfo(" Error en Validacion de Credenciales de Usuario:" + vexc.Message, 20);
                        }
                        // An error response ends the call with false; the remaining servers are
                        // not tried.
                        return false;
                    }
                }
                vnumInd++;

            }
            // Reached only when no server could be sent the body.
            throw (new Exception("Error de Conexion con Servicio de seguridad"));
        }

        /// <summary>
        /// Finds a server to bind to, either with the service account or with the user's own
        /// credentials, then, if an attribute is configured, finds the user entry, checks group
        /// membership, rebinds with the user's DN and password, and derives the days until
        /// accountExpires.
        /// </summary>
        public Boolean LoginConInfoAD(String vivstrUser, String vivstrPwd)
        {
            if (midInfo != null)
            {
                midInfo("Usuario SPAC [" + mivstrDnSPAC + "] Validando (AD)", 2);
            }
            if (midInfo != null) midInfo("Recuperando entrada de Directorio de Usuario SPAC", 10);
            DirectoryEntry vcoDirectory = null;
            // The protocol default is written back to the field and stays for later calls.
            if (String.IsNullOrEmpty(mivstrProtocol))
            {
                mivstrProtocol = "LDAP";
            }
            Boolean mblnEncontrado = false; 
            String vivstrDirControla = null;
            for (Int32 vnumInd = 0; vnumInd < mcvstrDominios.Count; vnumInd++)
            {
                vivstrDirControla = mcvstrDominios[vnumInd];
                if (midInfo != null) midInfo("Probando Binding a Directorio [" + vivstrDirControla + "][" + mivstrDnSPAC + "] .", 20);
                if (!String.IsNullOrEmpty(mivstrDnSPAC))
                {
                    // Service-account mode: the entry points at the server root with the service
                    // credentials and the authentication flags from ieAuthenticationType.
                    vcoDirectory = new DirectoryEntry(mivstrProtocol + "://" + vivstrDirControla, mivstrDnSPAC, mivcodPwdSPAC, ieAuthenticationType);
                    try
                    {
                        // The value is not used; reading Name is the step whose failure marks this
                        // server unusable and moves on to the next one.
                        String vivstrDir = vcoDirectory.Name;
                        if (midInfo != null) midInfo("Binding Listo [" + vcoDirectory.Name + "].", 23);
                        mblnEncontrado = true;
                        break;
                    }
                    catch (Exception e)
                    {
                        if (midInfo != null) midInfo("Error al intentar recuperar la conexion." + Environment.NewLine + e.ToString(), 25);
                        // The failed entry is disposed before the next server replaces it.
                        vcoDirectory.Dispose();
                    }
                }
                else
                {
                    String vstrUserAttribute;
                    // Example: search context "CORP" and user "jdoe" give the bind name
                    // "CORP\jdoe".
                    if (!String.IsNullOrEmpty(ivstrEntornoBusqueda)) vstrUserAttribute = ivstrEntornoBusqueda + "\\" + vivstrUser;
                    else vstrUserAttribute = vivstrUser;
                    if (midInfo != null) midInfo("Conectando Usuario [" + vstrUserAttribute + "].", 23);

                    var vcoDirectoryEntry = new DirectoryEntry("LDAP://" + vivstrDirControla, vstrUserAttribute, vivstrPwd);
                    try
                    {
                        // Reading NativeObject forces the bind, so wrong credentials or an
                        // unreachable server throw here and the catch moves on to the next server.
                        var obj = vcoDirectoryEntry.NativeObject;
                        var search = new DirectorySearcher(vcoDirectoryEntry);
                        // SAMAccountName is the AD logon name; the escaped user name keeps filter
                        // characters literal.
                        search.Filter = "(SAMAccountName=" + EscapeLdapFilter(vivstrUser) + ")";
                        search.PropertiesToLoad.Add("cn");
                        SearchResult result = search.FindOne();
                        if (result == null)
                        {
                            if (midInfo != null) midInfo("FALLA de conexion.", 23);
                            // A server that accepted the bind but does not find the user ends the
                            // login with false; the remaining servers are not tried.
                            return false;
                        }
                        if (midInfo != null) midInfo("Path de Usuario [" + result.Path + "]. Filter Attribute [" + (String)(result.Properties["cn"][0]) + "]", 23);
                        mblnEncontrado = true;
                        break;
                    }
                    catch (Exception e)
                    {
                        if (midInfo != null) midInfo("Error al intentar conectar AD." + Environment.NewLine + e.ToString(), 25);
                        // Any bind or search error tries the next server.
                        continue;
                    }
                }
            }
            
            // With no usable server the result is false whether or not a handler is attached.
            if(!mblnEncontrado){
                if (midInfo != null){
                    midInfo("Ningun directorio ACCESIBLE [" + string.Join("-", mcvstrDominios.ToArray()) + "]",27);
                return false;
                }
            else{
                 return false;
                }
            }
            
            // In user-bind mode vcoDirectory stays null, so this message only appears in
            // service-account mode.
            if(vcoDirectory!=null) if (midInfo != null) midInfo("Información Recuperada [" + vcoDirectory.Name + "].", 30);

            // Everything from here to the end needs a configured attribute; without it the method
            // returns true once a server was found, with the day count set to 32767.
            if (!String.IsNullOrEmpty(mivstrAtributoAVerificar))
            {
                DirectorySearcher search = new DirectorySearcher(vcoDirectory);
                // The format arguments place only the escaped user name into the filter. Example:
                // user "jdoe" gives "(cn=jdoe)".
                search.Filter = string.Format("(cn={1})", mivstrAtributoAVerificar, EscapeLdapFilter(vivstrUser));
                if (midInfo != null) midInfo("Buscando usuario con query ["+ search.Filter + "]", 35);

                SearchResultCollection searchResult = search.FindAll();

                // An ambiguous match is refused. With a handler it is logged and false is
                // returned; without one it throws, the same split the later checks follow.
                if (searchResult.Count > 1)
                {
                    System.Text.StringBuilder buffer = new System.Text.StringBuilder();
                    buffer.AppendFormat("cn='{0}'. Entries:", vivstrUser);

                    foreach (SearchResult sr in searchResult)
                    {
                        buffer.AppendLine(
                            sr.GetDirectoryEntry().Properties["DN"].Value.ToString()
                        );
                    }

                    if (midInfo != null)
                        midInfo("ERROR: Más de una Entrada retornada en LDAP query! [" + buffer.ToString() + "]", 38);
                    else
                        throw new MasDeUnaEntradaParaElUsuarioException(buffer.ToString());
                    return false;
                }

                if (searchResult.Count == 0)
                {
                    if (midInfo != null)
                    {
                        midInfo("La query no retorno un resultados." + Environment.NewLine, 40);
                    }
                    else
                        throw new SecurityException("Sin resultados para la consulta sobre el cn del usuario");
                    return false;
                }
                if (midInfo != null) midInfo("Entrada Retornada, recuperando DN de Usuario", 45);
                DirectoryEntry entry = searchResult[0].GetDirectoryEntry();
                if (entry == null)
                {
                    if (midInfo != null)
                        midInfo("La Entrada del directorio retornó Vacía." + Environment.NewLine, 49);
                    else
                        throw new SecurityException("La Entrada del directorio retornó Vacía.");
                    return false;
                }
                if (midInfo != null) midInfo("Entrada de Directorio Retornada [" + entry.Name + "]", 53);
                // Reads accountExpires as a 64-bit file time; it is logged now and converted to a
                // day count only after the password check.
                Int64 vnumDateTicks = LongFromLargeInteger(entry.Properties["accountExpires"].Value);
                if (midInfo != null) midInfo("Fecha Vencimiento Contraseña [" + vnumDateTicks + "]. Transformando a tipo DateTime.", 88);
                // The dump of every property and its values is written only when a handler exists,
                // and an error while dumping is logged instead of ending the login.
                if (midInfo != null)
                {
                    try
                    {

                        midInfo("Propiedades del Objeto:", 60);
                        foreach (String cstr in entry.Properties.PropertyNames)
                        {

                            String vivstr = String.Empty;
                            foreach (Object obj in entry.Properties[cstr]) vivstr += Convert.ToString(obj) + ";";
                            // Removes the final separator. Example: values "a" and "b" build
                            // "a;b;" and become "a;b".
                            if (vivstr.Length > 1) vivstr = vivstr.Substring(0, vivstr.Length - 1);
                            midInfo(" > " + cstr + ":" + vivstr, 65);

                        }
                    }
                    catch (Exception e)
                    {
                        midInfo("Error :" + e.ToString(), 70);
                    }
                }

                //
                //  Comprobación de que el usuario pertenece a un grupo
                //
                if (!String.IsNullOrEmpty(mivstrAtributoAVerificar))
                {
                    if (midInfo != null) midInfo("Validando Pertenencia a grupo [" + mivstrAtributoAVerificar + "]. ", 85);
                    Boolean mblnExiste = false;
                    // The user must list the configured attribute among its memberOf groups.
                    foreach (String vstrGroup in entry.Properties["memberOf"])
                    {
                        if (midInfo != null) midInfo("> " + vstrGroup, 85);
                        // The comparison ignores case and spaces. Example: "CN=App Users,OU=G"
                        // matches "cn=appusers,ou=g".
                        if (vstrGroup.ToUpper().Replace(" ", "") == mivstrAtributoAVerificar.ToUpper().Replace(" ", ""))
                        {
                            mblnExiste = true;
                            break;
                        }
                    }
                    if (!mblnExiste)
                    {
                        if (midInfo != null)
                        {
                            midInfo("La query no retorno un resultados." + Environment.NewLine, 40);
                        }
                        else
                            throw new SecurityException("Sin resultados para la consulta sobre pertenencia al grupo del usuario");
                        return false;
                    }
                }
                if (midInfo != null) midInfo("Recuperando  'dn'", 75);
                // The DN read here is what the password check binds with.
                System.DirectoryServices.PropertyValueCollection vcoDN = entry.Properties["distinguishedName"];
                if (vcoDN == null)
                {
                    if (midInfo != null)
                        midInfo("No se puede acceder a la propiedad 'dn'." + Environment.NewLine, 77);
                    else
                        throw new System.Security.SecurityException("No se puede acceder a la propiedad 'dn'");
                    return false;
                }
                if (midInfo != null) midInfo("PropertyValueCollection Retornada [" + vcoDN.Count + "]", 79);
                string vstrDn = vcoDN.Value.ToString();
                if (midInfo != null) midInfo("DN Recuperado. [" + vstrDn + "]", 80);
                // The search and the service-account entry are closed before the user's own bind.
                search.Dispose();
                search = null;
                entry.Close();
                vcoDirectory.Close();
                vcoDirectory = null;
                // Validar Contraseña
                if (midInfo != null) midInfo("Verificando Usuario y Contraseña utilizando DN recuperada.", 82);
                try
                {

                    // Binds as the user with the DN found above and the given password on the
                    // server where the loop stopped; forcing NativeObject makes the server check
                    // the password.
                    DirectoryEntry vcoDirectoryEntry = new DirectoryEntry("LDAP://" + vivstrDirControla, vstrDn, vivstrPwd, ieAuthenticationType);

                    Object obj = vcoDirectoryEntry.NativeObject;
                    vcoDirectoryEntry.Close();
                    vcoDirectoryEntry = null;
                }
                catch (DirectoryServicesCOMException)
                {
                    // A bind the directory rejects returns false without a log entry; any other
                    // error is logged first.
                    return false;
                }
                catch (Exception e)
                {
                    if (midInfo != null) midInfo("Error al intentar recuperar el Usuari/Pwd." + Environment.NewLine + e.ToString(), 90);
                    return false;
                }

                // In AD, accountExpires values of 0 and Int64.MaxValue mean the account never
                // expires, so only values between them are turned into a date.
                if (vnumDateTicks > 0 && vnumDateTicks < Int64.MaxValue)
                {
                    DateTime vtimVenc = DateTime.FromFileTime(vnumDateTicks);
                    if (midInfo != null) midInfo("Fecha Vencimiento Contraseña UTC [" + vtimVenc.ToString() + "]. Comparando con fecha UTC actual [" + DateTime.UtcNow + "].", 92);
                    vtimVenc = DateTime.SpecifyKind(vtimVenc, DateTimeKind.Utc);
                    TimeSpan vdifTPO = vtimVenc.Subtract(DateTime.UtcNow);
                    if (midInfo != null) midInfo("Diferencia entre Hoy y Vencimiento [" + vdifTPO.ToString() + "]. ", 96);
                    // TimeSpan.Days keeps whole days and drops the rest. Example: 10 days and 20
                    // hours left gives 10, and a date already passed gives a negative number.
                    this.mivnroDiasHastaVencimientoPwd = vdifTPO.Days;
                }
                else this.mivnroDiasHastaVencimientoPwd = 32767;
            }
            else
            {
                this.mivnroDiasHastaVencimientoPwd = 32767;
            }
            return true;
        }
        /// <summary>
        /// For each server, binds with the service account, searches the user under the search
        /// context and reads passwordExpirationTime; the first server where this works is kept. The
        /// same connection is then rebound with the user's DN and password, and the day count is
        /// taken from the expiry time.
        /// </summary>
        public Boolean LoginConInfoEDir(String vivstrUser, String vivstrPwd)
        {
            if (midInfo != null) midInfo("Usuario SPAC [" + mivstrDnSPAC + "]", 10);
            if (midInfo != null) midInfo("Recuperando entrada de Directorio de Usuario SPAC", 12);
            LdapConnection vcoConnection = null;
            Boolean mblnCnx = false;
            Boolean mblnConectado = false;
            String mvstrDn;
            String vstrPasswordExpirationDate;
            String mvstrDirControla = null;
            SearchResponse vcoLdapSearchResults = null;
            // Both flags are reset for every server so that a result from an earlier server cannot
            // carry over.
            for (Int32 mnumInd = 0; mnumInd < mcvstrDominios.Count; mnumInd++)
            {
                mblnConectado = false;
                mblnCnx = false;
                mvstrDirControla = mcvstrDominios[mnumInd];
                if (midInfo != null) midInfo(">Probando Binding a Directorio [" + mvstrDirControla + "] Sobre el Puerto [" + mivnumPort + "].", 15);
                LdapDirectoryIdentifier vcoId = new LdapDirectoryIdentifier(mvstrDirControla, mivnumPort);
                vcoConnection = new LdapConnection(vcoId);
                // Port 636 is the standard LDAPS port, so only that port turns on SSL.
                if (mivnumPort == 636) vcoConnection.SessionOptions.SecureSocketLayer = true;
                else vcoConnection.SessionOptions.SecureSocketLayer = false;

                // Basic authentication with the service account DN; Bind below sends it.
                vcoConnection.Credential = new NetworkCredential(mivstrDnSPAC, mivcodPwdSPAC);
                vcoConnection.AuthType = AuthType.Basic;

                try
                {
                    //Fase de bind 
                    vcoConnection.Bind();
                    mblnCnx = true;
                }
                catch (Exception e)
                {
                    if (midInfo != null) midInfo("Error al intentar recuperar la conexion." + Environment.NewLine + e.ToString(), 20);
                    vcoConnection.Dispose();
                }
                // Only a server that accepted the service bind is searched.
                if (mblnCnx)
                {
                    try
                    {

                        if (midInfo != null) midInfo("Información Recuperada [" + vcoConnection.Directory + "].", 27);
                        String vstrFilter;
                        // Example: with attribute "loginAllowed" and user "jdoe" the filter is
                        // "(&(loginAllowed=TRUE)(cn=jdoe))"; with an empty attribute it is
                        // "(cn=jdoe)".
                        if (String.IsNullOrEmpty(mivstrAtributoAVerificar)) vstrFilter = String.Format("(cn={1})", mivstrAtributoAVerificar, EscapeLdapFilter(vivstrUser));
                        else vstrFilter = String.Format("(&({0}=TRUE)(cn={1}))", mivstrAtributoAVerificar, EscapeLdapFilter(vivstrUser));

                        if (midInfo != null) midInfo("Buscando usuario en Entorno [" + mivstrEntornoBusqueda + "] con query [" + vstrFilter + "]." + Environment.NewLine+" > Construyendo Query.", 30);
                        // Searches the whole subtree under the search context and asks only for
                        // passwordExpirationTime; the DN comes with each entry anyway.
                        SearchRequest vcoLdapRequest = new SearchRequest(mivstrEntornoBusqueda, vstrFilter, System.DirectoryServices.Protocols.SearchScope.Subtree, "passwordExpirationTime");
                        if (midInfo != null) midInfo(" > Ejecutando Consulta.", 32);
                        vcoLdapSearchResults = (SearchResponse)vcoConnection.SendRequest(vcoLdapRequest);

                        // A server that answers the search but finds no entry ends the login with
                        // false; the remaining servers are not tried.
                        if (vcoLdapSearchResults.Entries.Count == 0)
                        {
                            if (midInfo != null)
                            {
                                midInfo("La consulta no retornó Valores.", 40);
                                return false;
                            }
                            else
                                return false;
                        }
                        mblnConectado = true;
                    }
                    catch (System.Exception e)
                    {
                        if (midInfo != null) midInfo("Error al intentar conectar." + Environment.NewLine + e.ToString(), 20);
                        // A search error disposes this connection and the loop moves on to the
                        // next server.
                        vcoConnection.Dispose();
                    }
                }
                else
                {
                    if (midInfo != null) midInfo("Directorio [" + mvstrDirControla + "] No Conectado.", 15);
                }
                if (mblnConectado)
                {
                    break;
                }
            }
            // With a handler the missing directory is logged and false is returned; without one
            // NoDirParaValidarUsuaException names all the servers that were tried.
            if (!mblnConectado)
            {
                if (midInfo != null)
                {
                    midInfo("Ningun directorio ACCESIBLE [" + string.Join("-", mcvstrDominios.ToArray()) + "]", 25);
                    return false;
                }
                else
                    throw new NoDirParaValidarUsuaException(string.Join("-", mcvstrDominios.ToArray()));
            }
            // Retrieve the distinguishedName and passwordExpirationTime.
            if (midInfo != null) midInfo(" > Determinando DN.", 50);
            var vcoEntry = vcoLdapSearchResults.Entries[0]; // Take the first if there are multiple results returned.

            // Get the distinguishedname
            mvstrDn = vcoEntry.DistinguishedName;
            if (midInfo != null) midInfo("DN Recuperado. [" + mvstrDn + "]", 54);
            // Get the Password Expiration Time
            var passwordExpirationTime = vcoEntry.Attributes["passwordExpirationTime"];
            // A missing expiry attribute fails the login when a handler exists; otherwise the date
            // stays null and is later replaced by one month from now.
            if (passwordExpirationTime == null)
            {

                if (midInfo != null)
                {
                    midInfo("No se obtuvo la fecha de Vencimiento de la Contraseña", 60);
                    return false;
                }
                else
                    vstrPasswordExpirationDate = null;
            }
            else
            {
                // An attribute with no values fails the login in the same logged-or-thrown way.
                if (passwordExpirationTime.Count == 0)
                {

                    if (midInfo != null)
                    {
                        midInfo("No se obtuvo la fecha de Vencimiento de la Contraseña (count==0)", 70);
                        return false;
                    }
                    else
                        throw new SecurityException("No se obtuvo la fecha de Vencimiento de la Contraseña (count==0)");
                }
                vstrPasswordExpirationDate = (string)passwordExpirationTime[0];
            }
                if (midInfo != null) midInfo("Fecha Vencimiento Contraseña [" + vstrPasswordExpirationDate + "].", 75);
            // Validar Contraseña
            if (midInfo != null) midInfo("Verificando Usuario y Contraseña utilizando DN recuperada.", 80);
            // The connection is reused for the user bind, so the service credentials are replaced
            // by the user's DN and password.
            vcoConnection.Credential = new NetworkCredential(mvstrDn, vivstrPwd);
            try
            {
                vcoConnection.Bind();
                if (midInfo != null) midInfo("Usuario Verificado!",90);
            }
            catch (Exception e)
            {
                if (midInfo != null) midInfo("Error al intentar recuperar el Usuari/Pwd." + Environment.NewLine + e.ToString(),0);
                // A rejected user bind returns false after logging.
                return false;
            }

            if (midInfo != null) midInfo("Desconectando Conexión LDAP", 95);

            vcoConnection.Dispose();
            DateTime timExp;
            // Without a stored expiry date the code assumes one month from the current time.
            if (vstrPasswordExpirationDate == null) timExp = DateTime.Now.AddMonths(1);
            else
                timExp = DateTime.ParseExact(vstrPasswordExpirationDate, "yyyyMMddHHmmssZ", System.Globalization.CultureInfo.InvariantCulture);

            if (midInfo != null) midInfo("Fecha Vencimiento Contraseña en formato DateTime [" + timExp.ToString() + "]. Comparando con fecha UTC actual [" + DateTime.UtcNow + "].", 97);
            TimeSpan vdifTPO = timExp.Subtract(DateTime.UtcNow);
            if (midInfo != null) midInfo("Diferencia entre Hoy y Vencimiento [" + vdifTPO.ToString() + "]. ", 99);
            // Whole days only, as in the AD path: 29 days and 23 hours left gives 29.
            this.mivnroDiasHastaVencimientoPwd = vdifTPO.Days;

            return true;
        }
    }
    #endregion "Class AuthenticationManager"
}
