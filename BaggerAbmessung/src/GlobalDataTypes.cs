/*
 * Declares the value types and enums shared across the program. These include plain point structs,
 * polar readings (r, phi, v) and tachymeter readings (Hz, Vz, S) with a use flag, and per-session
 * records that hold each measured point in all these forms plus source and target coordinates. As
 * structs they are copied on assignment, except for the reference fields Differences and
 * ptAnnotation, which copies share. The enums name measured points, excavator makes, device types,
 * tabs, button states and plot choices.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BaggerAbmessung
{
    /// <summary>
    /// Powers of two, so corners combine with bitwise OR; All is 1 | 2 | 4 | 8 = 15.
    /// </summary>
    [Flags]
    public enum Corners
    {
        None = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 4,
        BottomRight = 8,
        All = 15
    }

    public enum Baggertyp
    {
        BobCat,
        Liebherr,
        Cat,
        Kobelco,
        Hitachi,
        Komatsu,
        Volvo,
        Hyundai,
        Terex
    }

    public struct PointDouble
    {
        public double X;
        public double Y;
    }

    public struct Point3D
    {
        public double X;
        public double Y;
        public double Z;
    }

    public struct GeneralInfoEntry
    {
        public String key;
        public String value;
    }

    public struct SingleMeasurement
    {
        public double r;
        public double phi;
        public double v;
        public double deltaH;
        public bool use;
    }

    /// <summary>
    /// A slope distance S of 0.0 marks the reading as not taken in
    /// DataStructs.SetMeasurementAllCoordinates.
    /// </summary>
    public struct SingleMeasurementTachy
    {
        public double Hz;
        public double Vz;
        public double S;
        public double deltaH;
        public bool use;
    }

    public struct AntennaMeasurement
    {
        public SingleMeasurement AntennaLeft;
        public SingleMeasurement AntennaRight;
    }

    public struct FullBlockMeasurement
    {
        public AntennaMeasurement Antennas;
        public SingleMeasurement Auslegermitte;
        public SingleMeasurement Schnellwechslermitte;
        public SingleMeasurement Auslegerbolzen;
    }

    public struct AntennaCartesian
    {
        public Point3D AntennaLeft;
        public Point3D AntennaRight;
    }

    public struct FullBlockCartesian
    {
        public AntennaCartesian Antennas;
        public Point3D Auslegermitte;
        public Point3D Schnellwechslermitte;
        public Point3D Auslegerbolzen;
    }

    /// <summary>
    /// One measured point: raw readings, source coordinates before the boom-axis transformation and
    /// target coordinates after it. DataStructs.GetMean skips a target whose X and Y are both 0.
    /// </summary>
    public struct PointAllCoordinates
    {
        public MessPunktNew type;
        public SingleMeasurementTachy tachy;
        public SingleMeasurement polar;
        public Point3D src;
        public Point3D tgt;
        public OxyPlot.Annotations.PointAnnotation ptAnnotation;
        public bool use;
    }

    public struct TransformedData
    {
        public Point3D AntennaLeft;
        public Point3D AntennaRight;
        public Point3D Auslegermitte;
        public Point3D Schnellwechslermitte;
        public Point3D AuslegerbolzenProjiziert;
        public double AngleAntennasToAuslegerachse;
    }

    public struct MeasurementAllCoordinates
    {
        public PointAllCoordinates AntennaLeft;
        public PointAllCoordinates AntennaRight;
        public PointAllCoordinates Auslegermitte;
        public PointAllCoordinates Schnellwechslermitte;
        public PointAllCoordinates Auslegerbolzen;
        public Point3D AuslegerbolzenProjiziert;
        /// <summary>
        /// Null until DataStructs.InitializeStructMeasurement fills it. It then holds one entry for
        /// each of the first five MessPunktNew values.
        /// </summary>
        public Dictionary<MessPunktNew, Point3D> Differences;
    }

    public enum ActiveTab
    {
        Drehzentrum,
        TachyMessung,
        Transformation,
        Umrechnung,
        None
    }

    public enum CustomButtonState
    {
        Normal = 1,
        Hot = 2,
        Pressed = 3,
        Disabled = 4,
        Focused = 5,
    }

    public delegate void Click_Use_delegate(bool use, object sender, EventArgs e);

    /// <summary>
    /// The names match the strings SOKKIA and PENTAX that Tachymeter switches on.
    /// </summary>
    public enum TachymeterTypen
    {
        SOKKIA,
        PENTAX
    }

    /// <summary>
    /// Only the first five values have entries in Differences and CumulatedCoordinates. Drehzentrum
    /// and None make DataStructs.GetMean return a zero point.
    /// </summary>
    public enum MessPunktNew
    {
        AntenneLinks,
        AntenneRechts,
        AuslegerMitte,
        AuslegerBolzen,
        SchnellwechslerMitte,
        Drehzentrum,
        None
    }

    public enum MessPunkt
    {
        AntenneLinks,
        AntenneRechts,
        AntenneLinks2,
        AntenneRechts2,
        AntenneLinks3,
        AntenneRechts3,
        AntenneLinks4,
        AntenneRechts4,
        AntenneLinks5,
        AntenneRechts5,
        AntenneRefLinks,
        AntenneRefRechts,
        AuslegerMitte,
        AuslegerBolzen,
        LöffelspitzeMitte,
        Drehzentrum
    };
    public enum plotFigure
    {
        AntennaLeft,
        AntennaRight,
        AntennaBoth,
        ExcavatorSystem,
        None
    }
}
