/*
 * Wraps a piece of text as a drawable shape and supplies static helpers that choose line breaks
 * and a font size so text fits a box. The helpers measure strings with WPF FormattedText under the
 * invariant culture. ivvalSizeToFit shrinks the size in a loop, the two fixed-dimension methods
 * scale it once from one measurement, and ivstrWrapped feeds PerformWrap, BestBreak and Cleanse,
 * which share a lazily filled table of breakable characters and their weights. An instance keeps a
 * FormattedText with its origin, typeface, size, brush, alignment and rotation, and draws that
 * text to a WPF DrawingContext, a GDI+ Graphics, a Siberix ICanvas or SVG elements through an
 * XmlWriter. Each renderer and hit test starts from the origin and lifts it by half the text
 * height when the vertical origin alignment is Center.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Siberix.Report;
using Siberix.Graphics;
using DrawingGraphics = System.Drawing.Graphics;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using Rect = System.Windows.Rect;
using TextAlignment = System.Windows.TextAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using StringFormat = System.Drawing.StringFormat;
using StringAlignment = System.Drawing.StringAlignment;
using System.Xml;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;

namespace Selriro.ZalsaVik.Graphics.Shapes
{
    /// <summary>
    /// class for a DrText
    ///</summary>
    public class DrText : CyladorShape
    {
        //*********************************************************************
        // PUBLIC STATIC METHODS
        //*********************************************************************
        private static Hashtable savchrBreakable;

        /// <summary>
        /// Anchor that every renderer and both hit tests start from; the origin alignment fields
        /// decide how the text box is placed around it.
        /// </summary>
        public Point ioPointOrigen;
        /// <summary>
        /// Converted to a GDI+ or Siberix font at draw time together with ivvalSize; the WPF
        /// renderer and the hit tests use ioFormattedText instead, so changing this field alone
        /// affects only the GDI+ and canvas output.
        /// </summary>
        public Typeface ioFont;
        /// <summary>
        /// The GDI+, canvas and SVG renderers read this field rather than the FormattedText's own
        /// alignment and map it to their own alignment settings.
        /// </summary>
        public TextAlignment ioTextAlignment;

        /// <summary>
        /// Retrieves the size of the area
        /// </summary>
        /// <param name="vivstr">the string in question</param>
        /// <param name="vieAlignment">the alignment of the text</param>
        /// <param name="vioTypeFace">the typeface to use to measure the string</param>
        /// <param name="vivvalFontSize">the font size to use to measure the string</param>
        /// <returns>the area taken by the string</returns>
        public static System.Windows.Rect ioRectTexto(string vivstr, TextAlignment vieAlignment, Typeface vioTypeFace, double vivvalFontSize)
        {
            // Measures at the given size with the invariant culture and left-to-right flow; the
            // box always starts at (0,0), so callers get only the extent.
            FormattedText preparedText = new FormattedText(
                                      vivstr,
                                      CultureInfo.InvariantCulture,
                                      FlowDirection.LeftToRight,
                                      vioTypeFace,
                                      vivvalFontSize,
                                      null); // No brush needed for sizing

            preparedText.TextAlignment = vieAlignment;
            return new System.Windows.Rect(0, 0, preparedText.Width, preparedText.Height);
        }
        public static Tuple<double, string> ivvalSizeToFit(string vivstrTextToWrap, Typeface vioTypeFace, double vivvalFontSize, double vivvalWidth, double vivvalHeight, bool vivblnAutoTextoLineBreak)
        {
            // Any dimension or font size below 0.0001, or a null or empty string, returns the
            // inputs unchanged without measuring, since the height/width division and the shrink
            // loop below need positive extents.
            if (vivvalWidth < 0.0001 || vivvalHeight < 0.0001 || vivvalFontSize < 0.0001 || string.IsNullOrEmpty(vivstrTextToWrap))
                return new Tuple<double, string>(vivvalFontSize, vivstrTextToWrap);
            string lvstrTxt;
            // When the flag is set the caller's own line breaks are kept; otherwise ivstrWrapped
            // strips them and re-breaks the text so the block's height/width ratio approaches the
            // box's, e.g. a box 200 wide and 50 high asks for 0.25.
            if (vivblnAutoTextoLineBreak)
            {
                lvstrTxt = vivstrTextToWrap;
            }
            else
            {
                lvstrTxt = ivstrWrapped(vivstrTextToWrap, vioTypeFace, vivvalFontSize, vivvalHeight / vivvalWidth);
            }
            // workout if we need to squish it
            double lvvalFSCalibrated = vivvalFontSize;
            bool lvblnRunLoop = true;
            // Re-measures after every shrink instead of trusting a single scale step, and stops
            // once the measured text is no wider and no taller than the box.
            while (lvblnRunLoop)
            {
                Rect preparedSize = DrText.ioRectTexto(lvstrTxt, TextAlignment.Left, vioTypeFace, lvvalFSCalibrated);

                // Takes the stronger of the two needed reductions. Example: box 100 x 40, text
                // measured 200 x 30 at size 12: the width ratio is 0.5 and the height fits, so the
                // size becomes 6 and the loop measures again.
                double lvvalshrinkRatio = 1;
                if (preparedSize.Width > vivvalWidth)
                {
                    lvvalshrinkRatio = Math.Min(lvvalshrinkRatio, vivvalWidth / preparedSize.Width);
                }
                if (preparedSize.Height > vivvalHeight)
                {
                    lvvalshrinkRatio = Math.Min(lvvalshrinkRatio, vivvalHeight / preparedSize.Height);
                }
                if (lvvalshrinkRatio < 1)
                {
                    lvvalFSCalibrated = lvvalFSCalibrated * lvvalshrinkRatio;
                }
                else
                {
                    lvblnRunLoop = false;
                }
            }
            Tuple<double, string> lvtplResult = new Tuple<double, string>(lvvalFSCalibrated, lvstrTxt);
            return lvtplResult;
        }


        public static Tuple<double, string> ivstrWrappedToFixedWidth(string vivstrTextToWrap, Typeface vioTypeFace, double vivvalFontSize, double vivvalWidth, bool vivblnAutoTextoLineBreak)
        {
            // Null, empty or whitespace-only text comes back with the original size and without
            // any measurement.
            if (String.IsNullOrWhiteSpace(vivstrTextToWrap))
                return new Tuple<double, string>(vivvalFontSize, vivstrTextToWrap);
            // Fills the shared table on first use; each of the three methods that reach Cleanse
            // does this first, because Cleanse enumerates the table's keys. The numbers are the
            // weights BestBreak divides by distance, so a period outranks a semicolon, a comma or
            // a space.
            if (savchrBreakable == null)
            {
                savchrBreakable = new Hashtable();
                savchrBreakable[' '] = 10;
                savchrBreakable[','] = 20;
                savchrBreakable[';'] = 30;
                savchrBreakable['.'] = 40;
            }


            string reply;
            Tuple<double, string> lvtplSizeToFit = null;
            double lvvalFSCalibrated = vivvalFontSize;
            // With the flag set, words are laid out greedily line by line; without it the text
            // keeps its lines and only the size is scaled.
            if (vivblnAutoTextoLineBreak)
            {
                string text = Cleanse(vivstrTextToWrap);

                /*
                  A. recorro TODA la frase y la misuro, individualmente cada palabra quien debe 
                     setear el nuevo font size que rompe la banda si hay al menos un elemento que la rompe
            */

                var words = text.Split(' ');

                int currentWord = 0;
                int wordsInLine = 0;
                StringBuilder builder = new StringBuilder();
                string actual = "";

                // Each pass either places a word or closes a line; the word index advances only
                // when a word is placed, so a word that overflows a partly filled line is retried
                // on a fresh one, and a lone oversized word is always consumed.
                while (currentWord < words.Length)
                {
                    // Measures the line as it would be with the next word added; the first word of
                    // a line is tested without a leading space.
                    string testpalabra = actual + ((wordsInLine > 0) ? " " : "") + words[currentWord];

                    // Measurement always uses the caller's size, not the reduced one, so line
                    // choices are made as if nothing had shrunk.
                    double linewidth = ivvalWidthDeText(testpalabra, vioTypeFace, vivvalFontSize);

                    if (linewidth > vivvalWidth)
                    {
                        // A lone word wider than the box cannot be split, so it gets its own line
                        // and the size is scaled to fit it. Example: width 100, size 10, word
                        // measuring 150 gives 10 * 100 / 150 ≈ 6.67; the smallest such value over
                        // all words is kept.
                        if (wordsInLine == 0)
                        {
                            // if this is the first word of the line, put it on its own line
                            double newFFFs = ((vivvalFontSize * vivvalWidth) / linewidth);
                            if (newFFFs < lvvalFSCalibrated)
                                lvvalFSCalibrated = newFFFs;
                            builder.AppendLine(words[currentWord]);
                            currentWord++;
                        }
                        else
                        {
                            // flush the existing line
                            builder.AppendLine(actual);
                            // Resetting the line without advancing currentWord sends the
                            // overflowing word back through the loop as the first word of the next
                            // line.
                            actual = "";
                            wordsInLine = 0;
                        }
                    }
                    else
                    {
                        actual = actual + " " + words[currentWord];
                        wordsInLine++;
                        currentWord++;
                    }
                }

                // Flush the remainer
                if (!string.IsNullOrEmpty(actual))
                    builder.Append(actual);

                // Lines are separated by AppendLine's newline; the last line is appended without
                // one.
                reply = builder.ToString();
            }
            else
            {
                // Scales the whole string by width alone, and the size only ever goes down.
                // Example: width 100, size 10, measured 125 gives 8; measured 80 would give 12.5,
                // which is not taken. A zero measured width makes the quotient infinite, so the
                // size stays.
                double linewidth = ivvalWidthDeText(vivstrTextToWrap, vioTypeFace, vivvalFontSize);
                double newFFFs = ((vivvalFontSize * vivvalWidth) / linewidth);
                if (newFFFs < lvvalFSCalibrated)
                    lvvalFSCalibrated = newFFFs;
                reply = vivstrTextToWrap;
            }
            lvtplSizeToFit = new Tuple<double, string>(lvvalFSCalibrated, reply);
            return lvtplSizeToFit;
        }

        public static Tuple<double, string> ivstrWrappedToFixedHeight(string vivstrTextToWrap, Typeface vioTypeFace, double vivvalFontSize, double vivvalHeight, bool vivblnAutoTextoLineBreak)
        {
            if (String.IsNullOrWhiteSpace(vivstrTextToWrap))
                return new Tuple<double, string>(vivvalFontSize, vivstrTextToWrap);
            if (savchrBreakable == null)
            {
                savchrBreakable = new Hashtable();
                savchrBreakable[' '] = 10;
                savchrBreakable[','] = 20;
                savchrBreakable[';'] = 30;
                savchrBreakable['.'] = 40;
            }


            double lvvalFSCalibrated = vivvalFontSize;
            // With the flag set, the line count comes from the height, taking each line to be one
            // font size tall; without it a single height measurement scales the size.
            if (vivblnAutoTextoLineBreak)
            {
                string text = Cleanse(vivstrTextToWrap);

                Tuple<double, string> lvtplSizeToFit = null;

                // prima vediamo quante righe mi serviranno,prendo fattore altezza usata  e calcolo
                int lvinteRanges = Convert.ToInt32(Math.Floor(vivvalHeight / vivvalFontSize));
                // The line count is the floor of height over size, e.g. height 35 at size 10 gives
                // 3. Zero means the box is shorter than one line; the formula then reduces to the
                // height itself, so a box 8 high at size 10 yields size 8 with the cleansed text
                // on one line.
                if (lvinteRanges == 0)
                {
                    double newFFFs = ((vivvalFontSize * vivvalHeight) / (vivvalFontSize));
                    if (newFFFs < lvvalFSCalibrated)
                        lvvalFSCalibrated = newFFFs;
                    lvtplSizeToFit = new Tuple<double, string>(lvvalFSCalibrated, text);
                }
                else if (lvinteRanges == 1)
                {
                    // Exactly one line fits, so the cleansed text, with its newlines already
                    // turned into spaces, is returned on one line at the original size.
                    lvtplSizeToFit = new Tuple<double, string>(lvvalFSCalibrated, text);
                }
                else
                {
                    // calculate the characters per line
                    int lvintChars = text.Length / lvinteRanges;
                    // The target characters per line is the integer length divided by the line
                    // count: 40 characters over 3 lines gives 13.
                    StringBuilder lvioReply = new StringBuilder();
                    StringBuilder lvioTag = new StringBuilder(lvintChars + 5);
                    int lvintTo = 0;
                    // lvintTo is where the current line starts and lvintCumul the position from
                    // which the next space is sought; lvintCumul is capped at the text length.
                    int lvintCumul = Math.Min(lvintChars, text.Length);
                    while (lvintTo < text.Length)
                    {
                        
                        int i;
                        // Scans forward from the target to the first space, so a line runs past
                        // the target rather than cutting a word; with no space left, the rest of
                        // the text becomes the last line.
                        for (i = lvintCumul; i < text.Length; i++)
                        {
                            if (text[i] == ' ')
                            {
                                break;
                            }
                        }
                        lvioReply.AppendLine(text.Substring(lvintTo, i - lvintTo));
                        // Skips the space that ended the line, so it appears on neither line; when
                        // i reached the text length this ends the loop.
                        lvintTo = i + 1;
                        lvintCumul =  Math.Min(lvintTo + lvintChars, text.Length);
                    }
                    // Drops the carriage return and line feed that AppendLine left after the final
                    // line; the loop always appends at least one line, because the text is not
                    // blank.
                    lvioReply.Remove(lvioReply.Length-2, 2);
                    lvtplSizeToFit = new Tuple<double, string>(lvvalFSCalibrated, lvioReply.ToString());
                }
                return lvtplSizeToFit;
            }
            else
            {
                // Scales by height alone from one measurement: a height of 30 with text measuring
                // 40 at size 12 gives 9, and the size is never raised.
                double lvvalFFP = ivvalHeightDeText(vivstrTextToWrap, vioTypeFace, vivvalFontSize);
                double newFFFs = ((vivvalFontSize * vivvalHeight) / lvvalFFP);
                if (newFFFs < lvvalFSCalibrated)
                    lvvalFSCalibrated = newFFFs;
                var lvtplSizeToFit = new Tuple<double, string>(lvvalFSCalibrated, vivstrTextToWrap);
                return lvtplSizeToFit;
            }
        }

        /// <summary>
        /// Width of the string at the given size, measured with the invariant culture like the
        /// other helpers so results do not vary by thread culture.
        /// </summary>
        private static double ivvalWidthDeText(string vivstr, Typeface vioTypeFace, double vivvalFontSize)
        {
            
            FormattedText preparedText = new FormattedText(
                                      vivstr,
                                      CultureInfo.InvariantCulture,
                                      FlowDirection.LeftToRight,
                                      vioTypeFace,
                                      vivvalFontSize,
                                      null); // No brush needed for sizing

            return preparedText.Width;
        }
        /// <summary>
        /// Height of the laid-out text at the given size, from the top of its first line to the
        /// bottom of its last.
        /// </summary>
        private static double ivvalHeightDeText(string vivstr, Typeface vioTypeFace, double vivvalFontSize)
        {

            FormattedText preparedText = new FormattedText(
                                      vivstr,
                                      CultureInfo.InvariantCulture,
                                      FlowDirection.LeftToRight,
                                      vioTypeFace,
                                      vivvalFontSize,
                                      null); // No brush needed for sizing

            return preparedText.Height;
        }
        /// <summary>
        /// Returns the text re-broken into lines whose overall shape approaches the requested
        /// height/width ratio. Only Environment.NewLine sequences are removed first; texts of five
        /// characters or fewer come back with just that removal, and a zero measured width returns
        /// the joined text unbroken.
        /// </summary>
        public static string ivstrWrapped(string vivstrTextToWrap, Typeface vioTypeFace, double vivvalFontSize, 
                                            double vivvalTargetHeightToWidthRatio)
        {
            // remove any newlines
            string lvstrTxt = vivstrTextToWrap.Replace(Environment.NewLine, "");
            // if it's short, don't touch it
            if (lvstrTxt.Length <= 5)
                return lvstrTxt;

            // measure the height/width ratio of the specified text. 
            // NB: it's easier to work with height/width because it
            // varies from 0-infinity and the ideal (for screens) is 0.625 for 16:10
            FormattedText preparedText = new FormattedText(
                                       lvstrTxt,
                                       CultureInfo.InvariantCulture,
                                       FlowDirection.LeftToRight,
                                       vioTypeFace,
                                       vivvalFontSize,
                                       null); // No brush needed for sizing


            if (preparedText.Width == 0)
                return lvstrTxt;
            // get expected dims
            double lvfltFontPageHeightToWidthRatio = (preparedText.Height
                                                   / (preparedText.Width / lvstrTxt.Length));
            // The font ratio is line height over average character width: height 16 and width 200
            // for 25 characters give 16 / 8 = 2. The original text is passed on, and PerformWrap
            // cleanses it itself.
            return PerformWrap(vivstrTextToWrap, vivvalTargetHeightToWidthRatio, lvfltFontPageHeightToWidthRatio);
        }
        //--------------------------------------------------------------------
        // performs the actual calculation; seperate sub to make things tidier
        //--------------------------------------------------------------------
        private static string PerformWrap(string text, double targetRatio, double fontRatio)
        {
            // Same lazy fill as in the fixed-dimension methods, needed here before Cleanse runs.
            if (savchrBreakable == null)
            {
                savchrBreakable = new Hashtable();
                savchrBreakable[' '] = 10;
                savchrBreakable[','] = 20;
                savchrBreakable[';'] = 30;
                savchrBreakable['.'] = 40;
            }
            // string we'll be sending back
            string wtext = "";

            // remove all newlines; we're going to put new newlines in as we parse
            text = Cleanse(text);

            // number of lines that brings the wrapped block close to the target height/width ratio
            int linelength = (int)Math.Sqrt((targetRatio * text.Length) / fontRatio);

            // there is always at least one line
            if (linelength == 0) linelength = 1;

            // figure out how many chars will fit in each line
            int expectedchars = text.Length / linelength;
            // The line count n comes from the block shape: n lines of L / n characters are n * h
            // tall and (L / n) * w wide, a ratio of n² * fontRatio / L, so n = sqrt(targetRatio *
            // L / fontRatio). Example: ratio 0.5, 100 characters and font ratio 2 give 5 lines of
            // 20 characters. expectedfromnow is the position where the next break is aimed.
            int expectedfromnow = expectedchars;
            int from = 0;
            int breakpos = 0;
            int i;
            // Places linelength - 1 breaks, the last line being whatever follows the final break;
            // from is the start of the line being cut and breakpos its end.
            for (i = 0; i < linelength - 1; i++)
            {
                // move to the end of the line
                from = breakpos;
                // look for a good breakpos
                breakpos = BestBreak(text, expectedfromnow, expectedchars);
                // if we've found one, use it
                if (breakpos > -1)
                {
                    // cut the line there and start a new one
                    wtext = wtext + text.Substring(from, breakpos - from).Trim() + Environment.NewLine;
                    // move the expected pos along
                    expectedfromnow = breakpos + expectedchars;
                }
                else
                {
                    // With no breakable character in range, the cut is placed one line width
                    // beyond the aimed position, in the middle of a word if need be.
                    breakpos = expectedfromnow + expectedchars;
                    
                    // When the forced cut would reach past the end, the remainder becomes this
                    // line and breakpos moves to the text's length.
                    if (breakpos < text.Length)
                    {
                        wtext += text.Substring(from, breakpos - from).Trim() + Environment.NewLine;
                        expectedfromnow = breakpos + expectedchars;
                    }
                    else
                    {
                        wtext += text.Substring(from).Trim();
                        breakpos = text.Length;
                    }
                }
            }
            // The final line is everything after the last break, appended without Trim.
            wtext += text.Substring(breakpos);
            return wtext;
        }
        //--------------------------------------------------------------------
        // replaces newlines with spaces, and excesses of breakable chars with just one of them
        //--------------------------------------------------------------------
        private static string Cleanse(string text)
        {
            // remove any rogue newlines, carriage returns included
            text = text.Replace('\r', ' ').Replace('\n', ' ');
            // clean excesses of breakable characters
            string ss, s;
            // Collapses runs of each breakable character in turn, replacing doubled pairs until
            // none remain: three spaces become two, then one.
            foreach (char c in savchrBreakable.Keys)
            {
                ss = new string(c, 2);
                s = new string(c, 1);
                while (text.IndexOf(ss) != -1) 
                    text = text.Replace(ss, s);
            }
            return text;
        }
        //--------------------------------------------------------------------
        // finds the best breakpos near a start
        //--------------------------------------------------------------------
        private static int BestBreak(string text, int start, int radius)
        {
            // keep a note of where the breakpos is
            int breakpos = start;
            // keep a note of the best ranking so far
            double best = 0;
            // keep a note of the current break
            double brk;
            // keep track of wether or not we're breakable at all
            bool breakable = false;
            // find the breakable limits
            radius = Math.Min(Math.Min(start + radius, text.Length - 1) - start,
                    start - Math.Max((int)start - radius, 0));
            // scan from here to the breakable limit
            for (int i = start - radius; i <= start + radius; i++)
            {
                // Characters missing from the table give null and are skipped. The scan stays
                // inside the text because radius was first cut to the smaller of the room before
                // start and the room up to the last index: start 3 with radius 20 scans only 0 to
                // 6.
                object o = savchrBreakable[text[i]];
                if (o == null)
                {
                    continue;
                }
                else
                {
                    // A breakable character scores its weight over its distance from start, and
                    // the highest score wins, with the earlier position kept on ties. A space 2
                    // away scores 5 and a period 5 away scores 8, so the period wins; a breakable
                    // character exactly at start divides by zero in double arithmetic, scores
                    // infinity and always wins.
                    breakable = true;
                    // find out how far away from the start we are
                    brk = (double)(int)o / Math.Abs(start - i);
                    // if we're breakable much better here than at the last pos, that's our new one
                    if (brk > best)
                    {
                        breakpos = i;
                        best = brk;
                    }
                }
            }
            // based on what we've found, return the breakpos
            if (breakable)
                return Math.Min(breakpos + 1, text.Length - 1);
            // A found break points one past the chosen character, capped at the last index, so
            // that character ends the earlier line; -1 tells PerformWrap that nothing in range can
            // break.
            return -1;
        }

        /// <summary>
        /// Supplies the SVG class and id written by the XmlWriter renderer; when it is null,
        /// neither attribute is written.
        /// </summary>
        public override ICyladorDVTag ioTag { get; set; }

        public DrText(string vivstr, Point vioPointOrigen, Typeface vioFont, double vivvalSize, System.Windows.Media.Brush vioForegroundBrush, TextAlignment vioTextAlignment, double vivvalAnguloRotacion)
            : this(vivstr, vioPointOrigen, vioFont, vivvalSize, vioForegroundBrush, vioTextAlignment)
        {
            // The angle is negated before storage, so the renderers and Contains work with the
            // opposite sign of what the caller passed.
            ivvalAnguloRotacion = -vivvalAnguloRotacion;
        }

        /// <summary>
        /// The laid-out text every renderer draws from; its Height drives vertical centring in all
        /// outputs, and its Width and Height size the hit-test box.
        /// </summary>
        public FormattedText ioFormattedText = null;
        public System.Windows.Media.Brush ioBrush = null;
        /// <summary>
        /// Font size used by the GDI+, canvas and SVG outputs, and as the line advance in
        /// multi-line canvas and SVG output.
        /// </summary>
        public double ivvalSize = 0;
        /// <summary>
        /// Degrees, already negated by the constructors; zero skips every rotation path.
        /// </summary>
        public double ivvalAnguloRotacion = 0;
        /// <summary>
        /// Only Center changes anything: each renderer and hit test then lifts the origin by half
        /// the text height. The horizontal counterpart is read only by the two hit tests.
        /// </summary>
        public VerticalAlignment iePointOrigenVerticalAlignment = VerticalAlignment.Top;
        public HorizontalAlignment iePointOrigenHorizontalAlignment = HorizontalAlignment.Left;

        /// <summary>
        /// Builds the FormattedText with the current thread's culture, unlike the static measuring
        /// helpers, and records the same values in the plain fields read by the non-WPF renderers.
        /// </summary>
        public DrText(string vivstr, Point vioPointOrigen, Typeface vioFont, double vivvalSize, System.Windows.Media.Brush vioForegroundBrush, TextAlignment vioTextAlignment)
        {
            // A null string becomes a single space so a FormattedText can still be built.
            if (vivstr == null)
                vivstr = " ";
            ioFormattedText = new FormattedText(
                                      vivstr,
                                      Thread.CurrentThread.CurrentCulture,
                                      FlowDirection.LeftToRight,
                                      vioFont,
                                      vivvalSize,
                                      vioForegroundBrush);
            ioFormattedText.TextAlignment = vioTextAlignment;
            // Center alignment also centres the hit-test box horizontally on the origin; Left and
            // Right keep the box starting at the origin.
            if (vioTextAlignment == TextAlignment.Center)
            {
                iePointOrigenHorizontalAlignment = HorizontalAlignment.Center;
            }
            ioTextAlignment = vioTextAlignment;
            ioPointOrigen = vioPointOrigen;
            ioBrush = vioForegroundBrush;
            ioFont = vioFont;
            ivvalSize = vivvalSize;
        }

        public DrText(FormattedText vioTxt, Point vioPointOrigen, Typeface vioFont, double vivvalSize, System.Windows.Media.Brush vioForegroundBrush, double vivvalAnguloRotacion)
            : this(vioTxt, vioPointOrigen, vioFont, vivvalSize, vioForegroundBrush)
        {
            ivvalAnguloRotacion = -vivvalAnguloRotacion;
        }

        /// <summary>
        /// Adopts an already built FormattedText and copies its alignment; the horizontal origin
        /// alignment stays Left whatever that alignment is.
        /// </summary>
        public DrText(FormattedText vioTxt, Point vioPointOrigen, Typeface vioFont, double vivvalSize, System.Windows.Media.Brush vioForegroundBrush)
        {
            ioFormattedText = vioTxt;
            ioTextAlignment = vioTxt.TextAlignment;
            ioPointOrigen = vioPointOrigen;
            ioBrush = vioForegroundBrush;
            ioFont = vioFont;
            ivvalSize = vivvalSize;
        }

        /// <summary>
        /// renders the shape to a drawing context
        /// </summary>
        /// <param name="vioCtx">the drawing context to render to</param>
        public override void Render(DrawingContext vioCtx)
        {
            // Point is a struct, so this is a copy and shifting it for alignment leaves the field
            // unchanged.
            Point lvioPDest0 = ioPointOrigen;

            // Align the text bottom so text grows from bottom to top. 
            if (this.iePointOrigenVerticalAlignment == VerticalAlignment.Center)
            {
                var lvValor = (float)ioFormattedText.Height / 2;
                lvioPDest0.Y = lvioPDest0.Y - lvValor;
            }

            // The rotation pivots on the shifted origin; PushTransform and Pop must stay paired,
            // or later drawing on the same context would stay rotated.
            if (this.ivvalAnguloRotacion != 0)
            {
                RotateTransform lvioTranaform = new RotateTransform(ivvalAnguloRotacion);
                lvioTranaform.CenterX = lvioPDest0.X;
                lvioTranaform.CenterY = lvioPDest0.Y;
                vioCtx.PushTransform(lvioTranaform);

                vioCtx.DrawText(ioFormattedText, lvioPDest0);
                vioCtx.Pop();
            } else
            {
                vioCtx.DrawText(ioFormattedText, lvioPDest0);
            }
        }
        public override void Render(DrawingGraphics vioG)
        {
            StringFormat lvioSF = new StringFormat();
            PointF lvioP = GetGDIPointDeWpfPoint(this.ioPointOrigen);

            // Align the text bottom so text grows from bottom to top. 
            if (this.iePointOrigenVerticalAlignment==VerticalAlignment.Center)
            {
                var lvValor = (float)ioFormattedText.Height / 2;
                lvioP.Y = lvioP.Y - lvValor;
            }

            // Maps the WPF alignment to GDI+ StringFormat alignment; Justify has no case and keeps
            // the default near alignment.
            switch (this.ioTextAlignment)
            {
                case System.Windows.TextAlignment.Center:
                    lvioSF.Alignment = StringAlignment.Center;
                    break;

                case System.Windows.TextAlignment.Left:
                    lvioSF.Alignment = StringAlignment.Near;
                    break;

                case System.Windows.TextAlignment.Right:
                    lvioSF.Alignment = StringAlignment.Far;
                    break;
            }

            // A new GDI+ font and brush are built on every call and disposed once the string is
            // drawn.
            System.Drawing.Font lvioFont = GetGDIFontDeWpfFont(this.ioFont, this.ivvalSize);
            System.Drawing.Brush lvioBrush = GetGDIBrushDeWpfBrush(this.ioBrush);

            if (ivvalAnguloRotacion !=0)
            {
                // Moves the origin to the text point and rotates there, drawing at (0,0); the two
                // inverse calls undo the rotation and then the translation, in reverse order of
                // application.
                vioG.TranslateTransform(lvioP.X, lvioP.Y);
                vioG.RotateTransform((Convert.ToSingle(ivvalAnguloRotacion)));
                vioG.DrawString(this.ioFormattedText.Text, lvioFont, lvioBrush, 0,0, lvioSF);
                vioG.RotateTransform(-Convert.ToSingle(ivvalAnguloRotacion));
                vioG.TranslateTransform(-lvioP.X, -lvioP.Y);
            } else
            {
                vioG.DrawString(this.ioFormattedText.Text, lvioFont, lvioBrush, lvioP, lvioSF);
            }
            lvioBrush.Dispose();
            lvioFont.Dispose();
        }

        public override void Render(ICanvas vioCanvas)
        {
            var lvioFont = GetSiberixFontDeWpfFont(this.ioFont, this.ivvalSize);
            // Font and brush are set on the canvas before any StringWidth call, so widths are
            // measured in the font being drawn.
            vioCanvas.Font = lvioFont;
            vioCanvas.Brush = GetSiberixBrushDeWpfBrush(this.ioBrush);
            
            var lvfltX = Convert.ToSingle(this.ioPointOrigen.X);
            var lvfltY = Convert.ToSingle(this.ioPointOrigen.Y);
            // Align the text bottom so text grows from bottom to top. 
            if (iePointOrigenVerticalAlignment == VerticalAlignment.Center)
            {
                var lvValor = (float)ioFormattedText.Height / 2;
                lvfltY -= lvValor;
            }
            // SaveState here pairs with RestoreState at the end, which also drops the rotation
            // about the shifted origin.
            if (ivvalAnguloRotacion != 0)
            {
                vioCanvas.SaveState();
                vioCanvas.Rotate(lvfltX, lvfltY, Convert.ToSingle(ivvalAnguloRotacion));
            }

            // Shifts x left by the full or half string width for Right or Center; this adjusted x
            // is used only for single-line text.
            switch (ioTextAlignment)
            {
                case System.Windows.TextAlignment.Center:
                    lvfltX -= vioCanvas.StringWidth(this.ioFormattedText.Text) / 2;
                    break;
                case System.Windows.TextAlignment.Right:
                    lvfltX -= vioCanvas.StringWidth(this.ioFormattedText.Text) ;
                    break;
            }

            // Text containing Environment.NewLine is drawn row by row, since each row needs its
            // own alignment offset; rows start at the shifted y and move down by the font size,
            // e.g. size 12 from y 100 puts rows at 100, 112 and 124.
            if (ioFormattedText.Text.Contains(Environment.NewLine))
            {
                var lvarrRows = ioFormattedText.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                float lvioOpX1 = lvfltY;
                foreach (var items in lvarrRows)
                {
                    // x restarts at the origin for every row, so offsets from earlier rows do not
                    // accumulate.
                    var lvioOpX2 = Convert.ToSingle(this.ioPointOrigen.X);
                    switch (ioTextAlignment)
                    {
                        case System.Windows.TextAlignment.Center:
                            lvioOpX2 -= vioCanvas.StringWidth(items) / 2;
                            break;
                        case System.Windows.TextAlignment.Right:
                            lvioOpX2 -= vioCanvas.StringWidth(items);
                            break;
                    }
                    vioCanvas.DrawString(lvioOpX2, lvioOpX1, items);
                    lvioOpX1 += Convert.ToSingle(this.ivvalSize);
                }
            }
            else vioCanvas.DrawString(lvfltX, lvfltY, ioFormattedText.Text);

            if (ivvalAnguloRotacion != 0)
            {
                vioCanvas.RestoreState();
            }
        }

        /// <summary>
        /// Hands this text's box to the other shape's rectangle test, so the result follows that
        /// shape's own implementation.
        /// </summary>
        public override bool ivblnIntersect(CyladorShape vioCyladorShape)
        {
            return vioCyladorShape.ivblnIntersect(ioRectDeTexto());
        }

        public override bool ivblnIntersect(Rect vioRect)
        {
            // The box ignores rotation; only the origin alignments move it.
            return ioRectDeTexto().IntersectsWith(vioRect);
        }

        /// <summary>
        /// Box of the laid-out text after the origin alignments: origin (100, 50), width 80 and
        /// height 20 with both centred gives Rect(60, 40, 80, 20).
        /// </summary>
        private Rect ioRectDeTexto()
        {
            Point lvioP0 = this.ioPointOrigen;

            // Align the text bottom so text grows from bottom to top. 
            if (this.iePointOrigenVerticalAlignment == VerticalAlignment.Center)
            {
                var lvValor = (float)ioFormattedText.Height / 2;
                lvioP0.Y = lvioP0.Y - lvValor;
            }
            if (this.iePointOrigenHorizontalAlignment == HorizontalAlignment.Center)
            {
                var lvValor = (float)ioFormattedText.Width / 2;
                lvioP0.X = lvioP0.X - lvValor;
            }
            return new Rect(lvioP0.X, lvioP0.Y, ioFormattedText.Width, ioFormattedText.Height);
        }

        public override void Render(XmlWriter vioXml)
        {
            // The fill is computed once and reused for every line element; with a null brush the
            // transparent rgba fill below is written instead.
            string lvstrColor = GetSVGFillDeWpfBrush(this.ioBrush, vioXml);
            // The SVG font family is fixed, and ioFont is not consulted here.
            string lvstrFonted = "Segoe UI, Verdana";

            StringBuilder lvioTemp = new StringBuilder();
            if (ioFormattedText.Text.Contains(Environment.NewLine))
            {
                string[] lvarrFT = ioFormattedText.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                // SVG places text by its baseline, so the first row's y is the origin plus one
                // font size; vertical centring subtracts half the laid-out height, and each
                // following row moves down by the size.
                var lvValoreFattoPerPermettereIlDUpOrigine = ioPointOrigen.Y + ivvalSize;
                if (this.iePointOrigenVerticalAlignment == VerticalAlignment.Center)
                {
                    lvValoreFattoPerPermettereIlDUpOrigine = lvValoreFattoPerPermettereIlDUpOrigine - (this.ioFormattedText.Height / 2);
                }
                foreach (string schan in lvarrFT)
                {
                    vioXml.WriteStartElement("text");
                    // The tag's class and id, when set, are written on every line's element.
                    if (this.ioTag != null)
                    {
                        if (string.IsNullOrEmpty(ioTag.ivstrSvgClass) == false)
                        {
                            vioXml.WriteAttributeString("class", ioTag.ivstrSvgClass);
                        }
                        if (string.IsNullOrEmpty(ioTag.ivstrSvgId) == false)
                        {
                            vioXml.WriteAttributeString("id", ioTag.ivstrSvgId);
                        }
                    }
                    // Numbers use three decimals and the invariant culture, so the decimal
                    // separator is a point under any locale.
                    vioXml.WriteAttributeString("x", ioPointOrigen.X.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("y", lvValoreFattoPerPermettereIlDUpOrigine.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("font-size", this.ivvalSize.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
                    vioXml.WriteAttributeString("font-family", lvstrFonted);
                    if (ioBrush != null)
                        vioXml.WriteAttributeString("fill", lvstrColor);
                    else
                        vioXml.WriteAttributeString("fill", "rgba(0,0,0,0)");
                    // Center and Right become text-anchor middle and end; other alignments write
                    // no anchor, leaving SVG's default start.
                    switch (ioTextAlignment)
                    {
                        case System.Windows.TextAlignment.Center:
                            vioXml.WriteAttributeString("text-anchor", "middle");
                            break;
                        case System.Windows.TextAlignment.Right:
                            vioXml.WriteAttributeString("text-anchor", "end");
                            break;
                    }
                    // The rotation pivots on the unshifted origin, not on the centred y at which
                    // the text is placed.
                    if (ivvalAnguloRotacion != 0)
                    {
                        vioXml.WriteAttributeString("transform", string.Format("rotate({0} {1},{2})", ivvalAnguloRotacion.ToString("0.000",System.Globalization.CultureInfo.InvariantCulture), ioPointOrigen.X.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture), ioPointOrigen.Y.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture)));
                    }


                    vioXml.WriteString(schan);
                    vioXml.WriteEndElement();
                    lvValoreFattoPerPermettereIlDUpOrigine += Convert.ToSingle(this.ivvalSize);
                }
            } else
            {
                vioXml.WriteStartElement("text");
                if (this.ioTag != null)
                {
                    if (string.IsNullOrEmpty(ioTag.ivstrSvgClass) == false)
                    {
                        vioXml.WriteAttributeString("class", ioTag.ivstrSvgClass);
                    }
                    if (string.IsNullOrEmpty(ioTag.ivstrSvgId) == false)
                    {
                        vioXml.WriteAttributeString("id", ioTag.ivstrSvgId);
                    }
                }
                vioXml.WriteAttributeString("x", ioPointOrigen.X.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
                // Same baseline rule as the multi-line case: origin y plus the font size, less
                // half the laid-out height when vertically centred. Example: y 50, size 12, height
                // 16, centred gives 54.
                vioXml.WriteAttributeString("y", (ioPointOrigen.Y + this.ivvalSize - (this.iePointOrigenVerticalAlignment == VerticalAlignment.Center ? this.ioFormattedText.Height / 2 : 0)).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
                vioXml.WriteAttributeString("font-size", this.ivvalSize.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
                vioXml.WriteAttributeString("font-family", lvstrFonted);
                if (ioBrush != null)
                    vioXml.WriteAttributeString("fill", lvstrColor);
                else
                    vioXml.WriteAttributeString("fill", "rgba(0,0,0,0)");
                switch (ioTextAlignment)
                {
                    case System.Windows.TextAlignment.Center:
                        vioXml.WriteAttributeString("text-anchor", "middle");
                        break;
                    case System.Windows.TextAlignment.Right:
                        vioXml.WriteAttributeString("text-anchor", "end");
                        break;
                }
                if (ivvalAnguloRotacion != 0)
                {
                    vioXml.WriteAttributeString("transform", string.Format("rotate({0} {1},{2})", ivvalAnguloRotacion.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture), ioPointOrigen.X.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture), ioPointOrigen.Y.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture)));
                }
                vioXml.WriteString(this.ioFormattedText.Text);
                vioXml.WriteEndElement();
            }
        }

        /// <summary>
        /// The rectangle is first shifted by the origin alignments. It is then turned about the
        /// point that Render turns the text about (the origin, raised by half the height when
        /// centred vertically), and Rect.Transform keeps the axis-aligned box around the rotated
        /// corners.
        /// </summary>
        public override bool Contains(Point vioPt)
        {
            bool lvblnIsIncluso = false;
            Point lvioPIncl = ioPointOrigen;
            
            var lvioRect = new Rect(new Point(lvioPIncl.X, lvioPIncl.Y),
                new Size(ioFormattedText.Width, ioFormattedText.Height));
            if (this.iePointOrigenVerticalAlignment == VerticalAlignment.Center)
            {
                lvioRect.Offset(0, -(float)ioFormattedText.Height / 2);
            }
            if (this.iePointOrigenHorizontalAlignment == HorizontalAlignment.Center)
            {
                lvioRect.Offset(-(float)ioFormattedText.Width / 2,0);
            }
            if (ivvalAnguloRotacion != 0)
            {
                var lvioMatrix = new System.Windows.Media.Matrix();
                lvioMatrix.RotateAt(ivvalAnguloRotacion, lvioPIncl.X, lvioRect.Top);
                lvioRect.Transform(lvioMatrix);
            }

            // Rect.Contains counts points lying on the edges as inside.
            lvblnIsIncluso= lvioRect.Contains(vioPt);
            return lvblnIsIncluso;
        }

    }
}
