/*
 * Builds a zip of mail templates in a temporary file and checks how EMailHtml.ProcesarZipHtml
 * picks the template closest to the requested languages, fills %key% placeholders, and turns the
 * files and images it uses into attachments. The constructor writes the zip before each test. Each
 * test gets the extraction folder back through the out argument into mivstrTmp. Dispose then
 * deletes both the zip and that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Selriro.MileVex.UiBr;
using Xunit;

namespace Selriro.Tests.MileVex
{
    public class EMailHtmlTests : IDisposable
    {
        /// <summary>
        /// Path.GetTempFileName creates an empty file. The constructor deletes it because
        /// ZipFile.Open in Create mode opens with FileMode.CreateNew and would throw on an existing
        /// file.
        /// </summary>
        private readonly string mivstrZip = Path.GetTempFileName();
        /// <summary>
        /// Stays null if ProcesarZipHtml never returned, so Dispose only removes a folder that was
        /// actually handed back.
        /// </summary>
        private string mivstrTmp;

        public EMailHtmlTests()
        {
            File.Delete(mivstrZip);
            using (ZipArchive lioZip = ZipFile.Open(mivstrZip, ZipArchiveMode.Create))
            {
                // The "_es_" entries are the Spanish variants of the plain files. The Spanish body
                // refers to the same image once with a forward slash and once with a backslash.
                foreach (var lkv in new Dictionary<string, string>
                {
                    { "mail.htm", "Hello %nom%" },
                    { "_es_mail.htm", "Hola %nom% <img src=\"img/logo.png\"> <img src=\"img\\logo.png\">" },
                    { "_es_subject.txt", "Aviso %nom%" },
                    { "_es_info.txt", "es" },
                    { "info.txt", "-" },
                    { "img/logo.png", "png" },
                })
                    using (var lsw = new StreamWriter(lioZip.CreateEntry(lkv.Key).Open())) lsw.Write(lkv.Value);
            }
        }

        public void Dispose()
        {
            File.Delete(mivstrZip);
            if (mivstrTmp != null) Directory.Delete(mivstrTmp, true);
        }

        [Fact]
        public void TemplateOfTheClosestLanguageFillsKeysAndImages()
        {
            Dictionary<string, string> lcoAdjs;
            string lvstrSubject;
            string lvstrHtml = EMailHtml.ProcesarZipHtml(mivstrZip, new Dictionary<string, string> { { "nom", "Ana" + Environment.NewLine + "B" } },
                out lcoAdjs, out lvstrSubject, out mivstrTmp, "es-ar", "en");

            // The newline in the value becomes <BR/> in the HTML body. Both spellings of the image
            // path collapse to the single content id "|1".
            Assert.Equal("Hola Ana<BR/>B <img src=\"cid:|1\"> <img src=\"cid:|1\">", lvstrHtml);
            // The subject keeps the raw newline, unlike the HTML body.
            Assert.Equal("Aviso Ana" + Environment.NewLine + "B", lvstrSubject);
            // Attachments keep this order: the info file first, then images keyed by content id.
            Assert.Equal(new[] { "info.txt", "|1" }, new List<string>(lcoAdjs.Keys).ToArray());
            // The info.txt attachment is read from "_es_info.txt", so the language file replaces
            // the plain one.
            Assert.Equal("es", File.ReadAllText(lcoAdjs["info.txt"]));
            Assert.Equal(Path.Combine(mivstrTmp, "img", "logo.png"), lcoAdjs["|1"]);
        }

        [Fact]
        public void UnknownLanguagesFallBackToThePlainTemplateAndDefaultSubject()
        {
            Dictionary<string, string> lcoAdjs;
            string lvstrSubject;
            Assert.Equal("Hello Ana", EMailHtml.ProcesarZipHtml(mivstrZip, new Dictionary<string, string> { { "nom", "Ana" } },
                out lcoAdjs, out lvstrSubject, out mivstrTmp, "fr", "de"));
            // The zip has no subject file without a language prefix, so the fixed default subject
            // is used.
            Assert.Equal("SPAC Mail", lvstrSubject);
            // The plain body has no images, so only the info file is attached.
            Assert.Equal(new[] { "info.txt" }, new List<string>(lcoAdjs.Keys).ToArray());
        }
    }
}
