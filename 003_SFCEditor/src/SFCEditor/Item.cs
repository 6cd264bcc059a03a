/*
 * Abstract base of chart items that own input and output pins and dependent shapes such as labels.
 * Pins are created by AddPin, stored in Inputs or Outputs, and tied to the item through Owner, a
 * GrabPoint offset and the item's invalidate and attribute-change handlers. Moving, resizing,
 * scaling, painting, removing and SVG export of the item are passed on to its pins.
 * RefreshReference re-attaches Owner and handlers after loading, and NextItems and PreviousItems
 * walk the chart through connected paths. Property setters log each change through
 * ShapeAttributeChanged before storing the value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using SFCEditor.Enumerators;
using SFCEditor.Properties;
using SFCEditor.DialogForms;
using System.Drawing.Drawing2D;

namespace SFCEditor
{
	/// <summary>
	/// These attributes let XmlSerializer write and read the listed types where an Item or Shape is
	/// declared, which XmlClone and chart loading depend on.
	/// </summary>
	[XmlInclude( typeof( Transition ) )]
	[XmlInclude( typeof( Step ) )]
	[XmlInclude( typeof( KonvS ) )]
	[XmlInclude( typeof( DivS ) )]
	[XmlInclude( typeof( KonvD ) )]
	[XmlInclude( typeof( DivD ) )]
	[XmlInclude( typeof( Goto ) )]
	[XmlInclude( typeof( Pin ) )]
	[XmlInclude( typeof( Text ) )]
	[XmlInclude( typeof( Action ) )]
	[Serializable]
	public abstract class Item : Shape
	{
		public Item()
		{
		}

		public Item( PointF l, string tag )
			: base( l, tag )
		{
		}

		/// <summary>
		/// PaintShape reads this value: 1 draws the breakpoint icon, 2 draws its disabled icon, and
		/// any other value draws nothing.
		/// </summary>
		internal int MarkedAsBreak = 0;

		/// <summary>
		/// PaintShape calls this inside a graphics container, so state it changes on g is undone
		/// before the pins are painted.
		/// </summary>
		public abstract void PaintItem(Graphics g);

		public abstract ValidatingMessage Validate();

		#region Members         

		/// <summary>
		/// Lista ulaza
		/// </summary>
		public List<Shape> Inputs = new List<Shape>();

		/// <summary>
		/// Lista izlaza
		/// </summary>
		public List<Shape> Outputs = new List<Shape>();                           

		/// <summary>
		/// Minimalan broj ulaza
		/// </summary>
		internal int MinInputs = 1;

		/// <summary>
		/// Minimalan broj izlaza
		/// </summary>
		internal int MinOutputs = 1;

		/// <summary>
		/// Opis stavke(voditi racuna o tipu slike)
		/// </summary>
		internal string description = "";

		/// <summary>
		/// Naziv stavke
		/// </summary>
		internal string name = "";

		#endregion

		internal void AddLabel()
		{
			// The label goes 4 units right of the item and is centred on a height of 10; a 30-high
			// item puts it 10 below the top.
			Label label = new Label(Tag,new PointF(Location.X + Size.Width + 4,Location.Y + (Size.Height - 10) /2));
			// GrabPoint keeps the label's offset from the item's location.
			label.GrabPoint = new PointF(Location.X - label.Location.X, Location.Y - label.Location.Y);
			AddDependentShape(label);
			// The label's Owner_AttributeChanged handler is subscribed to this item's
			// AttributeChanged event.
			AttributeChanged += new ChangedHandler(label.Owner_AttributeChanged);
		}

		internal void AddLabel(Point p_rel)
		{
			// The label is placed at p_rel measured from the item's location.
			Label label = new Label(Tag, new PointF(Location.X + p_rel.X, Location.Y + p_rel.Y));
			label.GrabPoint = new PointF(Location.X - label.Location.X, Location.Y - label.Location.Y);
			AddDependentShape(label);
			AttributeChanged += new ChangedHandler(label.Owner_AttributeChanged);
		}

		internal void RemoveDependentShape(Shape s)
		{
			// A null shape is ignored, as in AddDependentShape.
			if (s == null) return;

			DependentShape.Remove(s);
			// Unsubscribing with new delegates works because delegates with the same target and
			// method compare equal.
			s.Invalidate -= new PaintHandler(InvalidateShape);
			s.AttributeChanged -= new ChangedHandler(ShapeAttributeChanged);
			s.Owner = null;
		}

		internal void AddDependentShape(Shape s)
		{           
			if (s == null) return; 
			
			DependentShape.Add(s);
			s.Invalidate += new PaintHandler(InvalidateShape);
			s.AttributeChanged += new ChangedHandler(ShapeAttributeChanged);
			s.Owner = this;           
		}

		private void UpdatePinPosition(List<Shape> pins)
		{
			if (pins.Count == 0) return;
			if (pins[0].Owner == null) return;
			// With 3 pins on a 40-wide item dx is 20, giving offsets 0, 20 and 40. With one pin
			// the float division by zero yields infinity, which selects the centred branch below.
			float dx = Size.Width / (pins.Count - 1);

			if ((pins[0] as Pin).PinType == PinType.OUTPUT)
			{
				for (int i = 0; i < Outputs.Count; i++)
				{
					// A connected pin on a KonvS, KonvD, DivS or DivD keeps its place. It is moved
					// only when it lies past the left or right edge, and then it snaps to that
					// edge.
					if ((Outputs[i] as Pin).ConnectedVertex != null && (this is KonvS || this is KonvD || this is DivS || this is DivD))
					{
						if ((Outputs[i] as Pin).XML_Location.X + 3 < XML_Location.X)
						{
							(Outputs[i] as Pin).RLocation =
								new PointF((GraphicsEngine.SnapToGrid(Location.X, scaleFactor)) - 3 * scaleFactor, Location.Y + Size.Height);
						}
						if ((Outputs[i] as Pin).XML_Location.X >= XML_Location.X + XML_Size.Width)
						{
							(Outputs[i] as Pin).RLocation =
								new PointF(Location.X + (GraphicsEngine.SnapToGrid(Size.Width, scaleFactor)) - 3 * scaleFactor, Location.Y + Size.Height);
						}
					}
					else
					{
						// Each pin goes at i*dx, snapped to the grid and shifted 3 scaled units
						// left, on the bottom edge.
						if (dx != float.PositiveInfinity)
						{
							(Outputs[i] as Pin).RLocation =
								new PointF((Location.X + (GraphicsEngine.SnapToGrid(i * dx, scaleFactor))) - 3 * scaleFactor, Location.Y + Size.Height);
						}
						else
						{
							(Outputs[i] as Pin).RLocation =
								 new PointF((Location.X + (GraphicsEngine.SnapToGrid(Size.Width / 2, scaleFactor))) - 3 * scaleFactor, Location.Y + Size.Height);
						}
					}
				}
			}
			else
			{
				for (int i = 0; i < Inputs.Count; i++)
				{
					// Input pins follow the same edge rule as outputs above, but sit 3 scaled
					// units above the top edge.
					if ((Inputs[i] as Pin).ConnectedVertex != null && (this is KonvS || this is KonvD || this is DivS || this is DivD))
					{
						if ((Inputs[i] as Pin).XML_Location.X + 3 < XML_Location.X)
						{
							(Inputs[i] as Pin).RLocation = 
								new PointF((GraphicsEngine.SnapToGrid(Location.X, scaleFactor)) - 3 * scaleFactor, Location.Y - 3 * scaleFactor);
						}
						if ((Inputs[i] as Pin).XML_Location.X >= XML_Location.X + XML_Size.Width)
						{
							(Inputs[i] as Pin).RLocation = 
								new PointF(Location.X + (GraphicsEngine.SnapToGrid(Size.Width, scaleFactor)) - 3 * scaleFactor, Location.Y - 3 * scaleFactor);
						}
					}
					else
					{
						if (dx != float.PositiveInfinity)
						{
							(Inputs[i] as Pin).RLocation = 
								new PointF((Location.X + (GraphicsEngine.SnapToGrid(i * dx, scaleFactor))) - 3 * scaleFactor, Location.Y - 3 * scaleFactor);
						}
						else
						{
							(Inputs[0] as Pin).RLocation = 
								new PointF((Location.X + (GraphicsEngine.SnapToGrid(Size.Width / 2, scaleFactor))) - 3 * scaleFactor, Location.Y - 3 * scaleFactor);
						}
					}
				}
			}
		}

		public virtual void AddPin(PinType pt, bool floating, int priority)
		{
			Pin p = null; 
			PointF loc;

			if (pt == PinType.INPUT)
			{                
				// The first pin is placed at half the width minus 3 and at -2 minus PenSize
				// vertically.
				if (Inputs.Count == 0) 
				{
					loc = new PointF(XML_Size.Width/2 - 3, -2 - PenSize);
				}
				else 
				{                  
					// Unconnected existing pins are spread evenly at i*(width/count); connected
					// pins keep their place.
					for (int i = 0; i < Inputs.Count; i++) 
					{ 
						if ((Inputs[i] as Pin).ConnectedVertex == null) 
						{
							(Inputs[i] as Pin).RLocation = new PointF(XML_Location.X + GraphicsEngine.SnapToGrid(i * (XML_Size.Width / Inputs.Count), scaleFactor) - 3, (XML_Location.Y - 2 - PenSize) * scaleFactor);
						}
					} 
					// Width/count*count equals the width, so the new pin lands at the right edge.
					// With a 40 width it goes to XML_Location.X + 40 - 3.
					loc = new PointF(GraphicsEngine.SnapToGrid(XML_Location.X + XML_Size.Width / Inputs.Count * Inputs.Count, 1) - 3, XML_Location.Y - 2 - PenSize);
				}
				// Int32.MaxValue means no priority was given, so the constructor without a
				// priority is used.
				if (priority == Int32.MaxValue)
				{
					p = new Pin(loc, pt, floating);
				}
				else
				{
					p = new Pin(loc, pt, floating, priority);
				}
				// The grab point is the item's offset from the pin, which the Location setter
				// later subtracts, scaled, to move the pin with the item.
				p.GrabPoint = new PointF(XML_Location.X - p.XML_Location.X, XML_Location.Y - p.XML_Location.Y);
				p.Invalidate += new PaintHandler(InvalidateShape);
				p.AttributeChanged += ShapeAttributeChanged;
                p.Owner = this; 
                Inputs.Add(p); 
                // A new pin is scaled to the item's current scale factor so it matches pins that
                // already exist.
                p.ScaleShape(scaleFactor);
                p.InvalidateShape(p.ShapeArea); 
			} 
			else 
			{           
			   
               // Output pins follow the same steps as inputs, but are placed on the bottom edge at
               // the item's height.
               if (Outputs.Count == 0) 
               {
                    loc = new PointF(XML_Size.Width/2 - 3, XML_Size.Height);

               }
               else 
               { 
					for (int i = 0; i < Outputs.Count; i++)
					{ 
						if ((Outputs[i] as Pin).ConnectedVertex == null) 
						{
                            (Outputs[i] as Pin).RLocation = new PointF(XML_Location.X + GraphicsEngine.SnapToGrid(i * (XML_Size.Width / Outputs.Count), scaleFactor) - 3, (XML_Location.Y + XML_Size.Height) * scaleFactor); 
                        }
                    }                   
                    loc = new PointF(GraphicsEngine.SnapToGrid(XML_Location.X + XML_Size.Width / Outputs.Count * Outputs.Count, 1) - 3, XML_Location.Y + XML_Size.Height);
               } 
			   if (priority == Int32.MaxValue)
			   {
			       p = new Pin(loc, pt, floating);
			   }
			   else
			   {
			       p = new Pin(loc, pt, floating, priority); 
			   }
               p.GrabPoint = new PointF(XML_Location.X - p.XML_Location.X, XML_Location.Y - p.XML_Location.Y);
               p.Invalidate += new PaintHandler(InvalidateShape);
               p.AttributeChanged += ShapeAttributeChanged;
               p.Owner = this; 
               Outputs.Add(p); 
               p.ScaleShape(scaleFactor);
               p.InvalidateShape(p.ShapeArea); 
			} 
        }

		public virtual void AddPin(PinType pt, bool floating)
		{
		    // The priority Int32.MaxValue tells AddPin to use the constructor without a priority.
		    AddPin(pt, floating, Int32.MaxValue);
		} 

        #region Overridden Methods

        internal override PointF Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;

                foreach (Pin p in Inputs)
                {
                    // Each pin is placed at the new location minus its grab point times
                    // scaleFactor, so pins keep their offsets while the item is dragged.
                    p.Location = new PointF(value.X - p.GrabPoint.X * scaleFactor, value.Y - p.GrabPoint.Y * scaleFactor);
                }

                foreach (Pin p in Outputs)
                {
                    p.Location = new PointF(value.X - p.GrabPoint.X * scaleFactor, value.Y - p.GrabPoint.Y * scaleFactor);
                }
            }
        }

		internal override void ScaleShape(float scale)
		{
			// The item is scaled first, then each input and output pin in turn.
			base.ScaleShape(scale);

			foreach (Pin p in Inputs)
			{
				p.ScaleShape(scale);
			}

			foreach (Pin p in Outputs)
			{
				p.ScaleShape(scale);
			}
		}

		internal override SizeF Size
		{
			get
			{
				return base.Size;
			}
			set
			{
				base.Size = value;
                // A resize spreads the pins again over the new width.
                UpdatePinPosition(Inputs);
                UpdatePinPosition(Outputs);
			}
		}

		public override void PaintShape(Graphics g)
		{
			// The container keeps transforms or clips set by PaintItem from reaching the pins
			// painted after EndContainer.
			GraphicsContainer container = g.BeginContainer();

			PaintItem(g);

			if (this.MarkedAsBreak == 1)
			{
				g.DrawImage(Resources.control_record, new PointF(Location.X - 16, Location.Y));
			}
			else if (this.MarkedAsBreak == 2)
			{
				// Only the disabled icon is drawn into a fixed 16x16 rectangle; both icons sit 16
				// units left of the item.
				g.DrawImage(Resources.control_record_dis, new RectangleF(new PointF(Location.X - 16, Location.Y), new SizeF(16, 16)));
			}

			g.EndContainer(container);

			foreach (Pin p in Inputs)
				p.Paint(g, 0.0f);

			foreach (Pin p in Outputs)
				p.Paint(g, 0.0f);
		}

		public override void Remove()
		{
			base.Remove();
			// The item's area is invalidated before its pins are removed, so the canvas redraws
			// where the item was.
			InvalidateShape(ShapeArea);

			foreach (Pin p in Inputs)
				p.Remove();

			foreach (Pin p in Outputs)
				p.Remove();
		}

		public override string ToString()
		{
			return Tag;
		}

		public override void RefreshReference(ChartData cd)
		{
			// The item's own reference is refreshed before its pins.
			base.RefreshReference(cd);

			foreach (Pin p in Inputs)
			{
				p.RefreshReference(cd);
				p.Owner = this;
				// Handlers and Owner are not serialized, so they are re-attached to each pin after
				// the chart reference is refreshed, as a new pin gets them.
				p.Invalidate += new PaintHandler(InvalidateShape);
				p.AttributeChanged += ShapeAttributeChanged;
			}

			foreach (Pin p in Outputs)
			{
				p.RefreshReference(cd);
				p.Owner = this;
				p.Invalidate += new PaintHandler(InvalidateShape);
				p.AttributeChanged += ShapeAttributeChanged;
			}
		}

		public override void PaintHover(Graphics g, float scaleFactor)
		{
			base.PaintHover(g,scaleFactor);
		}

		internal override bool Hover
		{
			get
			{
				return base.Hover;
			}
			set
			{
                // The tooltip is shown or hidden only when Hover actually changes, not on every
                // repeated set.
                if (value == base.Hover) return; 

				base.Hover = value;

				// The tooltip belongs to the main form's active document, cast to Doc, and is
				// shown on that document's canvas.
				if (value)
				{
					((MainForm.mainForm.dockPanel.ActiveDocument) as Doc).ToolTipDescription.Show(Description, ((MainForm.mainForm.dockPanel.ActiveDocument) as Doc).canvas);
				}
				else
				{
					((MainForm.mainForm.dockPanel.ActiveDocument) as Doc).ToolTipDescription.Hide(((MainForm.mainForm.dockPanel.ActiveDocument) as Doc).canvas);
				}
			}
		}

		internal void edit_action_MouseClick(object sender, EventArgs e)
		{
			ActionEditor ae = new ActionEditor();
			// Opens an ActionEditor as a modal dialog and ignores its result.
			ae.ShowDialog(this);
		}

        public override void Shape2Svg(StringBuilder sb)
        {            
            // Only the pins are written here, inputs first and then outputs.
            foreach (Pin p in Inputs)
				p.ToSvg(sb);

			foreach (Pin p in Outputs)
				p.ToSvg(sb);
        }

        #endregion

		/// <summary>
		/// A deep copy through an XML round trip, so only what XML serialization writes is
		/// copied; null when it fails.
		/// </summary>
		protected Shape XmlClone()
		{
			try
			{
				using (MemoryStream stream = new MemoryStream())
				{
					XmlSerializer xs = new XmlSerializer(this.GetType());
					xs.Serialize(stream, this);
					stream.Position = 0;
					return (Shape)xs.Deserialize(stream);
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		public Item[] NextItems()
		{
			List<Item> nextItems = new List<Item>();

			// Outputs are followed in list order. Goto shapes are replaced by their Target, shapes
			// that cannot be found are skipped, and an item reached through two pins appears
			// twice.
			foreach (Pin p in this.Outputs)
			{
				if (p.ConnectedVertex != null)
				{
					// The path that owns the pin's connected vertex gives the shape at its far end
					// from this pin.
					Shape nextShape = (p.ConnectedVertex.Owner as Path).DestinationShape(p);

					if (nextShape is Goto)
						nextShape = (Shape)(nextShape as Goto).Target;

					if (nextShape != null)
						nextItems.Add((Item)nextShape);
				}
			}

			return nextItems.ToArray();
		}

		public Item[] PreviousItems()
		{
			List<Item> prevItems = new List<Item>();

			foreach (Pin p in this.Inputs)
			{
				if (p.ConnectedVertex != null)
				{
					// Unlike NextItems, a Goto found here is not resolved to its target.
					Shape prevShape = (p.ConnectedVertex.Owner as Path).DestinationShape(p);

					if (prevShape != null)
						prevItems.Add((Item)prevShape);
				}
			}

			return prevItems.ToArray();
		}
		#region Properties

		[Description("Name"), Category("General"), DefaultValueAttribute("")]
		[DynamicBrowsable(new string[] { "Step", "DivS", "DivD", "KonvS", "KonvD", "Transition", "Action" })]
		public virtual string Name
		{
			get
			{
				return name;
			}
			set
			{
				// The change is logged with the old value before the field is overwritten, then
				// the item is redrawn.
				ShapeAttributeChanged(new LogItem(this, AttributeType.NAME, this.Name, value));
				name = value;
				InvalidateShape(ShapeArea);
			}
		}

		[Description("ToolTip text"), Category("General"), DefaultValueAttribute("")]
		[DynamicBrowsable(new string[] { "Step", "DivS", "DivD", "KonvS", "KonvD", "Goto", "Transition", "Action" })]
		public virtual string Description
		{
			get
			{
				return description;
			}
			set
			{
                // Only the tooltip uses this text, so no redraw follows the change.
                ShapeAttributeChanged(new LogItem(this, AttributeType.DESCRIPTION, this.Description, value));
                description = value;
			}
		}

		[Description("Hide block label."), Category("General"), System.ComponentModel.DefaultValue(false)]
		[DynamicBrowsable(new string[] { "DivD", "KonvS", "KonvD", "DivS", "Transition" })]
		public bool HideLabel
		{
			get
			{
				// The getter reads only the first Label; with no label it returns false, while the
				// setter applies to every label.
				foreach (Shape s in DependentShape)
				{
					if (s is Label)
					{
						return (s as Label).ShapeState == ShapeState.HIDE;
					}
				}
				return false;
			}
			set
			{
				foreach (Shape s in DependentShape)
				{
					if (s is Label)
					{
						(s as Label).ShapeState = value ? ShapeState.HIDE : ShapeState.VISIBLE;
						(s as Label).ShapeBorder = ShapeBorder.NONE;
					}
				}
			}
		}

		[Description("Number of block output connectors"), Category("Special"), System.ComponentModel.DefaultValue(1)]
		[DynamicBrowsable(new string[] { "DivS", "DivD" })]
		public virtual int OutputsCount
		{
			get
			{
				return Outputs.Count;
			}
			set
			{
				// The count is limited to width/10 + 1, so a 40-wide item allows at most 5
				// outputs.
				if (XML_Size.Width / 10 + 1 < value)
				{
					MessageBox.Show(MainForm.GetLocalizableString("WFMB.tooManyO"), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// A value below the current count makes numToAdd negative, so no pin is added and
				// none is removed.
				int numToAdd = value - Outputs.Count;

				for (int i = 0; i < numToAdd; i++)
				{
				    int priority = 0;
				    // The new pin gets the smallest positive priority not yet used. With
				    // priorities 1 and 3 it gets 2.
				    do
				    {
				        priority++;
				    } while (Outputs.Exists((s) => { if ((s as Pin).Priority == priority) return true; return false; } ));
			        // New pins copy Floating from the first output, so at least one output must
			        // already exist.
			        AddPin(PinType.OUTPUT,(Outputs[0] as Pin).Floating, priority); 
				}

				UpdatePinPosition(Outputs);

				// The minimum width grows to 10 units per gap between pins and never shrinks; with
				// 4 pins it becomes 30.
				MinSize = new SizeF(System.Math.Max((System.Math.Max(Inputs.Count, Outputs.Count) - 1) * 10, MinSize.Width), MinSize.Height);
			}
		}

		[Description("Number of block input connectors"), Category("Special"), System.ComponentModel.DefaultValue(1)]
		[DynamicBrowsable(new string[] { "KonvS", "KonvD" })]
		public int InputsCount
		{
			get
			{
				return Inputs.Count;
			}
			set
			{
				// Inputs use the same width limit as outputs, here reported with the input
				// message.
				if (XML_Size.Width / 10 + 1 < value)
				{
					MessageBox.Show(MainForm.GetLocalizableString("WFMB.tooManyI"), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				
				int numToAdd = value - Inputs.Count;

				for (int i = 0; i < numToAdd; i++)
				{
					// New inputs copy Floating from the first input and take no priority.
					AddPin(PinType.INPUT, (Inputs[0] as Pin).Floating); 
				}

				UpdatePinPosition(Inputs);

				// After inputs are added, the minimum width is recalculated as it is for outputs.
				MinSize = new SizeF(System.Math.Max((System.Math.Max(Inputs.Count, Outputs.Count) - 1) * 10, MinSize.Width), MinSize.Height);
			}
		}
		
		#endregion
	}
}
