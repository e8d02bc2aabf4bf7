/*
 * Keeps the survey data of one excavator and turns it into machine coordinates. Polar antenna and
 * full-block readings are stored under a running key, together with Cartesian copies made by
 * MyMath.polarToCartesian when they are inserted. Per-session records of type
 * MeasurementAllCoordinates sit in their own dictionary, which the averaging and transformation
 * loops read by keys 1 to Count. The circle fit works on that dictionary. The source points are
 * then shifted by the mean of the first two circle centres, turned into the boom-axis frame,
 * averaged and compared with their means. Records are structs, so a change to a fetched copy has
 * to be written back with a Set method.
 */
using System;
using System.Collections.Generic;
using OxyPlot;
using OxyPlot.Series;
using BaggerAbmessung.Util;
using LanraVex;


namespace BaggerAbmessung
{
    public class DataStructs 
    {
        /// <summary>
        /// Only stored here and reset to zero by Clear; no computation in this class reads it.
        /// </summary>
        private double m_deltaAPC = 0.0;

        public double DeltaAPC
        {
            get { return m_deltaAPC; }
            set { m_deltaAPC = value; }
        }

        /// <summary>
        /// Height the boom pin is moved to in TgtTransformationByAuslegerachse: each target Z is
        /// its source Z plus this value minus the pin's source Z. Clear resets it to zero.
        /// </summary>
        private double m_DistanceUkOberwagenToAuslegerbolzen = 0.0;

        public double DistanceUkOberwagenToAuslegerbolzen
        {
            get { return m_DistanceUkOberwagenToAuslegerbolzen; }
            set { m_DistanceUkOberwagenToAuslegerbolzen = value; }
        }

       

        PointDouble pD;

        /// <summary>
        /// Polar antenna readings under the running key m_curIndexAntennaMeasurement. Keys start at
        /// 0 and are not reused after a removal.
        /// </summary>
        Dictionary<int, AntennaMeasurement> m_AntennaMeasurements = new
            Dictionary<int, AntennaMeasurement>();
        /// <summary>
        /// Cartesian copy of each antenna reading, stored under the same key as its polar reading.
        /// </summary>
        Dictionary<int, AntennaCartesian> m_AntennaCartesians = new
            Dictionary<int, AntennaCartesian>();

        /// <summary>
        /// Full-block readings and their Cartesian copies are keyed the same way, driven by
        /// m_curIndexFullBlockMeasurement.
        /// </summary>
        Dictionary<int, FullBlockMeasurement> m_FullBlockMeasurements = new
            Dictionary<int, FullBlockMeasurement>();
        Dictionary<int, FullBlockCartesian> m_FullBlockCartesians = new
            Dictionary<int, FullBlockCartesian>();

        Dictionary<int, TransformedData> m_TransformedData = new
               Dictionary<int, TransformedData>();

        /// <summary>
        /// Per-session records under the caller's index. The loops below read keys 1 to Count, so a
        /// gap, or keys starting at 0, make the indexer throw KeyNotFoundException.
        /// </summary>
        Dictionary<int, MeasurementAllCoordinates> m_MeasurementAllCoordinates = new
            Dictionary<int, MeasurementAllCoordinates>();


        /// <summary>
        /// One all-zero point per measured point. Drehzentrum and None have no entry, so looking
        /// them up throws. InitializeCumulatedCoordinates rebuilds the same layout.
        /// </summary>
        Dictionary<MessPunktNew, Point3D> m_cumulatedCoordinates =
                    new Dictionary<MessPunktNew, Point3D>()
                    {
                            {MessPunktNew.AntenneLinks, new Point3D() {X = 0.0, Y = 0.0, Z = 0.0 }},
                            {MessPunktNew.AntenneRechts, new Point3D() {X = 0.0, Y = 0.0, Z = 0.0 }},
                            {MessPunktNew.AuslegerBolzen, new Point3D() {X = 0.0, Y = 0.0, Z = 0.0 }},
                            {MessPunktNew.AuslegerMitte, new Point3D() {X = 0.0, Y = 0.0, Z = 0.0 }},
                            {MessPunktNew.SchnellwechslerMitte, new Point3D() {X = 0.0, Y = 0.0, Z = 0.0 }}
                    };



