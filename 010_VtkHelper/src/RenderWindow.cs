/*
 * Drives one VTK render window: it keeps lists of scene subsets, cube axes, lookup tables and
 * scalar bar widgets, and each add returns the list index that later calls use as a handle. Adding
 * a subset appends it and puts its actor in the window's first renderer; replacing hides the old
 * actor, swaps the entry in place and shows the new one, so other indices stay valid. Cube axes
 * take their box from the merged geometry of chosen subsets. Camera helpers move the active camera
 * and render at once, and point picking needs InitPointPicker before Pick and the query methods.
 */
using Kitware.VTK;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace VtkHelper;

public class RenderWindow
{
    /// <summary>
    /// Looked up on every access as the window's first renderer; the camera helpers do nothing when
    /// the window has none.
    /// </summary>
    public vtkRenderer Renderer
    {
        get
        {
            return m_renWin.GetRenderers().GetFirstRenderer();
        }
    }

    /// <summary>
    /// Handles are positions in this list; subsets are only replaced in place, never removed, so an
    /// index stays valid.
    /// </summary>
    public List<SubsetElement3D> m_subsets = new List<SubsetElement3D>();
    public List<CubeAxe> m_listCubeAxeActor = new List<CubeAxe>();
    public List<LookupTable> m_listLookupTable = new List<LookupTable>();
    public List<ScalarBarWidget> m_listScalarBarWidget = new List<ScalarBarWidget>();

    /// <summary>
    /// Stays null until the first call that enables it.
    /// </summary>
    public CameraOrientationWidget? m_camerOrientationWidget;
    public vtkRenderWindow m_renWin;
    public RenderWindowInteractor m_renderWindowInteractor;
    public vtkPropPicker m_pickerMouseCursor = vtkPropPicker.New();
    public vtkStaticPointLocator m_staticPointLocator = vtkStaticPointLocator.New();
    /// <summary>
    /// Null until InitPointPicker; until then Pick does nothing and the getters throw.
    /// </summary>
    public vtkPropPicker? m_pointPicker = null;

    /// <summary>
    /// Holds the sum of all pans: each pan adds a translation, so RightPan(2) then LeftPan(0.5)
    /// leaves a net shift of 1.5 along x. The view presets do not reset it.
    /// </summary>
    private vtkTransform m_cameraTransform = vtkTransform.New();

    /// <summary>
    /// ZoomIn scales by 1 + factor and ZoomOut by 1 - factor, so with 0.1 an in-then-out pair gives
    /// 1.1 × 0.9 = 0.99, not an exact return.
    /// </summary>
    public double ZoomFactor { get; set; } = 0.1;

    public RenderWindow(vtkRenderWindow renWin)
    {
        m_renWin = renWin;
        m_renderWindowInteractor = new RenderWindowInteractor(m_renWin);
    }

    public void Render()
    {
        m_renWin.Render();
    }

    public void SetBackground(Color c)
    {
        // Color components are bytes, so this call resolves to the byte overload.
        SetBackground(c.R, c.G, c.B);
    }

    public void SetBackground(int r, int g, int b)
    {
        Renderer.SetBackground(r / 255.0, g / 255.0, b / 255.0);
    }

    public void SetBackground(byte r, byte g, byte b)
    {
        Renderer.SetBackground(r / 255.0, g / 255.0, b / 255.0);
    }

    public void SetBackground(double r, double g, double b)
    {
        Renderer.SetBackground(r, g, b);
    }

    public void InitPointPicker()
    {
        if (this.m_pointPicker == null)
        {
            this.m_pointPicker = new vtkPropPicker();
        }
        this.m_renderWindowInteractor.m_renderWindowInteractor.SetPicker(this.m_pointPicker);
    }

    public void Pick(double selectionX, double selectionY, double selectionZ)
    {
        if (this.m_pointPicker == null)
        {
            return;
        }

        // Picking runs in the renderer's display coordinates, and the result stays in the picker
        // for GetPointIdPicked and GetPointDataPicker.
        this.m_pointPicker.Pick(selectionX, selectionY, 0, this.Renderer);
    }

    /// <summary>
    /// Returns the id of the dataset point nearest to the last pick position, within the picked
    /// actor's mapper input, or -1 if the pick hit no actor or the actor has no mapper or input.
    /// </summary>
    public long GetPointIdPicked()
    {
        if (m_pointPicker == null)
        {
            throw new NullReferenceException("Point picker not initialized");
        }

        var pos = m_pointPicker.GetPickPosition();
        vtkStaticPointLocator staticPointLocator = vtkStaticPointLocator.New();
        vtkActor actorPicked = m_pointPicker.GetActor();
        if (actorPicked == null)
        {
            return -1;
        }
        vtkMapper currentMapper = actorPicked.GetMapper();
        if (currentMapper == null)
        {
            return -1;
        }
        vtkDataSet currentDataset = currentMapper.GetInput();
        if (currentDataset == null)
        {
            return -1;
        }

        // A new locator is built over the whole dataset on every call, so the cost grows with the
        // dataset size.
        staticPointLocator.SetDataSet(currentDataset);
        staticPointLocator.BuildLocator();
        long pointId = staticPointLocator.FindClosestPoint(pos[0], pos[1], pos[2]);

        return pointId;
    }

