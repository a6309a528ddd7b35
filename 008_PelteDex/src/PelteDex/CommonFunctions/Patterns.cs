/*
 * Pairs a Revit fill pattern with a name and draws a 25×25 pixel preview bitmap of it the first
 * time the image is requested. Drawing maps each fill grid's lines from pattern units into pixels
 * around the bitmap's centre, and it logs errors rather than throwing them.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Linq;

using log4net;
using System.Reflection;
using System.ComponentModel;
using Autodesk.Revit.DB;
using System;

namespace PelteDex.CommonFunctions
{
    public class Patterns
    {
        public Patterns()
        {

        }

        string m_Name = string.Empty;
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }
        private FillPattern m_FillPattern;
        [Browsable(false)]
        public FillPattern FillPattern
        {
            get
            {
                return m_FillPattern;
            }
            set
            {
                m_FillPattern = value;
            }
        }

        /// <summary>
        /// Cached preview. It stays null while FillPattern is null, and a later FillPattern change
        /// keeps the old image until CreateFillPatternImage runs again.
        /// </summary>
        private Image m_FillPatternImage;
        public Image FillPatternImage
        {
            get
            {
                if (m_FillPatternImage == null)
                {
                    CreateFillPatternImage();
                }
                return m_FillPatternImage;
            }
        }

        public void CreateFillPatternImage()
        {
            if (FillPattern == null) { return; }
            int _width = 25, _height = 25;
            if (Double.IsNaN(_width)) { _width = 100; }
            if (Double.IsNaN(_height)) { _height = 30; }

            // The field is set before drawing, so an error during drawing still leaves a partly
            // drawn image cached.
            m_FillPatternImage = new Bitmap(_width, _height);
            using (Graphics _g = Graphics.FromImage(m_FillPatternImage))
            {
                FillPatternDraw(_g);
            }
        }

        private void FillPatternDraw(Graphics g)
        {
            var fp = FillPattern;
            if (fp == null) { return; }

            float scale;
            // Pixels per pattern unit: drafting patterns get ten times the magnification of model
            // patterns.
            if (fp.Target == FillPatternTarget.Model)
            {
                scale = 50; //scale for model patterns
            }
            else
            {
                scale = 500f; //scale for drafting patterns
            }
            try
            {
                int width = 25, height = 25;
                if (Double.IsNaN(width)) { width = 100; }
                if (Double.IsNaN(height)) { height = 30; }

                Rectangle _r = new Rectangle(0, 0, width, height);
                // Centre of the 25-pixel box: (0 + 0 + 25) / 2 = 12 by integer division.
                int cx = (_r.Left + _r.Left + _r.Width) / 2;
                int cy = (_r.Top + _r.Top + _r.Height) / 2;

                g.TranslateTransform(cx, cy);
                Rectangle _r1 = new Rectangle(-1, -1, 2, 2);
                // Marks the pattern origin with a blue 2×2 square at the centre.
                g.FillRectangle(Brushes.Blue, _r1);
                g.ResetTransform();


                foreach (FillGrid fg in fp.GetFillGrids())
                {
                    float angle = (float)Angle2Deg(fg.Angle);

                    Pen pen = new Pen(Color.Black);
                    // A width of 1/scale comes out at about one pixel once the transform
                    // multiplies by scale.
                    pen.Width = 1 / scale;

                    float penLenght = 1;
                    var vlines = fg.GetSegments().Where(x => x != 0).ToList();
                    // With one non-zero segment or none, the line stays solid and penLenght stays
                    // 1.
                    if (vlines.Count > 1)
                    {
                        pen.DashPattern = vlines.Select(Convert.ToSingle).ToArray();
                        penLenght = pen.DashPattern.Sum();
                    }

                    g.ResetTransform();
                    Matrix r = new Matrix();
                    r.Rotate(angle);

                    // Flips Y so that V grows upward, moves the origin to the centre, scales to
                    // pixels, then moves to the grid origin.
                    Matrix tx = new Matrix(1, 0, 0, -1, cx, cy);
                    tx.Scale(scale, scale);
                    tx.Translate((float)fg.Origin.U, (float)fg.Origin.V);

                    // tx and tx1 start identical. tx then steps along +Offset and tx1 along
                    // -Offset, which covers both sides of the origin.
                    Matrix tx1 = tx.Clone();
                    tx1.Multiply(r);

                    tx.Multiply(r);

                    bool first = true;

                    // Translations accumulate: on pass k (counting from 0), each copy sits k
                    // shift/offset steps out and starts (k+1)×10 dash lengths back, so 20 passes
                    // give 40 lines of 200 units per grid.
                    for (int i = 20; i > 0; i--)
                    {
                        if (!first)
                        {
                            tx.Translate((float)fg.Shift, (float)fg.Offset);
                            tx1.Translate((float)fg.Shift, (float)-fg.Offset);
                        }
                        else
                        {
                            first = false;
                        }

                        float delta = -10f * penLenght;
                        tx.Translate(delta, 0); tx1.Translate(delta, 0);

                        g.Transform = tx;
                        g.DrawLine(pen, new PointF(0, 0), new PointF(200f, 0));
                        g.Transform = tx1;
                        g.DrawLine(pen, new PointF(0, 0), new PointF(200f, 0));


                    }
                }

            }
            catch (Exception ex)
            {
                ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(ex.Message ?? string.Empty);
            }
        }

        /// <summary>
        /// Converts radians to degrees, as Matrix.Rotate expects; for example, π/2 gives 90.
        /// </summary>
        private double Angle2Deg(double Angle)
        {
            return Angle * 180 / Math.PI;
        }
    }
}