        /// <summary>
        /// Counts of stored readings. Removals lower them, while the running keys below only grow
        /// until a Clear method runs.
        /// </summary>
        int m_nrOfAntennaMeasurements = 0;
        int m_nrOfFullBlockMeasurements = 0;
        int m_nrOfAllCoordinatesMeasurements = 0;

        public Dictionary<MessPunktNew, Point3D> CumulatedCoordinates
        {
            get { return m_cumulatedCoordinates; }
            set { m_cumulatedCoordinates = value; }
        }

        /// <summary>
        /// Next free key. The Remove methods leave it alone, so a removed key is not handed out
        /// again.
        /// </summary>
        int m_curIndexAntennaMeasurement = 0;
        int m_curIndexFullBlockMeasurement = 0;

        /// <summary>
        /// Stores the polar reading, converts both antennas, and stores the Cartesian copy under
        /// the same key before advancing the key.
        /// </summary>
        public void AddAntennaMeasurement(AntennaMeasurement am)
        {
            m_AntennaMeasurements.Add(m_curIndexAntennaMeasurement, am);
            AddAntennaCartesian(new AntennaCartesian
            {
                AntennaLeft = MyMath.polarToCartesian(am.AntennaLeft),
                AntennaRight = MyMath.polarToCartesian(am.AntennaRight)
            });            
            // Advancing after both inserts is what pairs them: the first call stores both under 0,
            // the second under 1.
            m_curIndexAntennaMeasurement++;
            m_nrOfAntennaMeasurements++;
        }

        /// <summary>
        /// Same scheme as AddAntennaMeasurement, but converts all five polar readings of the block.
        /// </summary>
        public void AddFullBlockMeasurement(FullBlockMeasurement fm)
        {
            m_FullBlockMeasurements.Add(m_curIndexFullBlockMeasurement, fm);
            AddFullBlockCartesian(new FullBlockCartesian
            {
                Antennas = new AntennaCartesian
                {
                    AntennaLeft = MyMath.polarToCartesian(fm.Antennas.AntennaLeft),
                    AntennaRight = MyMath.polarToCartesian(fm.Antennas.AntennaRight)
                },
                Auslegerbolzen = MyMath.polarToCartesian(fm.Auslegerbolzen),
                Auslegermitte = MyMath.polarToCartesian(fm.Auslegermitte),
                Schnellwechslermitte = MyMath.polarToCartesian(fm.Schnellwechslermitte)
            });
            m_curIndexFullBlockMeasurement++;
            m_nrOfFullBlockMeasurements++;
        }

        /// <summary>
        /// A record with a null Differences dictionary is reset to all-zero points by
        /// InitializeStructMeasurement, so any point values it carried are dropped. An existing key
        /// is overwritten through SetMeasurementAllCoordinates, which re-derives the use flags; a
        /// new key is added with its flags as given.
        /// </summary>
        public void AddMeasurementAllCoordinates(int index, MeasurementAllCoordinates measure)
        {
            if(measure.Differences == null)
                InitializeStructMeasurement(ref measure);
            if (m_MeasurementAllCoordinates.ContainsKey(index))
            {
                SetMeasurementAllCoordinates(index, measure);
            }
            else
                m_MeasurementAllCoordinates.Add(index, measure);
        }

        public void AddAntennaCartesian(AntennaCartesian ac)
        {
            // Uses the index before the caller's increment: the key its polar reading was given.
            m_AntennaCartesians.Add(m_curIndexAntennaMeasurement, ac);
        }

        public void AddFullBlockCartesian(FullBlockCartesian fc)
        {
            m_FullBlockCartesians.Add(m_curIndexFullBlockMeasurement, fc);
        }

        public void RemoveAntennaCartesian(int id)
        {
            m_AntennaCartesians.Remove(id);
        }

        public void RemoveFullBlockCartesian(int id)
        {
            m_FullBlockCartesians.Remove(id);
        }

        /// <summary>
        /// Removes under one id in both dictionaries. The counter drops even when the id was
        /// absent.
        /// </summary>
        public void RemoveAntennaMeasurement(int id)
        {
            RemoveAntennaCartesian(id);
            m_AntennaMeasurements.Remove(id);
            m_nrOfAntennaMeasurements--;
        }

