/*
 * Wraps four VTK filters, each turning input geometry into one actor ready to add to a renderer.
 * Curvature colours a surface by its minimum curvature, and Triangulate splits polygons and strips
 * into triangles shown as wireframe. SimpleElevationFilter meshes a point set with a 2D Delaunay
 * triangulation and attaches per-point colours taken from height, and FillHoles runs a
 * hole-filling filter on a surface. The methods share no state, so they can be called in any
 * order.
 */
namespace VTK_Kinect
{
    public class MeshUtils
    {
        #region CURVATURE
        public static Kitware.VTK.vtkActor Curvature(Kitware.VTK.vtkPolyData polydata)
        {
            Kitware.VTK.vtkCurvatures curv = Kitware.VTK.vtkCurvatures.New();
            curv.SetInputConnection(polydata.GetProducerPort());
            // Minimum principal curvature is chosen, and the output carries it as point scalars,
            // which the mapper colours by.
            curv.SetCurvatureTypeToMinimum();
            // visualize the curvature of the surface
            Kitware.VTK.vtkPolyDataMapper mapper = Kitware.VTK.vtkPolyDataMapper.New();
            mapper.SetInputConnection(curv.GetOutputPort());
            // The pipeline is updated first so GetOutput holds the computed curvature values.
            curv.Update();
            double[] scalarRange = curv.GetOutput().GetScalarRange();
            // Setting the mapper range to the data's own minimum and maximum stretches the colour
            // map over exactly the values present; for values from -0.2 to 0.5, -0.2 gets the
            // lowest colour and 0.5 the highest.
            mapper.SetScalarRange(scalarRange[0], scalarRange[1]);

            // visualisation
            Kitware.VTK.vtkActor curvActor = Kitware.VTK.vtkActor.New();
            curvActor.SetMapper(mapper);
            return curvActor;
        }
        #endregion CURVATURE

        #region triangulate (not done before in PolyData New or used in above)
        /// <summary>
        /// Converts polygons and strips into triangles; only the wireframe of the triangles is
        /// returned, the one of the unchanged input is built beside it.
        /// </summary>
        public static Kitware.VTK.vtkActor Triangulate(Kitware.VTK.vtkPolyData polydata)
        {
            // You can (sometimes) construct a triangle mesh from point cloud,
            // if source point cloud is a dense surface mesh ...
            // or otherwise for testing reasons
            // vtkTriangleFilter
            Kitware.VTK.vtkTriangleFilter triangles = Kitware.VTK.vtkTriangleFilter.New();
            triangles.SetInputConnection(polydata.GetProducerPort());
            // Update runs the filter at once, though the mapper below is also connected to the
            // filter's output port and would pull it at render time.
            triangles.Update();
            // Triangle Mesh!
            // create one mapper and actor for visualisation
            Kitware.VTK.vtkPolyDataMapper mapOriginalTriangles =
                Kitware.VTK.vtkPolyDataMapper.New();
            mapOriginalTriangles.SetInputConnection(polydata.GetProducerPort());
            Kitware.VTK.vtkActor originalTrisActor =
                Kitware.VTK.vtkActor.New();
            originalTrisActor.SetMapper(mapOriginalTriangles);
            originalTrisActor.GetProperty().SetRepresentationToWireframe();
            // create another one ...
            {
                Kitware.VTK.vtkPolyDataMapper mapper =
                    Kitware.VTK.vtkPolyDataMapper.New();
                mapper.SetInputConnection(triangles.GetOutputPort());
                Kitware.VTK.vtkActor actor =
                    Kitware.VTK.vtkActor.New();
                actor.SetMapper(mapper);
                actor.GetProperty().SetRepresentationToWireframe();
                return actor;
            }
        }
        #endregion triangulate (not done before in PolyData New or used in above)

