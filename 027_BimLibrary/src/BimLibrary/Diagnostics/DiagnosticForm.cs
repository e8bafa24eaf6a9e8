using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.BimImport.Diagnostics;
using Priteza.Geom2D.Shapes;

namespace BimLibrary.Diagnostics
{
    /// <summary>
    /// Shows what the IFC importer found at each stage of a room import (walls read, joined, inner
    /// lines, finished walls, or the space outline when wall mode fails) in a plan view.
    /// </summary>
    public class DiagnosticForm : Form
    {
        public enum Stage
        {
            WALLS_STAGE = 0,
            CONNECTED_WALLS_STAGE = 1,
            INNER_LINES_STAGE = 2,
            RESULT_STAGE = 3,
            SPACE_STAGE = 4
        }

        private readonly BimObjectView m_view = new BimObjectView();

        public Stage CurrentStage { get; private set; }

        public DiagnosticForm()
        {
            m_view.Dock = DockStyle.Fill;
            Controls.Add(m_view);
            Width = 800;
            Height = 600;
            Text = CurrentStage.ToString();
        }

        public void SwitchStage(int stage)
        {
            SwitchStage((Stage)stage);
        }

        /// <summary>
        /// A new stage starts from an empty view.
        /// </summary>
        public void SwitchStage(Stage stage)
        {
            CurrentStage = stage;
            Text = stage.ToString();
            m_view.ClearData();
        }

        public void SetIfcScale(double scale)
        {
            m_view.IfcScale = scale;
        }

        /// <summary>
        /// Either argument may be null.
        /// </summary>
        public void InitData(List<WallInfo> wallInfos, IEnumerable<Line2D> lines)
        {
            if (wallInfos != null)
                m_view.LoadWallsToUi(wallInfos);
            if (lines != null)
                m_view.LoadLinesToUi(lines);
            m_view.InvalidateMercenaryArea();
        }

        public void Redraw()
        {
            m_view.Invalidate();
        }
    }
}
