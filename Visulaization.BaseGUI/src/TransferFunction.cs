/*
 * Stores a transfer function as a list of control points in the unit square, each paired with a
 * color at the same index in a parallel list. Add reorders the points with
 * PointHelper.SortByXPointF and then inserts the color at the point's new index. Remove, GetColor
 * and SetColor find entries by exact PointF equality. Points are clamped to [0,1] by Normalize,
 * when serialized and when cloned. XmlSerializer saves the points with colors as ARGB ints, and
 * loading reports whether counts match and all points lie in range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Drawing;

namespace Visulaization.BaseGUI
{
    [XmlRootAttribute("transferFunction")]
    public class TransferFunction
    {
        private List<PointF> _points;
        private List<Color> _colors;
        /// <summary>
        /// Color of the most recently removed point, which AddWithLastColor reuses; it is black
        /// until the first removal and again after Clear.
        /// </summary>
        private Color _lastColor;

        public TransferFunction()
        {
            _points = new List<PointF>();
            _colors = new List<Color>();

            _lastColor = Color.Black;
        }

        public void Add(PointF point)
        {
            Add(point, Color.LightGray);
        }

        public void AddWithLastColor(PointF point)
        {
            Add(point, _lastColor);
        }

        public void Add(PointF point, Color color)
        {
            _points.Add(point);
            PointHelper.SortByXPointF(ref _points);

            // IndexOf returns the first equal point, so adding a duplicate of an existing point
            // inserts the new color at the earlier match's index rather than next to the added
            // copy.
            int index = _points.IndexOf(point);
            _colors.Insert(index, color);
        }

        public void Normalize()
        {
            ClampAllPoints(_points);
        }

        private void ClampAllPoints(List<PointF> points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                // PointF is a struct and the indexer returns a copy, so the clamped value must be
                // written back through the index.
                points[i] = Clamp(points[i]);
            }
        }

        private PointF Clamp(PointF point)
        {
            // Each axis is clamped separately, e.g. (1.3, -0.2) becomes (1, 0).
            PointF newPoint = point;
            newPoint.X = Math.Max(0.0f, newPoint.X);
            newPoint.X = Math.Min(1.0f, newPoint.X);
            newPoint.Y = Math.Max(0.0f, newPoint.Y);
            newPoint.Y = Math.Min(1.0f, newPoint.Y);
            return newPoint;
        }

        public bool Remove(PointF point)
        {
            int index = _points.IndexOf(point);
            if (index >= 0)
            {
                // List.Remove also removes the first equal point, so it drops the same entry whose
                // color is taken at index.
                _points.Remove(point);
                _lastColor = _colors[index];
                _colors.RemoveAt(index);

                return true;
            }

            return false;
        }

        public void Clear()
        {
            _points.Clear();
            _colors.Clear();
            _lastColor = Color.Black;
        }

        public int IndexOf(PointF point)
        {
            return _points.IndexOf(point);
        }

        public Color GetColor(PointF point)
        {
            int index = _points.IndexOf(point);
            if (index >= 0)
            {
                return _colors[index];
            }

            // Color.Empty tells the caller that no stored point equals the argument.
            return Color.Empty;
        }

        public void SetColor(PointF point, Color color)
        {
            int index = _points.IndexOf(point);
            if (index >= 0)
            {
                _colors[index] = color;
            }
        }

        /// <summary>
        /// Returns the point X values scaled by max, with 0 and max added at the ends. With X
        /// values 0.25 and 0.5 and max 100 the result is [0, 25, 50, 100]. The cast truncates and X
        /// is not clamped here.
        /// </summary>
        public int[] GetPointArray(int max)
        {
            int[] array = new int[_points.Count + 2];
            array[0] = 0;
            array[array.Length - 1] = max;
            for (int i = 0; i < _points.Count; ++i)
            {
                array[i + 1] = (int)(_points[i].X * max);
            }

            return array;
        }

        public int Count
        {
            get { return _points.Count; }
        }

        [XmlElement("Points")]
        public List<PointF> PointsSerialize
        {
            get
            {
                // Clamps the stored list in place, so serializing also changes this object's
                // points.
                ClampAllPoints(_points);
                return _points;
            }
            // The setter replaces the list without sorting it or touching the colors; IsValid
            // checks after loading that the counts match.
            set { _points = value; }
        }

        [XmlIgnore]
        public List<PointF> PointsClone
        {
            get {
                List<PointF> points = new List<PointF>();
                foreach (var p in _points)
                {
                    PointF newPoint = Clamp(p);
                    // Y is inverted in the copy, e.g. a stored Y of 0.2 becomes 0.8.
                    newPoint.Y = 1 - newPoint.Y;
                    points.Add(newPoint);
                }
                return points; }
        }

        [XmlIgnore]
        public List<Color> ColorsClone
        {
            get {
                List<Color> colors = new List<Color>();

                for (int i = 0; i < _colors.Count; ++i)
                {
                    colors.Add(_colors[i]);
                }

                return colors; }
        }

        [XmlIgnore]
        internal List<PointF> PointsF
        {
            // Returns the live list, so changes made through it skip the color bookkeeping done by
            // Add and Remove.
            get { return _points; }
        }

        [XmlElement("Colors")]
        public int[] ColorSerialize
        {
            set
            {
                if (value == null)
                    return;

                // Colors are appended to any colors already held, not swapped in for them.
                foreach (var c in value)
                {
                    _colors.Add(Color.FromArgb(c));
                }
            }

            get
            {
                int[] colorsSerialize = new int[_colors.Count];

                for (int i = 0; i < _colors.Count; ++i)
                {
                    colorsSerialize[i] = _colors[i].ToArgb();                    
                }

                return colorsSerialize;
            }
        }

        public Color[] ColorArray
        {
            get
            {
                // Padded to match GetPointArray, with a black entry for each added endpoint.
                Color[] colors = new Color[_points.Count + 2];
                colors[0] = Color.Black;
                colors[colors.Length - 1] = Color.Black;

                for (int i = 0; i < _points.Count; ++i)
                    colors[i + 1] = _colors[i];

                return colors;
            }
        }

        private bool IsValid
        {
            get
            {
                // A point list and a color list of different lengths can come from a file whose
                // Points and Colors elements differ in count.
                if (_colors.Count != _points.Count)
                {
                    return false;
                }

                foreach (var p in _points)
                {
                    if (p.X > 1.0 || p.Y > 1.0 || p.X < 0.0 || p.Y < 0.0)
                        return false;
                }

                return true;
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is TransferFunction))
                return false;

            TransferFunction tf2 = (TransferFunction)obj;

            // Only the other object is checked for validity. Colors are compared by ARGB value, so
            // a named color and an unnamed one with the same value are equal.
            if (Count != tf2.Count || !tf2.IsValid)
                return false;

            for (int i = 0; i < _points.Count; ++i)
            {
                if (_points[i] != tf2._points[i] || _colors[i].ToArgb() != tf2._colors[i].ToArgb())
                    return false;
            }

            return true;
        }

        public bool Save(string fileName)
        {
            try
            {
                XmlSerializer formatter = new XmlSerializer(typeof(TransferFunction));
                using TextWriter textWriter = new StreamWriter(fileName);
                formatter.Serialize(textWriter, this);
                textWriter.Close();
            }
            catch (Exception e)
            {
                // Any failure is printed and reported as false; the file may be left partly
                // written.
                Console.WriteLine(e.StackTrace);
                return false;
            }

            return true;
        }

        public static bool LoadTransferFunction(string filename, out TransferFunction transferFunction, ref string errorMsg)
        {
            transferFunction = null;
            // Left in place when parsing succeeds, so a false result for content that fails
            // IsValid still gets this message.
            errorMsg = "The loaded file does not contain a valid TransferFunction.";

            try
            {
                XmlSerializer formatter = new XmlSerializer(typeof(TransferFunction));
                using TextReader textReader = new StreamReader(filename);
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are refused and no resolver is set, so the reader fetches no external
                // entities.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using XmlReader xmlReader = XmlReader.Create(textReader, settings);
                transferFunction = (TransferFunction)formatter.Deserialize(xmlReader);

                textReader.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
                // On an exception the message from that exception replaces the default one.
                errorMsg = e.Message;
                return false;
            }

            return transferFunction.IsValid;
        }
    }

    /// <summary>
    /// Signature for callbacks that are passed a TransferFunction.
    /// </summary>
    public delegate void TransFuncUpdate(TransferFunction f);
}
