/*
 * Builds a revolved surface from the one selected polyline and adds it to the drawing. Main checks
 * the selection and reverses the profile if needed so that it starts at its smallest X. That start
 * goes into Params.Min as the axis, and MakePoints turns the profile into points and rings.
 * Consecutive rings are joined with quads through SurfaceBuilder, and the first ring is fanned to
 * a centre point. The surface is then built, given undo steps, added and aligned in Z. Any
 * exception shows one message and closes the form.
 */
using System;
using System.Drawing;
using CamBam.UI;
using CamBam.Geom;
using CamBam.CAD;
using System.Windows.Forms;
using CamBam.Util;

namespace Profile2Surface
{
    public class P2SMain
    {
        public void Main()
        {
            
            ICADView view = CamBamUI.MainUI.ActiveView;
            CADFile myfile = CamBamUI.MainUI.ActiveView.CADFile;
            Polyline MyPoly = new Polyline();

            #region Check Errors
            try
            {
                if (view.SelectedEntities.Length == 0)
                {
                    this.ErrorMessage();
                    return;
                }
                // A selected entity that is not a Polyline, or a selection of more than one
                // entity, stops with the same message.
                foreach (Entity f in view.SelectedEntities)
                {
                    if (f is Polyline && view.SelectedEntities.Length == 1)
                    {
                        MyPoly = f as Polyline;
                    }
                    else
                    {
                        this.ErrorMessage();
                        return;
                    }
                }
            #endregion

                #region Spin Polyline if Start Point is not at Origin - Upper Right Law of X
                PointF extentMin = new PointF();
                PointF extentMax = new PointF();
                MyPoly.GetExtents(ref extentMin, ref extentMax);

                // The start must sit at the minimum X, since that X becomes the revolve axis. A
                // start more than 0.001 away from it is taken to be the other end, and the
                // polyline is reversed.
                if (Math.Abs(MyPoly.FirstPoint.X - extentMin.X) >.001)
                {
                    CamBam.ThisApplication.AddLogMessage(TextTranslation.Translate("Reversing Line"));
                    MyPoly.Reverse();
                }
                #endregion

                Params.Min = MyPoly.FirstPoint;

                PointList profilePoints = new PointList();
                PointList ringPoints = new PointList();
                double max = 0;

                MakePoints mpts = new MakePoints();
                
                profilePoints = mpts.MakeProfilePoints(MyPoly);
                
                ringPoints = mpts.MakePolarPoints(profilePoints);

                SurfaceBuilder s_b = new SurfaceBuilder();
                s_b.Front = new Vector3F(0, 0, 1);

                Surface s = new Surface();

                // Integer division gives the ring count, with each ring taken as RadialResolution
                // points.
                max = ringPoints.Points.Count / Params.RadialResolution;

                int i = 0;
                int i2 = 0;

                // Ring i spans indexes i..i2-1 and the next ring spans i2..i2+R-1. Each k joins
                // k,k+1 on this ring to k+1,k on the next, and the extra quad closes the seam.
                // With R=4 and i=0 the quads are (0,1,5,4), (1,2,6,5) and (2,3,7,6), and the seam
                // is (3,0,4,7).
                for (int ring = 1; ring < max; ring++)
                {
                    i2 = i + Params.RadialResolution;
                    for (int k = 0; k < Params.RadialResolution - 1; k++)
                    {
                            s_b.AddFacets(
                                ringPoints.Points[k + i],
                                ringPoints.Points[k + i + 1],
                                ringPoints.Points[k + i2 + 1],
                                ringPoints.Points[k + i2]);
                    }
                    s_b.AddFacets(
                        ringPoints.Points[i2 - 1], 
                        ringPoints.Points[i],
                        ringPoints.Points[i2],
                        ringPoints.Points[i2+ Params.RadialResolution - 1]);
                    i = i + Params.RadialResolution;
                }

                // The cap centre sits on the axis at height Min.Y, which is the Z the profile's
                // start point maps to.
                Point3F pCenter = Params.Min;
                pCenter.Z = pCenter.Y;

                // Fans the first ring (indexes 0..R-1) into triangles that meet at the centre,
                // then closes the seam from R-1 back to 0.
                for (int k = 0; k < Params.RadialResolution - 1; k++)
                    s_b.AddFacet( 
                    ringPoints.Points[k], 
                    ringPoints.Points[k + 1],
                    pCenter);
                s_b.AddFacet( 
                    ringPoints.Points[Params.RadialResolution - 1],
                    ringPoints.Points[0],
                    pCenter);

                s = s_b.Build();

                //* Update view and place surface in document
                myfile.Modified = true;
                // The undo point for the add is recorded with the layer's entities before the
                // surface is added. The surface is handed to the undo buffer before AlignSurface
                // moves it.
                CamBamUI.MainUI.UndoBuffer.AddUndoPoint(TextTranslation.Translate("Add Surface"));
                CamBamUI.MainUI.UndoBuffer.Add(myfile.ActiveLayer.Entities);
                myfile.Add(s);
                myfile.Modified = true;
                CamBamUI.MainUI.UndoBuffer.AddUndoPoint(TextTranslation.Translate("Align Surface"));
                CamBamUI.MainUI.UndoBuffer.Add(s);
   
                mpts.AlignSurface(s);

                view.RefreshView();
            }
            catch
            {
                MessageBox.Show(TextTranslation.Translate("Revolved Extrude Fatal Error"));
                Params.uiForm.Close();
            }
        }

        public static string getunits()
        {
            // Returns the name of the drawing units; Init.setunits compares it with "Millimeters"
            // and "Inches".
            return CamBamUI.MainUI.ActiveView.CADFile.DrawingUnits.ToString();
        }
        private void ErrorMessage()
        {
            MessageBox.Show(TextTranslation.Translate("Select one Polyline"));
        }
    }
}
