/*
 * Hosts the FxEdit graph control as a workbench view and connects it to the property pad. While
 * this view is active, its container shows FxData.Instance.DataPaint. Each edit in the grid is
 * stored in PropertyService under an FxEdit key and followed by the matching redraw call on the
 * control. Close removes the control's status bar items and disposes the pane, which unhooks the
 * events it subscribed to.
 */
using System;
using System.Windows.Forms;
using System.IO;
using FBeditor.Base;
using FBeditor.Base.Gui;
using ICSharpCode.Core;

namespace FxEdit
{
	public class EditorPane : AbstractViewContent, IHasPropertyContainer
	{
		FxEdit _editorViewPane;
		
		public FxEdit EditorViewPane
		{
			get
			{
				return _editorViewPane;
			}
		}

		public override Control Control
		{
			get { return _editorViewPane; }
		}

		public override bool Close()
		{
			// The coordinate and count labels belong to FxEdit but sit in the shared workbench
			// status bar, so they must be removed before the control is disposed.
			Workbench.StatusBar.Items.Remove(_editorViewPane.tsslCoor);
			Workbench.StatusBar.Items.Remove(_editorViewPane.tsslCount);
			this.Dispose();
			return true;
		}

		PropertyContainer _propertyContainer = new PropertyContainer();
		public EditorPane()
		{
			#region Add_handlers
			// One handler serves three events (active view, language, RefreshPropertiesEvent);
			// each reassigns DataPaint to the container so the grid rebuilds its names and values.
			Workbench.Instance.ActiveContentChanged += new EventHandler(ActiveContentChanged);
			#endregion

			// The constructed object is not kept here; the following lines reach the data only
			// through FxData.Instance, so this must run before LoadSettings and before FxEdit is
			// created.
			new FxData(true);
			FxData.Instance.DataPaint.LoadSettings();
			_editorViewPane = new FxEdit();

			PadCollection.Add(new PropertyPad("FxEdit.PropertyPad"));
			PointsPad padPoint = new PointsPad("FxEdit.PointsPad");
			PadCollection.Add(padPoint);
			
			_editorViewPane.Dock = DockStyle.Fill;

			ResourceService.LanguageChanged += new EventHandler(ActiveContentChanged);

			_editorViewPane.RefreshPropertiesEvent +=
				new EventHandler(ActiveContentChanged);
			PropertyPad.PropertyValueChanged += new PropertyValueChangedEventHandler(PropertyPad_PropertyValueChanged);
		}

		void PropertyPad_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// With no old value there is nothing to compare against, so the edit is ignored.
			if (e.ChangedItem == null || e.OldValue == null) return;
			// PropertyValueChanged is static and shared by every pane, so only the pane whose
			// container the pad shows reacts.
			if (!_propertyContainer.IsActivePropertyContainer) return;
			
			if (e.ChangedItem.GridItemType == GridItemType.Property)
				switch (e.ChangedItem.PropertyDescriptor.Name)
				{
					case "Interpolation":
						// Equals on the boxed values skips edits that leave the value as it was,
						// so no needless setting write or redraw happens.
						if (!e.OldValue.Equals(e.ChangedItem.Value))
						{
							PropertyService.Set<TypeOfInterpolation>("FxEdit.Graph.Interpolation", (TypeOfInterpolation)e.ChangedItem.Value);
							_editorViewPane.MakeInterpolation();
						}
						break;
					case "ShowInterpolation":
						if (!e.OldValue.Equals(e.ChangedItem.Value))
						{
							PropertyService.Set<bool>("FxEdit.Graph.ShowInterpolation", (bool)e.ChangedItem.Value);
							_editorViewPane.MakeInterpolation();
						}
						break;
					case "DX1":
						if (!e.OldValue.Equals(e.ChangedItem.Value))
						{
							PropertyService.Set<double>("FxEdit.Graph.Interpolation.CubicSpline.Dx1", (double)e.ChangedItem.Value);
							_editorViewPane.MakeInterpolation();
						}
						break;
					case "DXn":
						if (!e.OldValue.Equals(e.ChangedItem.Value))
						{
							PropertyService.Set<double>("FxEdit.Graph.Interpolation.CubicSpline.Dxn", (double)e.ChangedItem.Value);
							_editorViewPane.MakeInterpolation();
						}
						break;
					case "ShowRaster":
						if (!e.OldValue.Equals(e.ChangedItem.Value))
						{
							PropertyService.Set<bool>("FxEdit.Graph.ShowRaster", (bool)e.ChangedItem.Value);
							_editorViewPane.ShowHideRaster();
						}
						break;
					case "Antialias":
						if (!e.OldValue.Equals(e.ChangedItem.Value))
						{
							PropertyService.Set<bool>("FxEdit.Graph.Antialias", (bool)e.ChangedItem.Value);
							_editorViewPane.EnableDisableAntialiasing();
						}
						break;
					case "AxesXAuto":
						if (!e.OldValue.Equals(e.ChangedItem.Value))
						{
							PropertyService.Set<bool>("FxEdit.Graph.AxesXAuto", (bool)e.ChangedItem.Value);
							_editorViewPane.EnableDisableAutoscaleX();
						}
						break;
					case "AxesYAuto":
						if (!e.OldValue.Equals(e.ChangedItem.Value))
						{
							PropertyService.Set<bool>("FxEdit.Graph.AxesYAuto", (bool)e.ChangedItem.Value);
							_editorViewPane.EnableDisableAutoscaleY();
						}
						break;
					case "TS":
						// TS is stored only while the paint settings are the PSMPC kind.
						if (!e.OldValue.Equals(e.ChangedItem.Value) && FxData.Instance.DataPaint is PSMPC.DataPaintPSMPC)
						{
							PropertyService.Set<double>("FxEdit.PSMPC.TS", (double)e.ChangedItem.Value);
							_editorViewPane.MakeInterpolation();
						}
						break;
					case "OnlineInterpolation":
						if (!e.OldValue.Equals(e.ChangedItem.Value))
						{
							// Only stored; no redraw is triggered for this setting.
							PropertyService.Set<bool>("FxEdit.Graph.OnlineInterpolation", (bool)e.ChangedItem.Value);
						}
						break;
				}
				
		}

		public override void Dispose()
		{
			base.Dispose();

			// The events outlive the pane, so its handlers go with it.
			Workbench.Instance.ActiveContentChanged -= ActiveContentChanged;
			ResourceService.LanguageChanged -= ActiveContentChanged;
			PropertyPad.PropertyValueChanged -= PropertyPad_PropertyValueChanged;
			_editorViewPane.Dispose();
		}

		

		/// <summary>
		/// The layout always lives in FxEdit.Layout.xml under the config directory; assigned values
		/// are ignored.
		/// </summary>
		public override string PathToSaveLayout
		{
			get
			{
				return Path.Combine(PropertyService.ConfigDirectory, "FxEdit.Layout.xml");
			}
			set
			{
			}
		}

		void ActiveContentChanged(object sender, EventArgs e)
		{
			// Assigning SelectedObjects pushes DataPaint into the grid only if this container is
			// the pad's active one.
			if (Workbench.Instance.ActiveContent == this)
			{
				_propertyContainer.SelectedObjects = new object[] { FxData.Instance.DataPaint };
			}
		}

		public PropertyContainer PropertyContainer
		{
			get { return _propertyContainer; }
		}
	}
}
