/*
 * Shows a borderless settings dialog over an owner form, which stays disabled until this form is
 * disposed. For registered users it loads the config file into conf, turns five known fields into
 * checkbox states and enables the controls. For others the controls stay disabled and the top
 * label shows the price. Saving sets those five fields in conf, rewrites the whole config file
 * through the static PrintFile calls and then adds or removes the Windows startup entry. Both
 * buttons are picture boxes whose images are swapped from one image list as the mouse moves over
 * them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using java.util;
using java.io;

public class Settings : System.Windows.Forms.Form
{
	#region Instance Fields
	/// <summary>
	/// Replaced by the owner passed to the constructor. Dispose re-enables this form and brings it
	/// to the front.
	/// </summary>
	private Form main = new System.Windows.Forms.Form();
	/// <summary>
	/// Config lines, filled only when the registration check passes; otherwise it stays the empty
	/// Vector made here. Save passes it through Functions.setConfValue and writes it out line by
	/// line.
	/// </summary>
	private Vector conf = new java.util.Vector();
	private ReadFile r = new ReadFile();
	private PrintFile p = new PrintFile();

	/// <summary>
	/// Joined directly to the config file name and the scheduler exe name with no separator added,
	/// so it must already end in whatever those names need.
	/// </summary>
	private String programDirectory = "";
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security","CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
	public System.Windows.Forms.Label aboutText;
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security","CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
	public System.Windows.Forms.PictureBox saveButton;
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security","CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
	public System.Windows.Forms.PictureBox background;
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security","CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
	public System.Windows.Forms.CheckBox showToolTipsCheckbox;
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security","CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
	public System.Windows.Forms.PictureBox cancelButton;
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security","CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
	public System.Windows.Forms.ImageList smallButtonImageList;
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security","CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
	public System.Windows.Forms.CheckBox autoUpdateCheckbox;
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security","CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
	public System.Windows.Forms.CheckBox logCheckbox;
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security","CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
	public System.Windows.Forms.CheckBox startupCheckbox;
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security","CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
	public System.Windows.Forms.Label topLabel;
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security","CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
	public System.Windows.Forms.CheckBox showDialogCheckbox;
		#endregion

	#region Constructors and Destructors
	/// <summary>
	/// Constructor
	/// </summary>
	public Settings(System.Windows.Forms.Form f, String progDir)
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();

		// Must be set before the Location calculation below, which reads the owner's position and
		// size.
		this.main = f;
		// The owner stays disabled while this dialog is open. Dispose re-enables it, so every way
		// of closing must end in Dispose.
		this.main.Enabled = false;
		// Makes this form owned, so Windows keeps it in front of the owner while the owner is
		// disabled.
		this.main.AddOwnedForm(this);
		programDirectory = progDir;
		// Centres the dialog over the owner. StartPosition is Manual, so this position is kept.
		// For example, an owner at (100,100) sized 600x400 with this 300x200 form gives
		// (100+300-150, 100+200-100) = (250,200).
		this.Location = new Point(this.main.Location.X+this.main.Size.Width/2-this.Size.Width/2
		,this.main.Location.Y+this.main.Size.Height/2-this.Size.Height/2);

		// The registration lookup is keyed on the program name. A false result leaves the trial
		// layout set up by the designer.
		if (Reg.getRegistered(Info.getProgName()))
		{
			this.topLabel.Text = "Please choose your preferred settings.  You must restart the program for settings to take effect.";
			// Loaded only for registered users, so the field loop below has nothing to read in the
			// trial case.
			this.conf = ReadFile.readFile(programDirectory+Info.getConfigFile());
			// The checkboxes are disabled in the designer, so only registered users can change
			// them.
			for (int i=0;i<this.Controls.Count;i++)
			{
				// Enables every control, labels and picture boxes included, not just the
				// checkboxes.
				this.Controls[i].Enabled = true;
			}
			// Lines with unknown fields are ignored. When a field is missing, its checkbox keeps
			// the designer default: tool tips and background dialog start checked, the rest
			// unchecked. Matching is case-sensitive.
			for (int c=0;c<this.conf.size();c++)
			{
				// Functions splits each stored line into its field name and value. Both are
				// compared with exact string equality below.
				String field = Functions.getField(this.conf.elementAt(c).ToString());
				// Only the exact value "true" counts as set. For example, "True" or "yes" leaves
				// an unchecked box unchecked and clears a checked one.
				String val = Functions.getValue(this.conf.elementAt(c).ToString());
				if (field.Equals("autoUpdate"))
				{
					if (val.Equals("true"))
					{
						this.autoUpdateCheckbox.Checked = true;
					}
				}
				else if (field.Equals("showToolTips"))
				{
					// This is inverted compared with the unchecked fields because the checkbox starts
					// checked. Any value other than "true" clears it.
					if (!val.Equals("true"))
					{
						this.showToolTipsCheckbox.Checked = false;
					}
				}
				else if (field.Equals("logResults"))
				{
					if (val.Equals("true"))
					{
						this.logCheckbox.Checked = true;
					}
				}
				else if (field.Equals("startWithWindows"))
				{
					if (val.Equals("true"))
					{
						this.startupCheckbox.Checked = true;
					}
				}
				else if (field.Equals("showBackupDialog"))
				{
					// Inverted like showToolTips, as this checkbox starts checked too.
					if (!val.Equals("true"))
					{
						this.showDialogCheckbox.Checked = false;
					}
				}
			}
		}
		else
		{
			// The designer text ends with "only ", so the price completes the sentence.
			this.topLabel.Text = this.topLabel.Text+Info.getPrice();
		}
	}
		#endregion

	#region Methods
	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security","CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
	protected override void Dispose(bool disposing)
	{
		// Runs whether or not disposing is true, so the owner is re-enabled even when this is
		// reached from a finalizer.
		this.main.Enabled = true;
		// Called after the owner is re-enabled, so the owner comes back to the front once the
		// dialog goes.
		this.main.BringToFront();
		// The component container, which holds the image list, is freed only on an explicit
		// dispose.
		if (disposing)
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		// Always runs last, after the owner has been restored.
		base.Dispose(disposing);
	}

	private void closeButton_Click(Object sender, System.EventArgs e)
	{
		this.Close();
	}

	private void linkLabel_Click(Object sender, System.EventArgs e)
	{
		OpenURL.openBrowser(Info.getWebsite());
	} 

	private void cancelButton_MouseEnter(Object sender, System.EventArgs e)
	{
		// Image list slots 0 to 2 are cancel (normal, pressed, hover). Slots 3 to 5 are the same
		// states for save.
		this.cancelButton.Image = smallButtonImageList.Images[2];
	}

	/// <summary>
	/// Pressed image, slot 1.
	/// </summary>
	private void cancelButton_MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
	{
		this.cancelButton.Image = smallButtonImageList.Images[1];
	}

	private void cancelButton_MouseLeave(Object sender, System.EventArgs e)
	{
		// Leaving restores the normal image, slot 0, whatever state came before.
		this.cancelButton.Image = smallButtonImageList.Images[0];
	}

	/// <summary>
	/// Left empty, so after a press the pressed image stays until the pointer leaves or a click
	/// closes the form.
	/// </summary>
	private void cancelButton_MouseUp(Object sender, System.Windows.Forms.MouseEventArgs e)
	{
	}

	private void saveButton_MouseEnter(Object sender, System.EventArgs e)
	{
		// Hover image for save, slot 5.
		this.saveButton.Image = smallButtonImageList.Images[5];
	}

	private void saveButton_MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
	{
		// Pressed image for save, slot 4.
		this.saveButton.Image = smallButtonImageList.Images[4];
	}

	private void saveButton_MouseLeave(Object sender, System.EventArgs e)
	{
		// Normal image for save, slot 3.
		this.saveButton.Image = smallButtonImageList.Images[3];
	}

	/// <summary>
	/// Empty for the same reason as the cancel MouseUp handler.
	/// </summary>
	private void saveButton_MouseUp(Object sender, System.Windows.Forms.MouseEventArgs e)
	{
	}

	/// <summary>
	/// Closes without writing anything, so checkbox changes are lost and the file and startup entry
	/// stay as they were.
	/// </summary>
	private void cancelButton_Click(Object sender, System.EventArgs e)
	{
		this.Close();
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Settings));
		this.aboutText = new System.Windows.Forms.Label();
		this.saveButton = new System.Windows.Forms.PictureBox();
		this.background = new System.Windows.Forms.PictureBox();
		this.showToolTipsCheckbox = new System.Windows.Forms.CheckBox();
		this.cancelButton = new System.Windows.Forms.PictureBox();
		this.smallButtonImageList = new System.Windows.Forms.ImageList(this.components);
		this.autoUpdateCheckbox = new System.Windows.Forms.CheckBox();
		this.topLabel = new System.Windows.Forms.Label();
		this.logCheckbox = new System.Windows.Forms.CheckBox();
		this.startupCheckbox = new System.Windows.Forms.CheckBox();
		this.showDialogCheckbox = new System.Windows.Forms.CheckBox();
		this.SuspendLayout();
		// 
		// aboutText
		// 
		this.aboutText.BackColor = Color.FromArgb(226, 214, 184);
		this.aboutText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.aboutText.ForeColor = Color.Black;
		this.aboutText.Location = new System.Drawing.Point(12, 30);
		this.aboutText.Name = "aboutText";
		this.aboutText.Size = new System.Drawing.Size(275, 134);
		this.aboutText.TabIndex = 9;
		this.aboutText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// saveButton
		// 
		this.saveButton.BackColor = Color.FromArgb(213, 213, 193);
		this.saveButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("saveButton.BackgroundImage")));
		this.saveButton.Location = new System.Drawing.Point(68, 170);
		this.saveButton.Name = "saveButton";
		this.saveButton.Size = new System.Drawing.Size(73, 21);
		this.saveButton.TabIndex = 5;
		this.saveButton.TabStop = false;
		this.saveButton.Text = "pictureBox2";
		this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
		this.saveButton.MouseEnter += new System.EventHandler(this.saveButton_MouseEnter);
		this.saveButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.saveButton_MouseUp);
		this.saveButton.MouseLeave += new System.EventHandler(this.saveButton_MouseLeave);
		this.saveButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.saveButton_MouseDown);
		// 
		// background
		// 
		this.background.BackColor = Color.FromArgb(213, 213, 193);
		this.background.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("background.BackgroundImage")));
		this.background.Location = new System.Drawing.Point(0, 0);
		this.background.Name = "background";
		this.background.Size = new System.Drawing.Size(300, 200);
		this.background.TabIndex = 8;
		this.background.TabStop = false;
		this.background.Text = "pictureBox1";
		// 
		// showToolTipsCheckbox
		// 
		this.showToolTipsCheckbox.BackColor = Color.FromArgb(226, 214, 184);
		this.showToolTipsCheckbox.Checked = true;
		this.showToolTipsCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
		this.showToolTipsCheckbox.Enabled = false;
		this.showToolTipsCheckbox.ForeColor = Color.Black;
		this.showToolTipsCheckbox.Location = new System.Drawing.Point(21, 80);
		this.showToolTipsCheckbox.Name = "showToolTipsCheckbox";
		this.showToolTipsCheckbox.Size = new System.Drawing.Size(94, 23);
		this.showToolTipsCheckbox.TabIndex = 1;
		this.showToolTipsCheckbox.Text = "Show tool tips";
		// 
		// cancelButton
		// 
		this.cancelButton.BackColor = Color.FromArgb(213, 213, 193);
		this.cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.BackgroundImage")));
		this.cancelButton.Location = new System.Drawing.Point(152, 170);
		this.cancelButton.Name = "cancelButton";
		this.cancelButton.Size = new System.Drawing.Size(73, 21);
		this.cancelButton.TabIndex = 6;
		this.cancelButton.TabStop = false;
		this.cancelButton.Text = "pictureBox2";
		this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
		this.cancelButton.MouseEnter += new System.EventHandler(this.cancelButton_MouseEnter);
		this.cancelButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cancelButton_MouseUp);
		this.cancelButton.MouseLeave += new System.EventHandler(this.cancelButton_MouseLeave);
		this.cancelButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cancelButton_MouseDown);
		// 
		// smallButtonImageList
		// 
		this.smallButtonImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
		this.smallButtonImageList.ImageSize = new System.Drawing.Size(73, 21);
		this.smallButtonImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallButtonImageList.ImageStream")));
		this.smallButtonImageList.TransparentColor = Color.Transparent;
		// 
		// autoUpdateCheckbox
		// 
		this.autoUpdateCheckbox.BackColor = Color.FromArgb(226, 214, 184);
		this.autoUpdateCheckbox.Enabled = false;
		this.autoUpdateCheckbox.ForeColor = Color.Black;
		this.autoUpdateCheckbox.Location = new System.Drawing.Point(21, 60);
		this.autoUpdateCheckbox.Name = "autoUpdateCheckbox";
		this.autoUpdateCheckbox.Size = new System.Drawing.Size(201, 23);
		this.autoUpdateCheckbox.TabIndex = 0;
		this.autoUpdateCheckbox.Text = "Check for updates on program start";
		// 
		// topLabel
		// 
		this.topLabel.BackColor = Color.FromArgb(226, 214, 184);
		this.topLabel.ForeColor = Color.Black;
		this.topLabel.Location = new System.Drawing.Point(20, 32);
		this.topLabel.Name = "topLabel";
		this.topLabel.Size = new System.Drawing.Size(256, 30);
		this.topLabel.TabIndex = 7;
		this.topLabel.Text = "Settings are NOT available in trial version.  Enable settings by purchasing for only ";
		this.topLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// logCheckbox
		// 
		this.logCheckbox.BackColor = Color.FromArgb(226, 214, 184);
		this.logCheckbox.Enabled = false;
		this.logCheckbox.ForeColor = Color.Black;
		this.logCheckbox.Location = new System.Drawing.Point(21, 100);
		this.logCheckbox.Name = "logCheckbox";
		this.logCheckbox.Size = new System.Drawing.Size(141, 23);
		this.logCheckbox.TabIndex = 2;
		this.logCheckbox.Text = "Log all processed tasks";
		// 
		// startupCheckbox
		// 
		this.startupCheckbox.BackColor = Color.FromArgb(226, 214, 184);
		this.startupCheckbox.Enabled = false;
		this.startupCheckbox.ForeColor = Color.Black;
		this.startupCheckbox.Location = new System.Drawing.Point(21, 120);
		this.startupCheckbox.Name = "startupCheckbox";
		this.startupCheckbox.Size = new System.Drawing.Size(225, 23);
		this.startupCheckbox.TabIndex = 3;
		this.startupCheckbox.Text = "Run the scheduler when Windows starts";
		// 
		// showDialogCheckbox
		// 
		this.showDialogCheckbox.BackColor = Color.FromArgb(226, 214, 184);
		this.showDialogCheckbox.Checked = true;
		this.showDialogCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
		this.showDialogCheckbox.Enabled = false;
		this.showDialogCheckbox.ForeColor = Color.Black;
		this.showDialogCheckbox.Location = new System.Drawing.Point(21, 140);
		this.showDialogCheckbox.Name = "showDialogCheckbox";
		this.showDialogCheckbox.Size = new System.Drawing.Size(259, 23);
		this.showDialogCheckbox.TabIndex = 4;
		this.showDialogCheckbox.Text = "Show dialog when running tasks in background";
		// 
		// Settings
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(300, 200);
		this.ControlBox = false;
		this.Controls.Add(this.showDialogCheckbox);
		this.Controls.Add(this.startupCheckbox);
		this.Controls.Add(this.logCheckbox);
		this.Controls.Add(this.topLabel);
		this.Controls.Add(this.showToolTipsCheckbox);
		this.Controls.Add(this.autoUpdateCheckbox);
		this.Controls.Add(this.saveButton);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.aboutText);
		this.Controls.Add(this.background);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Name = "Settings";
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Text = "Settings";
		this.ResumeLayout(false);
	}
	#endregion


	private void saveButton_Click(Object sender, System.EventArgs e)
	{
		// All five keys are set before writing. Other lines read into conf are written back
		// unchanged.
		this.conf = Functions.setConfValue(this.conf, "autoUpdate", this.autoUpdateCheckbox.Checked ? "true" : "false");
		// Each checkbox is written as the literal "true" or "false", the same strings the
		// constructor tests for.
		this.conf = Functions.setConfValue(this.conf, "showToolTips", this.showToolTipsCheckbox.Checked ? "true" : "false");
		this.conf = Functions.setConfValue(this.conf, "logResults", this.logCheckbox.Checked ? "true" : "false");
		this.conf = Functions.setConfValue(this.conf, "startWithWindows", this.startupCheckbox.Checked ? "true" : "false");
		this.conf = Functions.setConfValue(this.conf, "showBackupDialog", this.showDialogCheckbox.Checked ? "true" : "false");
		// Rewrites the config file from conf. Open, write each line, then close, in that order.
		PrintFile.makePrinter(programDirectory+Info.getConfigFile());
		for (int i=0;i<this.conf.size();i++)
		{
			PrintFile.println(this.conf.elementAt(i).ToString());
		}
		PrintFile.close();
		// The startup entry is set or removed on every save, so it always matches the checkbox.
		if (this.startupCheckbox.Checked)
		{
			// Registers the scheduler under the program name, using the full path built from
			// programDirectory.
			Reg.setStartup(Info.getProgName(), programDirectory+Info.getSchedulerExe());
		}
		else
		{
			// Removes the entry under the same program name that setStartup uses.
			Reg.removeStartup(Info.getProgName());
		}
		// Closes only after the file and the startup entry are both written.
		this.Close();
	}
		#endregion
}