        #region SimpleElevationFilter
        public static Kitware.VTK.vtkActor SimpleElevationFilter(Kitware.VTK.vtkPoints points)
        {
            Kitware.VTK.vtkPolyData polydata = Kitware.VTK.vtkPolyData.New();
            // let us find out the min/max z value
            double[] bds = points.GetBounds();
            // now use the profile points
            Kitware.VTK.vtkPolyData profileData = Kitware.VTK.vtkPolyData.New();
            profileData.SetPoints(points);
            // make a mesh to test SimpleElevationFilter
            Kitware.VTK.vtkDelaunay2D del = Kitware.VTK.vtkDelaunay2D.New();
            del.SetInput(profileData);
            // Delaunay2D triangulates the points in the xy plane, giving the surface that the
            // elevation filter then works on.
            del.Update();

            // use each of the color maps to test SimpleElevationFilter
            Kitware.VTK.vtkSimpleElevationFilter simpleElevationFilter =
                Kitware.VTK.vtkSimpleElevationFilter.New();
            simpleElevationFilter.SetInputConnection(del.GetOutputPort());
            // With the vector (0,0,1) a point's elevation is its dot product with that vector,
            // which is its z value, so the lookup table range taken from the z bounds matches the
            // elevation values.
            simpleElevationFilter.SetVector(0.0, 0.0, 1.0);
            simpleElevationFilter.Update();

            polydata.ShallowCopy(Kitware.VTK.vtkPolyData.SafeDownCast(simpleElevationFilter.GetOutput()));
            // The elevation filter stores its result as the float point array named Elevation, and
            // this lookup reads it back by that name.
            Kitware.VTK.vtkFloatArray f =
                Kitware.VTK.vtkFloatArray.SafeDownCast(polydata.GetPointData().GetArray("Elevation"));

            Kitware.VTK.vtkLookupTable lut = Kitware.VTK.vtkLookupTable.New();
            lut.SetTableRange(bds[4], bds[5]);
            lut.Build();


            Kitware.VTK.vtkUnsignedCharArray colors =
                Kitware.VTK.vtkUnsignedCharArray.New();
            colors.SetNumberOfComponents(3);
            colors.SetName("Colors");
            for (int i = 0; i < polydata.GetNumberOfPoints(); i++)
            {
                double val = f.GetValue(i);
                System.Diagnostics.Debug.WriteLine("val: " + val);
                double[] c =
                    lut.GetColor(val);
                byte[] dcolor = new byte[3];
                for (int j = 0; j < 3; j++)
                {
                    // Lookup colours are RGB fractions from 0 to 1; multiplying by 255 and casting
                    // truncates, so 0.5 becomes 127 and 1.0 becomes 255.
                    dcolor[j] = (byte)(255.0 * c[j]);
                }
                colors.InsertNextTuple3(dcolor[0], dcolor[1], dcolor[2]);
            }
            // The colour array holds one RGB tuple per point in point order, because the loop
            // appends exactly one tuple for each index.
            polydata.GetPointData().AddArray(colors);

            Kitware.VTK.vtkPolyDataMapper mapper = Kitware.VTK.vtkPolyDataMapper.New();
            mapper.SetInputConnection(polydata.GetProducerPort());

            Kitware.VTK.vtkActor actor = Kitware.VTK.vtkActor.New();
            actor.SetMapper(mapper);
            return actor;
        }
        #endregion SimpleElevationFilter  

        #region FillHoleFilter
        public static Kitware.VTK.vtkActor FillHoles(Kitware.VTK.vtkPolyData input)
        {
            Kitware.VTK.vtkFillHolesFilter fhf = Kitware.VTK.vtkFillHolesFilter.New();
            fhf.SetInputConnection(input.GetProducerPort());
            // Update runs the hole filling now, and the returned actor shows the filter's output
            // rather than the input surface.
            fhf.Update();

            // visualisation of holes ... with and without fill
            Kitware.VTK.vtkPolyDataMapper mapper0 = Kitware.VTK.vtkPolyDataMapper.New();
            mapper0.SetInputConnection(input.GetProducerPort());
            Kitware.VTK.vtkActor preactor = Kitware.VTK.vtkActor.New();
            preactor.SetMapper(mapper0);

            Kitware.VTK.vtkPolyDataMapper mapper1 = Kitware.VTK.vtkPolyDataMapper.New();
            mapper1.SetInputConnection(fhf.GetOutputPort());
            Kitware.VTK.vtkActor postactor = Kitware.VTK.vtkActor.New();
            postactor.SetMapper(mapper1);

            return postactor;
        }
        #endregion FillHoleFilter
    }
}
