/*
 * Builds VTK color lookup tables from a list of data values, either by spreading hues between two
 * limits or from a predefined color series. Both paths set one color per data entry over the
 * data's minimum-to-maximum range, replace or clear value annotations, and switch indexed lookup
 * on or off. The static factories just create a fresh table and run one of these updates.
 */
using Kitware.VTK;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VtkHelper;

public class LookupTable
{
    public vtkLookupTable m_lut = vtkLookupTable.New();

    public LookupTable()
    {
    }

    public double[] GetColor(double value)
    {
        return m_lut.GetColor(value);
    }

    /// <summary>
    /// Annotations pair up by position with data values, keyed by the value's string form, and stop
    /// at the shorter list; for data [2, 5] and labels ["low"] only "2" gets a label. Earlier
    /// annotations are cleared first.
    /// </summary>
    void SetAnnotation(List<double> data, List<string> annotations)
    {
        ResetAnnotations();

        for (int i = 0; i < annotations.Count && i < data.Count; i++)
        {
            m_lut.SetAnnotation(data[i].ToString(), annotations[i]);
        }
    }

    void ResetAnnotations()
    {
        m_lut.ResetAnnotations();
    }

    public void UpdateLookupTable(List<double> data, bool indexed, bool rainbow, List<string> annotations=null)
    {
        // With rainbow the hue runs from 0 (red) up to 0.667 (blue); otherwise the direction is
        // reversed.
        double minHue = rainbow ? 0.0 : 0.667;
        double maxHue = rainbow ? 0.667 : 0.0;

        this.UpdateLookupTable(data, indexed, minHue, maxHue, annotations);
    }

    public void UpdateLookupTable(List<double> data, bool indexed, double minHue, double maxHue, List<string> annotations = null)
    {
        // An empty list leaves the table, its colors and its annotations exactly as they were.
        if (data.Count == 0)
        {
            return;
        }
        double minValueData = data.Min();
        double maxValueData = data.Max();
        // For data [2, 5, 9] this gives three colors over the range 2 to 9; duplicates still
        // count, so [4, 4] yields two colors over a zero-width range.
        m_lut.SetNumberOfColors(data.Count);
        m_lut.SetRange(minValueData, maxValueData);
        m_lut.SetHueRange(minHue, maxHue);
        // ForceBuild regenerates the colors now, so the new count, range and hues take effect.
        m_lut.ForceBuild();

        if (annotations == null)
        {
            ResetAnnotations();
        }
        else
        {
            SetAnnotation(data, annotations);
        }

        if (indexed)
        {
            m_lut.IndexedLookupOn();
        }
        else
        {
            m_lut.IndexedLookupOff();
        }
    }

    public void UpdateLookupTable(List<double> data, vtkColorSeries.ColorSchemes colorSchemes, vtkColorSeries.LUTMode lutMode, List<string> annotations = null)
    {
        if (data.Count == 0)
        {
            return;
        }
        double minValueData = data.Min();
        double maxValueData = data.Max();
        var colorSeries = vtkColorSeries.New();
        colorSeries.SetColorScheme((int)colorSchemes);
        m_lut.SetNumberOfColors(data.Count);
        m_lut.SetRange(minValueData, maxValueData);

        colorSeries.BuildLookupTable(m_lut, (int)lutMode);

        m_lut.Build();

        if (annotations == null)
        {
            ResetAnnotations();
        }
        else
        {
            SetAnnotation(data, annotations);
        }

        // Categorical series use indexed lookup so each listed value maps to its own color;
        // ordinal ones map values by where they fall in the range.
        if (lutMode == vtkColorSeries.LUTMode.CATEGORICAL)
        {
            m_lut.IndexedLookupOn();
        }
        else
        {
            m_lut.IndexedLookupOff();
        }
    }

    public static LookupTable Generate(List<double> data, vtkColorSeries.ColorSchemes colorSchemes, vtkColorSeries.LUTMode lutMode, List<string> annotations = null)
    {
        data.Count();

        LookupTable lut = new LookupTable();
        lut.UpdateLookupTable(data, colorSchemes, lutMode, annotations);

        return lut;
    }

    public static LookupTable GenerateHueRange(List<double> data, bool indexed, double minHue, double maxHue, List<string> annotations = null)
    {
        data.Count();

        LookupTable lut = new LookupTable();
        lut.UpdateLookupTable(data, indexed, minHue, maxHue, annotations);
        return lut;
    }


    public static LookupTable GenerateRainbow(List<double> data, bool indexed, List<string> annotations = null)
    {
        return GenerateHueRange(data,indexed, 0.0, 0.667, annotations);
    }

    public static LookupTable GenerateRainbowReverse(List<double> data, bool indexed, List<string> annotations = null)
    {
        return GenerateHueRange(data, indexed, 0.667, 0.0, annotations);
    }
    
}
