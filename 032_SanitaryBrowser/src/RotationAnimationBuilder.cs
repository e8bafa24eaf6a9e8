/*
 * A WinForms panel edits the rotation of a GeoVariation, which holds a pivot position, an axis
 * vector and an angle. LoadVariation stores the variation, its bounding box and a side name, then
 * fills the numeric boxes, converting metres to millimetres and radians to degrees. The five
 * buttons snap the pivot to a corner or the centre of the box, set a fixed axis and a quarter
 * turn. The position and angle boxes write back through ApplyControlValues, and the direction
 * boxes turn the axis by however far their value moved. Each edit ends by raising
 * AnimationPropertiesChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.drametro.Geo;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Unit;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
	public class RotationAnimationBuilder : UserControl
	{
		/// <summary>
		/// Takes no arguments, so subscribers must read the new values back from the variation they
		/// passed to LoadVariation.
		/// </summary>
		public delegate void AnimationChangedHandler();

		private IContainer components;

		private AdvancedButton m_buttonLeft;

		private AdvancedButton m_buttonTop;

		private AdvancedButton m_buttonRight;

		private AdvancedButton m_buttonBottom;

		private NumericUpDownEx m_numericUpDownPosX;

		private NumericUpDownEx m_numericUpDownPosY;

		private NumericUpDownEx m_numericUpDownPosZ;

		private Label m_labelPosX;

		private Label m_labelPosY;

		private Label m_labelPosZ;

		private NumericUpDownEx m_numericUpDownAngleMax;

		private NumericUpDownEx m_numericUpDownAngleMin;

		private Label m_labelAngleMin;

		private Label m_labelAngle;

		private AdvancedButton m_buttonCenter;

		private NumericUpDownEx m_numericUpDownRotateZ;

		private NumericUpDownEx m_numericUpDownRotateY;

		private NumericUpDownEx m_numericUpDownRotateX;

		private Label m_labelDirectionX;

		private Label m_labelDirectionY;

		private Label m_labelDirectionZ;

		/// <summary>
		/// π/2 as a float. Every snap button assigns it as the rotation angle, which the angle box
		/// then shows as 90 degrees.
		/// </summary>
		private float m_quarterTurnAngle = 1.57079637f;

		public RotationAnimationBuilder()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Its coordinates are treated as millimetres: every button converts them with
		/// MillimetersToMeters before writing to the variation.
		/// </summary>
		public BoundingBox BoundingBox { get; set; }

		private GeoVariation GeoVariationInt { get; set; }

		/// <summary>
		/// Only the values "Front" and "Top" select a branch in the button handlers. Any other
		/// value leaves the position and axis unchanged.
		/// </summary>
		public string ObjectSide { get; set; }

		public event AnimationChangedHandler AnimationPropertiesChanged;

		/// <summary>
		/// The last degree value applied from the X direction box. The next change rotates by the
		/// difference from it, not by the absolute value.
		/// </summary>
		private decimal PrevRotXAngle { get; set; }

		private decimal PrevRotYAngle { get; set; }

		private decimal PrevRotZAngle { get; set; }

		public void LoadButtonIcons()
		{
			m_buttonLeft.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\arrow_le_.ico", 16);
			m_buttonTop.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\arrow_up_.ico", 16);
			m_buttonRight.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\arrow_ri_.ico", 16);
			m_buttonBottom.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\arrow_do_.ico", 16);
			m_buttonCenter.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\plus.ico", 16);
		}

		/// <summary>
		/// The variation is kept by reference and changed in place by every handler, so the caller
		/// sees each edit directly. This must run before any click or box edit, because every
		/// handler dereferences GeoVariationInt and BoundingBox.
		/// </summary>
		public void LoadVariation(GeoVariation variation, BoundingBox boundingBox, string objectSide)
		{
			ObjectSide = objectSide;
			BoundingBox = boundingBox;
			GeoVariationInt = variation;
			UpdateControls(variation);
		}

		private void OnAnimationPropertiesChanged()
		{
			// The null check makes raising the event a no-op when nothing is subscribed.
			if (AnimationPropertiesChanged != null)
			{
				AnimationPropertiesChanged();
			}
		}

		private void UpdateControls(GeoVariation variation)
		{
			// Positions are stored in metres and shown in millimetres, so 0.25 m appears as 250.
			m_numericUpDownPosX.Value = SanitaryHelpers.MetersToMillimeters(variation.PosX);
			m_numericUpDownPosY.Value = SanitaryHelpers.MetersToMillimeters(variation.PosY);
			m_numericUpDownPosZ.Value = SanitaryHelpers.MetersToMillimeters(variation.PosZ);
			// The remembered direction angles are zeroed before the direction boxes are written,
			// so any later delta is measured from zero rather than from the previous variation.
			PrevRotXAngle = decimal.Zero;
			PrevRotYAngle = decimal.Zero;
			PrevRotZAngle = decimal.Zero;
			m_numericUpDownRotateX.Value = (decimal)variation.RotVector.X;
			m_numericUpDownRotateY.Value = (decimal)variation.RotVector.Y;
			m_numericUpDownRotateZ.Value = (decimal)variation.RotVector.Z;
			UpdateControls(variation.RotVector);
			// Radians to degrees: a stored angle of π/2 shows as 90.
			m_numericUpDownAngleMax.Value = (decimal)((double)variation.Angle * 57.29577951308232);
		}

		private void UpdateControls(Vector3D rotationVector)
		{
		}

		private void m_buttonLeft_Click(object sender, EventArgs e)
		{
			// On "Front" the pivot goes to (MinX, MinY, MaxZ) and the axis to −Z. For example,
			// with MinX = 100 mm, MinY = 0 and MaxZ = 600 mm, the pivot becomes (0.1, 0, 0.6) m.
			if (ObjectSide == "Front")
			{
				GeoVariationInt.SetPosX(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinX));
				GeoVariationInt.SetPosY(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinY));
				GeoVariationInt.SetPosZ(SanitaryHelpers.MillimetersToMeters(BoundingBox.MaxZ));
				GeoVariationInt.SetRotVector(new Vector3D(0.0, 0.0, -1.0));
			}
			else if (ObjectSide == "Top")
			{
				GeoVariationInt.SetPosX(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinX));
				GeoVariationInt.SetPosY(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinY));
				GeoVariationInt.SetPosZ(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinZ));
				GeoVariationInt.SetRotVector(new Vector3D(0.0, 1.0, 0.0));
			}
			// This runs for every side, including unrecognised ones, so the angle is always reset
			// to a quarter turn.
			GeoVariationInt.Angle = (double)m_quarterTurnAngle;
			// Refreshes the boxes from the variation so that they show the snapped pivot, axis and
			// angle before listeners are notified.
			UpdateControls(GeoVariationInt);
			OnAnimationPropertiesChanged();
		}

		private void m_buttonRight_Click(object sender, EventArgs e)
		{
			if (ObjectSide == "Front")
			{
				// These are the mirror of the Left handler: the X bound switches to MaxX and the
				// axis sign flips.
				GeoVariationInt.SetPosX(SanitaryHelpers.MillimetersToMeters(BoundingBox.MaxX));
				GeoVariationInt.SetPosY(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinY));
				GeoVariationInt.SetPosZ(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinZ));
				GeoVariationInt.SetRotVector(new Vector3D(0.0, 0.0, 1.0));
			}
			else if (ObjectSide == "Top")
			{
				GeoVariationInt.SetPosX(SanitaryHelpers.MillimetersToMeters(BoundingBox.MaxX));
				GeoVariationInt.SetPosY(SanitaryHelpers.MillimetersToMeters(BoundingBox.MaxY));
				GeoVariationInt.SetPosZ(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinZ));
				GeoVariationInt.SetRotVector(new Vector3D(0.0, -1.0, 0.0));
			}
			GeoVariationInt.Angle = (double)m_quarterTurnAngle;
			UpdateControls(GeoVariationInt);
			OnAnimationPropertiesChanged();
		}

		private void m_buttonTop_Click(object sender, EventArgs e)
		{
			if (ObjectSide == "Front")
			{
				GeoVariationInt.SetPosX(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinX));
				GeoVariationInt.SetPosY(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinY));
				GeoVariationInt.SetPosZ(SanitaryHelpers.MillimetersToMeters(BoundingBox.MaxZ));
				GeoVariationInt.SetRotVector(new Vector3D(-1.0, 0.0, 0.0));
			}
			else if (ObjectSide == "Top")
			{
				GeoVariationInt.SetPosX(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinX));
				GeoVariationInt.SetPosY(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinY));
				GeoVariationInt.SetPosZ(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinZ));
				// The "Top" branch uses the same −X axis as "Front" and differs only in taking
				// MinZ for the pivot.
				GeoVariationInt.SetRotVector(new Vector3D(-1.0, 0.0, 0.0));
			}
			GeoVariationInt.Angle = (double)m_quarterTurnAngle;
			UpdateControls(GeoVariationInt);
			OnAnimationPropertiesChanged();
		}

		private void m_buttonBottom_Click(object sender, EventArgs e)
		{
			if (ObjectSide == "Front")
			{
				GeoVariationInt.SetPosX(SanitaryHelpers.MillimetersToMeters(BoundingBox.MaxX));
				GeoVariationInt.SetPosY(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinY));
				GeoVariationInt.SetPosZ(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinZ));
				GeoVariationInt.SetRotVector(new Vector3D(1.0, 0.0, 0.0));
			}
			else if (ObjectSide == "Top")
			{
				GeoVariationInt.SetPosX(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinX));
				GeoVariationInt.SetPosY(SanitaryHelpers.MillimetersToMeters(BoundingBox.MaxY));
				GeoVariationInt.SetPosZ(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinZ));
				GeoVariationInt.SetRotVector(new Vector3D(1.0, 0.0, 0.0));
			}
			GeoVariationInt.Angle = (double)m_quarterTurnAngle;
			UpdateControls(GeoVariationInt);
			OnAnimationPropertiesChanged();
		}

		private void m_buttonCenter_Click(object sender, EventArgs e)
		{
			if (ObjectSide == "Front")
			{
				// "Front" centres the pivot in X and Y on the box face at MinZ. "Top" keeps MinX
				// and centres Y and Z.
				GeoVariationInt.SetPosX(SanitaryHelpers.MillimetersToMeters(BoundingBox.CenterPoint.X));
				GeoVariationInt.SetPosY(SanitaryHelpers.MillimetersToMeters(BoundingBox.CenterPoint.Y));
				GeoVariationInt.SetPosZ(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinZ));
				GeoVariationInt.SetRotVector(new Vector3D(0.0, 0.0, 1.0));
			}
			else if (ObjectSide == "Top")
			{
				GeoVariationInt.SetPosX(SanitaryHelpers.MillimetersToMeters(BoundingBox.MinX));
				GeoVariationInt.SetPosY(SanitaryHelpers.MillimetersToMeters(BoundingBox.CenterPoint.Y));
				GeoVariationInt.SetPosZ(SanitaryHelpers.MillimetersToMeters(BoundingBox.CenterPoint.Z));
				GeoVariationInt.SetRotVector(new Vector3D(-1.0, 0.0, 0.0));
			}
			GeoVariationInt.Angle = (double)m_quarterTurnAngle;
			UpdateControls(GeoVariationInt);
			OnAnimationPropertiesChanged();
		}

		/// <summary>
		/// Shared by all three position boxes. The whole set of position and angle values is
		/// rewritten, not just the box that changed.
		/// </summary>
		private void NumericUpDownPosition_ValueChanged(object sender, EventArgs e)
		{
			ApplyControlValues();
			OnAnimationPropertiesChanged();
		}

		/// <summary>
		/// Both the Max and Min angle boxes are wired here, but ApplyControlValues reads only the
		/// Max box.
		/// </summary>
		private void NumericUpDownAngle_ValueChanged(object sender, EventArgs e)
		{
			ApplyControlValues();
			OnAnimationPropertiesChanged();
		}

		/// <summary>
		/// Millimetres to metres and degrees to radians. A position of 250 becomes 0.25 m, and an
		/// angle of 90 becomes about 1.5708 rad. The axis is not touched here.
		/// </summary>
		private void ApplyControlValues()
		{
			GeoVariationInt.SetPosX(SanitaryHelpers.DecimalMillimetersToMeters(m_numericUpDownPosX.Value));
			GeoVariationInt.SetPosY(SanitaryHelpers.DecimalMillimetersToMeters(m_numericUpDownPosY.Value));
			GeoVariationInt.SetPosZ(SanitaryHelpers.DecimalMillimetersToMeters(m_numericUpDownPosZ.Value));
			GeoVariationInt.Angle = (double)m_numericUpDownAngleMax.Value * 0.017453292519943295;
		}

		private void m_numericUpDownRotateX_ValueChanged(object sender, EventArgs e)
		{
			Matrix4D matrix4D = new Matrix4D();
			// Only the change since the last edit is applied. Going from 30 to 45 degrees rotates
			// the current axis by a further 15 degrees about X (0.2618 rad), so successive edits
			// accumulate on the stored vector.
			double angle = (double)(m_numericUpDownRotateX.Value - PrevRotXAngle) * 0.017453292519943295;
			matrix4D.RotateX(angle);
			// Storing the new value before anything else runs keeps the next delta relative to
			// this edit.
			PrevRotXAngle = m_numericUpDownRotateX.Value;
			Vector3D rotated = matrix4D.Transform(GeoVariationInt.RotVector);
			UpdateControls(GeoVariationInt.RotVector);
			// The rotated axis replaces the stored one, so each later rotation starts from the
			// result of this one.
			GeoVariationInt.SetRotVector(rotated);
			OnAnimationPropertiesChanged();
		}

		private void m_numericUpDownRotateY_ValueChanged(object sender, EventArgs e)
		{
			Matrix4D matrix4D = new Matrix4D();
			double angle = (double)(m_numericUpDownRotateY.Value - PrevRotYAngle) * 0.017453292519943295;
			matrix4D.RotateY(angle);
			PrevRotYAngle = m_numericUpDownRotateY.Value;
			Vector3D rotated = matrix4D.Transform(GeoVariationInt.RotVector);
			UpdateControls(GeoVariationInt.RotVector);
			GeoVariationInt.SetRotVector(rotated);
			OnAnimationPropertiesChanged();
		}

		private void m_numericUpDownRotateZ_ValueChanged(object sender, EventArgs e)
		{
			Matrix4D matrix4D = new Matrix4D();
			double angle = (double)(m_numericUpDownRotateZ.Value - PrevRotZAngle) * 0.017453292519943295;
			matrix4D.RotateZ(angle);
			PrevRotZAngle = m_numericUpDownRotateZ.Value;
			Vector3D rotated = matrix4D.Transform(GeoVariationInt.RotVector);
			UpdateControls(GeoVariationInt.RotVector);
			GeoVariationInt.SetRotVector(rotated);
			OnAnimationPropertiesChanged();
		}

		/// <summary>
		/// Releases the designer component container, if there is one, before the base control
		/// disposes its child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and lays out the labels, numeric boxes and buttons, and wires their ValueChanged
		/// and Click events to the handlers above. The position boxes allow ±1000000, and the
		/// direction and angle boxes allow ±360.
		/// </summary>
		private void InitializeComponent()
		{
			m_labelPosX = new Label();
			m_labelPosY = new Label();
			m_labelPosZ = new Label();
			m_labelAngleMin = new Label();
			m_labelAngle = new Label();
			m_labelDirectionX = new Label();
			m_labelDirectionY = new Label();
			m_labelDirectionZ = new Label();
			m_numericUpDownRotateZ = new NumericUpDownEx();
			m_numericUpDownRotateY = new NumericUpDownEx();
			m_numericUpDownRotateX = new NumericUpDownEx();
			m_buttonCenter = new AdvancedButton();
			m_numericUpDownAngleMax = new NumericUpDownEx();
			m_numericUpDownAngleMin = new NumericUpDownEx();
			m_numericUpDownPosZ = new NumericUpDownEx();
			m_numericUpDownPosY = new NumericUpDownEx();
			m_numericUpDownPosX = new NumericUpDownEx();
			m_buttonBottom = new AdvancedButton();
			m_buttonRight = new AdvancedButton();
			m_buttonTop = new AdvancedButton();
			m_buttonLeft = new AdvancedButton();
			SuspendLayout();
			m_labelPosX.Location = new Point(33, 221);
			m_labelPosX.Margin = new Padding(6, 0, 6, 0);
			m_labelPosX.Name = "label1";
			m_labelPosX.Size = new Size(122, 38);
			m_labelPosX.TabIndex = 10;
			m_labelPosX.Text = "Location X:";
			m_labelPosX.TextAlign = ContentAlignment.MiddleRight;
			m_labelPosY.Location = new Point(6, 268);
			m_labelPosY.Margin = new Padding(6, 0, 6, 0);
			m_labelPosY.Name = "label2";
			m_labelPosY.Size = new Size(149, 38);
			m_labelPosY.TabIndex = 11;
			m_labelPosY.Text = "Location Y:";
			m_labelPosY.TextAlign = ContentAlignment.MiddleRight;
			m_labelPosZ.Location = new Point(16, 316);
			m_labelPosZ.Margin = new Padding(6, 0, 6, 0);
			m_labelPosZ.Name = "label3";
			m_labelPosZ.Size = new Size(139, 38);
			m_labelPosZ.TabIndex = 12;
			m_labelPosZ.Text = "Location Z:";
			m_labelPosZ.TextAlign = ContentAlignment.MiddleRight;
			m_labelAngleMin.AutoSize = true;
			m_labelAngleMin.Location = new Point(108, 643);
			m_labelAngleMin.Margin = new Padding(6, 0, 6, 0);
			m_labelAngleMin.Name = "label6";
			m_labelAngleMin.Size = new Size(53, 25);
			m_labelAngleMin.TabIndex = 21;
			m_labelAngleMin.Text = "Min:";
			m_labelAngleMin.TextAlign = ContentAlignment.MiddleRight;
			m_labelAngle.AutoSize = true;
			m_labelAngle.Location = new Point(87, 592);
			m_labelAngle.Margin = new Padding(6, 0, 6, 0);
			m_labelAngle.Name = "label7";
			m_labelAngle.Size = new Size(67, 25);
			m_labelAngle.TabIndex = 22;
			m_labelAngle.Text = "Angle";
			m_labelAngle.TextAlign = ContentAlignment.MiddleRight;
			m_labelDirectionX.Location = new Point(16, 402);
			m_labelDirectionX.Margin = new Padding(6, 0, 6, 0);
			m_labelDirectionX.Name = "label8";
			m_labelDirectionX.Size = new Size(128, 33);
			m_labelDirectionX.TabIndex = 27;
			m_labelDirectionX.Text = "Direction X:";
			m_labelDirectionX.TextAlign = ContentAlignment.MiddleRight;
			m_labelDirectionY.Location = new Point(11, 452);
			m_labelDirectionY.Margin = new Padding(6, 0, 6, 0);
			m_labelDirectionY.Name = "label9";
			m_labelDirectionY.Size = new Size(133, 33);
			m_labelDirectionY.TabIndex = 28;
			m_labelDirectionY.Text = "Direction Y:";
			m_labelDirectionY.TextAlign = ContentAlignment.MiddleRight;
			m_labelDirectionZ.Location = new Point(6, 500);
			m_labelDirectionZ.Margin = new Padding(6, 0, 6, 0);
			m_labelDirectionZ.Name = "label10";
			m_labelDirectionZ.Size = new Size(138, 33);
			m_labelDirectionZ.TabIndex = 29;
			m_labelDirectionZ.Text = "Direction Z:";
			m_labelDirectionZ.TextAlign = ContentAlignment.MiddleRight;
			m_numericUpDownRotateZ.BackColor = Color.White;
			m_numericUpDownRotateZ.BorderStyle = BorderStyle.Fixed3D;
			m_numericUpDownRotateZ.DecimalPlaces = 10;
			m_numericUpDownRotateZ.DefaultIncrement = null;
			m_numericUpDownRotateZ.Empty = false;
			m_numericUpDownRotateZ.Increment = new decimal(new int[]
			{
				5,
				0,
				0,
				0
			});
			m_numericUpDownRotateZ.IncrementImperial = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			m_numericUpDownRotateZ.IsIncrementOnMouseWheel = true;
			m_numericUpDownRotateZ.ListIncrement = new decimal[]
			{
				new decimal(new int[]
				{
					1,
					0,
					0,
					65536
				}),
				new decimal(new int[]
				{
					5,
					0,
					0,
					65536
				}),
				new decimal(new int[]
				{
					1,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					5,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					10,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					50,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					100,
					0,
					0,
					0
				})
			};
			m_numericUpDownRotateZ.ListIncrementForImperialSystem = new string[]
			{
				"1/16\"",
				"1/8\"",
				"1/4\"",
				"1/2\"",
				"1\"",
				"4\"",
				"12\"",
				"48\""
			};
			m_numericUpDownRotateZ.Location = new Point(166, 500);
			m_numericUpDownRotateZ.Margin = new Padding(6);
			m_numericUpDownRotateZ.Maximum = new decimal(new int[]
			{
				360,
				0,
				0,
				0
			});
			m_numericUpDownRotateZ.MeasurementSystem = MeasurementSystem.Metric;
			m_numericUpDownRotateZ.Minimum = new decimal(new int[]
			{
				360,
				0,
				0,
				-2147483648
			});
			m_numericUpDownRotateZ.MinimumSize = new Size(0, 38);
			m_numericUpDownRotateZ.Name = "m_numericUpDownRotateZ";
			m_numericUpDownRotateZ.QuickMode = false;
			m_numericUpDownRotateZ.ReadOnly = false;
			m_numericUpDownRotateZ.Size = new Size(438, 38);
			m_numericUpDownRotateZ.SizeButtons = new Size(32, 38);
			m_numericUpDownRotateZ.TabIndex = 26;
			m_numericUpDownRotateZ.TextAlign = HorizontalAlignment.Left;
			m_numericUpDownRotateZ.UnitID = UnitID.Unknown;
			m_numericUpDownRotateZ.UseUnitsFromSettings = false;
			m_numericUpDownRotateZ.Value = new decimal(new int[]
			{
				0,
				0,
				0,
				0
			});
			m_numericUpDownRotateZ.ValueHidden = false;
			m_numericUpDownRotateZ.VisibleButtons = true;
			m_numericUpDownRotateZ.VisibleIncrementButton = true;
			m_numericUpDownRotateZ.VisibleUnit = false;
			m_numericUpDownRotateZ.ValueChanged += m_numericUpDownRotateZ_ValueChanged;
			m_numericUpDownRotateY.BackColor = Color.White;
			m_numericUpDownRotateY.BorderStyle = BorderStyle.Fixed3D;
			m_numericUpDownRotateY.DecimalPlaces = 10;
			m_numericUpDownRotateY.DefaultIncrement = null;
			m_numericUpDownRotateY.Empty = false;
			m_numericUpDownRotateY.Increment = new decimal(new int[]
			{
				5,
				0,
				0,
				0
			});
			m_numericUpDownRotateY.IncrementImperial = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			m_numericUpDownRotateY.IsIncrementOnMouseWheel = true;
			m_numericUpDownRotateY.ListIncrement = new decimal[]
			{
				new decimal(new int[]
				{
					1,
					0,
					0,
					65536
				}),
				new decimal(new int[]
				{
					5,
					0,
					0,
					65536
				}),
				new decimal(new int[]
				{
					1,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					5,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					10,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					50,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					100,
					0,
					0,
					0
				})
			};
			m_numericUpDownRotateY.ListIncrementForImperialSystem = new string[]
			{
				"1/16\"",
				"1/8\"",
				"1/4\"",
				"1/2\"",
				"1\"",
				"4\"",
				"12\"",
				"48\""
			};
			m_numericUpDownRotateY.Location = new Point(166, 452);
			m_numericUpDownRotateY.Margin = new Padding(6);
			m_numericUpDownRotateY.Maximum = new decimal(new int[]
			{
				360,
				0,
				0,
				0
			});
			m_numericUpDownRotateY.MeasurementSystem = MeasurementSystem.Metric;
			m_numericUpDownRotateY.Minimum = new decimal(new int[]
			{
				360,
				0,
				0,
				-2147483648
			});
			m_numericUpDownRotateY.MinimumSize = new Size(0, 38);
			m_numericUpDownRotateY.Name = "m_numericUpDownRotateY";
			m_numericUpDownRotateY.QuickMode = false;
			m_numericUpDownRotateY.ReadOnly = false;
			m_numericUpDownRotateY.Size = new Size(438, 38);
			m_numericUpDownRotateY.SizeButtons = new Size(32, 38);
			m_numericUpDownRotateY.TabIndex = 25;
			m_numericUpDownRotateY.TextAlign = HorizontalAlignment.Left;
			m_numericUpDownRotateY.UnitID = UnitID.Unknown;
			m_numericUpDownRotateY.UseUnitsFromSettings = false;
			m_numericUpDownRotateY.Value = new decimal(new int[]
			{
				0,
				0,
				0,
				0
			});
			m_numericUpDownRotateY.ValueHidden = false;
			m_numericUpDownRotateY.VisibleButtons = true;
			m_numericUpDownRotateY.VisibleIncrementButton = true;
			m_numericUpDownRotateY.VisibleUnit = false;
			m_numericUpDownRotateY.ValueChanged += m_numericUpDownRotateY_ValueChanged;
			m_numericUpDownRotateX.BackColor = Color.White;
			m_numericUpDownRotateX.BorderStyle = BorderStyle.Fixed3D;
			m_numericUpDownRotateX.DecimalPlaces = 10;
			m_numericUpDownRotateX.DefaultIncrement = null;
			m_numericUpDownRotateX.Empty = false;
			m_numericUpDownRotateX.Increment = new decimal(new int[]
			{
				5,
				0,
				0,
				0
			});
			m_numericUpDownRotateX.IncrementImperial = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			m_numericUpDownRotateX.IsIncrementOnMouseWheel = true;
			m_numericUpDownRotateX.ListIncrement = new decimal[]
			{
				new decimal(new int[]
				{
					1,
					0,
					0,
					65536
				}),
				new decimal(new int[]
				{
					5,
					0,
					0,
					65536
				}),
				new decimal(new int[]
				{
					1,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					5,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					10,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					50,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					100,
					0,
					0,
					0
				})
			};
			m_numericUpDownRotateX.ListIncrementForImperialSystem = new string[]
			{
				"1/16\"",
				"1/8\"",
				"1/4\"",
				"1/2\"",
				"1\"",
				"4\"",
				"12\"",
				"48\""
			};
			m_numericUpDownRotateX.Location = new Point(166, 402);
			m_numericUpDownRotateX.Margin = new Padding(6);
			m_numericUpDownRotateX.Maximum = new decimal(new int[]
			{
				360,
				0,
				0,
				0
			});
			m_numericUpDownRotateX.MeasurementSystem = MeasurementSystem.Metric;
			m_numericUpDownRotateX.Minimum = new decimal(new int[]
			{
				360,
				0,
				0,
				-2147483648
			});
			m_numericUpDownRotateX.MinimumSize = new Size(0, 38);
			m_numericUpDownRotateX.Name = "m_numericUpDownRotateX";
			m_numericUpDownRotateX.QuickMode = false;
			m_numericUpDownRotateX.ReadOnly = false;
			m_numericUpDownRotateX.Size = new Size(438, 38);
			m_numericUpDownRotateX.SizeButtons = new Size(32, 38);
			m_numericUpDownRotateX.TabIndex = 24;
			m_numericUpDownRotateX.TextAlign = HorizontalAlignment.Left;
			m_numericUpDownRotateX.UnitID = UnitID.Unknown;
			m_numericUpDownRotateX.UseUnitsFromSettings = false;
			m_numericUpDownRotateX.Value = new decimal(new int[]
			{
				0,
				0,
				0,
				0
			});
			m_numericUpDownRotateX.ValueHidden = false;
			m_numericUpDownRotateX.VisibleButtons = true;
			m_numericUpDownRotateX.VisibleIncrementButton = true;
			m_numericUpDownRotateX.VisibleUnit = false;
			m_numericUpDownRotateX.ValueChanged += m_numericUpDownRotateX_ValueChanged;
			m_buttonCenter.ActiveTextColor = false;
			m_buttonCenter.AdvancedMode = false;
			m_buttonCenter.AutoCheck = false;
			m_buttonCenter.AutoScaleIcon = false;
			m_buttonCenter.BackColor = Color.FromArgb(233, 229, 224);
			m_buttonCenter.BackColorGradient = Color.White;
			m_buttonCenter.BackgroundImageLayout = ImageLayout.Stretch;
			m_buttonCenter.BorderStyleLeft = BorderStyles.Empty;
			m_buttonCenter.BorderStyleRight = BorderStyles.Empty;
			m_buttonCenter.BottomColorGradient = Color.Empty;
			m_buttonCenter.Checked = false;
			m_buttonCenter.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_buttonCenter.Description = "";
			m_buttonCenter.DisabledIcon = null;
			m_buttonCenter.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_buttonCenter.Icon = null;
			m_buttonCenter.IconMouseDown = null;
			m_buttonCenter.IconMouseOver = null;
			m_buttonCenter.Id = null;
			m_buttonCenter.IgnoreSkin = false;
			m_buttonCenter.Location = new Point(216, 81);
			m_buttonCenter.Margin = new Padding(6);
			m_buttonCenter.Name = "m_buttonCenter";
			m_buttonCenter.OneLine = false;
			m_buttonCenter.Orientation = Orientation.Horizontal;
			m_buttonCenter.ShowDialogIndicator = false;
			m_buttonCenter.ShowMenuIndicator = false;
			m_buttonCenter.ShowSettingsIndicator = false;
			m_buttonCenter.Size = new Size(222, 58);
			m_buttonCenter.Style = ButtonStyles.Normal;
			m_buttonCenter.TabIndex = 23;
			m_buttonCenter.Text = "Center";
			m_buttonCenter.TextAntiAlias = false;
			m_buttonCenter.TextOffset = 0;
			m_buttonCenter.UseOverline = false;
			m_buttonCenter.UseRightLine = false;
			m_buttonCenter.UseVisualStyleBackColor = true;
			m_buttonCenter.Click += m_buttonCenter_Click;
			m_numericUpDownAngleMax.BackColor = Color.White;
			m_numericUpDownAngleMax.BorderStyle = BorderStyle.Fixed3D;
			m_numericUpDownAngleMax.DecimalPlaces = 2;
			m_numericUpDownAngleMax.DefaultIncrement = null;
			m_numericUpDownAngleMax.Empty = false;
			m_numericUpDownAngleMax.Increment = new decimal(new int[]
			{
				5,
				0,
				0,
				0
			});
			m_numericUpDownAngleMax.IncrementImperial = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			m_numericUpDownAngleMax.IsIncrementOnMouseWheel = true;
			m_numericUpDownAngleMax.ListIncrement = new decimal[]
			{
				new decimal(new int[]
				{
					1,
					0,
					0,
					65536
				}),
				new decimal(new int[]
				{
					5,
					0,
					0,
					65536
				}),
				new decimal(new int[]
				{
					1,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					5,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					10,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					50,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					100,
					0,
					0,
					0
				})
			};
			m_numericUpDownAngleMax.ListIncrementForImperialSystem = new string[]
			{
				"1/16\"",
				"1/8\"",
				"1/4\"",
				"1/2\"",
				"1\"",
				"4\"",
				"12\"",
				"48\""
			};
			m_numericUpDownAngleMax.Location = new Point(166, 589);
			m_numericUpDownAngleMax.Margin = new Padding(6);
			m_numericUpDownAngleMax.Maximum = new decimal(new int[]
			{
				360,
				0,
				0,
				0
			});
			m_numericUpDownAngleMax.MeasurementSystem = MeasurementSystem.Metric;
			m_numericUpDownAngleMax.Minimum = new decimal(new int[]
			{
				360,
				0,
				0,
				-2147483648
			});
			m_numericUpDownAngleMax.MinimumSize = new Size(0, 38);
			m_numericUpDownAngleMax.Name = "m_numericUpDownAngleMax";
			m_numericUpDownAngleMax.QuickMode = false;
			m_numericUpDownAngleMax.ReadOnly = false;
			m_numericUpDownAngleMax.Size = new Size(438, 38);
			m_numericUpDownAngleMax.SizeButtons = new Size(32, 38);
			m_numericUpDownAngleMax.TabIndex = 20;
			m_numericUpDownAngleMax.TextAlign = HorizontalAlignment.Left;
			m_numericUpDownAngleMax.UnitID = UnitID.Unknown;
			m_numericUpDownAngleMax.UseUnitsFromSettings = false;
			m_numericUpDownAngleMax.Value = new decimal(new int[]
			{
				0,
				0,
				0,
				0
			});
			m_numericUpDownAngleMax.ValueHidden = false;
			m_numericUpDownAngleMax.VisibleButtons = true;
			m_numericUpDownAngleMax.VisibleIncrementButton = false;
			m_numericUpDownAngleMax.VisibleUnit = false;
			m_numericUpDownAngleMax.ValueChanged += NumericUpDownAngle_ValueChanged;
			m_numericUpDownAngleMin.BackColor = Color.White;
			m_numericUpDownAngleMin.BorderStyle = BorderStyle.Fixed3D;
			m_numericUpDownAngleMin.DecimalPlaces = 2;
			m_numericUpDownAngleMin.DefaultIncrement = null;
			m_numericUpDownAngleMin.Empty = false;
			m_numericUpDownAngleMin.Increment = new decimal(new int[]
			{
				5,
				0,
				0,
				0
			});
			m_numericUpDownAngleMin.IncrementImperial = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			m_numericUpDownAngleMin.IsIncrementOnMouseWheel = true;
			m_numericUpDownAngleMin.ListIncrement = new decimal[]
			{
				new decimal(new int[]
				{
					1,
					0,
					0,
					65536
				}),
				new decimal(new int[]
				{
					5,
					0,
					0,
					65536
				}),
				new decimal(new int[]
				{
					1,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					5,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					10,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					50,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					100,
					0,
					0,
					0
				})
			};
			m_numericUpDownAngleMin.ListIncrementForImperialSystem = new string[]
			{
				"1/16\"",
				"1/8\"",
				"1/4\"",
				"1/2\"",
				"1\"",
				"4\"",
				"12\"",
				"48\""
			};
			m_numericUpDownAngleMin.Location = new Point(166, 639);
			m_numericUpDownAngleMin.Margin = new Padding(6);
			m_numericUpDownAngleMin.Maximum = new decimal(new int[]
			{
				360,
				0,
				0,
				0
			});
			m_numericUpDownAngleMin.MeasurementSystem = MeasurementSystem.Metric;
			m_numericUpDownAngleMin.Minimum = new decimal(new int[]
			{
				360,
				0,
				0,
				-2147483648
			});
			m_numericUpDownAngleMin.MinimumSize = new Size(0, 38);
			m_numericUpDownAngleMin.Name = "m_numericUpDownAngleMin";
			m_numericUpDownAngleMin.QuickMode = false;
			m_numericUpDownAngleMin.ReadOnly = false;
			m_numericUpDownAngleMin.Size = new Size(438, 38);
			m_numericUpDownAngleMin.SizeButtons = new Size(32, 38);
			m_numericUpDownAngleMin.TabIndex = 19;
			m_numericUpDownAngleMin.TextAlign = HorizontalAlignment.Left;
			m_numericUpDownAngleMin.UnitID = UnitID.Unknown;
			m_numericUpDownAngleMin.UseUnitsFromSettings = false;
			m_numericUpDownAngleMin.Value = new decimal(new int[]
			{
				0,
				0,
				0,
				0
			});
			m_numericUpDownAngleMin.ValueHidden = false;
			m_numericUpDownAngleMin.VisibleButtons = true;
			m_numericUpDownAngleMin.VisibleIncrementButton = false;
			m_numericUpDownAngleMin.VisibleUnit = false;
			m_numericUpDownAngleMin.ValueChanged += NumericUpDownAngle_ValueChanged;
			m_numericUpDownPosZ.BackColor = Color.White;
			m_numericUpDownPosZ.BorderStyle = BorderStyle.Fixed3D;
			m_numericUpDownPosZ.DecimalPlaces = 10;
			m_numericUpDownPosZ.DefaultIncrement = null;
			m_numericUpDownPosZ.Empty = false;
			m_numericUpDownPosZ.Increment = new decimal(new int[]
			{
				10,
				0,
				0,
				0
			});
			m_numericUpDownPosZ.IncrementImperial = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			m_numericUpDownPosZ.IsIncrementOnMouseWheel = true;
			m_numericUpDownPosZ.ListIncrement = new decimal[]
			{
				new decimal(new int[]
				{
					1,
					0,
					0,
					65536
				}),
				new decimal(new int[]
				{
					5,
					0,
					0,
					65536
				}),
				new decimal(new int[]
				{
					1,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					5,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					10,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					50,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					100,
					0,
					0,
					0
				})
			};
			m_numericUpDownPosZ.ListIncrementForImperialSystem = new string[]
			{
				"1/16\"",
				"1/8\"",
				"1/4\"",
				"1/2\"",
				"1\"",
				"4\"",
				"12\"",
				"48\""
			};
			m_numericUpDownPosZ.Location = new Point(166, 316);
			m_numericUpDownPosZ.Margin = new Padding(6);
			m_numericUpDownPosZ.Maximum = new decimal(new int[]
			{
				1000000,
				0,
				0,
				0
			});
			m_numericUpDownPosZ.MeasurementSystem = MeasurementSystem.Metric;
			m_numericUpDownPosZ.Minimum = new decimal(new int[]
			{
				1000000,
				0,
				0,
				-2147483648
			});
			m_numericUpDownPosZ.MinimumSize = new Size(0, 38);
			m_numericUpDownPosZ.Name = "m_numericUpDownPosZ";
			m_numericUpDownPosZ.QuickMode = false;
			m_numericUpDownPosZ.ReadOnly = false;
			m_numericUpDownPosZ.Size = new Size(438, 38);
			m_numericUpDownPosZ.SizeButtons = new Size(32, 38);
			m_numericUpDownPosZ.TabIndex = 9;
			m_numericUpDownPosZ.TextAlign = HorizontalAlignment.Left;
			m_numericUpDownPosZ.UnitID = UnitID.Unknown;
			m_numericUpDownPosZ.UseUnitsFromSettings = false;
			m_numericUpDownPosZ.Value = new decimal(new int[]
			{
				0,
				0,
				0,
				0
			});
			m_numericUpDownPosZ.ValueHidden = false;
			m_numericUpDownPosZ.VisibleButtons = true;
			m_numericUpDownPosZ.VisibleIncrementButton = true;
			m_numericUpDownPosZ.VisibleUnit = true;
			m_numericUpDownPosZ.ValueChanged += NumericUpDownPosition_ValueChanged;
			m_numericUpDownPosY.BackColor = Color.White;
			m_numericUpDownPosY.BorderStyle = BorderStyle.Fixed3D;
			m_numericUpDownPosY.DecimalPlaces = 10;
			m_numericUpDownPosY.DefaultIncrement = null;
			m_numericUpDownPosY.Empty = false;
			m_numericUpDownPosY.Increment = new decimal(new int[]
			{
				10,
				0,
				0,
				0
			});
			m_numericUpDownPosY.IncrementImperial = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			m_numericUpDownPosY.IsIncrementOnMouseWheel = true;
			m_numericUpDownPosY.ListIncrement = new decimal[]
			{
				new decimal(new int[]
				{
					1,
					0,
					0,
					65536
				}),
				new decimal(new int[]
				{
					5,
					0,
					0,
					65536
				}),
				new decimal(new int[]
				{
					1,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					5,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					10,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					50,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					100,
					0,
					0,
					0
				})
			};
			m_numericUpDownPosY.ListIncrementForImperialSystem = new string[]
			{
				"1/16\"",
				"1/8\"",
				"1/4\"",
				"1/2\"",
				"1\"",
				"4\"",
				"12\"",
				"48\""
			};
			m_numericUpDownPosY.Location = new Point(166, 268);
			m_numericUpDownPosY.Margin = new Padding(6);
			m_numericUpDownPosY.Maximum = new decimal(new int[]
			{
				1000000,
				0,
				0,
				0
			});
			m_numericUpDownPosY.MeasurementSystem = MeasurementSystem.Metric;
			m_numericUpDownPosY.Minimum = new decimal(new int[]
			{
				1000000,
				0,
				0,
				-2147483648
			});
			m_numericUpDownPosY.MinimumSize = new Size(0, 38);
			m_numericUpDownPosY.Name = "m_numericUpDownPosY";
			m_numericUpDownPosY.QuickMode = false;
			m_numericUpDownPosY.ReadOnly = false;
			m_numericUpDownPosY.Size = new Size(438, 38);
			m_numericUpDownPosY.SizeButtons = new Size(32, 38);
			m_numericUpDownPosY.TabIndex = 8;
			m_numericUpDownPosY.TextAlign = HorizontalAlignment.Left;
			m_numericUpDownPosY.UnitID = UnitID.Unknown;
			m_numericUpDownPosY.UseUnitsFromSettings = false;
			m_numericUpDownPosY.Value = new decimal(new int[]
			{
				0,
				0,
				0,
				0
			});
			m_numericUpDownPosY.ValueHidden = false;
			m_numericUpDownPosY.VisibleButtons = true;
			m_numericUpDownPosY.VisibleIncrementButton = true;
			m_numericUpDownPosY.VisibleUnit = true;
			m_numericUpDownPosY.ValueChanged += NumericUpDownPosition_ValueChanged;
			m_numericUpDownPosX.BackColor = Color.White;
			m_numericUpDownPosX.BorderStyle = BorderStyle.Fixed3D;
			m_numericUpDownPosX.DecimalPlaces = 10;
			m_numericUpDownPosX.DefaultIncrement = null;
			m_numericUpDownPosX.Empty = false;
			m_numericUpDownPosX.Increment = new decimal(new int[]
			{
				10,
				0,
				0,
				0
			});
			m_numericUpDownPosX.IncrementImperial = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			m_numericUpDownPosX.IsIncrementOnMouseWheel = true;
			m_numericUpDownPosX.ListIncrement = new decimal[]
			{
				new decimal(new int[]
				{
					1,
					0,
					0,
					65536
				}),
				new decimal(new int[]
				{
					5,
					0,
					0,
					65536
				}),
				new decimal(new int[]
				{
					1,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					5,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					10,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					50,
					0,
					0,
					0
				}),
				new decimal(new int[]
				{
					100,
					0,
					0,
					0
				})
			};
			m_numericUpDownPosX.ListIncrementForImperialSystem = new string[]
			{
				"1/16\"",
				"1/8\"",
				"1/4\"",
				"1/2\"",
				"1\"",
				"4\"",
				"12\"",
				"48\""
			};
			m_numericUpDownPosX.Location = new Point(166, 221);
			m_numericUpDownPosX.Margin = new Padding(6);
			m_numericUpDownPosX.Maximum = new decimal(new int[]
			{
				1000000,
				0,
				0,
				0
			});
			m_numericUpDownPosX.MeasurementSystem = MeasurementSystem.Metric;
			m_numericUpDownPosX.Minimum = new decimal(new int[]
			{
				1000000,
				0,
				0,
				-2147483648
			});
			m_numericUpDownPosX.MinimumSize = new Size(0, 38);
			m_numericUpDownPosX.Name = "m_numericUpDownPosX";
			m_numericUpDownPosX.QuickMode = false;
			m_numericUpDownPosX.ReadOnly = false;
			m_numericUpDownPosX.Size = new Size(438, 38);
			m_numericUpDownPosX.SizeButtons = new Size(32, 38);
			m_numericUpDownPosX.TabIndex = 7;
			m_numericUpDownPosX.TextAlign = HorizontalAlignment.Left;
			m_numericUpDownPosX.UnitID = UnitID.Unknown;
			m_numericUpDownPosX.UseUnitsFromSettings = false;
			m_numericUpDownPosX.Value = new decimal(new int[]
			{
				0,
				0,
				0,
				0
			});
			m_numericUpDownPosX.ValueHidden = false;
			m_numericUpDownPosX.VisibleButtons = true;
			m_numericUpDownPosX.VisibleIncrementButton = true;
			m_numericUpDownPosX.VisibleUnit = true;
			m_numericUpDownPosX.ValueChanged += NumericUpDownPosition_ValueChanged;
			m_buttonBottom.ActiveTextColor = false;
			m_buttonBottom.AdvancedMode = false;
			m_buttonBottom.AutoCheck = false;
			m_buttonBottom.AutoScaleIcon = false;
			m_buttonBottom.BackColor = Color.FromArgb(233, 229, 224);
			m_buttonBottom.BackColorGradient = Color.White;
			m_buttonBottom.BackgroundImageLayout = ImageLayout.Stretch;
			m_buttonBottom.BorderStyleLeft = BorderStyles.Empty;
			m_buttonBottom.BorderStyleRight = BorderStyles.Empty;
			m_buttonBottom.BottomColorGradient = Color.Empty;
			m_buttonBottom.Checked = false;
			m_buttonBottom.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_buttonBottom.Description = "";
			m_buttonBottom.DisabledIcon = null;
			m_buttonBottom.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_buttonBottom.Icon = null;
			m_buttonBottom.IconMouseDown = null;
			m_buttonBottom.IconMouseOver = null;
			m_buttonBottom.Id = null;
			m_buttonBottom.IgnoreSkin = false;
			m_buttonBottom.Location = new Point(188, 149);
			m_buttonBottom.Margin = new Padding(6);
			m_buttonBottom.Name = "m_buttonBottom";
			m_buttonBottom.OneLine = false;
			m_buttonBottom.Orientation = Orientation.Horizontal;
			m_buttonBottom.ShowDialogIndicator = false;
			m_buttonBottom.ShowMenuIndicator = false;
			m_buttonBottom.ShowSettingsIndicator = false;
			m_buttonBottom.Size = new Size(276, 58);
			m_buttonBottom.Style = ButtonStyles.Normal;
			m_buttonBottom.TabIndex = 5;
			m_buttonBottom.Text = "Bottom";
			m_buttonBottom.TextAntiAlias = false;
			m_buttonBottom.TextOffset = 0;
			m_buttonBottom.UseOverline = false;
			m_buttonBottom.UseRightLine = false;
			m_buttonBottom.UseVisualStyleBackColor = true;
			m_buttonBottom.Click += m_buttonBottom_Click;
			m_buttonRight.ActiveTextColor = false;
			m_buttonRight.AdvancedMode = false;
			m_buttonRight.AutoCheck = false;
			m_buttonRight.AutoScaleIcon = false;
			m_buttonRight.BackColor = Color.FromArgb(233, 229, 224);
			m_buttonRight.BackColorGradient = Color.White;
			m_buttonRight.BackgroundImageLayout = ImageLayout.Stretch;
			m_buttonRight.BorderStyleLeft = BorderStyles.Empty;
			m_buttonRight.BorderStyleRight = BorderStyles.Empty;
			m_buttonRight.BottomColorGradient = Color.Empty;
			m_buttonRight.Checked = false;
			m_buttonRight.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_buttonRight.Description = "";
			m_buttonRight.DisabledIcon = null;
			m_buttonRight.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_buttonRight.Icon = null;
			m_buttonRight.IconMouseDown = null;
			m_buttonRight.IconMouseOver = null;
			m_buttonRight.Id = null;
			m_buttonRight.IgnoreSkin = false;
			m_buttonRight.Location = new Point(448, 81);
			m_buttonRight.Margin = new Padding(6);
			m_buttonRight.Name = "m_buttonRight";
			m_buttonRight.OneLine = false;
			m_buttonRight.Orientation = Orientation.Horizontal;
			m_buttonRight.ShowDialogIndicator = false;
			m_buttonRight.ShowMenuIndicator = false;
			m_buttonRight.ShowSettingsIndicator = false;
			m_buttonRight.Size = new Size(166, 58);
			m_buttonRight.Style = ButtonStyles.Normal;
			m_buttonRight.TabIndex = 4;
			m_buttonRight.Text = "Right";
			m_buttonRight.TextAntiAlias = false;
			m_buttonRight.TextOffset = 0;
			m_buttonRight.UseOverline = false;
			m_buttonRight.UseRightLine = false;
			m_buttonRight.UseVisualStyleBackColor = true;
			m_buttonRight.Click += m_buttonRight_Click;
			m_buttonTop.ActiveTextColor = false;
			m_buttonTop.AdvancedMode = false;
			m_buttonTop.AutoCheck = false;
			m_buttonTop.AutoScaleIcon = false;
			m_buttonTop.BackColor = Color.FromArgb(233, 229, 224);
			m_buttonTop.BackColorGradient = Color.White;
			m_buttonTop.BackgroundImageLayout = ImageLayout.Stretch;
			m_buttonTop.BorderStyleLeft = BorderStyles.Empty;
			m_buttonTop.BorderStyleRight = BorderStyles.Empty;
			m_buttonTop.BottomColorGradient = Color.Empty;
			m_buttonTop.Checked = false;
			m_buttonTop.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_buttonTop.Description = "";
			m_buttonTop.DisabledIcon = null;
			m_buttonTop.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_buttonTop.Icon = null;
			m_buttonTop.IconMouseDown = null;
			m_buttonTop.IconMouseOver = null;
			m_buttonTop.Id = null;
			m_buttonTop.IgnoreSkin = false;
			m_buttonTop.Location = new Point(188, 12);
			m_buttonTop.Margin = new Padding(6);
			m_buttonTop.Name = "m_buttonTop";
			m_buttonTop.OneLine = false;
			m_buttonTop.Orientation = Orientation.Horizontal;
			m_buttonTop.ShowDialogIndicator = false;
			m_buttonTop.ShowMenuIndicator = false;
			m_buttonTop.ShowSettingsIndicator = false;
			m_buttonTop.Size = new Size(276, 58);
			m_buttonTop.Style = ButtonStyles.Normal;
			m_buttonTop.TabIndex = 3;
			m_buttonTop.Text = "Top";
			m_buttonTop.TextAntiAlias = false;
			m_buttonTop.TextOffset = 0;
			m_buttonTop.UseOverline = false;
			m_buttonTop.UseRightLine = false;
			m_buttonTop.UseVisualStyleBackColor = true;
			m_buttonTop.Click += m_buttonTop_Click;
			m_buttonLeft.ActiveTextColor = false;
			m_buttonLeft.AdvancedMode = false;
			m_buttonLeft.AutoCheck = false;
			m_buttonLeft.AutoScaleIcon = false;
			m_buttonLeft.BackColor = Color.FromArgb(233, 229, 224);
			m_buttonLeft.BackColorGradient = Color.White;
			m_buttonLeft.BackgroundImageLayout = ImageLayout.Stretch;
			m_buttonLeft.BorderStyleLeft = BorderStyles.Empty;
			m_buttonLeft.BorderStyleRight = BorderStyles.Empty;
			m_buttonLeft.BottomColorGradient = Color.Empty;
			m_buttonLeft.Checked = false;
			m_buttonLeft.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_buttonLeft.Description = "";
			m_buttonLeft.DisabledIcon = null;
			m_buttonLeft.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_buttonLeft.Icon = null;
			m_buttonLeft.IconMouseDown = null;
			m_buttonLeft.IconMouseOver = null;
			m_buttonLeft.Id = null;
			m_buttonLeft.IgnoreSkin = false;
			m_buttonLeft.Location = new Point(38, 81);
			m_buttonLeft.Margin = new Padding(6);
			m_buttonLeft.Name = "m_buttonLeft";
			m_buttonLeft.OneLine = false;
			m_buttonLeft.Orientation = Orientation.Horizontal;
			m_buttonLeft.ShowDialogIndicator = false;
			m_buttonLeft.ShowMenuIndicator = false;
			m_buttonLeft.ShowSettingsIndicator = false;
			m_buttonLeft.Size = new Size(166, 58);
			m_buttonLeft.Style = ButtonStyles.Normal;
			m_buttonLeft.TabIndex = 0;
			m_buttonLeft.Text = "Left";
			m_buttonLeft.TextAntiAlias = false;
			m_buttonLeft.TextOffset = 0;
			m_buttonLeft.UseOverline = false;
			m_buttonLeft.UseRightLine = false;
			m_buttonLeft.UseVisualStyleBackColor = true;
			m_buttonLeft.Click += m_buttonLeft_Click;
			AutoScaleDimensions = new SizeF(12f, 25f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(m_labelDirectionZ);
			Controls.Add(m_labelDirectionY);
			Controls.Add(m_labelDirectionX);
			Controls.Add(m_numericUpDownRotateZ);
			Controls.Add(m_numericUpDownRotateY);
			Controls.Add(m_numericUpDownRotateX);
			Controls.Add(m_buttonCenter);
			Controls.Add(m_labelAngle);
			Controls.Add(m_labelAngleMin);
			Controls.Add(m_numericUpDownAngleMax);
			Controls.Add(m_numericUpDownAngleMin);
			Controls.Add(m_labelPosZ);
			Controls.Add(m_labelPosY);
			Controls.Add(m_labelPosX);
			Controls.Add(m_numericUpDownPosZ);
			Controls.Add(m_numericUpDownPosY);
			Controls.Add(m_numericUpDownPosX);
			Controls.Add(m_buttonBottom);
			Controls.Add(m_buttonRight);
			Controls.Add(m_buttonTop);
			Controls.Add(m_buttonLeft);
			Margin = new Padding(6);
			Name = "RotationAnimationBuilder";
			Size = new Size(640, 795);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
