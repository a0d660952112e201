/*
 * Holds the options an Excel export reads, such as title, comments, bold cells, writable columns,
 * password and per-row replica counts. It is a plain data holder with no validation and no
 * behavior of its own.
 */
using System.Collections.Generic;


namespace Selriro.ZalsaVik
{
public class XlsUtilOpciones
{
    /// <summary>
    /// Starts at -1, read as "no column selected"; the setter stores any value unchecked.
    /// </summary>
    private int mivnroColBlnFilaRoja = -1;
    public int ivnroColBlnFilaRoja { get { return mivnroColBlnFilaRoja; } set { mivnroColBlnFilaRoja = value; } }
    public bool ivblnUsarColorPattern { get; set; }
    public string ivstrTitulo { get; set; }
    public string ivobsAdicional { get; set; }
    public Dictionary<string, string> cvstrComments { get; set; }
    public Dictionary<string, object> coCustomValues { get; set; }
    public List<string> cvstrCeldasEnNegrita { get; set; }
    public Dictionary<string, string> cvcodInfoAdicional { get; set; }
    public List<int> cvnroColsReadWrite { get; set; }
    public string ivstrPwdProtection { get; set; }
    
    public bool ivblnColorDeTituloPorRS {get; set;}
    public short[] avnroReplicasPorFila { get; set; }
}
}