    /// <summary>
    /// No step of the actor, mapper, input chain is checked here, so call it only after a pick that
    /// hit an actor with mapped input.
    /// </summary>
    public vtkPointData GetPointDataPicker()
    {
        if (m_pointPicker == null)
        {
            throw new NullReferenceException("Point picker not initialized");
        }

        return m_pointPicker.GetActor().GetMapper().GetInput().GetPointData();
    }

    /// <summary>
    /// The subset is listed before its actor is added; the returned index is its handle.
    /// </summary>
    public int AddPoints(List<Point3D> points) 
    {
        SubsetPoint3D subset = new SubsetPoint3D(points);
        int index = AddSubsetElement3D(subset);
        AddActor(subset);
        return index;
    }

    public int AddPoints(SubsetPoint3D subset)
    {
        int index = AddSubsetElement3D(subset);
        AddActor(subset);
        return index;
    }

    public void ReplacePoints(int index, SubsetPoint3D subset)
    {
        // The old actor must leave the renderer while the index still reaches it, since after the
        // swap it can no longer be found. An out-of-range index already throws here, before
        // ReplaceSubsetElement3D's own check.
        HideSubset(index);
        ReplaceSubsetElement3D(index, subset);
        AddActor(subset);
    }

    public int AddCones(SubsetConeGlyph3D subset)
    {
        int index = AddSubsetElement3D(subset);
        AddActor(subset);
        return index;
    }

    public int AddSurface(SubsetSurface subset)
    {
        int index = AddSubsetElement3D(subset);
        AddActor(subset);
        return index;
    }

    public void ReplaceSurface(int index, SubsetSurface subset)
    {
        HideSubset(index);
        ReplaceSubsetElement3D(index, subset);
        AddActor(subset);
    }

    public void AddActor(Subset sub)
    {
        Renderer.AddActor(sub.m_actor);
    }

    public void AddActor(CubeAxe cube)
    {
        Renderer.AddActor(cube.m_actor);
    }

    /// <summary>
    /// Add subset to the list of subset and returns the index of the added subset
    /// </summary>
    public int AddSubsetElement3D(SubsetElement3D subset)
    {
        m_subsets.Add(subset);
        return m_subsets.Count - 1;
    }

    /// <summary>
    /// Replaces subset at the given index with the SubsetElement3D subset.
    /// </summary>
    /// <exception cref="IndexOutOfRangeException">If index higher than list count</exception>
    public void ReplaceSubsetElement3D(int index, SubsetElement3D subset)
    {
        // Only the upper bound is tested here; a negative index reaches RemoveAt, which throws
        // ArgumentOutOfRangeException.
        if (index >= m_subsets.Count())
        {
            throw new IndexOutOfRangeException();
        }
        m_subsets.RemoveAt(index);
        m_subsets.Insert(index, subset);
    }

    public void HideSubset(int index)
    {
        // The subset stays in the list, so ShowSubset can put the same actor back.
        Renderer.RemoveActor(m_subsets[index].m_actor);
    }

    public void ShowSubset(int index)
    {
        Renderer.AddActor(m_subsets[index].m_actor);
    }

    /// <summary>
    /// Merges the polydata of the listed subsets with an append filter and returns the combined
    /// bounds as xmin, xmax, ymin, ymax, zmin, zmax; subsets spanning x 0 to 1 and x 3 to 5 give x
    /// from 0 to 5. Actor positions are not applied, since only polydata is read.
    /// </summary>
    public double[] getBoundsListSubset(List<int> indexSubset)
    {
        vtkAppendPolyData appendFilter = vtkAppendPolyData.New();
        foreach (var i in indexSubset)
        {
            appendFilter.AddInputData(m_subsets[i].m_polyData);
        }
        appendFilter.Update();
        return appendFilter.GetOutput().GetBounds();
    }

