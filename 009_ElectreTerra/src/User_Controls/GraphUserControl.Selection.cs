using System.Windows.Controls;
using VtkHelper;

namespace Electre_Terra.User_Controls
{
    public partial class GraphUserControl : UserControl
    {
        /// <summary>
        /// Marks the point nearest to the click, in the data of the actor under the pointer, with
        /// the selected-point marker; a click on no point hides the marker.
        /// </summary>
        private void SelectPointOnGraph()
        {
            if (m_renderWindow is null || StepByStepActive || !m_indexSubsetSelectedPoint.HasValue)
                return;

            int[] position = m_renderWindow.m_renWin.GetInteractor().GetEventPosition();
            m_renderWindow.Pick(position[0], position[1], 0.0);
            long id = m_renderWindow.GetPointIdPicked();

            m_selectedPoints.Clear();
            m_selectedPointsColors.Clear();
            if (id >= 0)
            {
                double[] point = m_renderWindow.m_pointPicker.GetActor().GetMapper().GetInput().GetPoint(id);
                m_selectedPoints.Add(new Point3D(point[0], point[1], point[2]));
                m_selectedPointsColors.Add(new Point3D(255, 0, 0));
            }

            var marker = m_renderWindow.m_subsets[m_indexSubsetSelectedPoint.Value];
            marker.Update(m_selectedPoints, m_selectedPointsColors);
            marker.SetVisibility(id >= 0);
            marker.Modified();
            GraphRenderControl.RenderWindow.Render();
        }
    }
}
