/*
 * Builds a small ICP demonstration. A test point set is the source, and a target made from it is
 * changed by two helpers. A rigid iterative closest point transform is then fitted from source to
 * target, and a transform filter applies that fit to the source. Three actors are returned in a
 * fixed order: source in red, target in green and the moved source in blue.
 */
namespace VTK_Kinect
{
    public class ICPUtils
    {
        #region ICP
        public static System.Collections.Generic.IList<Kitware.VTK.vtkActor> ICP()
        {
            System.Collections.Generic.IList<Kitware.VTK.vtkActor> listActors =
                new System.Collections.Generic.List<Kitware.VTK.vtkActor>();

            // Iterative Closest Point ICP is a method to align two pointcloud like datasets
            // Rigid body transform 6 degrees of freedom
            //   3 rotations + 3 translations

            Kitware.VTK.vtkIterativeClosestPointTransform icp =
                new Kitware.VTK.vtkIterativeClosestPointTransform();

            #region create source and target points and visualize raw before ICP
            // The target is built from the source and handed to the two helpers before ICP runs,
            // so both sets are final by the time Update is called.
            Kitware.VTK.vtkPolyData sourceOLD = PolyDataUtils.CreateTestPoints_ForICP();
            Kitware.VTK.vtkPolyData targetOLD = Kitware.VTK.vtkPolyData.New();
            targetOLD.ShallowCopy(sourceOLD);
            PolyDataUtils.TranslatePolyData(targetOLD);
            PolyDataUtils.PerturbPolyData(targetOLD);

            #region EXTRA ICP: CONFIGURE & RUN
            icp.SetSource(sourceOLD);
            icp.SetTarget(targetOLD);
            icp.GetLandmarkTransform().SetModeToRigidBody();
            // Only two iterations are allowed, so the fit can stop before it converges; a higher
            // limit lets ICP refine the rigid pose further at more cost.
            icp.SetMaximumNumberOfIterations(2);
            // Modified marks the transform as changed so the following Update recomputes it with
            // the new source, target and mode.
            icp.Modified();
            icp.Update();
            // get a matrix to translate (rotate, scale) one set to the other point structure
            Kitware.VTK.vtkMatrix4x4 icpMat = icp.GetMatrix();

            Kitware.VTK.vtkTransformPolyDataFilter icpTransformFilter =
                new Kitware.VTK.vtkTransformPolyDataFilter();
            icpTransformFilter.SetInput(sourceOLD);
            // The ICP object itself serves as the transform, so the filter applies the matrix
            // fitted by the Update above, and its output is the source moved by that fit.
            icpTransformFilter.SetTransform(icp);
            icpTransformFilter.Update();
            #endregion EXTRA ICP: CONFIGURE & RUN

            Kitware.VTK.vtkPolyDataMapper mapper =
                Kitware.VTK.vtkPolyDataMapper.New();
            mapper.SetInputConnection(sourceOLD.GetProducerPort());

            Kitware.VTK.vtkActor sourceActor = new Kitware.VTK.vtkActor();
            sourceActor.SetMapper(mapper);
            sourceActor.GetProperty().SetColor(1, 0, 0);
            sourceActor.GetProperty().SetPointSize(4);
            // add actor to render list
            listActors.Add(sourceActor);

            Kitware.VTK.vtkPolyDataMapper mapper2 =
                Kitware.VTK.vtkPolyDataMapper.New();
            mapper2.SetInputConnection(targetOLD.GetProducerPort());

            Kitware.VTK.vtkActor targetActor = new Kitware.VTK.vtkActor();
            targetActor.SetMapper(mapper2);
            targetActor.GetProperty().SetColor(0, 1, 0);
            targetActor.GetProperty().SetPointSize(4);
            // add actor to render list
            listActors.Add(targetActor);

            Kitware.VTK.vtkPolyDataMapper mapper3 =
                Kitware.VTK.vtkPolyDataMapper.New();
            mapper3.SetInputConnection(icpTransformFilter.GetOutputPort());

            Kitware.VTK.vtkActor icpActor = new Kitware.VTK.vtkActor();
            icpActor.SetMapper(mapper3);
            icpActor.GetProperty().SetColor(0, 0, 1);
            // A smaller point size than the red and green sets keeps the blue points visible where
            // they overlap the target.
            icpActor.GetProperty().SetPointSize(3);
            // add actor to render list
            listActors.Add(icpActor);
            #endregion
            return listActors;
        }
        #endregion ICP
    }
}
