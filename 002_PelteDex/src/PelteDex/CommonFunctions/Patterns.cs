/*
 * Pairs a display name with a Revit FillPattern and renders that pattern into a 25×25 GDI+ bitmap
 * preview. Reading FillPatternImage builds the bitmap on first access and caches it in
 * m_fillPatternImage. Calling CreateFillPatternImage directly rebuilds and replaces it. The
 * private overload does the drawing: it picks a scale from the pattern target and marks the
 * centre. Then, for every fill grid, it draws twenty lines stepping away above and below the
 * centre by the grid's shift and offset. Drawing errors are logged through log4net, leaving
 * whatever was drawn so far.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using log4net;
using log4net.Core;

namespace PelteDex.CommonFunctions
{
    public class Patterns
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name = string.Empty;

        public string Name
        {
            get => name;
            set => name = value;
        }

        #region FillPattern
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FillPattern fillPattern;

        [Browsable(false)]
        public FillPattern FillPattern
        {


            get => fillPattern;
            set => fillPattern = value;
        }




        #region FillPatternImage
        private System.Drawing.Image m_fillPatternImage = null;
        /// <summary>
        /// While FillPattern is null no bitmap is created, so the getter returns null and retries
        /// on each access.
        /// </summary>
        public System.Drawing.Image FillPatternImage
        {
            get
            {
                if (m_fillPatternImage == null)
                {
                    CreateFillPatternImage();
                }
                return m_fillPatternImage;
            }
        }
        /// <summary>
        /// Creates the material fill pattern image.
        /// </summary>
        public void CreateFillPatternImage()
        {
            if (FillPattern == null)
            {
                return;
            }
            int width = 25;
            if (double.IsNaN(width))
                width = 100;
            
            int height =25;
            if (double.IsNaN(height))
                height = 30;

            m_fillPatternImage = new System.Drawing.Bitmap(width, height);
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(m_fillPatternImage))
                CreateFillPatternImage(graphics);
        }

        /// <summary>
        /// Draws into g in pixels, with the bitmap centre as the pattern origin and y pointing up.
        /// </summary>
        private void CreateFillPatternImage(System.Drawing.Graphics g)
        {
            var pattern = fillPattern;
            if (pattern == null)
            {
                return;
            }
            float backgroundScale;
            // One pattern unit spans 50 pixels for model patterns and 500 for any other target.
            if (pattern.Target == FillPatternTarget.Model)
            {
                backgroundScale = 50f;
            }
            else
            {
                backgroundScale = 500f;
            }
            try
            {
                int width = 25;
                if (double.IsNaN(width))
                {
                    width = 100;
                }

                int height = 25;
                if (double.IsNaN(height))
                {
                    height =30;
                }
                
                System.Drawing.Rectangle r = new System.Drawing.Rectangle(0, 0, (width), (height));
                // Integer centre of the bitmap: for width 25, majorX = (0 + 0 + 25) / 2 = 12, so
                // the centre is (12, 12).
                int majorX = (r.Left + r.Left + r.Width) / 2;
                int majorY = (r.Top + r.Top + r.Height) / 2;
                // Move the origin to center of view.

                g.TranslateTransform(majorX, majorY);

                g.FillRectangle(System.Drawing.Brushes.Blue, new System.Drawing.Rectangle(-1, -1, 2, 2));
                // Restore the original transformation
                g.ResetTransform();

                IList<FillGrid> grids = pattern.GetFillGrids();

                foreach (FillGrid grid in grids)
                {
                    float graphicsAngle = (float)RadianToDegree(grid.Angle);
                    // The transform scales by backgroundScale, so a width of 1/backgroundScale
                    // pattern units draws about one pixel wide.
                    System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Black) { Width = 1F / backgroundScale };

                    float dashPatternLength = 1.0f;
                    // Zero-length segments are dropped. Two or more remaining segments make a dash
                    // pattern, otherwise the line stays solid. For example, segments {0.5, 0.25}
                    // give a dash length of 0.75.
                    bool hasDashPattern = grid.GetSegments().Where(e => e != 0).ToList().Count > 1;
                    if (hasDashPattern)
                    {
                        pen.DashPattern = grid.GetSegments().Where(e => e != 0).ToList().Select<double, float>(Convert.ToSingle).ToArray();
                        dashPatternLength = pen.DashPattern.Sum();
                    }

                    g.ResetTransform();

                    System.Drawing.Drawing2D.Matrix angleMatrix = new System.Drawing.Drawing2D.Matrix();
                    angleMatrix.Rotate(graphicsAngle);

                    // Flips y and moves the origin to the centre, then scales pattern units to
                    // pixels and shifts to the grid origin. Translate and Multiply prepend by
                    // default, so each later step acts in the pattern's local frame.
                    System.Drawing.Drawing2D.Matrix upTransform = new System.Drawing.Drawing2D.Matrix(1.0f, 0, 0, -1.0f, majorX, majorY);
                    upTransform.Scale(backgroundScale, backgroundScale);
                    upTransform.Translate((float)grid.Origin.U, (float)grid.Origin.V);
                    // The clone lets the down copy receive the negated offset later.
                    System.Drawing.Drawing2D.Matrix downTransform = upTransform.Clone();

                    // Rotation is applied last in local space, so lines are drawn along the grid's
                    // direction.
                    downTransform.Multiply(angleMatrix);
                    upTransform.Multiply(angleMatrix);


                    bool first = true;
                    const int lineCount = 20;
                    for (int index = 0; index < lineCount; index++)
                    {
                        // On the first pass both matrices are equal, so the same line is drawn
                        // twice.
                        if (!first)
                        {
                            // Dash pattern always starts with a drawn line so to
                            // draw the next dash on the grid line we need to offset
                            // each line in the distance between each line.
                            upTransform.Translate((float)grid.Shift, (float)grid.Offset);
                            // The up matrix moves by +Offset and the down matrix by −Offset, so
                            // lines spread out on both sides of the origin.
                            downTransform.Translate((float)grid.Shift, -(float)grid.Offset);
                        }
                        else
                        {
                            first = false;
                        }
                        // Translate the pattern so that it is cover the complete view.
                        float xTranslate = -10f * dashPatternLength;
                        upTransform.Translate(xTranslate, 0);
                        downTransform.Translate(xTranslate, 0);

                        g.Transform = upTransform;
                        // 200 pattern units is at least 10,000 pixels, far wider than the 25-pixel
                        // bitmap.
                        g.DrawLine(pen, new System.Drawing.PointF(0.0f, 0.0f), new System.Drawing.PointF(200, 0.0f));
                        g.Transform = downTransform;
                        g.DrawLine(pen, new System.Drawing.PointF(0.0f, 0.0f), new System.Drawing.PointF(200, 0.0f));
                    }
                }
            }
            catch (Exception ex)
            {
                // The logger is keyed to the Patterns type, and only the exception message is
                // recorded.
                log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(ex.Message ?? string.Empty);
            }
        }
        
        #region Lines





        /// <summary>
        /// Revit grid angles are in radians, while GDI+ Rotate expects degrees: π/2 gives 90.
        /// </summary>
        private double RadianToDegree(double angle)
        {
            return angle * 180.0 / System.Math.PI;
        }








        #endregion


        #endregion
        #endregion
    }
}
