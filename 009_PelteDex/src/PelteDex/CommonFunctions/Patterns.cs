/*
 * Holds a Revit FillPattern with a display name and renders it lazily into a 25 by 25 pixel GDI+
 * bitmap preview. The first read of FillPatternImage calls CreateFillPatternImage, which allocates
 * the bitmap and passes a Graphics over it to DrawDiagram. While no FillPattern is set, the image
 * stays null and is retried on each read. DrawDiagram marks the centre with a small blue square,
 * then draws 20 rotated line pairs for each fill grid, dashed when the grid has more than one
 * nonzero segment. It uses a y-flipped transform centred on the image and scaled by the pattern
 * target, and it logs any drawing error instead of throwing.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;

namespace PelteDex.CommonFunctions;

public class Patterns
{
    public Patterns()
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private FillPattern _FillPattern = null;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _Name = "";

    /// <summary>
    /// Cached preview; it stays null until a FillPattern is set and the image is first read or
    /// CreateFillPatternImage is called.
    /// </summary>
    private Image _FillPatternImage = null;

    public string Name
    {
        get
        {
            return this._Name;
        }

        set
        {
            this._Name = value;
        }
    }

    [Browsable(false)]
    public FillPattern FillPattern
    {
        get
        {
            return this._FillPattern;
        }

        // Setting a new pattern leaves any cached image in place; CreateFillPatternImage must run
        // again before the preview shows the new pattern.
        set
        {
            this._FillPattern = value;
        }
    }

    public Image FillPatternImage
    {
        get
        {
            if (_FillPatternImage is null)
            {
                CreateFillPatternImage();
            }
            return this._FillPatternImage;
        }
    }

    public void CreateFillPatternImage()
    {
        if (this.FillPattern is null)
        {
            return;
        }

        int w = 25;

        if (Double.IsNaN(w))
        {
            w = 100;
        }

        int h = 25;

        if (Double.IsNaN(h))
        {
            h = 30;
        }

        // Each call starts from a fresh blank 25 by 25 bitmap, which replaces the cached one.
        this._FillPatternImage = new Bitmap(w, h);

        // Declare the graphics object, g.
        using var g = Graphics.FromImage(_FillPatternImage);

        // Draw the diagram on the image.
        DrawDiagram(g);
    }

    private void DrawDiagram(Graphics g)
    {
        int w = default;
        int h = default;
        bool isNaN = default;

        // Get the FillPattern
        FillPattern fillPattern = this.FillPattern;
        if (fillPattern is null)
        {
            return;
        }

        // Calculate Default Scale
        float defaultScale;
        // The scale maps one pattern unit to 50 pixels for model patterns and to 500 pixels for
        // any other target.
        if (fillPattern.Target == FillPatternTarget.Model)
        {
            defaultScale = 50;
        }
        else
        {
            defaultScale = 500;
        }

        try
        {
            w = 25;

            isNaN = Double.IsNaN(w);

            if (isNaN)
            {
                w = 100;
            }

            h = 25;

            isNaN = Double.IsNaN(h);

            if (isNaN)
            {
                h = 30;
            }

            // Create control rectangle
            Rectangle controlRect = new(0, 0, w, h);

            // Calculate the drawing origin
            int originX = (controlRect.Left + controlRect.Left + controlRect.Width) / 2;
            // This is the integer centre of the rectangle: (0 + 0 + 25) / 2 = 12 on both axes.
            int originY = (controlRect.Top + controlRect.Top + controlRect.Height) / 2;

            g.TranslateTransform(originX, originY);

            // Draw the origin marker
            Rectangle originRect = new(-1, -1, 2, 2);
            // A 2 by 2 blue square around the centre marks the origin; the transform is then reset
            // so that later matrices start from identity.
            g.FillRectangle(Brushes.Blue, originRect);
            g.ResetTransform();

            // Get the grids
            var grids = fillPattern.GetFillGrids();

            // Loop over grids
            foreach (FillGrid grid in grids)
            {
                var rotationAngle = (float)RadiansToDegrees(grid.Angle);
                // The pen width is divided by the same scale that the drawing matrix multiplies
                // back in, so lines come out about one pixel wide.
                Pen pen = new(Color.Black)
                {
                    Width = 1f / defaultScale,
                };
                float patternScale = 1f;

                // Get the dash pattern
                List<double> gridSegments = grid.GetSegments().Where(a => a != 0).ToList();
                // Zero segments are dropped, and with fewer than two left the line stays solid;
                // otherwise the dashes follow the segments, and their sum (for example 0.5 + 0.25
                // = 0.75) becomes patternScale.
                if (gridSegments.Count > 1)
                {
                    pen.DashPattern = gridSegments.Select(Convert.ToSingle).ToArray();
                    patternScale = pen.DashPattern.Sum();
                }

                // Set the rotation matrix
                g.ResetTransform();

                var matRot = new Matrix();
                matRot.Rotate(rotationAngle);

                // Draw opposite directions

                // ... initialize Matrix for positive direction
                Matrix matPos = new Matrix(1, 0, 0, -1, originX, originY);

                matPos.Scale(defaultScale, defaultScale);
                matPos.Translate((float)grid.Origin.U, (float)grid.Origin.V);

                // ... initialize Matrix for negative direction
                Matrix matNeg = matPos.Clone();

                // ... rotate both postive and negative directions
                matNeg.Multiply(matRot);
                // Both matrices start at the grid origin and are rotated by the grid angle, so
                // local x runs along the hatch lines.
                matPos.Multiply(matRot);

                // ... loop 20 times for 20 lines in each direction

                var first = true;

                // Each of the twenty passes draws one line per direction; on the first pass both
                // matrices still match, so the same line is drawn twice.
                int iDx = 20;

                while (iDx > 0)
                {
                    // Shift the drawing origins.

                    if (!first)
                    {
                        // Later passes step along the line by Shift and across it by Offset,
                        // upward for matPos and downward for matNeg, which gives parallel lines on
                        // both sides of the origin.
                        matPos.Translate((float)grid.Shift, (float)grid.Offset);
                        matNeg.Translate((float)grid.Shift, -(float)grid.Offset);
                    }
                    else
                    {
                        first = false;
                    }

                    // Draw scaled
                    float transLengthScaled = -10f * patternScale;

                    // The start moves back by ten pattern lengths, for example 7.5 units for a
                    // 0.75 pattern; this translation stays in the matrix, so each later line
                    // starts a further 7.5 units back.
                    matPos.Translate(transLengthScaled, 0);
                    matNeg.Translate(transLengthScaled, 0);

                    // ... positive direction
                    g.Transform = matPos;
                    // Lines are 200 pattern units long, at least 10,000 pixels after scaling, so
                    // each one crosses the whole 25 pixel image.
                    g.DrawLine(pen, new PointF(0f, 0f), new PointF(200f, 0));

                    // ... negative direction
                    g.Transform = matNeg;
                    g.DrawLine(pen, new PointF(0f, 0f), new PointF(200f, 0));

                    iDx -= 1;
                }
            }
        }
        catch (Exception ex)
        {
            // A drawing error is logged with only its message under this class's logger, and the
            // image keeps whatever was drawn before the failure.
            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Error(ex.Message ?? string.Empty);
        }
    }

    /// <summary>
    /// Matrix.Rotate takes degrees, so the grid angle is converted from radians; for example, π/4
    /// becomes 45.
    /// </summary>
    private double RadiansToDegrees(double angle)
    {
        double degrees = (angle * 180) / Math.PI;
        return degrees;
    }
}
