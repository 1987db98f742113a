/*
 * Shows a six-row phone display as sibling controls on this control's parent: two centred labels
 * for rows 0 and 1, and eight SoftKeys whose labels show choices parsed from rows 2 to 5. Each
 * write lands first in a RawDisplay buffer of six 16-character rows, and the whole affected row is
 * then re-read, so partial writes merge with earlier text. The constructor builds and lays out the
 * parts, OnParentChanged places them on the parent, and OnInvalidated passes repaints on to them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CallaTor.SoftPhone.GUI {
	public class SixLineDisplay : Control, ISixLineDisplay, ISixLineDisplayView {

		[DllImport("infologwrapper.dll")]
		public static extern void LogMsg( LogErrEnum.ErrorLogType level, string msg );

		#region Swizzle
		/// <summary>
		/// Indexed by (int)ImageID; a slot with no imageLabels entry stays null.
		/// </summary>
		protected Image[] images;
		/// <summary>
		/// Indexed by (int)LocationID; the points are in the parent's coordinates.
		/// </summary>
		protected Point[] locations;

		private enum ImageID {
			Soft_Key_1_Disabled, Soft_Key_1_Down, Soft_Key_1_Mouse_Over, Soft_Key_1_Up,
			Soft_Key_2_Disabled, Soft_Key_2_Down, Soft_Key_2_Mouse_Over, Soft_Key_2_Up,
			Soft_Key_3_Disabled, Soft_Key_3_Down, Soft_Key_3_Mouse_Over, Soft_Key_3_Up,
			Soft_Key_4_Disabled, Soft_Key_4_Down, Soft_Key_4_Mouse_Over, Soft_Key_4_Up,
			Soft_Key_5_Disabled, Soft_Key_5_Down, Soft_Key_5_Mouse_Over, Soft_Key_5_Up,
			Soft_Key_6_Disabled, Soft_Key_6_Down, Soft_Key_6_Mouse_Over, Soft_Key_6_Up,
			Soft_Key_7_Disabled, Soft_Key_7_Down, Soft_Key_7_Mouse_Over, Soft_Key_7_Up,
			Soft_Key_8_Disabled, Soft_Key_8_Down, Soft_Key_8_Mouse_Over, Soft_Key_8_Up,
		};

		private enum LocationID {
			Soft_Key_1, Soft_Key_2, Soft_Key_3, Soft_Key_4, Soft_Key_5, Soft_Key_6, Soft_Key_7, Soft_Key_8
		}

		/// <summary>
		/// Odd-numbered keys use the Left files and even-numbered keys the Right files, so key 3 is
		/// Left 2 and key 4 is Right 2.
		/// </summary>
		protected readonly ImageLabel [] imageLabels = new ImageLabel[] {
			new ImageLabel( ImageID.Soft_Key_1_Disabled, "Soft Key Left 1 Disabled.png" ),
			new ImageLabel( ImageID.Soft_Key_1_Down, "Soft Key Left 1 Down.png" ),
			new ImageLabel( ImageID.Soft_Key_1_Mouse_Over, "Soft Key Left 1 Mouse Over.png" ),
			new ImageLabel( ImageID.Soft_Key_1_Up, "Soft Key Left 1 Up.png" ),
			new ImageLabel( ImageID.Soft_Key_2_Disabled, "Soft Key Right 1 Disabled.png" ),
			new ImageLabel( ImageID.Soft_Key_2_Down, "Soft Key Right 1 Down.png" ),
			new ImageLabel( ImageID.Soft_Key_2_Mouse_Over, "Soft Key Right 1 Mouse Over.png" ),
			new ImageLabel( ImageID.Soft_Key_2_Up, "Soft Key Right 1 Up.png" ),
			new ImageLabel( ImageID.Soft_Key_3_Disabled, "Soft Key Left 2 Disabled.png" ),
			new ImageLabel( ImageID.Soft_Key_3_Down, "Soft Key Left 2 Down.png" ),
			new ImageLabel( ImageID.Soft_Key_3_Mouse_Over, "Soft Key Left 2 Mouse Over.png" ),
			new ImageLabel( ImageID.Soft_Key_3_Up, "Soft Key Left 2 Up.png" ),
			new ImageLabel( ImageID.Soft_Key_4_Disabled, "Soft Key Right 2 Disabled.png" ),
			new ImageLabel( ImageID.Soft_Key_4_Down, "Soft Key Right 2 Down.png" ),
			new ImageLabel( ImageID.Soft_Key_4_Mouse_Over, "Soft Key Right 2 Mouse Over.png" ),
			new ImageLabel( ImageID.Soft_Key_4_Up, "Soft Key Right 2 Up.png" ),
			new ImageLabel( ImageID.Soft_Key_5_Disabled, "Soft Key Left 3 Disabled.png" ),
			new ImageLabel( ImageID.Soft_Key_5_Down, "Soft Key Left 3 Down.png" ),
			new ImageLabel( ImageID.Soft_Key_5_Mouse_Over, "Soft Key Left 3 Mouse Over.png" ),
			new ImageLabel( ImageID.Soft_Key_5_Up, "Soft Key Left 3 Up.png" ),
			new ImageLabel( ImageID.Soft_Key_6_Disabled, "Soft Key Right 3 Disabled.png" ),
			new ImageLabel( ImageID.Soft_Key_6_Down, "Soft Key Right 3 Down.png" ),
			new ImageLabel( ImageID.Soft_Key_6_Mouse_Over, "Soft Key Right 3 Mouse Over.png" ),
			new ImageLabel( ImageID.Soft_Key_6_Up, "Soft Key Right 3 Up.png" ),
			new ImageLabel( ImageID.Soft_Key_7_Disabled, "Soft Key Left 4 Disabled.png" ),
			new ImageLabel( ImageID.Soft_Key_7_Down, "Soft Key Left 4 Down.png" ),
			new ImageLabel( ImageID.Soft_Key_7_Mouse_Over, "Soft Key Left 4 Mouse Over.png" ),
			new ImageLabel( ImageID.Soft_Key_7_Up, "Soft Key Left 4 Up.png" ),
			new ImageLabel( ImageID.Soft_Key_8_Disabled, "Soft Key Right 4 Disabled.png" ),
			new ImageLabel( ImageID.Soft_Key_8_Down, "Soft Key Right 4 Down.png" ),
			new ImageLabel( ImageID.Soft_Key_8_Mouse_Over, "Soft Key Right 4 Mouse Over.png" ),
			new ImageLabel( ImageID.Soft_Key_8_Up, "Soft Key Right 4 Up.png" ),
		};

		/// <summary>
		/// Left keys sit at x 161 and right keys at x 453, and each pair is 20 pixels below the one
		/// before.
		/// </summary>
		protected readonly LocationLabel[] locationLabels = new LocationLabel[] {
			new LocationLabel( LocationID.Soft_Key_1, new Point(161, 118) ),
			new LocationLabel( LocationID.Soft_Key_2, new Point(453, 118) ),
			new LocationLabel( LocationID.Soft_Key_3, new Point(161, 138) ),
			new LocationLabel( LocationID.Soft_Key_4, new Point(453, 138) ),
			new LocationLabel( LocationID.Soft_Key_5, new Point(161, 158) ),
			new LocationLabel( LocationID.Soft_Key_6, new Point(453, 158) ),
			new LocationLabel( LocationID.Soft_Key_7, new Point(161, 178) ),
			new LocationLabel( LocationID.Soft_Key_8, new Point(453, 178) ),
		};

		private void LoadAllLabeledImages()
		{
			// Sizing by the enum's member count lets the enum cast serve directly as the index.
			images = new Image[ System.Enum.GetNames(typeof(ImageID)).Length ];
			
			System.Diagnostics.Debug.Assert( images.Length >= imageLabels.Length);

			foreach ( ImageLabel l in imageLabels )
			{
				ImageLoader.LoadImage(out images[ (int)l.id ], l.fn);
			}

			locations = new Point[ System.Enum.GetNames(typeof(LocationID)).Length ];

			foreach ( LocationLabel l in locationLabels )
			{
				locations[ (int)l.id ] = l.location;
			}
		}

		#endregion

		#region Image Sizing

		/// <summary>
		/// The control itself takes no space; everything visible is a separate control on the
		/// parent.
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				return System.Drawing.Size.Empty;
			}
		}

		#endregion Image Sizing

		#region Invalidation/Refresh

		/// <summary>
		/// The labels and keys are siblings, not children, so without these calls they would not
		/// repaint with this control; each is invalidated whole, not just the given region.
		/// </summary>
		protected override void OnInvalidated(InvalidateEventArgs e) {
			base.OnInvalidated(e);
			
			foreach (SoftKey k in allSoftKeys)
				k.Invalidate();	//ignore "region" property

			row0.Invalidate();
			row1.Invalidate();
		}

		#endregion Invalidation/Refresh

		protected Label row0;
		protected Label row1;
		protected SoftKey[] allSoftKeys;
		protected RawDisplay rawDisplay;
		/// <summary>
		/// Holds upper-cased choices, each wrapped in carriage returns, that UpdateChoices blanks
		/// out; nothing in this class adds to it.
		/// </summary>
		private string bannedChoices = "";

		public SixLineDisplay()
		{
			this.Name = "SixLineDisplay";
			this.TabStop = false;

			LoadAllLabeledImages();

			rawDisplay = new RawDisplay();

			row0 = new Label();
			InitSimpleDisplayRow( row0 );
			row0.Location = new Point(215,85);
			
			row1 = new Label();
			InitSimpleDisplayRow( row1 );
			row1.Location = new Point(row0.Left, row0.Bottom);
			
			// Each packet holds the key name, then the Up, Mouse Over, Down and Disabled image
			// IDs, then the location ID; the loop reads them by position.
			var creationPackets = new object[][] {
				new object[] {
					"S1",
					ImageID.Soft_Key_1_Up, ImageID.Soft_Key_1_Mouse_Over, ImageID.Soft_Key_1_Down, ImageID.Soft_Key_1_Disabled,
					LocationID.Soft_Key_1
				},
				
				new object[] {
					"S2",
					ImageID.Soft_Key_2_Up, ImageID.Soft_Key_2_Mouse_Over, ImageID.Soft_Key_2_Down, ImageID.Soft_Key_2_Disabled,
					LocationID.Soft_Key_2
				},
				
				new object[] {
					"S3",
					ImageID.Soft_Key_3_Up, ImageID.Soft_Key_3_Mouse_Over, ImageID.Soft_Key_3_Down, ImageID.Soft_Key_3_Disabled,
					LocationID.Soft_Key_3
				},
				
				new object[] {
					"S4",
					ImageID.Soft_Key_4_Up, ImageID.Soft_Key_4_Mouse_Over, ImageID.Soft_Key_4_Down, ImageID.Soft_Key_4_Disabled,
					LocationID.Soft_Key_4
				},
				
				new object[] {
					"S5",
					ImageID.Soft_Key_5_Up, ImageID.Soft_Key_5_Mouse_Over, ImageID.Soft_Key_5_Down, ImageID.Soft_Key_5_Disabled,
					LocationID.Soft_Key_5
				},
				
				new object[] {
					"S6",
					ImageID.Soft_Key_6_Up, ImageID.Soft_Key_6_Mouse_Over, ImageID.Soft_Key_6_Down, ImageID.Soft_Key_6_Disabled,
					LocationID.Soft_Key_6
				},

				new object[] {
					"S7",
					ImageID.Soft_Key_7_Up, ImageID.Soft_Key_7_Mouse_Over, ImageID.Soft_Key_7_Down, ImageID.Soft_Key_7_Disabled,
					LocationID.Soft_Key_7
				},

				new object[] {
					"S8",
					ImageID.Soft_Key_8_Up, ImageID.Soft_Key_8_Mouse_Over, ImageID.Soft_Key_8_Down, ImageID.Soft_Key_8_Disabled,
					LocationID.Soft_Key_8
				},
			};
			
			this.allSoftKeys = new SoftKey[ creationPackets.Length ];
			for (int i=0; i < allSoftKeys.Length; i++)
			{
				allSoftKeys[i] = new SoftKey( (string)creationPackets[i][0] );
				
				// Positions 1, 3, 2 and 4 pass the Up, Down, Mouse Over and Disabled images, in
				// that order.
				allSoftKeys[i].SetImages(
				   images[ (int)creationPackets[i][1] ],
				   images[ (int)creationPackets[i][3] ],
				   images[ (int)creationPackets[i][2] ],
				   images[ (int)creationPackets[i][4] ]
				);
				
				allSoftKeys[i].Location = locations[ (int)creationPackets[i][5] ];
				// Keys start disabled; the Choice setter enables one only when it is given
				// non-empty text.
				allSoftKeys[i].Enabled = false;
			}

			// ChoiceSize takes its height from the font, not the text, so it is valid before any
			// choice exists.
			int choiceHeight = allSoftKeys[0].ChoiceSize.Height;
			// Left 1 & Right 1
			allSoftKeys[0].ChoiceLocation = new Point( row0.Left, row1.Bottom + 3);
			// Left choices stack down row 0's left edge, one font height apart, starting 3 pixels
			// under row 1.
			allSoftKeys[2].ChoiceLocation = new Point( row0.Left, allSoftKeys[0].ChoiceLocation.Y + choiceHeight );
			allSoftKeys[4].ChoiceLocation = new Point( row0.Left, allSoftKeys[2].ChoiceLocation.Y + choiceHeight );
			allSoftKeys[6].ChoiceLocation = new Point( row0.Left, allSoftKeys[4].ChoiceLocation.Y + choiceHeight );

			// Right choices anchor on row 0's right edge and are right-justified, so each label's
			// right edge lines up with the centred rows whatever its width.
			allSoftKeys[1].ChoiceLocation = new Point( row0.Right, allSoftKeys[0].ChoiceLocation.Y );
			allSoftKeys[1].RightJustified = true;
			allSoftKeys[3].ChoiceLocation = new Point( row0.Right, allSoftKeys[2].ChoiceLocation.Y );
			allSoftKeys[3].RightJustified = true;
			allSoftKeys[5].ChoiceLocation = new Point( row0.Right, allSoftKeys[4].ChoiceLocation.Y );
			allSoftKeys[5].RightJustified = true;
			allSoftKeys[7].ChoiceLocation = new Point( row0.Right, allSoftKeys[6].ChoiceLocation.Y );
			allSoftKeys[7].RightJustified = true;
		}

		private void InitSimpleDisplayRow( Label l ) {
			l.BackColor = Color.Transparent;
			l.AutoSize = false;
			l.Font = SoftKey.ChoiceFont;
			l.ForeColor = SoftKey.ChoiceColor;
			l.Size = new Size(248, l.Font.Height);
			l.TextAlign = ContentAlignment.MiddleCenter;
			l.UseMnemonic = false;
		}

		/// <summary>
		/// Moves the rows and keys onto the parent so they draw as siblings of this control.
		/// </summary>
		protected override void OnParentChanged(EventArgs e) {
			base.OnParentChanged(e);
			if ( Parent != null ) {
				this.Parent.Controls.Add( this.row0 );
				this.Parent.Controls.Add( this.row1 );
				this.Parent.Controls.AddRange( this.allSoftKeys );
			}
		}

		#region ISixLineDisplay Members

		/// <summary>
		/// Setting each Choice to empty also disables its key. The row-changed events are not
		/// raised here.
		/// </summary>
		public void ClearScreen()
		{
			rawDisplay.Clear();

			row0.Text = "";
			row1.Text = "";
			
			foreach (SoftKey k in allSoftKeys)
				k.Choice = "";
		}

		protected void OnRow0Changed()
		{
			if ( row0Changed != null)
				row0Changed(this, EventArgs.Empty);
		}

		protected void OnRow1Changed()
		{
			if ( row1Changed != null)
				row1Changed(this, EventArgs.Empty);
		}

		/// <summary>
		/// RawDisplay.Write throws for a row outside 0 to 5 or a column outside 0 to 15 before any
		/// label changes. For example, Write("XFER", 3, 12) fills columns 12 to 15 of row 3, and
		/// then all of row 3 is split again into choices for keys 3 and 4.
		/// </summary>
		public void Write(string text, int rowNum, int colNum)
		{
			rawDisplay.Write( text, rowNum, colNum );
			
			switch (rowNum)
			{
				case 0:
					// Trimming drops the padding so the label centres the visible text, not all 16
					// columns.
					row0.Text = rawDisplay.Row0.Trim();
					row0.Invalidate();
					this.OnRow0Changed();

					break;

				case 1:
					row1.Text = rawDisplay.Row1.Trim();
					row1.Invalidate();
					this.OnRow1Changed();

					break;

				case 2:
					UpdateChoices( rawDisplay.Row2,	allSoftKeys[0], allSoftKeys[1] );
					break;

				case 3:
					UpdateChoices( rawDisplay.Row3,	allSoftKeys[2], allSoftKeys[3] );
					break;

				case 4:
					UpdateChoices( rawDisplay.Row4,	allSoftKeys[4], allSoftKeys[5] );
					break;

				case 5:
					UpdateChoices( rawDisplay.Row5, allSoftKeys[6], allSoftKeys[7] );
					break;
			}
		}


		// Expected format of rawText: either a single choice, or a left and right choice separated by 2 or more spaces.
		private void UpdateChoices( string rawText, SoftKey left, SoftKey right)
		{
			string leftText, rightText;
			// Only the first run of two spaces counts. "HOLD      XFER  " splits at 4 into HOLD
			// and XFER. "    PARK        " splits at 0, so the left choice is empty and PARK goes
			// to the right key. "CALL PARK", with one space, stays a single left choice.
			int leftRightSeparation = rawText.IndexOf("  ");	//2 regular spaces, U+0020 (32 hex)

		 if ( leftRightSeparation != -1 ) {
				leftText  = rawText.Substring(0, leftRightSeparation).Trim();
				rightText = rawText.Substring( leftRightSeparation+2 ).Trim();	// skip past 2 spaces
		 } else {
				leftText  = rawText.Trim();
				rightText = "";
			}

			// The carriage returns make a choice match only a whole entry, not part of one.
			if (bannedChoices.IndexOf('\r' + leftText.ToUpper()  + '\r') != -1) leftText = "";
			if (bannedChoices.IndexOf('\r' + rightText.ToUpper() + '\r') != -1) rightText = "";

			// Both keys are always assigned, so a choice that has left the row clears and disables
			// its key.
			left.Choice = leftText;
			right.Choice = rightText;
		}

		/// <summary>
		/// The match ignores case and runs in key order S1 to S8; the first match wins, and null is
		/// returned when none match. An empty string finds the first key with no choice.
		/// </summary>
		public Key FindSoftKeyByChoice(string choice)
		{
			Key result = null;
			
			foreach (SoftKey k in allSoftKeys) {
				if (String.Compare(k.Choice, choice, true)==0) {
					result = k;
					break;
				}
			}
			return result;
		}

		#endregion

		private event EventHandler row0Changed;
		/// <summary>
		/// Line1 is row 0 and Line2 is row 1; the events can be reached only through
		/// ISixLineDisplayView.
		/// </summary>
		event EventHandler ISixLineDisplayView.Line1Changed {
			add    {row0Changed += value;}
			remove {row0Changed -= value;}
		}
		
		private event EventHandler row1Changed;
		event EventHandler ISixLineDisplayView.Line2Changed {
			add    {row1Changed += value;}
			remove {row1Changed -= value;}
		}
		
		public string Line1 {get {return row0.Text;}	}
		public string Line2 {get {return row1.Text;}	}
		
		/// <summary>
		/// Left choices are on even keys and right choices on odd keys; choice 1 comes from row 2
		/// and choice 4 from row 5.
		/// </summary>
		public string LHSChoice1 {get {return allSoftKeys[0].Choice;}	}
		public string LHSChoice2 {get {return allSoftKeys[2].Choice;}	}
		public string LHSChoice3 {get {return allSoftKeys[4].Choice;}	}
		public string LHSChoice4 {get {return allSoftKeys[6].Choice;}	}
		public string RHSChoice1 {get {return allSoftKeys[1].Choice;}	}
		public string RHSChoice2 {get {return allSoftKeys[3].Choice;}	}
		public string RHSChoice3 {get {return allSoftKeys[5].Choice;}	}
		public string RHSChoice4 {get {return allSoftKeys[7].Choice;}	}
	}

}
