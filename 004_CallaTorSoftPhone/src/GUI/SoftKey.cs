/*
 * Extends Key with a clickable text label, placed as a sibling on the key's parent, that shows the
 * key's current choice. Setting Choice enables or disables the key and the label together, and
 * clicking the label clicks the key. The label sits at ChoiceLocation, taken as its left edge, or
 * as its right edge when RightJustified is set. It is moved again whenever its auto-sized width
 * changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CallaTor.SoftPhone.GUI {
	public class SoftKey : Key {
		public static Font ChoiceFont = new Font( "Arial",17, FontStyle.Bold, GraphicsUnit.Pixel);
		public static Color ChoiceColor = Color.DarkSlateGray;
		
		/// <summary>
		/// Added to the key's parent in OnParentChanged rather than to the key, and invalidated
		/// whenever the key is.
		/// </summary>
		protected LinkLabel choiceLL;
		
		protected override void OnParentChanged(EventArgs e) {
			base.OnParentChanged(e);
			
			if ( Parent != null ) {
				Parent.Controls.Add( this.choiceLL );
			}
		}

		protected override void OnInvalidated(InvalidateEventArgs e) {
			base.OnInvalidated(e);
			
			this.choiceLL.Invalidate(); //ignore "region" property
		}

		protected bool rightJustified;
		protected Point choiceLocation;
		/// <summary>
		/// Holds the label's bounds after its last resize, so that part of the parent can be
		/// repainted once the label shrinks or moves.
		/// </summary>
		protected Rectangle lastChoiceArea = new Rectangle(0,0,0,0);

		public SoftKey(string keyId) : base(keyId)
		{
			// controls required for ChoiceLL
			this.choiceLocation = new Point(0);

			this.choiceLL = new LinkLabel();
			this.choiceLL.LinkBehavior = LinkBehavior.HoverUnderline;
			this.choiceLL.LinkColor = ChoiceColor;
			this.choiceLL.AutoSize = true;
			this.choiceLL.BackColor = Color.Transparent;
			this.choiceLL.Cursor = System.Windows.Forms.Cursors.Hand;
			this.choiceLL.Font = ChoiceFont;
			this.choiceLL.TextAlign = ContentAlignment.MiddleLeft;
			this.choiceLL.UseMnemonic = false;
			this.choiceLL.GotFocus += new EventHandler(choiceLL_GotFocus);
			this.choiceLL.LostFocus += new EventHandler(choiceLL_LostFocus);
			this.choiceLL.Click += new EventHandler(choiceLL_Click);
			this.choiceLL.SizeChanged += new EventHandler(choiceLL_SizeChanged);
			this.choiceLL.LocationChanged += new EventHandler(choiceLL_LocationChanged);

			this.PlayAudio = true;
		}
	  protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
		 base.OnPaint (e);
		 // Reapplied on every paint so that tabbing never stops on the label.
		 this.choiceLL.TabStop = false;
	  }

		public string Choice {
			get {
				return choiceLL.Text;
			}
			
			set {
				this.choiceLL.Text = value;

				// An empty choice disables both the key and its label, so a blank key cannot be
				// clicked; a null value throws on Length.
				if (value.Length==0) {
					this.choiceLL.Enabled = false;
					this.Enabled = false;
				} else { 
					this.Enabled = true;
					this.choiceLL.Enabled = true;
				}
			}
		}

		public bool RightJustified {
			get {
				return rightJustified;
			}

			set {
				rightJustified = value;
				
				if (rightJustified)
					this.choiceLL.TextAlign = ContentAlignment.MiddleRight;
				else
					this.choiceLL.TextAlign = ContentAlignment.MiddleLeft;
				
				this.PositionChoiceLL();
			}
		}

		public Point ChoiceLocation {
			get {
				return choiceLocation;
			}
			
			set {
				choiceLocation = value;
				this.PositionChoiceLL();
			}
		}

		public Size ChoiceSize {
			get {
				return new Size(this.choiceLL.Width, this.choiceLL.Font.Height);
			}
		}
	
		/// <summary>
		/// With right justification X is the right edge: X 463 and a label 80 wide give Left 383.
		/// </summary>
		protected void PositionChoiceLL() {
			this.choiceLL.Top = choiceLocation.Y;

			if (rightJustified) {
				this.choiceLL.Left = choiceLocation.X - this.choiceLL.Width;
			} else {
				this.choiceLL.Left = choiceLocation.X;
			}
		}

		private void choiceLL_SizeChanged(object sender,System.EventArgs e) {
			// Resize of the label may change location when right-justified.  So we
			// invalidate its previous location (if there is a parent, of course) and
			// then PositionChoiceLL() and save its new location for next time
			if (this.Parent != null)
				this.Parent.Invalidate(lastChoiceArea);

			// An auto-sized label changes width with its text, and only a right-justified label's
			// left edge depends on that width.
			if (rightJustified)
				this.PositionChoiceLL();

			lastChoiceArea = this.choiceLL.Bounds;
		}

		/// <summary>
		/// Mono can move an auto-sized label back to where it stood before its last resize; a
		/// right-justified label is then placed again.
		/// </summary>
		private void choiceLL_LocationChanged(object sender, EventArgs e) {
			if (rightJustified && this.choiceLL.Left != choiceLocation.X - this.choiceLL.Width)
				this.PositionChoiceLL();
		}

		private void choiceLL_GotFocus(object sender, EventArgs e) {
			Console.WriteLine("Choice \"{0}\" (on {1}) received the focus", this.choiceLL.Text, Name);
   		string debugMessage = String.Format( "Choice \"{0}\" (on {1}) received the focus", this.choiceLL.Text, Name);
			CallaTor.GUI.ImageButton.LogMsg( LogErrEnum.ErrorLogType.DBG, debugMessage );
			// Hands focus from the label on to the key.
			this.Focus();
		}

		private void choiceLL_LostFocus(object sender, EventArgs e) {
			Console.WriteLine("Choice \"{0}\" (on {1}) lost the focus", this.choiceLL.Text, Name);
			string debugMessage = String.Format( "Choice \"{0}\" (on {1}) lost the focus", this.choiceLL.Text, Name);
			CallaTor.GUI.ImageButton.LogMsg( LogErrEnum.ErrorLogType.DBG, debugMessage );
		}

		private void choiceLL_Click(object sender, EventArgs e) {
			this.PerformClick();
		}
	}

}
