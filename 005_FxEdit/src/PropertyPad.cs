/*
 * A property pad that wraps a PropertyGrid, plus a per-view selection holder that feeds it. Each
 * PropertyContainer stores the objects its view wants edited, and setting them calls
 * UpdateSelectedObjectIfActive, which loads them into the grid only for the active container. When
 * the workbench switches content, the pad activates that content's container and shows its
 * objects. Grid events are republished as static events, so views subscribe without holding the
 * pad.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.Core;
using FBeditor.Base;
using FBeditor.Base.Gui;

namespace FxEdit
{
	public class PropertyPad : AbstractPadContent
	{
		/// <summary>
		/// The most recently constructed pad; the static members all go through it, and
		/// ActiveContainer requires that a pad exists.
		/// </summary>
		static PropertyPad _instance;

		Panel _panel = null;
		PropertyGrid grid = null;

		PropertyContainer activeContainer;

		Icon _icon = null;
		bool _inUpdate = false;
		/// <summary>
		/// The selected grid item and its value as of selection or the last edit; PropertyChanged
		/// uses them as the old value.
		/// </summary>
		GridItem _selectedItem;
		object _selectedValue;

		public static event PropertyValueChangedEventHandler PropertyValueChanged;
		public static event EventHandler SelectedObjectChanged;
		public static event SelectedGridItemChangedEventHandler SelectedGridItemChanged;

		/// <summary>
		/// Initializes a new instance of PropertyPad.
		/// </summary>
		public PropertyPad(string name)
		{
			_instance = this;

			this.Name = name;			

			_panel = new Panel();
			_panel.BackColor = Workbench.Instance.BackgroundPanelColor;

			grid = new PropertyGrid();
			grid.Dock = DockStyle.Fill;
			grid.SelectedObjectsChanged += delegate(object sender, EventArgs e)
			{
				if (SelectedObjectChanged != null)
				{
					SelectedObjectChanged(sender, e);
				}
			};
			grid.SelectedGridItemChanged += delegate(object sender, SelectedGridItemChangedEventArgs e)
			{
				_selectedItem = e.NewSelection;
				_selectedValue = e.NewSelection == null ? null : e.NewSelection.Value;
				if (SelectedGridItemChanged != null)
				{
					SelectedGridItemChanged(sender, e);
				}
			};

			_icon = ResourceService.GetIcon("Icons_32x32_Properties");

			_panel.Controls.Add(grid);

			grid.PropertyValueChanged += new PropertyValueChangedEventHandler(PropertyChanged);

			Workbench.Instance.ActiveContentChanged += new EventHandler(WorkbenchActiveContentChanged);
			// Run once now so that a view which is already active gets its container shown.
			WorkbenchActiveContentChanged(null, null);
		}

		public static PropertyGrid Grid
		{
			get
			{
				if (_instance == null)
					return null;

				return _instance.grid;
			}
		}

		public static PropertyPad Instance
		{
			get { return _instance; }
		}

		/// <summary>
		/// Gets the IPadContent object this padContent uses.
		/// </summary>
		public override Control Control
		{
			get { return _panel; }
		}

		public override string Title
		{
			get { return ResourceService.GetString("Global.Properties"); }
			set { }
		}

		public override Icon Icon
		{
			get { return _icon; }
		}

		/// <summary>
		/// Used by SetActiveContainer in place of null; its selection is empty, so activating it
		/// clears the grid.
		/// </summary>
		readonly PropertyContainer emptyContainer = new PropertyContainer();
		
		internal static PropertyContainer ActiveContainer
		{
			get { return _instance.activeContainer; }
		}

		internal static void UpdateSelectedObjectIfActive(PropertyContainer container)
		{
			if (_instance == null) return;

			// A container that is not active only stores its selection; the selection reaches the
			// grid later, when SetActiveContainer activates it.
			if (_instance.activeContainer != container) return;

			// The setters null the other field, so at most one of the two is set; if
			// SelectedObjects is null, the single object (possibly null) is shown.
			if (container.SelectedObjects != null)
			{
				_instance.SetDesignableObjects(container.SelectedObjects);
			}
			else
			{
				_instance.SetDesignableObject(container.SelectedObject);
			}
		}

		internal static void UpdateHostIfActive(PropertyContainer container)
		{
		}

		internal static void UpdateSelectableIfActive(PropertyContainer container)
		{
		}

		internal static void UpdatePropertyGridReplacementControl(PropertyContainer container)
		{
		}

		void SetDesignableObject(object obj)
		{
			_inUpdate = true;
			grid.SelectedObject = obj;
			_inUpdate = false;
		}

		void SetDesignableObjects(object[] obj)
		{
			_inUpdate = true;
			grid.SelectedObjects = obj;
			_inUpdate = false;
		}

		IHasPropertyContainer previousContent;

		void WorkbenchActiveContentChanged(object sender, EventArgs e)
		{
			// If the new content has no container, the previously used content keeps the grid; if
			// there is none yet, the active view content is tried.
			IHasPropertyContainer content = Workbench.Instance.ActiveContent as IHasPropertyContainer;
			if (content == null)
			{
				if (previousContent == null)
				{
					content = Workbench.Instance.ActiveViewContent as IHasPropertyContainer;
				}
				else
				{
					content = previousContent;
				}
			}

			if (content != null)
			{
				SetActiveContainer(content.PropertyContainer);
			}
			else
			{
				SetActiveContainer(null);
			}

			previousContent = content;
		}

		void SetActiveContainer(PropertyContainer pc)
		{
			// Reactivating the same container does nothing, so the grid is not reloaded.
			if (activeContainer == pc) return;

			if (pc == null) // don't allow activeContainer == null
				pc = emptyContainer;

			activeContainer = pc;

			UpdateSelectedObjectIfActive(pc);
			UpdateSelectableIfActive(pc);
		}

		private void PropertyChanged(object sender, PropertyValueChangedEventArgs e)
		{
			// Mono's grid passes the new value as the old one: the old value of the edited item is
			// the one it held when it was selected or last changed.
			if (e.ChangedItem == _selectedItem)
			{
				// Example: an item selected with value 1 and edited to 2 reports old value 1; the
				// stored value becomes 2, so the next edit reports 2. Edits to other items pass
				// through unchanged.
				e = new PropertyValueChangedEventArgs(e.ChangedItem, _selectedValue);
				_selectedValue = e.ChangedItem.Value;
			}
			OnPropertyValueChanged(sender, e);
		}

		private void OnPropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
		{
			if (PropertyValueChanged != null)
			{
				PropertyValueChanged(sender, e);
			}
		}
	}

	public sealed class PropertyContainer
	{ 
		object selectedObject;
		object[] selectedObjects;

		public bool IsActivePropertyContainer
		{
			get { return PropertyPad.ActiveContainer == this; }
		}

		public object SelectedObject
		{
			get { return selectedObject; }
			set
			{
				selectedObject  = value;
				selectedObjects = null;
				PropertyPad.UpdateSelectedObjectIfActive(this);
			}
		}

		public object[] SelectedObjects
		{
			get { return selectedObjects; }
			set
			{
				selectedObject  = null;
				selectedObjects = value;
				PropertyPad.UpdateSelectedObjectIfActive(this);
			}
		}

		public void Clear()
		{
		}
	}
}
