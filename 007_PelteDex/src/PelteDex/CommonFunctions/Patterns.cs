/*
 * Holds a named Revit fill pattern and renders a 25 by 25 pixel preview of it on first read of
 * FillPatternImage, which then stays cached. DrawPattern marks the image centre and draws each
 * fill grid as twenty pairs of parallel lines, placed by the grid's angle, origin, shift and
 * offset. Drawing errors are logged through log4net rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using log4net;
using FillPattern = Autodesk.Revit.DB.FillPattern;
using FillPatternTarget = Autodesk.Revit.DB.FillPatternTarget;

namespace PelteDex.CommonFunctions
{
    public class Patterns
    {
        #region -  Constructors  -

        public Patterns()
        {
        }

        #endregion -  Constructors  -

        #region -  Fields  -

        private string _name = string.Empty;
        private FillPattern _fillPattern;

        private Image _fillPatternImage;

        #endregion -  Fields  -

        #region -  Properties  -

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [Browsable(false)]
        public FillPattern FillPattern
        {
            get { return _fillPattern; }
            set { _fillPattern = value; }
        }

        public Image FillPatternImage
        {
            get
            {
                // With no FillPattern the create call does nothing, so this returns null and tries
                // again on the next read.
                if (_fillPatternImage == null) CreateFillPatternImage();
                return _fillPatternImage;
            }
        }

        #endregion -  Properties  -

        #region -  Methods  -

        public void CreateFillPatternImage()
        {
            if (FillPattern == null) return;
            int width = 25;
            if (double.IsNaN(width)) width = 100;

            int height = 25;
            if (double.IsNaN(height)) height = 30;

            _fillPatternImage = new Bitmap(width, height);
            using (Graphics gp = Graphics.FromImage(_fillPatternImage)) DrawPattern(gp);
        }

        private void DrawPattern(Graphics g)
        {
            Color gridColor = Color.Black;
            #region - Środek rysunku
            var pattern = FillPattern;
            if (pattern == null) return;
            int imageWidth;
            int imageHeigth;

            //  dopasujemy wzór tak, aby był taki sam jak zgromadzony w Revit-cie
            double scale;
            // Model patterns use scale 50 and other targets 500; the pen is 1/scale units wide and
            // the matrix scales by the same factor, so lines render about one pixel wide.
            if (pattern.Target == FillPatternTarget.Model) scale = 50;
            else scale = 500;

            try
            {
                imageWidth = 25;
                if (double.IsNaN(imageWidth)) imageWidth = 100;
                imageHeigth = 25;
                if (double.IsNaN(imageHeigth)) imageHeigth = 30;

                var rect = new Rectangle(0, 0, imageWidth, imageHeigth);
                // Integer division: (0 + 0 + 25) / 2 gives 12, so the centre is pixel (12, 12).
                var xCenter = (rect.Left + rect.Left + rect.Width) / 2;
                var yCenter = (rect.Top + rect.Top + rect.Height) / 2;

                g.TranslateTransform(xCenter, yCenter);
                Rectangle _range1 = new Rectangle(-1, -1, 2, 2);
                g.FillRectangle(Brushes.Blue, _range1);
                g.ResetTransform();

                foreach (var fill in pattern.GetFillGrids())
                {
                    var angle = ToDegrees(fill.Angle);

                    using (Pen pen = new Pen(gridColor) { Width = 1f / (float)scale })
                    {
                        //  oblicz szerokość linii dla wypełnienia ciągłego,
                        //  dla przerywanego będzie wyliczana dalej
                        float lineWidth = 1;
                        // Zero segments are dropped; two or more remaining values make a dashed
                        // pen, and lineWidth becomes their sum. For example segments 0.5, 0 and
                        // 0.25 give dashes 0.5, 0.25 and lineWidth 0.75, while a single segment
                        // keeps the line solid with lineWidth 1.
                        List<double> tmp = fill.GetSegments().Where(add => add != 0).ToList();
                        if (tmp.Count > 1)
                        {
                            pen.DashPattern = tmp.Select<double, float>(Convert.ToSingle).ToArray();
                            lineWidth = pen.DashPattern.Sum();
                        }

                        g.ResetTransform();

                        var r = new Matrix();
                        r.Rotate((float)angle);

                        // The negative Y term flips the vertical axis so V points up on screen and
                        // moves the origin to the image centre; scale and grid origin are then
                        // applied in that frame.
                        var l = new Matrix(1, 0, 0, -1, xCenter, yCenter);
                        l.Scale((float)scale, (float)scale);
                        l.Translate((float)fill.Origin.U, (float)fill.Origin.V);

                        // Cloned before rotating so both matrices share scale and origin; lr then
                        // steps the offset the other way to cover the far side of the origin.
                        var lr = l.Clone();
                        lr.Multiply(r);

                        // Multiply prepends by default, so later translations move along the
                        // rotated line (shift) and across it (offset).
                        l.Multiply(r);

                        var isFirstToRepeat = true;
                        for (var k = 20; k > 0; k--)
                        {
                            if (!isFirstToRepeat)
                            {
                                l.Translate((float)fill.Shift, (float)fill.Offset);
                                lr.Translate((float)fill.Shift, -(float)fill.Offset);
                            }
                            else isFirstToRepeat = false;

                            // These moves add up over the passes: with lineWidth 1 the line start
                            // sits 10 units back after the first pass and 200 after the twentieth.
                            var xTranslate = -10 * lineWidth;

                            l.Translate(xTranslate, 0);
                            lr.Translate(xTranslate, 0);

                            g.Transform = l;
                            g.DrawLine(pen, new PointF(0, 0), new PointF(200, 0));

                            g.Transform = lr;
                            g.DrawLine(pen, new PointF(0, 0), new PointF(200, 0));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message is logged and nothing is rethrown, so the caller gets a partly
                // drawn image.
                log4net.ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                string message = e.Message ?? string.Empty;
                logger.Error(message);
            }

            #endregion
        }

        private double ToDegrees(double radians)
        {
            var degrees = radians * 180 / Math.PI;
            return degrees;
        }

        #endregion -  Methods  -
    }
}
