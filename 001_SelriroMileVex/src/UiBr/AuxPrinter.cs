/*
 * Lists the local print queues and prints an XPS file to one of them, starting from the queue's
 * default print ticket. PrintXPS finds the queue by name and asks GetInputBinName for the
 * input-bin option at a given index, read from the printer's capabilities XML. It passes that
 * option to ModifyPrintTicket, which edits the ticket XML and rebuilds a PrintTicket from it.
 * GetBinNames calls GetInputBinName with rising indexes until it gets an empty name. Each call
 * opens its own LocalPrintServer, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows.Xps.Packaging;
using System.IO;
using System.Windows;
using System.Xml;

namespace Selriro.MileVex.UiBr
{
    public static class AuxPrinter
    {
        /// <summary>
        /// Builds a new list on every read by enumerating the queues of a fresh LocalPrintServer,
        /// keeping the order in which GetPrintQueues returns them.
        /// </summary>
        public static List<string> cvstrPrinterNames
        {
            get
            {
                List<String> lvstrPrinters = new List<string>();

                LocalPrintServer localPrintServer = new LocalPrintServer();
                PrintQueueCollection printQueuesOnLocalServer = localPrintServer.GetPrintQueues();

                foreach (PrintQueue printer in printQueuesOnLocalServer)
                {
                    lvstrPrinters.Add(printer.Name);
                }

                return lvstrPrinters;
            }
        }

        public static void PrintXPS(string vivstrXps, string vivnomPrinter, int vivnumBin, int vivnumCopias, PageMediaSizeName viePageMediaSizeName, PageOrientation viePageOrientation)
        {
            LocalPrintServer lclPrntSrv = new LocalPrintServer();

            PrintQueueCollection myPrintQueues = lclPrntSrv.GetPrintQueues();

            PrintQueue miPrintQueue = null;
            // Linear search by exact, case-sensitive name; the first match wins.
            foreach (PrintQueue pq in myPrintQueues)
            {
                if (pq.Name == vivnomPrinter)
                {
                    miPrintQueue = pq;
                    break;
                }
            }

            PrintTicket printTicket = miPrintQueue.DefaultPrintTicket;

            // A negative index keeps the default ticket's bin. An index of 0 or more selects that
            // option position; for example, 1 picks the second JobInputBin option, or the second
            // PageInputBin option when JobInputBin has fewer than two.
            if (vivnumBin >= 0)
            {
                string nameSpaceURI, elementURI;
                string value = GetInputBinName(miPrintQueue.Name, vivnumBin, out nameSpaceURI, out elementURI);
                printTicket = ModifyPrintTicket(printTicket, elementURI, value, nameSpaceURI);
            }

            // These settings are applied after the bin change because ModifyPrintTicket returns a
            // new ticket rebuilt from XML.
            printTicket.PageMediaSize = new PageMediaSize(viePageMediaSizeName);
            printTicket.CopyCount = vivnumCopias;
            printTicket.PageOrientation = viePageOrientation;

            // The file is opened read-write, and the using block disposes the package once the
            // writer has sent its fixed document sequence with the ticket.
            using (var xpsDocument = new XpsDocument(vivstrXps, FileAccess.ReadWrite))
            {
                var xpsDocumentWriter = PrintQueue.CreateXpsDocumentWriter(miPrintQueue);
                xpsDocumentWriter.Write(xpsDocument.GetFixedDocumentSequence(), printTicket);
            }
        }

        public static List<string> GetBinNames(string vivnomPrinter)
        {
            List<string> lvstrRetorno = new List<string>();

            int index = 0;

            while (true)
            {
                string nameSpaceURI, elementURI;

                // Worked case: with 2 JobInputBin options and 4 PageInputBin options, indexes 0-1
                // come from JobInputBin, 2-3 from PageInputBin, and index 4 returns empty and ends
                // the loop.
                string strValue = GetInputBinName(vivnomPrinter, index, out nameSpaceURI, out elementURI);

                if (string.IsNullOrEmpty(strValue))
                    break;
                else
                    lvstrRetorno.Add(strValue);

                index++;
            }

            return lvstrRetorno;
        }

        public static string GetInputBinName(string printerName, int binIndex, out string nameSpaceURI, out string elementURI)
        {
            string name = string.Empty;

            LocalPrintServer localPrintServer = new LocalPrintServer();

            PrintQueue miPrintQueue = localPrintServer.GetPrintQueue(printerName);

            MemoryStream colaDeImpresion = miPrintQueue.GetPrintCapabilitiesAsXml();

            XmlDocument xmlPrinter = new XmlDocument();
            xmlPrinter.Load(colaDeImpresion);

            XmlNamespaceManager manager = new XmlNamespaceManager(xmlPrinter.NameTable);
            // Registers the root element's prefix with its namespace so the XPath below can use
            // psf:, which it can only do when the capabilities root uses that prefix.
            manager.AddNamespace(xmlPrinter.DocumentElement.Prefix, xmlPrinter.DocumentElement.NamespaceURI);

            // The namespace is taken from the second child node of the document.
            nameSpaceURI = xmlPrinter.ChildNodes[1].GetNamespaceOfPrefix("ns0000"); //from prefix to save back  xml ticket,if unknown how to find it hard coded

            elementURI = "psk:JobInputBin";
            
            // The Option elements of the JobInputBin feature, in document order; binIndex picks
            // one of them.
            XmlNodeList nodeList = xmlPrinter.SelectNodes("//psf:Feature[@name='psk:JobInputBin']/psf:Option", manager);
            if (nodeList.Count > binIndex)
            {
                name = nodeList[binIndex].Attributes["name"].Value;
            }
            else
            {
                // This fallback runs when JobInputBin has no option at binIndex. elementURI
                // changes with it so that the later ticket edit targets the same feature the name
                // came from.
                elementURI = "psk:PageInputBin"; //HP printers
                nodeList = xmlPrinter.SelectNodes("//psf:Feature[@name='psk:PageInputBin']/psf:Option", manager);
                if (nodeList.Count > binIndex)
                {
                    name = nodeList[binIndex].Attributes["name"].Value;
                }
            }
            // Empty when neither feature has an option at binIndex.
            return name;
        }

        public static PrintTicket ModifyPrintTicket(PrintTicket ticket, string featureName, string newValue, string nameSpaceURI)
        {
            if (ticket == null)
            {
                throw new ArgumentNullException("ticket");
            }

            XmlDocument xmlTicket = new XmlDocument();
            xmlTicket.Load(ticket.GetXmlStream());

            XmlNamespaceManager manager = new XmlNamespaceManager(xmlTicket.NameTable);
            manager.AddNamespace(xmlTicket.DocumentElement.Prefix, xmlTicket.DocumentElement.NamespaceURI);

            // featureName is inserted as is; for example, psk:JobInputBin gives
            // //psf:Feature[@name='psk:JobInputBin']/psf:Option. Only the first matching Option is
            // changed.
            string xpath = string.Format("//psf:Feature[@name='{0}']/psf:Option", featureName);
            XmlNode node = xmlTicket.SelectSingleNode(xpath, manager);

            // If the ticket lacks the feature, the ticket is rebuilt from its XML unchanged.
            if (node != null)
            {
                // An option name with the ns0000 prefix needs that prefix declared on the ticket
                // root; without it the new name would use a prefix the ticket does not define.
                if (newValue.StartsWith("ns0000"))
                {
                    XmlAttribute att = xmlTicket.CreateAttribute("xmlns:ns0000");
                    att.Value = nameSpaceURI;
                    xmlTicket.DocumentElement.Attributes.Append(att);
                }
                node.Attributes["name"].Value = newValue;
            }
            MemoryStream stream = new MemoryStream();
            xmlTicket.Save(stream);
            // Rewinds the stream so the PrintTicket constructor reads the XML from the start.
            stream.Position = 0;
            PrintTicket modified = new PrintTicket(stream);
            return modified;
        }
    }
}
