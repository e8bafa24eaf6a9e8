using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace Priteza.Framework.UI.Tools.Create
{
    /// <summary>
    /// Provides a base for tools that provide means for distance setting
    /// </summary>
    public class SetDistanceTool : RulerTool
    {
        #region Fields
        /// <summary>
        /// The distance control
        /// </summary>
        private NumericUpDownEx m_distanceControl;
        #endregion

        #region .ctor
        /// <summary>
        /// Initializes a new instance of the SetDistanceTool class with specified tool manager.
        /// </summary>
        /// <param name="manager">Tool manager that must manage new class instance</param>
        public SetDistanceTool(PritezaToolManager manager)
            : base(manager)
        {
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets whether set distance is enabled
        /// </summary>
        protected virtual bool EnableSetDistance
        {
            get
            {
                // Throws if the control has not been created; it is reached only from its
                // ValueChanged handler.
                return !m_distanceControl.Empty;
            }
        }

        /// <summary>
        /// Gets the max value
        /// </summary>
        protected virtual decimal MaxValue
        {
            get
            {
                return new decimal(10000);
            }
        }

        /// <summary>
        /// Gets the min value
        /// </summary>
        protected virtual decimal MinValue
        {
            get
            {
                return new decimal(-10000);
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Called when operation is started
        /// </summary>
        protected override void OnStartOperation()
        {
            base.OnStartOperation();
            RemoveSetDistanceControl();
        }

        /// <summary>
        /// Gets the main value
        /// </summary>
        protected double MainValue
        {
            get
            {
                if (m_distanceControl == null)
                    return double.NaN;

                return (double)m_distanceControl.Value;
            }
        }

        /// <summary>
        /// Gets whether measured value is shown
        /// </summary>
        protected virtual bool ShowMeasuredValue
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Creates the SetDistance control
        /// </summary>
        protected void CreateSetDistanceControl()
        {
            RemoveSetDistanceControl();

            m_distanceControl = new NumericUpDownEx();
            // Starts empty so that creating the control does not count as user input and fire an
            // immediate shift.
            m_distanceControl.SetValue(DoubleEx.Empty);
            m_distanceControl.Maximum = this.MaxValue;
            m_distanceControl.Minimum = this.MinValue;
            m_distanceControl.Increment = 5;
            m_distanceControl.Size = DpiCompensateHelper.CompensateDpi(new Size(50, 20));
            m_distanceControl.VisibleButtons = false;
            m_distanceControl.VisibleIncrementButton = true;
            m_distanceControl.UseUnitsFromSettings = true;
            m_distanceControl.VisibleUnit = true;
            m_distanceControl.ValueChanged += new EventHandler(m_distanceControl_ValueChanged);
            m_distanceControl.BorderStyle = BorderStyle.FixedSingle;
            UpdateSetDistanceControlPosition();

            // The control must be added to the view before its value is set and it takes focus.
            View.Controls.Add(m_distanceControl);

            if (this.ShowMeasuredValue)
                m_distanceControl.Value = (decimal)FutureDimension.CalculatedValue;

            m_distanceControl.FocusAndShowUnit();
        }

        /// <summary>
        /// Called when setting distance
        /// </summary>
        protected virtual void OnSetDistance()
        {
        }

        /// <summary>
        /// Removes the SetDistance control
        /// </summary>
        private void RemoveSetDistanceControl()
        {
            if (m_distanceControl == null)
                return;

            View.Controls.Remove(m_distanceControl);

            if (m_distanceControl == null)
                return;

            m_distanceControl.ValueChanged -= new EventHandler(m_distanceControl_ValueChanged);
            m_distanceControl.Dispose();
            m_distanceControl = null;
        }

        /// <summary>
        /// Updates the SetDistance control position
        /// </summary>
        private void UpdateSetDistanceControlPosition()
        {
            if (FutureDimension == null || m_distanceControl == null)
                return;

            // Centred on the midpoint of the dimension in screen coordinates, and moved again on
            // each update so it follows zoom and pan.
            double dimensionX = (FutureDimension.StartPoint.X + FutureDimension.EndPoint.X) / 2;
            double dimensionY = (FutureDimension.StartPoint.Y + FutureDimension.EndPoint.Y) / 2;

            Point2D onScreen = View.Transform(new Point2D(dimensionX, dimensionY));

            m_distanceControl.Location = new Point((int)onScreen.X - m_distanceControl.Width / 2, (int)onScreen.Y - m_distanceControl.Height / 2);
        }

        /// <summary>
        /// Called when tool is updated
        /// </summary>
        protected override void OnUpdate()
        {
            base.OnUpdate();
            UpdateSetDistanceControlPosition();
        }

        /// <summary>
        /// Called when the value of the Set Distance control changes
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void m_distanceControl_ValueChanged(object sender, EventArgs e)
        {
            // Reassigned from sender so the handler works on the control that raised the event.
            m_distanceControl = sender as NumericUpDownEx;

            if (EnableSetDistance)
            {
                OnSetDistance();

                // The control is removed after the shift, because OnSetDistance reads its value
                // through MainValue.
                RemoveSetDistanceControl();

                Get.UIManager.SetDefaultToolType();

                View.Focus();
            }
        }

        /// <summary>
        /// Called when tool must be deactivated
        /// </summary>
        protected override void OnDeactivate()
        {
            base.OnDeactivate();
            RemoveSetDistanceControl();
        }
        #endregion
    }
}
