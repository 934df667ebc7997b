/*
 * Builds small VTK test data sets and edits existing poly data in place.
 * GenerateData_ForHoleFilling runs a sphere source through a selection extractor and a surface
 * filter to get a sphere mesh with holes. CreatePolygon and CreateGridOfPoints_ForMeshTest give
 * simple geometry. CreateTestPoints_ForICP gives four vertex points, which TranslatePolyData and
 * PerturbPolyData can then displace. Both editing methods write their result back into the
 * polydata they are given, so the caller's object changes.
 */
using Kitware.VTK;

namespace VTK_Kinect
{
    public class PolyDataUtils
    {

        public static vtkPolyData GenerateData_ForHoleFilling()
        {
            // Create a sample sphere mesh with two cells removed
            vtkPolyData groundTruthMesh = vtkPolyData.New();


            vtkSphereSource sphereSource = vtkSphereSource.New();
            sphereSource.Update();

            // Ids 2 and 10 are the cells to drop. The INVERSE property set below makes the
            // selection keep every cell except these.
            vtkIdTypeArray ids = vtkIdTypeArray.New();
            ids.SetNumberOfComponents(1);
            ids.InsertNextValue(2);
            ids.InsertNextValue(10);

            vtkSelectionNode selectionNode = vtkSelectionNode.New();
            selectionNode.SetFieldType(0);
            selectionNode.SetContentType(4);
            selectionNode.SetSelectionList(ids);
            selectionNode.GetProperties().Set(vtkSelectionNode.INVERSE(), 1);

            vtkSelection selection = vtkSelection.New();
            selection.AddNode(selectionNode);

            vtkExtractSelection extractSelection = vtkExtractSelection.New();
            extractSelection.SetInputConnection(0, sphereSource.GetOutputPort());
            extractSelection.SetInput(1, selection);
            extractSelection.Update();


            // The extraction output is turned back into surface poly data here, so it can be
            // returned as vtkPolyData.
            vtkDataSetSurfaceFilter surfaceFilter = vtkDataSetSurfaceFilter.New();
            surfaceFilter.SetInputConnection(extractSelection.GetOutputPort());
            surfaceFilter.Update();

            // Copies the filter output into a new vtkPolyData, so the returned object is not the
            // filter's own output object.
            groundTruthMesh.ShallowCopy(surfaceFilter.GetOutput());

            return groundTruthMesh;
        }


        /// <summary>
        /// Returns the source itself rather than its output, already updated with its default
        /// settings. Callers can therefore connect its output port, or change its parameters and
        /// update it again.
        /// </summary>
        public static vtkRegularPolygonSource CreatePolygon()
        {
            vtkRegularPolygonSource polygonSource = vtkRegularPolygonSource.New();
            polygonSource.Update();
            return polygonSource;
        }


        /// <summary>
        /// Produces a 10 by 10 grid of 100 points with x = i and y = j. The height uses unsigned
        /// integer division before the cast, so it is truncated: i = 3, j = 1 gives 4 / 2 = 2, and
        /// i = 2, j = 2 gives 4 / 3 = 1. Along j = 0 the height equals i.
        /// </summary>
        public static vtkPoints CreateGridOfPoints_ForMeshTest()
        {
            vtkPoints points = vtkPoints.New();


            uint nGridURes = 10;
            for (uint i = 0; i < nGridURes; ++i)
            {

                for (uint j = 0; j < nGridURes; ++j)
                {
                    points.InsertNextPoint(i * 1.0, j * 1.0, (double)((i + j) / (j + 1)));
                }
            }

            return points;
            
        }

        public static vtkPolyData CreateTestPoints_ForICP()
        {
            vtkPoints points = vtkPoints.New();

            double[] origin = new double[3];
            origin[0] = 0.0;
            origin[1] = 0.0;
            origin[2] = 0.0;
            // Four points: the origin and the unit points on the x, y and z axes.
            points.InsertNextPoint(0.0, 0.0, 0.0);
            points.InsertNextPoint(1.0, 0.0, 0.0);
            points.InsertNextPoint(0.0, 1.0, 0.0);
            points.InsertNextPoint(0.0, 0.0, 1.0);

            vtkPolyData pointsPolydata = vtkPolyData.New();

            pointsPolydata.SetPoints(points);

            // The vertex glyph filter adds one vertex cell per point, because a vtkPolyData with
            // only points has no cells to render or process.
            vtkVertexGlyphFilter vertexFilter = vtkVertexGlyphFilter.New();
            vertexFilter.SetInput(pointsPolydata);
            vertexFilter.Update();

            vtkPolyData polydata = vtkPolyData.New();

            polydata.ShallowCopy(vertexFilter.GetOutput());

            return polydata;
        }

        /// <summary>
        /// Shifts every point by 0.30 along y and copies the transformed result back into the
        /// argument, so the caller's object is changed in place.
        /// </summary>
        public static void TranslatePolyData(vtkPolyData polydata)
        {
            vtkTransform transform = vtkTransform.New();
            transform.Translate(0.0, 0.30, 0.0);

            vtkTransformPolyDataFilter transformFilter = vtkTransformPolyDataFilter.New();
            transformFilter.SetInput(polydata);
            transformFilter.SetTransform(transform);
            transformFilter.Update();

            polydata.ShallowCopy(transformFilter.GetOutput());
        }

        /// <summary>
        /// Moves each point by 0.1 along one axis chosen by its index modulo 3: points 0, 3 and 6
        /// move in x, points 1, 4 and 7 in y, and points 2, 5 and 8 in z. Despite its name, the
        /// array normal holds the point's coordinates.
        /// </summary>
        public static void PerturbPolyData(vtkPolyData polydata)
        {
            vtkPoints pointsCopy = vtkPoints.New();
            pointsCopy.ShallowCopy(polydata.GetPoints());
            for (long i = 0; i < pointsCopy.GetNumberOfPoints(); i++)
            {
                double[] normal = new double[3];
                normal = pointsCopy.GetPoint(i);


                double[] delta = new double[3];

                if (i % 3 == 0)
                {
                    delta[0] = 0.1;
                    delta[1] = 0.0;
                    delta[2] = 0.0;
                }
                else if (i % 3 == 1)
                {
                    delta[0] = 0.0;
                    delta[1] = 0.1;
                    delta[2] = 0.0;
                }
                else
                {
                    delta[0] = 0.0;
                    delta[1] = 0.0;
                    delta[2] = 0.1;
                }

                for (uint k = 0; k < 3; k++)
                    normal[k] += delta[k];

                pointsCopy.SetPoint(i, normal[0], normal[1], normal[2]);
            }

            // Replacing the point set keeps the point indices unchanged, so any existing cells now
            // refer to the moved positions.
            polydata.SetPoints(pointsCopy);
        }


    }
}
