/*
 * Forwards each paint of a picture box to subscribed callbacks with that paint's Graphics.
 * Subscribers are kept in one delegate field updated lock-free, and OnPaint calls it after base
 * painting, so their drawing lands on top.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace FuzzyGen
{
	/// <summary>
	/// Picture box that lets subscribers draw on it when it is painted.
	/// </summary>
	public class View : PictureBox
	{
		public delegate void draw(Graphics graphics);
		private draw drawHandlers;

		public event draw drawing {
			add {
				draw current = drawHandlers;
				draw d;
				do {
					d=current;
					draw d2 = (draw)Delegate.Combine(d, value);
					// Stores the new delegate only if the field still holds the value read;
					// otherwise loops with the newer value.
					current=System.Threading.Interlocked.CompareExchange(ref drawHandlers, d2, d);
				} while(current!=d);
			}	
			remove {
				draw current = drawHandlers;
				draw d;
				do {
					d=current;
					draw d2 = (draw)Delegate.Remove(d, value);
					current=System.Threading.Interlocked.CompareExchange(ref drawHandlers, d2, d);
				} while(current!=d);
			}
		}


		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public View() { InitializeComponent(); this.Cursor = Cursors.Cross; this.DoubleBuffered =true;
			}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			// With no subscribers the field is null, so only base painting happens.
			if(drawHandlers != null) drawHandlers(e.Graphics);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if(disposing && components != null) components.Dispose();
			base.Dispose( disposing );
		}
		
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
	}
}
