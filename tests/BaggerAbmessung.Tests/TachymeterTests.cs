/*
 * Tests the tachymeter protocol: the measure command for each device type, the parsing of an
 * answer into horizontal angle, vertical angle and slope distance, and how error answers and
 * unreadable answers give null along with a message. The assembly attribute makes all test classes
 * run one after another, which the dialog tests need because they move the shared system cursor,
 * and the report tests need because they set the process-wide font resolver.
 */
using BaggerAbmessung;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BaggerAbmessung.Tests
{
    public class TachymeterTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so Fehlermeldung never carries over
        /// between tests.
        /// </summary>
        readonly Tachymeter tachy = new Tachymeter();

        [Fact]
        public void Messen_GibtDenBefehlDesGeraets()
        {
            Assert.Equal("Ea\r\n", tachy.Messen("SOKKIA"));
            Assert.Equal("a\r\n", tachy.Messen("PENTAX"));
        }

        [Fact]
        public void Sokkia_AntwortWirdZuHzVzS()
        {
            // In the comma-separated format, fields 4, 5 and 6 come back in reverse order as Hz, V
            // and S.
            double[] werte = tachy.MessdatenParsen("0,0,0,0,12.345,98.7654,123.4567", "SOKKIA");
            Assert.Equal(new[] { 123.4567, 98.7654, 12.345 }, werte);
        }

        [Fact]
        public void Pentax_AntwortWirdZuHzVzS()
        {
            // The marker format reads values after HH+, VV+ and SL.
            double[] werte = tachy.MessdatenParsen("HH+123.4567VV+98.7654SL 12.345", "PENTAX");
            Assert.Equal(new[] { 123.4567, 98.7654, 12.345 }, werte);
        }

        [Fact]
        public void Fehlerantwort_GibtNullUndIhreMeldung()
        {
            // Each error answer returns null and sets its own message in Fehlermeldung.
            Assert.Null(tachy.MessdatenParsen("NAK", "SOKKIA"));
            Assert.Equal("Befehl fehlerhaft", tachy.Fehlermeldung);
            Assert.Null(tachy.MessdatenParsen("E117\r\n", "PENTAX"));
            Assert.Equal("Libelle prüfen", tachy.Fehlermeldung);
            Assert.Null(tachy.MessdatenParsen("E006", "SOKKIA"));
            Assert.Equal("Signal schwach", tachy.Fehlermeldung);
        }

        [Fact]
        public void UnlesbareAntwort_GibtNullUndAntwortFehlerhaft()
        {
            // An answer with too few fields counts as unreadable.
            Assert.Null(tachy.MessdatenParsen("0,0,12.345,98.7654", "SOKKIA"));
            Assert.Equal("Antwort fehlerhaft", tachy.Fehlermeldung);
            // PENTAX: eine Antwort, die das Muster nicht trifft (Minuszeichen)
            tachy.MessdatenParsen("NAK", "PENTAX");
            Assert.Null(tachy.MessdatenParsen("HH-123.4567VV+98.7654SL 12.345", "PENTAX"));
            Assert.Equal("Antwort fehlerhaft", tachy.Fehlermeldung);
        }
    }
}
