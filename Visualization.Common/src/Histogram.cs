/*
 * Counts integer values into one bin per value from 0 to a maximum, with out-of-range values
 * pushed into the end bins. CreateEqualGrouping can merge the bins into fewer equal-width groups.
 * It scales them against a peak found beyond bin 60, then compresses them with a log-based curve
 * into 0..1. GetHistValueForGroup reads these groups.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Collections;

namespace Visualization.Common
{
    public class Histogram
    {
        readonly int[] _histValues;
        readonly int _maximum;
        float _groupWidth;
        float[] _groupArray = null;

        /// <summary>
        /// The array has maximum+1 entries, so a bin index equals its value; with maximum 4095
        /// there are 4096 bins.
        /// </summary>
        public Histogram(IEnumerable<int> values, int maximum)
        {
            _maximum = maximum;
            _histValues = new int[maximum+1];

            foreach (var val in values)
            {
                _histValues[Clamp(val)]++;
            }
        }

        /// <summary>
        /// Enumerates values twice, once to find the maximum and once to count, so the sequence has
        /// to yield the same items both times.
        /// </summary>
        public Histogram(IEnumerable<int> values) : this(values,
            FindMaximumValue(values))
        {
            
        }

        /// <summary>
        /// Returns without grouping when wantedTotalLength is not below the maximum; before any
        /// grouping, MaximumGroup is then 0.
        /// </summary>
        public void CreateEqualGrouping(int wantedTotalLength)
        {
            if (wantedTotalLength >= _maximum) 
                return;

            int groupMaximum = int.MinValue;

            int[] groupedHistVals = new int[wantedTotalLength];
            _groupArray = new float[wantedTotalLength];
            

            // Example: maximum 4096 and 256 groups give width 16, so value 33 lands in group 2.
            _groupWidth = _maximum/(float)wantedTotalLength;
            // The peak is taken only from group totals as they stand after adding a bin above 60.
            int ignoreStartingAt = 60;

            // The maximum itself goes into the last group.
            for(int i = 0;i<=_maximum;i++)
            {
                int index = Math.Min((int)Math.Floor(i/_groupWidth), wantedTotalLength - 1);
                groupedHistVals[index] += _histValues[i];

                if (i > ignoreStartingAt && groupedHistVals[index] > groupMaximum)
                    groupMaximum = groupedHistVals[index];
                
            }
            // With no count above bin 60 the peak is taken over all groups.
            if (groupMaximum <= 0)
                groupMaximum = groupedHistVals.Max();

            for(int i = 0;i < _groupArray.Length;i++)
            {
                // The cap at 0.999 keeps log10 negative and non-zero in the next step, which
                // divides by it; groups above the peak are capped too.
                _groupArray[i] = (float) Math.Min(((double) groupedHistVals[i])/groupMaximum, 0.999);
            }

            LogarithmizeNormalizedArray(_groupArray); 
        }

        /// <summary>
        /// Divides by the maximum value, not by the total count.
        /// </summary>
        public float GetHistValueFor(int val)
        {
            if (val >= _histValues.Length)
            {
                return 0;
            }
            
            return _histValues[val]/(float)_maximum;
        }

        /// <summary>
        /// Depends on CreateEqualGrouping having built _groupArray.
        /// </summary>
        public float GetHistValueForGroup(int val)
        {
            if (val >= _groupArray.Length)
            {
                return 0;
            }
            
            return _groupArray[val];
        }

        /// <summary>
        /// A positive p becomes p/|log10 p|: 0.1 stays 0.1, 0.01 becomes 0.005 and 0.5 becomes
        /// about 1.66; zeros stay zero.
        /// </summary>
        private void LogarithmizeNormalizedArray(float[] array)
        {
            float oldmax = 0;
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] > 0)
                {
                    array[i] = array[i]/(float) Math.Abs(Math.Log10(array[i]));
                    if(array[i] < 0.07f && array[i] > oldmax)
                        oldmax = array[i];
                }
            }

            for(int i = 0;i<array.Length;i++)
            {
                if (array[i] > 0)
                {
                    // Rescales by the largest transformed value under 0.07 and caps the result at
                    // 1. If no value falls under 0.07, oldmax stays 0, and every positive value
                    // divides to infinity and is capped at 1.
                    array[i] = Math.Min(array[i]/oldmax, 1);

                }
            }
        }

        private static int SumOfIntArray(IEnumerable<int> values)
        {
            int sum = 0;
            foreach (var val in values)
                sum += val;
           

            return sum;
        }

        /// <summary>
        /// Returns int.MinValue for an empty sequence.
        /// </summary>
        private static int FindMaximumValue(IEnumerable<int> values)
        {
            int max = int.MinValue;
            
            foreach (var val in values)
            {
                if (val > max)
                    max = val;
            }

            return max;
        }

        /// <summary>
        /// With maximum 4095, -5 becomes 0 and 5000 becomes 4095.
        /// </summary>
        private int Clamp(int val)
        {
            int min = Math.Max(0, val);
            return Math.Min(min, _maximum);
        }

        public int Maximum
        {
            get { return _maximum; }
        }

        /// <summary>
        /// Number of groups from the last CreateEqualGrouping, or 0 before any.
        /// </summary>
        public int MaximumGroup
        {
            get
            {
                if (_groupArray != null)
                {
                    return _groupArray.Length;
                }
                
                return 0;
            }
        }
    }
}
