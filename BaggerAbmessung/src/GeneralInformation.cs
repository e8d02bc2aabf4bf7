/*
 * Holds the job details as plain text; Program.Main fills them from the app settings, today's date
 * and the chosen instrument type, and passes them to the report.
 */
namespace BaggerAbmessung
{
    /// <summary>
    /// Details of the job printed on the report's cover.
    /// </summary>
    public class GeneralInformation
    {
        public string Kunde { get; set; }
        public string Auftragsnummer { get; set; }
        public string Datum { get; set; }
        public string Ort { get; set; }
        public string Maschinenmodell { get; set; }
        public string Seriennummer { get; set; }
        public string Vermesser { get; set; }
        public string TypTachymeter { get; set; }
        public string Inventarnummer { get; set; }
        public string Besonderheiten { get; set; }
    }
}