    public void ReplaceCubeAxe(int index, List<int> indexSubset)
    {
        if (index >= m_listCubeAxeActor.Count())
        {
            throw new IndexOutOfRangeException();
        }
        // The old actor is removed from the renderer while the list entry still points to it.
        Renderer.RemoveActor(m_listCubeAxeActor[index].m_actor);
        m_listCubeAxeActor.RemoveAt(index);
        // The new cube axe gets freshly computed bounds and default styling, then takes the old
        // index.
        var cubeActor = new CubeAxe(getBoundsListSubset(indexSubset), Renderer);
        m_listCubeAxeActor.Insert(index, cubeActor);
        AddActor(cubeActor);

    }
    public int AddCubeAxe(List<int> indexSubset)
    {
        return AddCubeAxe(getBoundsListSubset(indexSubset));
    }

    public int AddCubeAxe(double[] bounds)
    {
        var cubeActor = new CubeAxe(bounds, Renderer);
        m_listCubeAxeActor.Add(cubeActor);
        AddActor(cubeActor);
        return m_listCubeAxeActor.Count - 1;
    }

    public void UpdateAllCubeAxe(List<List<int>> listIndexSubset)
    {
        // Pairs the i-th cube axe with the i-th index list; surplus entries on either side are
        // ignored.
        for (int i = 0; i < this.m_listCubeAxeActor.Count && i < listIndexSubset.Count; i++)
        {
            UpdateCubeAxe(i, listIndexSubset[i]);
        }
    }
    public void UpdateCubeAxe(int indexCubeActor, List<int> listIndexSubset)
    {
        // Unlike ReplaceCubeAxe, an index past the end is ignored rather than thrown.
        if (indexCubeActor >= m_listCubeAxeActor.Count)
        {
            return;
        }
        double[] Bounds = getBoundsListSubset(listIndexSubset);
        m_listCubeAxeActor[indexCubeActor].Update(Bounds);
    }

    /// <summary>
    /// Add lut to the list LUT of the renderer, returns the index where the lut was added.
    /// </summary>
    public int AddLookup(LookupTable lookup)
    {
        this.m_listLookupTable.Add(lookup);

        return this.m_listLookupTable.Count - 1;
    }

    /// <summary>
    /// Removal shifts every later table down one place, so with tables at 0, 1 and 2, removing 1
    /// moves the old 2 to index 1. An index past the end is ignored.
    /// </summary>
    public void RemoveLookup(int index)
    {
        if (index >= this.m_listLookupTable.Count)
        {
            return;
        }

        this.m_listLookupTable.RemoveAt(index);
    }

    public LookupTable GetLookupTable(int index)
    {
        if (index >= this.m_listLookupTable.Count)
        {
            throw new IndexOutOfRangeException("Index out of range : " + index + " >= " + this.m_listLookupTable.Count );
        }

        return this.m_listLookupTable[index];
    }

    /// <summary>
    /// The widget takes the lookup table object itself, so later updates to that table show in the
    /// bar; the widget stays off until its On is called.
    /// </summary>
    public int AddScalarBarWidget(int indexLookup)
    {
        if (indexLookup >= this.m_listLookupTable.Count)
        {
            throw new IndexOutOfRangeException("Index lookup out of range : " + indexLookup + " >= " + this.m_listLookupTable.Count);
        }

        this.m_listScalarBarWidget.Add(new ScalarBarWidget(m_renWin.GetInteractor(), this.m_listLookupTable[indexLookup]));
        return this.m_listScalarBarWidget.Count - 1;
        
    }

    /// <summary>
    /// Only the list entry is dropped; Off is not called here, and later widgets shift down one
    /// index.
    /// </summary>
    public void RemoveScalarBarWidget(int index)
    {
        if (index >= this.m_listScalarBarWidget.Count)
        {
            throw new IndexOutOfRangeException("index scalar bar widget out of range : " + index + " >= " + this.m_listScalarBarWidget.Count);
        }

        this.m_listScalarBarWidget.RemoveAt(index);
    }

    public void CameraOrientationWidget(Boolean enabled)
    {
        // Disabling before any enable is a no-op and creates nothing; once created, the widget is
        // reused for later toggles.
        if (m_camerOrientationWidget == null && !enabled)
        {
            return;
        }

        if (m_camerOrientationWidget == null & enabled)
        {
            m_camerOrientationWidget = new CameraOrientationWidget(Renderer);
        }

        if (enabled)
        {
            m_camerOrientationWidget.On();
        }
        else
        {
            m_camerOrientationWidget.Off();
        }
    }

    public void RightPan(double x)
    {
        if (this.Renderer != null)
        {
            vtkCamera camera = this.Renderer.GetActiveCamera();
            // The translation goes into the camera's model transform, shifting the drawn scene in
            // world units, and the window renders right away.
            this.m_cameraTransform.Translate(x, 0, 0);
            camera.SetModelTransformMatrix(this.m_cameraTransform.GetMatrix());
            Render();
        }
    }

