// Klasse für die einzelnen Tachymeter - Funktionen beinhalten die unterschiedlichen Protokolle    
using System;
using System.Linq;
using System.IO.Ports;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;

namespace BaggerAbmessung
{
    class Tachymeter
    {
        // Eigenschaften          
        string strGeraet;
        /// <summary>
        /// Record terminator returned by Satzende; the constructor sets it to CR LF and nothing
        /// changes it.
        /// </summary>
        string strSatzende;
        /// <summary>
        /// Pairs of text looked for in a reply and the message to report. Row 0 is also the message
        /// for every parse failure.
        /// </summary>
        string[,] strFehler;
        /// <summary>
        /// Last error message. It is set only on failure and is not cleared by a later successful
        /// parse.
        /// </summary>
        string strFehlermeldung;

        // Methoden      
        public string Messen(string TachymeterTyp)
        {
            String strData = "";
            switch (TachymeterTyp)
            {
                case "SOKKIA":
                    strData = "Ea\r\n";
                    break;
                case "PENTAX":
                    strData = "a\r\n";
                    break;

            }
            return strData;
        }

        public string Satzende
        {
            get { return strSatzende; }
        }

        public string Fehlermeldung
        {
            get { return strFehlermeldung; }
        }

        public string Geraet
        {
            get { return strGeraet; }
            set { strGeraet = value; }
        }

        // Konstruktor
        public Tachymeter() 
        {
            strGeraet = "";
            strSatzende = "\r\n";
            strFehler = new string[,] { { "xxx", "Antwort fehlerhaft" }, { "NAK", "Befehl fehlerhaft" }, { "E117", "Libelle prüfen" }, { "E006", "Signal schwach" } };
        }
        /// <summary>
        /// Invariant culture, so a dot is read as the decimal separator whatever the system locale
        /// is.
        /// </summary>
        static CultureInfo cultInfo = CultureInfo.InvariantCulture;
        /// <summary>
        /// Returns [horizontal angle, vertical angle, slope distance], or null with Fehlermeldung
        /// set. An unknown type returns zeros.
        /// </summary>
        public double[] MessdatenParsen(String Daten, String TachymeterTyp)
        {

            double[] messWerte = new double[3]; // h, v, s

            string[] SingleWerte;
            string pattern;
            Regex meinRegex;
            Match meinMatch;

            //Fehler erkennen     

            for (int i = 0; i < strFehler.GetLength(0); i++)
            {
                // An error code anywhere in the reply takes precedence over its data; the first
                // matching row sets the message.
                if (Daten.Contains(strFehler[i, 0]))
                {
                    strFehlermeldung = strFehler[i, 1];
                    return null;
                }
            }

            // Messdaten Parsen

            switch (TachymeterTyp)
            {
                case "SOKKIA":

                    // SOKKIA replies are comma-separated with at least seven fields, read
                    // backwards: field 6 is the horizontal angle, field 5 the vertical angle and
                    // field 4 the slope distance.
                    SingleWerte = Daten.Split(',');
                    if (SingleWerte.Length < 7)
                    {
                        strFehlermeldung = strFehler[0, 1];
                        return null;
                    }

                    if (!double.TryParse(SingleWerte[6], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out messWerte[0]))
                    {
                        strFehlermeldung = strFehler[0, 1];
                        return null;
                    }
                    if (!double.TryParse(SingleWerte[5], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out messWerte[1]))
                    {
                        strFehlermeldung = strFehler[0, 1];
                        return null;
                    }
                    if (!double.TryParse(SingleWerte[4], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out messWerte[2]))
                    {
                        strFehlermeldung = strFehler[0, 1];
                        return null;
                    }

                    break;

                case "PENTAX":

                    // For PENTAX, the numbers after the + that follows HH and VV are the angles,
                    // and the number after SL plus any further capitals is the distance. A sign
                    // other than + makes the match fail.
                    pattern = ".*HH.*\\s*\\+(?<h>\\d+[\\.]?[\\d]*)VV.*\\+(?<v>\\d+[\\.]?[\\d]*)SL[A-Z]*\\s*(?<s>\\d+[\\.]?[\\d]*)";

                    meinRegex = new Regex(pattern, RegexOptions.None);
                    meinMatch = meinRegex.Match(Daten);

                    if (!meinMatch.Success)
                    {
                        strFehlermeldung = strFehler[0, 1];
                        return null;
                    }

                    // Result substitutes the named group into the pattern, giving the group's
                    // captured text.
                    if (!double.TryParse(meinMatch.Result("${h}"), System.Globalization.NumberStyles.Any, cultInfo, out messWerte[0]))
                    {
                        strFehlermeldung = strFehler[0, 1];
                        return null;
                    }
                    if (!double.TryParse(meinMatch.Result("${v}"), System.Globalization.NumberStyles.Any, cultInfo, out messWerte[1]))
                    {
                        strFehlermeldung = strFehler[0, 1];
                        return null;
                    }
                    if (!double.TryParse(meinMatch.Result("${s}"), System.Globalization.NumberStyles.Any, cultInfo, out messWerte[2]))
                    {
                        strFehlermeldung = strFehler[0, 1];
                        return null;
                    }

                    break;
            }

            return messWerte;

        }

    }


}