        public void RemoveFullBlockMeasurement(int id)
        {
            RemoveFullBlockCartesian(id);
            m_FullBlockMeasurements.Remove(id);
            m_nrOfFullBlockMeasurements--;
        }

        /// <summary>
        /// Replaces only the polar reading; the Cartesian copy under that key stays as it was
        /// converted.
        /// </summary>
        public void SetAntennaMeasurement(int id, AntennaMeasurement am)
        {
            m_AntennaMeasurements[id] = am;
        }

        public void SetFullBlockMeasurement(int id, FullBlockMeasurement fm)
        {
            m_FullBlockMeasurements[id] = fm;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown id.
        /// </summary>
        public AntennaMeasurement GetAntennaMeasurement(int id)
        {
            return m_AntennaMeasurements[id];
        }

        public FullBlockMeasurement GetFullBlockMeasurement(int id)
        {
            return m_FullBlockMeasurements[id];
        }

        /// <summary>
        /// Copies the stored record into mac and returns true. For an unknown id, any exception
        /// from the lookup is caught, false is returned and mac keeps its value. Because the record
        /// is a struct, changes to mac must go through a Set call to be stored.
        /// </summary>
        public bool GetMeasurementAllCoordinates(int id, ref MeasurementAllCoordinates mac)
        {
            try
            {
                mac = m_MeasurementAllCoordinates[id];
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Stores the record after deriving the use flags of the boom pin and the left antenna from
        /// the tachymeter slope distance. An S of 0.0 means not measured, so all three flags go
        /// false; any other value, e.g. 12.3, sets them true. The flags of the right antenna and
        /// the two boom points are left as given.
        /// </summary>
        public void SetMeasurementAllCoordinates(int id, MeasurementAllCoordinates mac)
        {
            if (mac.Auslegerbolzen.tachy.S == 0.0)
            {
                mac.Auslegerbolzen.tachy.use = false;
                mac.Auslegerbolzen.polar.use = false;
                mac.Auslegerbolzen.use = false;
            }
            else
            {
                mac.Auslegerbolzen.tachy.use = true;
                mac.Auslegerbolzen.polar.use = true;
                mac.Auslegerbolzen.use = true;
            }
            if (mac.AntennaLeft.tachy.S == 0.0)
            {
                mac.AntennaLeft.tachy.use = false;
                mac.AntennaLeft.polar.use = false;
                mac.AntennaLeft.use = false;
            }
            else
            {
                mac.AntennaLeft.tachy.use = true;
                mac.AntennaLeft.polar.use = true;
                mac.AntennaLeft.use = true;
            }
            // The indexer adds the id when it is absent, so this also works as an insert.
            m_MeasurementAllCoordinates[id] = mac;
        }

        /// <summary>
        /// Stores the record unchanged, keeping use flags set by hand or earlier. The coordinate
        /// passes below write back through here so that they do not re-derive the flags.
        /// </summary>
        public void SetMeasurementAllCoordinatesFromUseClick(int id, MeasurementAllCoordinates mac)
        {
            m_MeasurementAllCoordinates[id] = mac;
        }

        public Int32 MeasurementAllCount()
        {
            return m_MeasurementAllCoordinates.Count;
        }

        /// <summary>
        /// The left antenna's use flag stands for the antenna pair of a record, here and in
        /// GetAntennaMeanZ and GetMean.
        /// </summary>
        public Int32 MeasurementAllUsedCount()
        {
            Int32 nr = 0;
            for (Int32 i = 1; i <= m_MeasurementAllCoordinates.Count; i++)
            {
                if (m_MeasurementAllCoordinates[i].AntennaLeft.use)
                    nr++;
            }
            return nr;
        }
  
        /// <summary>
        /// Returns the mean source Z of the left and then the right antenna, over records whose
        /// left antenna is in use. With no such record the divisions are 0.0 / 0, giving NaN for
        /// both.
        /// </summary>
        public List<double> GetAntennaMeanZ()
        {
            var zL = 0.0;
            var zR = 0.0;
            var count = 0;
            for (Int32 i = 1; i <= m_MeasurementAllCoordinates.Count; i++)
            {
                if (!m_MeasurementAllCoordinates[i].AntennaLeft.use)
                    continue;
                zL += m_MeasurementAllCoordinates[i].AntennaLeft.src.Z;
                zR += m_MeasurementAllCoordinates[i].AntennaRight.src.Z;
                count++;
            }
            zL /= count;
            zR /= count;
            return new List<double>(new double[] { zL, zR });
        }

        /// <summary>
        /// Mean target Y of the quick-coupler centre over records whose boom pin is in use; NaN
        /// when there are none.
        /// </summary>
        public double GetAlbProjMeanYtarget()
        {
            double y = 0.0;
            int count = 0;
            for (int i = 1; i <= m_MeasurementAllCoordinates.Count; ++i)
            {
                if (!m_MeasurementAllCoordinates[i].Auslegerbolzen.use)
                    continue;
                y += m_MeasurementAllCoordinates[i].Schnellwechslermitte.tgt.Y;
                count++;
            }
            y /= count;
            return y;
        }

        /// <summary>
        /// Mean target X of the boom pin over records whose pin is in use; NaN when there are none.
        /// </summary>
        public double GetAlbProjMeanXtarget()
        {
            double x = 0.0;
            int count = 0;
            for (int i = 1; i <= m_MeasurementAllCoordinates.Count; ++i)
            {
                if (!m_MeasurementAllCoordinates[i].Auslegerbolzen.use)
                    continue;
                x += m_MeasurementAllCoordinates[i].Auslegerbolzen.tgt.X;
                count++;
            }
            x /= count;
            return x;
        }

        /// <summary>
        /// Same as above, for the pin's target Z.
        /// </summary>
        public double GetAlbProjMeanZtarget()
        {
            double z = 0.0;
            int count = 0;
            for (int i = 1; i <= m_MeasurementAllCoordinates.Count; ++i)
            {
                if (!m_MeasurementAllCoordinates[i].Auslegerbolzen.use)
                    continue;
                z += m_MeasurementAllCoordinates[i].Auslegerbolzen.tgt.Z;
                count++;
            }
            z /= count;
            return z;
        }

        /// <summary>
        /// Mean target point of one measured point over the records that pass the filter. The
        /// antennas need the left antenna in use, the three boom points need the boom pin in use,
        /// and a target whose X and Y are both 0 is treated as not yet transformed and skipped.
        /// E.g. used target X values 1.0 and 3.0 plus one target at (0, 0) give X = 2.0. With
        /// nothing counted, every coordinate is NaN.
        /// </summary>
        public Point3D GetMean(MessPunktNew mp)
        {
            var sumX = 0.0;
            var sumY = 0.0;
            var sumZ = 0.0;
            var count = 0;
            var tmpPoint = new PointAllCoordinates();

            //Kontrolle Berechnung Mittelwert              
            for (int i = 1; i <= m_MeasurementAllCoordinates.Count; i++)
            {
                switch (mp)
                {
                    case MessPunktNew.AntenneLinks:
                        tmpPoint = m_MeasurementAllCoordinates[i].AntennaLeft;
                        break;
                    case MessPunktNew.AntenneRechts:
                        tmpPoint = m_MeasurementAllCoordinates[i].AntennaRight;
                        break;
                    case MessPunktNew.AuslegerBolzen:
                        tmpPoint = m_MeasurementAllCoordinates[i].Auslegerbolzen;
                        break;
                    case MessPunktNew.AuslegerMitte:
                        tmpPoint = m_MeasurementAllCoordinates[i].Auslegermitte;
                        break;
                    case MessPunktNew.SchnellwechslerMitte:
                        tmpPoint = m_MeasurementAllCoordinates[i].Schnellwechslermitte;
                        break;
                    default:
                        // With at least one record, Drehzentrum and None return the all-zero
                        // default target at once.
                        return tmpPoint.tgt;
                }
                // bei Auslegerachse und Schnellwechsler nur nutzen, wenn auch Bolzenmessung vorliegt
                if ((mp == MessPunktNew.AntenneLinks || mp == MessPunktNew.AntenneRechts || m_MeasurementAllCoordinates[i].Auslegerbolzen.use)
                    && !((mp == MessPunktNew.AntenneRechts || mp == MessPunktNew.AntenneLinks) && !m_MeasurementAllCoordinates[i].AntennaLeft.use)
                    && (tmpPoint.tgt.X != 0 || tmpPoint.tgt.Y != 0)) 
                {
                    sumX = sumX + tmpPoint.tgt.X;
                    sumY = sumY + tmpPoint.tgt.Y;
                    sumZ = sumZ + tmpPoint.tgt.Z;
                    count = count + 1;
                }
            }
            sumX = sumX / count;
            sumY = sumY / count;
            sumZ = sumZ / count;
            return new Point3D() { X = sumX, Y = sumY, Z = sumZ };
        }

        /// <summary>
        /// Like GetMean, but every point, antennas included, is filtered only by the boom pin's use
        /// flag, and zero targets are counted.
        /// </summary>
        public Point3D GetBSMean(MessPunktNew mp)
        {
            var sumX = 0.0;
            var sumY = 0.0;
            var sumZ = 0.0;
            var count = 0;
            var tmpPoint = new PointAllCoordinates();

            //Kontrolle Berechnung Mittelwert              
            for (int i = 1; i <= m_MeasurementAllCoordinates.Count; i++)
            {
                switch (mp)
                {
                    case MessPunktNew.AntenneLinks:
                        tmpPoint = m_MeasurementAllCoordinates[i].AntennaLeft;
                        break;
                    case MessPunktNew.AntenneRechts:
                        tmpPoint = m_MeasurementAllCoordinates[i].AntennaRight;
                        break;
                    case MessPunktNew.AuslegerBolzen:
                        tmpPoint = m_MeasurementAllCoordinates[i].Auslegerbolzen;
                        break;
                    case MessPunktNew.AuslegerMitte:
                        tmpPoint = m_MeasurementAllCoordinates[i].Auslegermitte;
                        break;
                    case MessPunktNew.SchnellwechslerMitte:
                        tmpPoint = m_MeasurementAllCoordinates[i].Schnellwechslermitte;
                        break;
                    default:
                        return tmpPoint.tgt;
                }
                if (m_MeasurementAllCoordinates[i].Auslegerbolzen.use)
                {
                    sumX = sumX + tmpPoint.tgt.X;
                    sumY = sumY + tmpPoint.tgt.Y;
                    sumZ = sumZ + tmpPoint.tgt.Z;
                    count = count + 1;
                }
            }
            sumX = sumX / count;
            sumY = sumY / count;
            sumZ = sumZ / count;
            return new Point3D() { X = sumX, Y = sumY, Z = sumZ };
        }

        /// <summary>
        /// Resets the key to 0, so new antenna readings reuse keys from the start.
        /// </summary>
        public void ClearAntennaMeasurements()
        {
            m_AntennaMeasurements.Clear();
            m_AntennaCartesians.Clear();
            m_nrOfAntennaMeasurements = 0;
            m_curIndexAntennaMeasurement = 0;
        }

        public void ClearFullBlockMeasurements()
        {
            m_FullBlockMeasurements.Clear();
            m_FullBlockCartesians.Clear();
            m_nrOfFullBlockMeasurements = 0;
            m_curIndexFullBlockMeasurement = 0;
        }

        /// <summary>
        /// Clears the polar readings, their Cartesian copies and their counters. The per-session
        /// records and the cumulated coordinates are kept.
        /// </summary>
        public void Clear()
        {
            ClearAntennaMeasurements();
            ClearFullBlockMeasurements();
            // The pin height offset is cleared too; TgtTransformationByAuslegerachse uses zero for
            // it until it is set again.
            m_deltaAPC = 0.0;
            m_DistanceUkOberwagenToAuslegerbolzen = 0.0;
        }

        /// <summary>
        /// Replaces all five points with zeroed ones, with use flags false and type None. Gives the
        /// record a fresh Differences dictionary with a zero entry per measured point. Any
        /// coordinates already in mea are lost.
        /// </summary>
        public void InitializeStructMeasurement(ref MeasurementAllCoordinates mea)
        {
            mea.AntennaLeft = new PointAllCoordinates();
            mea.AntennaRight = new PointAllCoordinates();
            mea.Auslegerbolzen = new PointAllCoordinates();
            mea.Auslegermitte = new PointAllCoordinates();
            mea.Schnellwechslermitte = new PointAllCoordinates();

            InitializeStructSingleMeasurement(ref mea.AntennaLeft);
            InitializeStructSingleMeasurement(ref mea.AntennaRight);
            InitializeStructSingleMeasurement(ref mea.Auslegerbolzen);
            InitializeStructSingleMeasurement(ref mea.Auslegermitte);
            InitializeStructSingleMeasurement(ref mea.Schnellwechslermitte);
            // Differences is a reference inside a value type. Copies of the record share this
            // dictionary, so writing an entry through a copy also changes the stored record.
            mea.Differences =
                new Dictionary<MessPunktNew, Point3D>() 
                { 
                    {MessPunktNew.AntenneLinks, new Point3D() {X = 0.0, Y = 0.0, Z = 0.0 }},
                    {MessPunktNew.AntenneRechts, new Point3D() {X = 0.0, Y = 0.0, Z = 0.0 }},
                    {MessPunktNew.AuslegerBolzen, new Point3D() {X = 0.0, Y = 0.0, Z = 0.0 }},
                    {MessPunktNew.AuslegerMitte, new Point3D() {X = 0.0, Y = 0.0, Z = 0.0 }},
                    {MessPunktNew.SchnellwechslerMitte, new Point3D() {X = 0.0, Y = 0.0, Z = 0.0 }}
                    
                };
        }

        /// <summary>
        /// Replaces the dictionary instead of zeroing it, so a reference taken earlier through
        /// CumulatedCoordinates still sees the old values.
        /// </summary>
        public void InitializeCumulatedCoordinates()
        {
            m_cumulatedCoordinates =
                new Dictionary<MessPunktNew, Point3D>()
                    {
                            {MessPunktNew.AntenneLinks, new Point3D() {X = 0.0, Y = 0.0, Z = 0.0 }},
                            {MessPunktNew.AntenneRechts, new Point3D() {X = 0.0, Y = 0.0, Z = 0.0 }},
                            {MessPunktNew.AuslegerBolzen, new Point3D() {X = 0.0, Y = 0.0, Z = 0.0 }},
                            {MessPunktNew.AuslegerMitte, new Point3D() {X = 0.0, Y = 0.0, Z = 0.0 }},
                            {MessPunktNew.SchnellwechslerMitte, new Point3D() {X = 0.0, Y = 0.0, Z = 0.0 }}
                    };
        }

        /// <summary>
        /// Sets every reading, coordinate and flag of one point to zero or false, sets type to None
        /// and drops the plot annotation. point.use itself is not touched.
        /// </summary>
        public void InitializeStructSingleMeasurement(ref PointAllCoordinates point)
        {
            point.tachy.deltaH = 0.0;
            point.tachy.Hz = 0.0;
            point.tachy.Vz = 0.0;
            point.tachy.S = 0.0;
            point.tachy.use = false;

            point.polar.v = 0.0;
            point.polar.r = 0.0;
            point.polar.phi = 0.0;
            point.polar.use = false;
            point.polar.deltaH = 0.0;

            point.src.X = 0.0;
            point.src.Y = 0.0;
            point.src.Z = 0.0;

            point.tgt.X = 0.0;
            point.tgt.Y = 0.0;
            point.tgt.Z = 0.0;

            point.type = MessPunktNew.None;
            point.ptAnnotation = null;
        }

        /// <summary>
        /// Fits circles to the per-session records; the callee gets the dictionary by ref.
        /// With fewer than three records whose antennas are in use it tells the user why and returns null.
        /// </summary>
        public List<Kreisausgleichung.krAusGlResult> MeasurementsFinished()
        {
            if (this.MeasurementAllUsedCount() < 3)
            {
                MeldungAnzeigen("Für das Drehzentrum sind mindestens drei Messungen mit den Antennen nötig, gemessen sind " + this.MeasurementAllUsedCount() + ".");
                return null;
            }
            return MyMath.DetermineCircleFromPeripheralPoints(ref m_MeasurementAllCoordinates);
        }

        /// <summary>
        /// Moves the source X/Y of every record so that the midpoint of the first two circle
        /// centres becomes the origin; the list needs at least two entries. E.g. centres (10, 4)
        /// and (12, 6) give (11, 5), and an antenna at (15, 5) ends at (4, 0). Z is not changed,
        /// and missing records are created first.
        /// </summary>
        public void SrcTranslationByCircleCenters(List<Kreisausgleichung.krAusGlResult> circleCenters)
        {
            for (int i = 1; i <= this.MeasurementAllCount(); ++i)
            {
                MeasurementAllCoordinates mpa = this.GetOrCreateMeasurementAllCoordinates(i);
                var xm0 = (circleCenters[0].xm0 + circleCenters[1].xm0) / 2.0;
                var ym0 = (circleCenters[0].ym0 + circleCenters[1].ym0) / 2.0;
                mpa.AntennaLeft.src.X -= xm0;
                mpa.AntennaLeft.src.Y -= ym0;

                mpa.AntennaRight.src.X -= xm0;
                mpa.AntennaRight.src.Y -= ym0;

                // A boom pin source X of exactly 0.0 counts as no boom measurement, so the three
                // boom points of that record stay unshifted.
                if (mpa.Auslegerbolzen.src.X != 0.0)
                {
                    mpa.Auslegerbolzen.src.X -= xm0;
                    mpa.Auslegerbolzen.src.Y -= ym0;

                    mpa.Auslegermitte.src.X -= xm0;
                    mpa.Auslegermitte.src.Y -= ym0;

                    mpa.Schnellwechslermitte.src.X -= xm0;
                    mpa.Schnellwechslermitte.src.Y -= ym0;
                }
                // Written back without re-deriving the use flags.
                SetMeasurementAllCoordinatesFromUseClick(i, mpa);
            }          
        }

        /// <summary>
        /// Adds the same midpoint back, restoring the source coordinates when called with the list
        /// used for the shift.
        /// </summary>
        public void UndoSrcTranslationByCircleCenters(List<Kreisausgleichung.krAusGlResult> circleCenters)
        {
            for (int i = 1; i <= this.MeasurementAllCount(); ++i)
            {
                MeasurementAllCoordinates mpa = this.GetOrCreateMeasurementAllCoordinates(i);
                var xm0 = (circleCenters[0].xm0 + circleCenters[1].xm0) / 2.0;
                var ym0 = (circleCenters[0].ym0 + circleCenters[1].ym0) / 2.0;
                mpa.AntennaLeft.src.X += xm0;
                mpa.AntennaLeft.src.Y += ym0;

                mpa.AntennaRight.src.X += xm0;
                mpa.AntennaRight.src.Y += ym0;

                if (mpa.Auslegerbolzen.src.X != 0.0)
                {
                    mpa.Auslegerbolzen.src.X += xm0;
                    mpa.Auslegerbolzen.src.Y += ym0;

                    mpa.Auslegermitte.src.X += xm0;
                    mpa.Auslegermitte.src.Y += ym0;

                    mpa.Schnellwechslermitte.src.X += xm0;
                    mpa.Schnellwechslermitte.src.Y += ym0;
                }
                this.SetMeasurementAllCoordinatesFromUseClick(i, mpa);
            }
        }

        /// <summary>
        /// Machine coordinates. Runs after SrcTranslationByCircleCenters, when the origin of the
        /// source X/Y is the rotation centre. The points of each record whose boom pin is in use are
        /// turned about the origin so that the boom axis, from the boom centre to the quick-coupler
        /// centre, becomes +X; Z = 0 lies at the underside of the upper carriage. A record without
        /// the pin keeps its target points at zero, so GetMean skips it. Then each target's
        /// difference from the mean.
        /// </summary>
        public void TgtTransformationByAuslegerachse()
        {
            for (int i = 1; i <= this.MeasurementAllCount(); ++i)
            {
                MeasurementAllCoordinates mpa = this.GetOrCreateMeasurementAllCoordinates(i);
                if (!mpa.Auslegerbolzen.use)
                    continue;
                // Direction angle of the boom axis in the source plane, from the boom centre to
                // the quick-coupler centre, in radians between -π and π.
                var winkel = Math.Atan2(mpa.Schnellwechslermitte.src.Y - mpa.Auslegermitte.src.Y,
                                        mpa.Schnellwechslermitte.src.X - mpa.Auslegermitte.src.X);
                // Offset that puts the pin at the given height. A pin at source Z 2.5 with a
                // distance of 1.8 gives dz = -0.7, and every point of the record is lowered by
                // 0.7.
                var dz = m_DistanceUkOberwagenToAuslegerbolzen - mpa.Auslegerbolzen.src.Z;
                // Drehen turns by -winkel. E.g. an axis pointing along +Y gives winkel = π/2 and
                // maps the point (0, 1) to (1, 0).
                mpa.AntennaLeft.tgt = Drehen(mpa.AntennaLeft.src, winkel, dz);
                mpa.AntennaRight.tgt = Drehen(mpa.AntennaRight.src, winkel, dz);
                mpa.Auslegerbolzen.tgt = Drehen(mpa.Auslegerbolzen.src, winkel, dz);
                mpa.Auslegermitte.tgt = Drehen(mpa.Auslegermitte.src, winkel, dz);
                mpa.Schnellwechslermitte.tgt = Drehen(mpa.Schnellwechslermitte.src, winkel, dz);
                SetMeasurementAllCoordinatesFromUseClick(i, mpa);
            }

            // The means are taken only after every record is transformed, so each difference below
            // refers to the same means.
            var al = GetMean(MessPunktNew.AntenneLinks);
            var ar = GetMean(MessPunktNew.AntenneRechts);
            var ab = GetMean(MessPunktNew.AuslegerBolzen);
            var am = GetMean(MessPunktNew.AuslegerMitte);
            var sw = GetMean(MessPunktNew.SchnellwechslerMitte);
            for (int i = 1; i <= this.MeasurementAllCount(); ++i)
            {
                MeasurementAllCoordinates mpa = this.GetOrCreateMeasurementAllCoordinates(i);
                if (!mpa.Auslegerbolzen.use)
                    continue;
                // Differences is shared with the stored record, so these entries land even before
                // the write-back.
                mpa.Differences[MessPunktNew.AntenneLinks] = Differenz(mpa.AntennaLeft.tgt, al);
                mpa.Differences[MessPunktNew.AntenneRechts] = Differenz(mpa.AntennaRight.tgt, ar);
                mpa.Differences[MessPunktNew.AuslegerBolzen] = Differenz(mpa.Auslegerbolzen.tgt, ab);
                mpa.Differences[MessPunktNew.AuslegerMitte] = Differenz(mpa.Auslegermitte.tgt, am);
                mpa.Differences[MessPunktNew.SchnellwechslerMitte] = Differenz(mpa.Schnellwechslermitte.tgt, sw);
                SetMeasurementAllCoordinatesFromUseClick(i, mpa);
            }
        }

        /// <summary>
        /// Rotates a point clockwise by winkel about the Z axis and shifts its height by dz.
        /// </summary>
        private static Point3D Drehen(Point3D p, double winkel, double dz)
        {
            return new Point3D()
            {
                X = p.X * Math.Cos(winkel) + p.Y * Math.Sin(winkel),
                Y = -p.X * Math.Sin(winkel) + p.Y * Math.Cos(winkel),
                Z = p.Z + dz
            };
        }

        /// <summary>
        /// Component-wise a minus b.
        /// </summary>
        private static Point3D Differenz(Point3D a, Point3D b)
        {
            return new Point3D() { X = a.X - b.X, Y = a.Y - b.Y, Z = a.Z - b.Z };
        }

        /// <summary>
        /// Shows the text in a modal ObmenoMessageBox with one button and waits until it is closed;
        /// the using block then disposes the box.
        /// </summary>
        private void MeldungAnzeigen(string Meldungstext)
        {
            using (ObmenoMessageBox so = new ObmenoMessageBox(MsgTitle.Info, ButLayout.One, Meldungstext,
                                            new System.Drawing.Point(0, 0), new System.Drawing.Size(720, 560)))
            {
                so.ShowDialog();
            }
        }

        /// <summary>
        /// Returns a copy of the record for id. A missing id gets a zeroed record, which is stored
        /// and passed through SetMeasurementAllCoordinates; its zero slope distances set the use
        /// flags of the left antenna and boom pin to false. Changes to the returned copy need a Set
        /// call, except entries in its shared Differences dictionary.
        /// </summary>
        public MeasurementAllCoordinates GetOrCreateMeasurementAllCoordinates(int id)
        {
            MeasurementAllCoordinates mpa = new MeasurementAllCoordinates();
            if (!GetMeasurementAllCoordinates(id, ref mpa))
            {
                // Measurement neu anlegen mit default Werten
                this.InitializeStructMeasurement(ref mpa);
                this.AddMeasurementAllCoordinates(id, mpa);
                this.SetMeasurementAllCoordinates(id, mpa);
            }
            return mpa;
        }
    }
}