    public void LeftPan(double x)
    {
        if (this.Renderer != null)
        {
            vtkCamera camera = this.Renderer.GetActiveCamera();
            // The amount is negated, so LeftPan(x) cancels an earlier RightPan(x).
            this.m_cameraTransform.Translate(-x, 0, 0);
            camera.SetModelTransformMatrix(this.m_cameraTransform.GetMatrix());
            Render();
        }
    }

    public void UpYPan(double x)
    {
        if (this.Renderer != null)
        {
            vtkCamera camera = this.Renderer.GetActiveCamera();
            this.m_cameraTransform.Translate(0, x, 0);
            camera.SetModelTransformMatrix(this.m_cameraTransform.GetMatrix());
            Render();
        }
    }

    public void DownYPan(double x)
    {
        if (this.Renderer != null)
        {
            vtkCamera camera = this.Renderer.GetActiveCamera();
            this.m_cameraTransform.Translate(0, -x, 0);
            camera.SetModelTransformMatrix(this.m_cameraTransform.GetMatrix());
            Render();
        }
    }

    public void UpZPan(double x)
    {
        if (this.Renderer != null)
        {
            vtkCamera camera = this.Renderer.GetActiveCamera();
            this.m_cameraTransform.Translate(0, 0, x);
            camera.SetModelTransformMatrix(this.m_cameraTransform.GetMatrix());
            Render();
        }
    }

    public void DownZPan(double x)
    {
        if (this.Renderer != null)
        {
            vtkCamera camera = this.Renderer.GetActiveCamera();
            this.m_cameraTransform.Translate(0, 0, -x);
            camera.SetModelTransformMatrix(this.m_cameraTransform.GetMatrix());
            Render();
        }
    }

    public void XZView()
    {
        if (this.Renderer != null)
        {
            // Puts the camera on the negative y side looking toward the origin with z up;
            // ResetCamera then keeps that direction but refits the focal point and distance to
            // everything visible.
            vtkCamera camera = this.Renderer.GetActiveCamera();
            camera.SetViewUp(0, 0, 1);
            camera.SetFocalPoint(0, 0, 0);
            camera.SetPosition(0, -1, 0);
            this.Renderer.ResetCamera();
            Render();
        }
    }

    public void YZView()
    {
        if (this.Renderer != null)
        {
            vtkCamera camera = this.Renderer.GetActiveCamera();
            camera.SetViewUp(0, 0, 1);
            camera.SetFocalPoint(0, 0, 0);
            camera.SetPosition(1, 0, 0);
            this.Renderer.ResetCamera();
            Render();
        }
    }

    public void XYView()
    {
        if (this.Renderer != null)
        {
            vtkCamera camera = this.Renderer.GetActiveCamera();
            camera.SetViewUp(0, 1, 0);
            camera.SetFocalPoint(0, 0, 0);
            camera.SetPosition(0, 0, 1);
            this.Renderer.ResetCamera();
            Render();
        }
    }


    public void ZoomIn()
    {
        if(this.Renderer != null)
        {
            this.Renderer.GetActiveCamera().Zoom(1.0+this.ZoomFactor);
            Render();
        }
    }

    public void ZoomOut()
    {
        if (this.Renderer != null)
        {
            this.Renderer.GetActiveCamera().Zoom(1.0-this.ZoomFactor);
            Render();
        }
    }

    public void Elevation(double angle)
    {
        if (this.Renderer != null)
        {
            var cam=this.Renderer.GetActiveCamera();
            // Refitting first centers the focal point on the visible scene, so the rotation turns
            // about that center.
            this.Renderer.ResetCamera();
            cam.Elevation(angle);
            // Elevation alone leaves the view-up vector as it was, which can leave it no longer
            // perpendicular to the view direction; this restores that.
            cam.OrthogonalizeViewUp();
            Render();
        }
    }

    public void Azimuth(double angle)
    {
        if (this.Renderer != null)
        {
            var cam = this.Renderer.GetActiveCamera();
            this.Renderer.ResetCamera();
            cam.Azimuth(angle);
            cam.OrthogonalizeViewUp();
            Render();
        }
    }

    public void SaveAsImage(string filename)
    {
        vtkWindowToImageFilter windowToImageFilter = new vtkWindowToImageFilter();
        windowToImageFilter.SetInput(this.m_renWin);
        // The capture keeps an alpha channel, so the PNG has four channels.
        windowToImageFilter.SetInputBufferTypeToRGBA();
        windowToImageFilter.ReadFrontBufferOff();
        windowToImageFilter.Update();

        vtkPNGWriter writer = new vtkPNGWriter();
        writer.SetFileName(filename);
        writer.SetInputConnection(windowToImageFilter.GetOutputPort());
        writer.Write();
    }
}
