/*
 * Builds the set editing panel: for a given ObjectSet it lays out one ObjectInSetSelector per
 * non-empty type group, shows set or hovered-object information, and applies the set to the scene.
 * Fill is the entry point; it stores the set, refreshes texts and the info panel, removes the
 * previous selectors and rebuilds the grid. Hover events from a selector switch between the object
 * and set info panels. With automatic apply on, selection changes reapply the whole set through
 * VariationsCommander. Clicking a scene object invokes a variation change for the current room
 * object. Texts are translated on demand and again after a new edition loads.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using FrameworkStrings = Priteza.Framework.FrameworkStrings;
using Priteza.Framework;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.Edition;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Architect.SanitaryObjects;
using NineRays.Obfuscator;
using WPFControls.LanlaNo.ObjectSets;
using WPFControls.PanoramaViewer;
using WPFControls.Utils;
using ApertureCommands;

namespace WPFControls.Sanitary.SanitarySetsVariations
{
	/// <summary>
	/// Interaction logic for ObjectSetControl.xaml
	/// </summary>
	public partial class ObjectSetControl
	{
		public ObjectSetControl()
		{
			// IsInitializing makes the checkbox handlers ignore events raised while
			// InitializeComponent sets up the XAML; automatic apply is switched on only
			// afterwards.
			this.IsInitializing = true;
			this.InitializeComponent();
			this.IsInitializing = false;

			this.ApplyAutomatically = true;

			Get.EditionManager.EditionLoadedEvent += new EditionLoadedDelegate( this.OnEditionManager_EditionLoadedEvent );
		}

		#region Private implementation

		/// <summary>
		/// Clearing the flag makes the next Fill load the translated texts again.
		/// </summary>
		private void OnEditionManager_EditionLoadedEvent()
		{
			this.m_isTranslated = false;
		}

		private bool m_isTranslated = false;
		private bool IsInitializing
		{
			get;
			set;
		}

		/// <summary>
		/// The set that we'll be working with
		/// </summary>
		private ObjectSet Set
		{
			get;
			set;
		}
		#endregion

		/// <summary>
		/// Fills the control with the specified set
		/// </summary>
		public void Fill(ObjectSet set)
		{
			// Controls are re-enabled first and disabled again below only for a null set.
			this.m_textBlockSetNotAvailable.Visibility = Visibility.Hidden;
			this.m_checkBoxApplyToAll.IsEnabled = true;
			this.m_buttonApply.IsEnabled = true;
            this.TranslateIfNecessary();

            // Set is assigned before the button text and info panel are refreshed, so both reflect
            // the new set; a null set leaves the button text as it was and clears the info panel.
            // An unsupported set type throws from UpdateApplyButtonText before the old selectors
            // are removed.
            this.Set = set;
            this.UpdateApplyButtonText();

			this.ShowObjectSetInfo();

			// 1. Clean up
			this.UnsubscribeFromOldEvents();
			this.m_gridSelectors.ColumnDefinitions.Clear();
			this.m_gridSelectors.Children.Clear();

			if (set == null)
			{
				this.m_textBlockSetNotAvailable.Visibility = Visibility.Visible;
				this.m_checkBoxApplyToAll.IsEnabled = false;
				this.m_buttonApply.IsEnabled = false;
				return;
			}

			// Column 0 and the final column are star-sized spacers around the selector columns.
			// For three groups with the middle one empty, the columns are spacer, TypeColumn0,
			// TypeColumn2, spacer, with selectors in columns 1 and 2.
			this.m_gridSelectors.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star), });

			// 2. Build and add all ObjectInSetSelector to the Grid
			int typesCount = set.TypeGroups.Count;
			int visibleTypesCount = 1;
			List<ObjectInSetSelector> selectors = new List<ObjectInSetSelector>();
			for (int i = 0; i < typesCount; ++i)
			{
				// Empty groups get no column or selector; SetTypeGroup would throw for them.
				if ( set.TypeGroups[ i ].Count != 0 )
				{
					this.m_gridSelectors.ColumnDefinitions.Add( new ColumnDefinition() { Name = @"TypeColumn" + i, Width = new GridLength( 1, GridUnitType.Star ), MaxWidth=170 } );

					ObjectInSetSelector selector = new ObjectInSetSelector() { Name = @"objectSelector" + i, Margin=new Thickness(0, 10,0,10) };
					Grid.SetColumn( selector, visibleTypesCount );
					Grid.SetRow( selector, 1 );
					this.m_gridSelectors.Children.Add( selector );

					selector.SelectorHovered += new ObjectInSetSelector.HoveredHandler( this.OnSelectorHovered );
					selector.SelectorUnhovered += new ObjectInSetSelector.UnhoveredHandler( this.OnSelectorUnhovered );
					selector.SelectedIndexChanged += new ObjectInSetSelector.SelectedIndexChangedHandler( this.OnSelectedIndexChanged );
					selector.ObjectClicked += new CenteredListVertical.ObjectClickedHandler(OnObjectClicked);
					selectors.Add( selector );

					++visibleTypesCount;
				}
			}
			this.m_gridSelectors.ColumnDefinitions.Add( new ColumnDefinition() { Width = new GridLength( 1, GridUnitType.Star ) } );

			// 3. Fill types with objects
			int currentIndex = 0;
			// This pass skips the same empty groups in the same order, so currentIndex lines up
			// with the selectors list built above.
			foreach( TypeGroup t in set.TypeGroups )
			{
				if ( t.Count != 0 )
				{
					string TypeName = SetTypeVariationsConverter.GetTypeName( t.Type );
					selectors[ currentIndex ].SetTypeGroup( t, TypeName );
					++currentIndex;
				}
			}
		}



		/// <summary>
		/// Detaches this control's hover and selection handlers from the selectors that are about
		/// to be removed from the grid.
		/// </summary>
		private void UnsubscribeFromOldEvents()
		{
			foreach( UIElement uiElement in this.m_gridSelectors.Children )
			{
				ObjectInSetSelector selector = uiElement as ObjectInSetSelector;
				if( selector != null )
				{
					selector.SelectorHovered -= new ObjectInSetSelector.HoveredHandler( this.OnSelectorHovered );
					selector.SelectorUnhovered -= new ObjectInSetSelector.UnhoveredHandler( this.OnSelectorUnhovered );
					selector.SelectedIndexChanged -= new ObjectInSetSelector.SelectedIndexChangedHandler( this.OnSelectedIndexChanged );
				}
			}
		}

		#region ObjectSelector events

		/// <summary>
		/// A null wrapper leaves both panels unchanged.
		/// </summary>
		private void OnSelectorHovered( SanitaryObjectWrapper objectwrapper )
		{
			if( objectwrapper == null )
			{
				return;
			}

			this.m_objectSetInfoControl.Visibility = Visibility.Hidden;
			this.m_sceneObjectInfoControl.Visibility = Visibility.Visible;
			this.m_sceneObjectInfoControl.SetObject( objectwrapper.Sanitary );
		}

		private void OnSelectorUnhovered()
		{
			this.m_sceneObjectInfoControl.Visibility = Visibility.Hidden;
			this.m_sceneObjectInfoControl.ClearFields();
			this.ShowObjectSetInfo();
		}
		private void ShowObjectSetInfo()
		{
			this.m_sceneObjectInfoControl.Visibility = Visibility.Hidden;
			this.m_objectSetInfoControl.Visibility = Visibility.Visible;
			this.m_objectSetInfoControl.Set(this.Set);
		}

		/// <summary>
		/// Ignores anything that is not a SceneObject; otherwise builds a room object from the
		/// scene object's drametro data and invokes a ChangeObjectVariationCommand on
		/// Get.CurRoomObject.
		/// </summary>
		private static void OnObjectClicked(object sceneobject)
		{
			SceneObject so = sceneobject as SceneObject;
			if (so == null)
			{
				return;
			}

			new ChangeObjectVariationCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, Get.CurRoomObject, new Priteza.Datamodel.Architect.RoomObject(new DrametroObjectData(so.CreateDrametroObject(), true), true)).Invoke();
		}

		private bool ApplyAutomatically
		{
			get;
			set;
		}
		/// <summary>
		/// Applies the whole set rather than only the chosen object; the selector has already moved
		/// its TypeGroup's current index, so the set already reflects the new choice.
		/// </summary>
		private void OnSelectedIndexChanged( SanitaryObjectWrapper selectedObject )
		{
			if ( this.ApplyAutomatically )
			{
				if ( selectedObject != null & this.Set != null )
				{
					VariationsCommander.Instance.ChangeVariations(this.Set);
				}
			}
		}
		#endregion

		/// <summary>
		/// Needs both a set and a current room. For a sanitary set, if
		/// ReplaceSanitaryObjectsCommand reports zero changed objects after applying, a named
		/// operation is executed through the operation manager.
		/// </summary>
		private void OnButtonApplySet_Click( object sender, RoutedEventArgs e )
		{
			if ( this.Set != null & Get.CurRoom != null )
			{
				VariationsCommander.Instance.ChangeVariations(this.Set);

				if (this.Set is SanitarySet && ReplaceSanitaryObjectsCommand.NumberOfChangedObjects == 0)
				{
					Get.OperationManager.Execute("void RoomEditor::ApplySaniFastLayout()");
				}
			}
		}

		/// <summary>
		/// Turning automatic apply on also applies the current set at once.
		/// </summary>
		private void OnCheckBoxApplyAutomatically_Checked( object sender, RoutedEventArgs e )
		{
			if( this.IsInitializing )
			{
				return;
			}

			this.ApplyAutomatically = true;
			this.OnButtonApplySet_Click( sender, e );
		}

		private void OnCheckBoxApplyAutomatically_Unchecked( object sender, RoutedEventArgs e )
		{
			if( this.IsInitializing )
			{
				return;
			}
			this.ApplyAutomatically = false;
		}

		/// <summary>
		/// Sets translation for this control.
		/// Does nothing if translation has been set already
		/// </summary>
		private void TranslateIfNecessary()
		{
			if (this.m_isTranslated)
			{
				return;
			}

			this.m_textBlockSetNotAvailable.Text = FrameworkStrings.NO_OBJECTS_SELECTED;
			this.m_checkBoxApplyToAll.Content = FrameworkStrings.PLACE_EDGES_AUTOMATICALLY;
			this.m_isTranslated = true;
		}
		/// <summary>
		/// Chooses the apply label by set type; any type other than the three handled here throws
		/// NotImplementedException.
		/// </summary>
		private void UpdateApplyButtonText()
		{
			if (this.Set == null)
			{
				return;
			}

			if (this.Set is SanitarySet)
			{
				this.m_buttonApply.Content = FrameworkStrings.APPLY_SANITARY_SET;
			}
			else if (this.Set is ArmatureSet)
			{
				this.m_buttonApply.Content = FrameworkStrings.APPLY_ARMATURE_SET;
			}
			else if (this.Set is AccessorySet)
			{
				this.m_buttonApply.Content = FrameworkStrings.APPLY_ACCESSORY_SET;
			}
			else
			{
                throw new NotImplementedException();
			}
		}
	}
}
