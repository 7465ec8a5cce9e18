/*
 * Buffers attribute writes so that a new number sequence can be fitted around values that features
 * already hold. Write either passes straight to the DirectWriter base (override mode, or options
 * true) or records the feature, its proposed value and its current attribute value. EndWrite then
 * walks the records in order and splits them into runs of features without a current value,
 * bounded by features that have one. Each run is written unchanged, continued from the value
 * before it, spread between values, or counted down, so it fits the values already in place. The
 * buffer is emptied after each EndWrite.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering
{
    /// <summary>
    /// Attrbutt writer som cacher vardier i fallet der man vil standardisere verdien over noder som er tilsvarande i flere branch'er
    /// </summary>
    public class CachedWriter : DirectWriter
    {
        public CachedWriter(bool overrideExisting):base(overrideExisting)
        {
        }

        /// <summary>
        /// Writes recorded in call order; EndWrite relies on this order to find each run's
        /// neighbours.
        /// </summary>
        List<Cache> m_cached = new List<Cache>();
        /// <summary>
        /// One buffered write: the proposed Value, FixedValue as the attribute value already on the
        /// feature (null when it has none), and the feature to write to.
        /// </summary>
        class Cache
        {
            public object Value;
            public object FixedValue;
            public QuadriFeatureItem Feature;
        }
        public override void Write(QuadriFeatureItem f, int atId, object value, object options)
        {
            if(OverrideExsitingValue)
            {
                base.Write(f, atId , value, options);
                return;
            }
            // A non-null options must be a boxed bool or the cast throws; true marks a value that
            // is written at once and kept out of the buffered sequence.
            bool fix = options != null && ((bool)options);
            if(fix)
            {
                base.Write(f, atId, value, options);
                return;
            }
            QuadriBaseAttribute a;
            object fixVal =null;
            // An existing value makes this entry an anchor; EndWrite never writes anchors, so the
            // value they already hold is kept.
            if (f.Attributes.TryGetAttribute(atId, out a))
                fixVal = a.GetValue();

            var item = new Cache()
            {
                Value = value,
                FixedValue = fixVal,
                Feature = f
            };
            m_cached.Add(item);
        }

        public override void EndWrite(int atId)
        {
            //GJØR EN FIKSING PÅ VERDIENE, INTERPOLERING ETC

            //Fast verdi i start, ikke fast i slutt -> inc frå startverdien og med siste diff og oppover
            //Fast verdi i slutt, ikke i start -> inc frå starten og med siste diff, nedover
            //Fast verdi i start og slutt -> inc med differansen og antall elementer
            int i = 0;
            // Each pass handles one run: skip anchors, then take the following entries up to the
            // next anchor.
            while(i < m_cached.Count)
            {
                object startFixedValue = null;
                object endFixedValue = null;
                // Skips consecutive anchors and keeps the last one's value as the run's start
                // anchor; startFixedValue stays null only when the pass begins at an entry without
                // a value, which can happen only at index 0.
                for (; i < m_cached.Count; i++)
                {
                    if (m_cached[i].FixedValue == null)
                        break;
                    startFixedValue = m_cached[i].FixedValue;
                }
                // Only anchors remained, so there is nothing left to write.
                if (i >= m_cached.Count)
                    break;
                int start = i;
                i++;

                // Extends the run to the next anchor; i then points at that anchor, where the next
                // pass starts, or past the end.
                for (; i < m_cached.Count; i++)
                {
                    if (m_cached[i].FixedValue != null)
                    {
                        endFixedValue = m_cached[i].FixedValue;
                        break;
                    }
                }
                
                // No anchor on either side, so the proposed values are written as they are.
                if(startFixedValue == null && endFixedValue == null)
                {
                    //Kopiér ordinær verdi
                    for (int j = start; j < i; j++)
                    {
                        Cache d= m_cached[j];
                        base.Write(d.Feature, atId, d.Value, null);
                    }
                    continue;
                }
                if(startFixedValue != null && endFixedValue == null)
                {
                    Cache sv = m_cached[start];
                    // The run is shifted only when its first proposed value does not exceed the
                    // anchor before it. E.g. proposed 10 (an anchor holding 25), then 20 and 30:
                    // diff = 20 - 10 = 10, so 35 and 45 are written. start is at least 1 here
                    // because an anchor comes before it.
                    if (System.Collections.Comparer.Default.Compare(startFixedValue, sv.Value) >= 0)
                    {
                        // Only int and double are handled; for any other type the run is left
                        // unwritten.
                        if (startFixedValue is int)
                        {
                            int diff = (int)sv.Value - (int)m_cached[start - 1].Value;
                            int v = (int)startFixedValue;
                            for (int j = start; j < i; j++)
                            {
                                v += diff;
                                Cache d = m_cached[j];
                                base.Write(d.Feature, atId, v, null);
                            }
                        }
                        else if (startFixedValue is double)
                        {
                            double diff = (double)sv.Value - (double)m_cached[start - 1].Value;
                            double v = (double)startFixedValue;
                            for (int j = start; j < i; j++)
                            {
                                v += diff;
                                Cache d = m_cached[j];
                                base.Write(d.Feature, atId, v, null);
                            }
                        }
                        continue;

                    } else
                    {
                        //Kopiér ordinær verdi
                        for (int j = start; j < i; j++)
                        {
                            Cache d = m_cached[j];
                            base.Write(d.Feature, atId, d.Value, null);
                        }
                        continue;

                    }
                }
                // Run before the first anchor: its proposed values change only when the last of
                // them reaches or passes the anchor's value.
                if(endFixedValue != null && startFixedValue == null)
                {
                    Cache ev = m_cached[i - 1];
                    if(System.Collections.Comparer.Default.Compare(ev.Value, endFixedValue) >= 0)
                    {
                        Cache sv = m_cached[start];
                        // If the first proposed value is still at or below the anchor, the run is
                        // spread evenly from it toward the anchor. E.g. 1000, 2000, 3000 before an
                        // anchor of 2500: count 3, diff 1500, giving 1000, 1500, 2000.
                        if(System.Collections.Comparer.Default.Compare(sv.Value, endFixedValue) <= 0)
                        {
                            int count = i - start;
                            object svalue = sv.Value;
                            if(svalue is int)
                            {
                                double diff = ((int)endFixedValue) - ((int) svalue);
                                for (int j = start; j < i; j++)
                                {
                                    Cache d = m_cached[j];
                                    // The int start plus a double step is truncated back to int.
                                    base.Write(d.Feature, atId, (int)((int)svalue + ((diff * (j - start)) / count)), null);
                                }
                            } else if(svalue is double)
                            {
                                double diff = ((double)endFixedValue) - ((double)svalue);
                                for (int j = start; j < i; j++)
                                {
                                    Cache d = m_cached[j];
                                    base.Write(d.Feature, atId,  ((double)svalue + ((diff * (j - start)) / count)), null);
                                }
                            }
                        } else
                        {
                            //Teller nedover
                            if (endFixedValue is int)
                            {
                                // Even the first proposed value is above the anchor, so the run
                                // counts down by one from the anchor, last entry first. An anchor
                                // of 500 with two entries gives 498, 499.
                                int v = (int)endFixedValue - 1;
                                for (int j = i - 1; j >= start; j--, v--)
                                {
                                    Cache d = m_cached[j];
                                    base.Write(d.Feature, atId, v, null);
                                }
                            } else if (endFixedValue is double)
                            {
                                double v = (double)endFixedValue - 1;
                                for (int j = i - 1; j >= start; j--, v--)
                                {
                                    Cache d = m_cached[j];
                                    base.Write(d.Feature, atId, v, null);
                                }
                            }
                        }
                        continue;
                    } else
                    {
                        //Kopiér ordinær verdi
                        for (int j = start; j < i; j++)
                        {
                            Cache d = m_cached[j];
                            base.Write(d.Feature, atId, d.Value, null);
                        }
                        continue;

                    }
                } else
                {
                    // Run between two anchors: it is always rewritten, with count - 1 values
                    // placed evenly between them. E.g. anchors 1000 and 2000 around three entries:
                    // count 4, diff 250, writing 1250, 1500, 1750.
                    int count = i - start + 1; //endFixedvalue og startFixedValue er endepunkt på sekvensen
                    if (startFixedValue is int)
                    {
                        // The int difference is divided in integer arithmetic before it becomes a
                        // double, so any fraction is dropped: anchors 0 and 10 around two entries
                        // give diff 3 and the values 3 and 6.
                        double diff = (((int)endFixedValue) - ((int)startFixedValue)) / count;
                        int v = ((int)startFixedValue + (int)diff); //Flytt inn litt
                        for (int j = start; j < i; j++)
                        {
                            Cache d = m_cached[j];
                            base.Write(d.Feature, atId, (int)(v + diff * (j - start)), null);
                        }
                    } else if(startFixedValue is double)
                    {
                        double diff = (((double)endFixedValue) - ((double)startFixedValue)) / ((double)count);
                        double v = ((double)startFixedValue + (double)diff); //Flytt inn litt
                        for (int j = start; j < i; j++)
                        {
                            Cache d = m_cached[j];
                            base.Write(d.Feature, atId,(double)(v + diff * (j - start)), null);
                        }
                    }
                }
                
            }
            // Emptying the buffer lets the same writer serve the next pass; every buffered entry
            // was written with the atId passed here.
            m_cached.Clear();
        }
    }
}
