/*
 * A borderless dialog for editing one scheduled backup job, which writes the edits back to the
 * schedule file and to the schedule shared with the owner form. The constructor disables the
 * owner, centres the dialog over it, fills the boxes from the job's field vector by position, and
 * raises either the local panel or the FTP panel. Save walks the whole schedule. It prints every
 * record again through the static PrintFile calls, swaps in a rebuilt vector for the edited job,
 * relabels the selected list row and closes. Cancel only closes, and Dispose is where the owner is
 * enabled again. The mouse handlers swap button images taken from two image lists.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Summary description for Details.
/// </summary>
public class Details : System.Windows.Forms.Form
{
    /// <summary>
    /// This starts as a throwaway form, and the constructor replaces it with the owner before
    /// anything else uses it. Dispose relies on it being that owner.
    /// </summary>
    private System.Windows.Forms.Form main = new System.Windows.Forms.Form();
    /// <summary>
    /// This is a folder prefix. Save joins it directly to the scheduler file name, so it must
    /// already end with whatever separator that name needs.
    /// </summary>
    private String programDirectory = "";
    private ReadFile r = new ReadFile();
    private PrintFile p = new PrintFile();
    /// <summary>
    /// This holds the job name as loaded. Save compares each record's first field against it.
    /// </summary>
    private String oldName = "";
    /// <summary>
    /// This is the owner's list box. Save rewrites only its selected row.
    /// </summary>
    private System.Windows.Forms.ListBox schedList;
    /// <summary>
    /// This is the owner's schedule, where each element is one job's field vector in the layout the
    /// constructor reads. Save replaces the matching elements in place, so the owner sees the edit
    /// without reloading.
    /// </summary>
    private java.util.Vector sched;
    public System.Windows.Forms.PictureBox background;
    public System.Windows.Forms.Label detailsLabel;
    private System.Windows.Forms.Label label1;
    public System.Windows.Forms.PictureBox saveButton;
    public System.Windows.Forms.PictureBox cancelButton;
    private System.Windows.Forms.TextBox nameEdit;
    private System.Windows.Forms.TextBox toEdit;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.TextBox createdEdit;
    private System.Windows.Forms.TextBox lastRunEdit;
    /// <summary>
    /// Its MaxLength of 2 limits typed interval counts to two characters. The value is stored and
    /// written as text, without parsing.
    /// </summary>
    public System.Windows.Forms.TextBox dateEdit;
    /// <summary>
    /// This is a drop-down list with five fixed unit names. A stored unit shows as selected only if
    /// it matches one of those entries.
    /// </summary>
    public System.Windows.Forms.ComboBox dateCombo;	
    private System.Windows.Forms.ImageList smallButtonImageList;
    /// <summary>
    /// This panel and ftpPanel overlap exactly, and which one is in front decides the job type
    /// shown.
    /// </summary>
    private System.Windows.Forms.Panel localPanel;
    private System.Windows.Forms.TextBox fromEdit;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.Panel ftpPanel;
    private System.Windows.Forms.TextBox passwordEdit;
    private System.Windows.Forms.TextBox pathEdit;
    private System.Windows.Forms.TextBox domainEdit;
    private System.Windows.Forms.TextBox usernameEdit;
    private System.Windows.Forms.CheckBox recursiveCheckbox;
    private System.Windows.Forms.CheckBox overwriteCheckbox;
    private System.Windows.Forms.PictureBox fromDirButton;
    private System.Windows.Forms.ImageList tinyButtonImageList;
    /// <summary>
    /// This dialog and saveFolderDialog are preset in the constructor to the job's stored source
    /// and destination.
    /// </summary>
    private System.Windows.Forms.FolderBrowserDialog openFolderDialog;
    private System.Windows.Forms.FolderBrowserDialog saveFolderDialog;
    private System.Windows.Forms.PictureBox toDirButton;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;

	/// <summary>
	/// Edits one job record. The details vector is read by position: 0 name, 1 created, 2 source
	/// folder or FTP domain, 3 destination, 4 overwrite, 5 interval count, 6 interval unit, 7 last
	/// run, 8 recursive, then for FTP jobs 9 path, 10 username and 11 encrypted password. The last
	/// element is "ftp" or "local".
	/// </summary>
	public Details(System.Windows.Forms.Form f, java.util.Vector details, String progDir, 
                   System.Windows.Forms.ListBox scheduledList, java.util.Vector scheduler)
	{
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();

        // The owner must already be placed and sized, because the centring below reads its
        // Location and Size.
        main = f;
        // The owner stays disabled while this dialog is open. Dispose turns it back on, so every
        // way of closing the dialog must go through Dispose.
        main.Enabled = false;
        // Making the dialog an owned form keeps it above the owner while the owner is disabled.
        main.AddOwnedForm(this);
        // This centres the dialog over the owner. For example, an owner at (100,100) sized 600x400
        // and a 300x300 dialog give (100+300-150, 100+200-150) = (250,150).
        Location = new System.Drawing.Point(main.Location.X + main.Size.Width/2 - this.Size.Width/2, 
                                            main.Location.Y + main.Size.Height/2 - this.Size.Height/2);
        // These three references are shared with the owner, not copied. Save writes through them.
        programDirectory = progDir;
        schedList = scheduledList;
        sched = scheduler;
        
        // This is the running index into details. Each read that advances it moves to the next
        // slot, and after the nine common fields it stands at 9.
        int count = 0;
        // The name is kept before any edits so that Save can still find this record after the user
        // renames it.
        oldName = (String)details.firstElement();
        // This reads slot 0, the same value as oldName.
        nameEdit.Text = (String)details.elementAt(count++);
        // The created time is stored as a number in text form. Because the box is read-only, Save
        // copies slot 1 from the stored record instead of parsing this display text.
        createdEdit.Text = Functions.formatDate(Convert.stringToLong((String)details.elementAt(count++)),
                                                true);
        // Slot 2 is the source folder for local jobs and the domain for FTP jobs. count is not
        // advanced here, so the same value fills both boxes, and Save writes back only the one
        // that matches the job type.
        fromEdit.Text = (String)details.elementAt(count);
        domainEdit.Text = (String)details.elementAt(count++);
        toEdit.Text = (String)details.elementAt(count++);
        // The overwrite flag is slot 4. Save writes it back as lowercase text.
        overwriteCheckbox.Checked = Convert.stringToBoolean((String)details.elementAt(count++));
        // The interval count at slot 5 and its unit at slot 6 feed dateEdit and dateCombo.
        dateEdit.Text = (String)details.elementAt(count++);
        dateCombo.SelectedItem = ((String)details.elementAt(count++));
        // Last run at slot 7 is formatted like the created time, and Save takes it from the stored
        // record as well.
        lastRunEdit.Text = Functions.formatDate(Convert.stringToLong((String)details.elementAt(count++)),
                                                 true);
        recursiveCheckbox.Checked = Convert.stringToBoolean((String)details.elementAt(count++));
        // The type tag is read from the last element, so the position of the FTP fields depends
        // only on the nine common fields before them.
        if (((String)details.lastElement()).Equals("ftp"))
        {
            // This reads slots 9 and 10, the FTP path and user name.
            pathEdit.Text = (String)details.elementAt(count++);
            usernameEdit.Text = (String)details.elementAt(count++);
            // The password is decrypted for display only. Save encrypts the box text again, so an
            // unchanged password is written back through Crypt.encrypt.
            passwordEdit.Text = Crypt.decrypt((String)details.elementAt(count++));
            // Both panels share the same location and size. localPanel is added to Controls before
            // ftpPanel, so it sits on top unless this call raises the FTP panel.
            ftpPanel.BringToFront();
        }
        // The folder dialogs open at the paths already stored for the job.
        openFolderDialog.SelectedPath = fromEdit.Text;
        // For FTP jobs these paths are the domain and the remote destination, because slot 2 also
        // filled fromEdit.
        saveFolderDialog.SelectedPath = toEdit.Text;
    }

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
        // This runs on both dispose paths, so the owner is re-enabled whether or not disposing is
        // true.
        main.Enabled = true;
        // This brings the owner forward once the dialog goes away.
        main.BringToFront();
		// Component cleanup runs only on the explicit dispose path. Re-enabling the owner above
		// does not depend on this flag.
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
        this.components = new System.ComponentModel.Container();
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Details));
        this.background = new System.Windows.Forms.PictureBox();
        this.detailsLabel = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this.saveButton = new System.Windows.Forms.PictureBox();
        this.cancelButton = new System.Windows.Forms.PictureBox();
        this.nameEdit = new System.Windows.Forms.TextBox();
        this.toEdit = new System.Windows.Forms.TextBox();
        this.label3 = new System.Windows.Forms.Label();
        this.createdEdit = new System.Windows.Forms.TextBox();
        this.label4 = new System.Windows.Forms.Label();
        this.lastRunEdit = new System.Windows.Forms.TextBox();
        this.label5 = new System.Windows.Forms.Label();
        this.label6 = new System.Windows.Forms.Label();
        this.dateEdit = new System.Windows.Forms.TextBox();
        this.dateCombo = new System.Windows.Forms.ComboBox();
        this.label9 = new System.Windows.Forms.Label();
        this.smallButtonImageList = new System.Windows.Forms.ImageList(this.components);
        this.localPanel = new System.Windows.Forms.Panel();
        this.fromDirButton = new System.Windows.Forms.PictureBox();
        this.label7 = new System.Windows.Forms.Label();
        this.fromEdit = new System.Windows.Forms.TextBox();
        this.label2 = new System.Windows.Forms.Label();
        this.ftpPanel = new System.Windows.Forms.Panel();
        this.passwordEdit = new System.Windows.Forms.TextBox();
        this.label12 = new System.Windows.Forms.Label();
        this.pathEdit = new System.Windows.Forms.TextBox();
        this.label11 = new System.Windows.Forms.Label();
        this.domainEdit = new System.Windows.Forms.TextBox();
        this.label8 = new System.Windows.Forms.Label();
        this.usernameEdit = new System.Windows.Forms.TextBox();
        this.label10 = new System.Windows.Forms.Label();
        this.recursiveCheckbox = new System.Windows.Forms.CheckBox();
        this.overwriteCheckbox = new System.Windows.Forms.CheckBox();
        this.tinyButtonImageList = new System.Windows.Forms.ImageList(this.components);
        this.openFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
        this.saveFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
        this.toDirButton = new System.Windows.Forms.PictureBox();
        this.localPanel.SuspendLayout();
        this.ftpPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // background
        // 
        this.background.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(213)), ((System.Byte)(193)));
        this.background.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("background.BackgroundImage")));
        this.background.Location = new System.Drawing.Point(0, 0);
        this.background.Name = "background";
        this.background.Size = new System.Drawing.Size(300, 300);
        this.background.TabIndex = 1;
        this.background.TabStop = false;
        this.background.Text = "pictureBox1";
        // 
        // detailsLabel
        // 
        this.detailsLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.detailsLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.detailsLabel.ForeColor = System.Drawing.Color.Black;
        this.detailsLabel.Location = new System.Drawing.Point(10, 30);
        this.detailsLabel.Name = "detailsLabel";
        this.detailsLabel.Size = new System.Drawing.Size(278, 233);
        this.detailsLabel.TabIndex = 2;
        this.detailsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // label1
        // 
        this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.label1.Location = new System.Drawing.Point(17, 68);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(38, 16);
        this.label1.TabIndex = 4;
        this.label1.Text = "Name:";
        // 
        // saveButton
        // 
        this.saveButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(213)), ((System.Byte)(193)));
        this.saveButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("saveButton.BackgroundImage")));
        this.saveButton.Location = new System.Drawing.Point(68, 269);
        this.saveButton.Name = "saveButton";
        this.saveButton.Size = new System.Drawing.Size(73, 21);
        this.saveButton.TabIndex = 7;
        this.saveButton.TabStop = false;
        this.saveButton.Text = "pictureBox2";
        this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
        this.saveButton.MouseEnter += new System.EventHandler(this.saveButton_MouseEnter);
        this.saveButton.MouseLeave += new System.EventHandler(this.saveButton_MouseLeave);
        this.saveButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.saveButton_MouseDown);
        // 
        // cancelButton
        // 
        this.cancelButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(213)), ((System.Byte)(193)));
        this.cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.BackgroundImage")));
        this.cancelButton.Location = new System.Drawing.Point(152, 269);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new System.Drawing.Size(73, 21);
        this.cancelButton.TabIndex = 8;
        this.cancelButton.TabStop = false;
        this.cancelButton.Text = "pictureBox2";
        this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
        this.cancelButton.MouseEnter += new System.EventHandler(this.cancelButton_MouseEnter);
        this.cancelButton.MouseLeave += new System.EventHandler(this.cancelButton_MouseLeave);
        this.cancelButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cancelButton_MouseDown);
        // 
        // nameEdit
        // 
        this.nameEdit.BackColor = System.Drawing.Color.White;
        this.nameEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(159)), ((System.Byte)(96)), ((System.Byte)(0)));
        this.nameEdit.Location = new System.Drawing.Point(56, 64);
        this.nameEdit.MaxLength = 15;
        this.nameEdit.Name = "nameEdit";
        this.nameEdit.Size = new System.Drawing.Size(94, 20);
        this.nameEdit.TabIndex = 9;
        this.nameEdit.Text = "";
        // 
        // toEdit
        // 
        this.toEdit.BackColor = System.Drawing.Color.White;
        this.toEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(159)), ((System.Byte)(96)), ((System.Byte)(0)));
        this.toEdit.Location = new System.Drawing.Point(39, 133);
        this.toEdit.MaxLength = 0;
        this.toEdit.Name = "toEdit";
        this.toEdit.Size = new System.Drawing.Size(214, 20);
        this.toEdit.TabIndex = 13;
        this.toEdit.Text = "";
        // 
        // label3
        // 
        this.label3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.label3.Location = new System.Drawing.Point(17, 137);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(38, 16);
        this.label3.TabIndex = 12;
        this.label3.Text = "To:";
        // 
        // createdEdit
        // 
        this.createdEdit.BackColor = System.Drawing.Color.White;
        this.createdEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(159)), ((System.Byte)(96)), ((System.Byte)(0)));
        this.createdEdit.Location = new System.Drawing.Point(65, 156);
        this.createdEdit.MaxLength = 0;
        this.createdEdit.Name = "createdEdit";
        this.createdEdit.ReadOnly = true;
        this.createdEdit.Size = new System.Drawing.Size(143, 20);
        this.createdEdit.TabIndex = 15;
        this.createdEdit.Text = "";
        // 
        // label4
        // 
        this.label4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.label4.Location = new System.Drawing.Point(17, 160);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(48, 16);
        this.label4.TabIndex = 14;
        this.label4.Text = "Created:";
        // 
        // lastRunEdit
        // 
        this.lastRunEdit.BackColor = System.Drawing.Color.White;
        this.lastRunEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(159)), ((System.Byte)(96)), ((System.Byte)(0)));
        this.lastRunEdit.Location = new System.Drawing.Point(70, 179);
        this.lastRunEdit.MaxLength = 0;
        this.lastRunEdit.Name = "lastRunEdit";
        this.lastRunEdit.ReadOnly = true;
        this.lastRunEdit.Size = new System.Drawing.Size(143, 20);
        this.lastRunEdit.TabIndex = 17;
        this.lastRunEdit.Text = "";
        // 
        // label5
        // 
        this.label5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.label5.Location = new System.Drawing.Point(17, 183);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(54, 16);
        this.label5.TabIndex = 16;
        this.label5.Text = "Last Run:";
        // 
        // label6
        // 
        this.label6.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.label6.Location = new System.Drawing.Point(17, 206);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(65, 16);
        this.label6.TabIndex = 18;
        this.label6.Text = "Run every:";
        // 
        // dateEdit
        // 
        this.dateEdit.BackColor = System.Drawing.Color.White;
        this.dateEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(159)), ((System.Byte)(96)), ((System.Byte)(0)));
        this.dateEdit.Location = new System.Drawing.Point(77, 202);
        this.dateEdit.MaxLength = 2;
        this.dateEdit.Name = "dateEdit";
        this.dateEdit.Size = new System.Drawing.Size(28, 20);
        this.dateEdit.TabIndex = 19;
        this.dateEdit.Text = "";
        // 
        // dateCombo
        // 
        this.dateCombo.BackColor = System.Drawing.Color.White;
        this.dateCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.dateCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(159)), ((System.Byte)(96)), ((System.Byte)(0)));
        this.dateCombo.ItemHeight = 13;
        this.dateCombo.Items.AddRange(new object[] {
                                                       "Minute(s)",
                                                       "Hour(s)",
                                                       "Day(s)",
                                                       "Week(s)",
                                                       "Month(s)"});
        this.dateCombo.Location = new System.Drawing.Point(109, 202);
        this.dateCombo.Name = "dateCombo";
        this.dateCombo.Size = new System.Drawing.Size(68, 21);
        this.dateCombo.TabIndex = 20;
        // 
        // label9
        // 
        this.label9.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.label9.Location = new System.Drawing.Point(21, 33);
        this.label9.Name = "label9";
        this.label9.Size = new System.Drawing.Size(254, 29);
        this.label9.TabIndex = 25;
        this.label9.Text = "Make your changes and click the Save button.  Otherwise, click the Cancel button." +
            "";
        this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // smallButtonImageList
        // 
        this.smallButtonImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        this.smallButtonImageList.ImageSize = new System.Drawing.Size(73, 21);
        this.smallButtonImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallButtonImageList.ImageStream")));
        this.smallButtonImageList.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // localPanel
        // 
        this.localPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.localPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.fromDirButton,
                                                                                 this.label7,
                                                                                 this.fromEdit,
                                                                                 this.label2});
        this.localPanel.Location = new System.Drawing.Point(11, 84);
        this.localPanel.Name = "localPanel";
        this.localPanel.Size = new System.Drawing.Size(273, 48);
        this.localPanel.TabIndex = 28;
        // 
        // fromDirButton
        // 
        this.fromDirButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fromDirButton.BackgroundImage")));
        this.fromDirButton.Location = new System.Drawing.Point(245, 26);
        this.fromDirButton.Name = "fromDirButton";
        this.fromDirButton.Size = new System.Drawing.Size(26, 20);
        this.fromDirButton.TabIndex = 15;
        this.fromDirButton.TabStop = false;
        this.fromDirButton.Click += new System.EventHandler(this.fromDirButton_Click);
        this.fromDirButton.MouseEnter += new System.EventHandler(this.fromDirButton_MouseEnter);
        this.fromDirButton.MouseLeave += new System.EventHandler(this.fromDirButton_MouseLeave);
        this.fromDirButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fromDirButton_MouseDown);
        // 
        // label7
        // 
        this.label7.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.label7.Location = new System.Drawing.Point(6, 6);
        this.label7.Name = "label7";
        this.label7.Size = new System.Drawing.Size(142, 16);
        this.label7.TabIndex = 14;
        this.label7.Text = "Backup type: local";
        // 
        // fromEdit
        // 
        this.fromEdit.BackColor = System.Drawing.Color.White;
        this.fromEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(159)), ((System.Byte)(96)), ((System.Byte)(0)));
        this.fromEdit.Location = new System.Drawing.Point(41, 26);
        this.fromEdit.MaxLength = 0;
        this.fromEdit.Name = "fromEdit";
        this.fromEdit.Size = new System.Drawing.Size(201, 20);
        this.fromEdit.TabIndex = 13;
        this.fromEdit.Text = "";
        // 
        // label2
        // 
        this.label2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.label2.Location = new System.Drawing.Point(6, 30);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(38, 16);
        this.label2.TabIndex = 12;
        this.label2.Text = "From:";
        // 
        // ftpPanel
        // 
        this.ftpPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.ftpPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                               this.passwordEdit,
                                                                               this.label12,
                                                                               this.pathEdit,
                                                                               this.label11,
                                                                               this.domainEdit,
                                                                               this.label8,
                                                                               this.usernameEdit,
                                                                               this.label10});
        this.ftpPanel.Location = new System.Drawing.Point(11, 84);
        this.ftpPanel.Name = "ftpPanel";
        this.ftpPanel.Size = new System.Drawing.Size(273, 48);
        this.ftpPanel.TabIndex = 29;
        // 
        // passwordEdit
        // 
        this.passwordEdit.BackColor = System.Drawing.Color.White;
        this.passwordEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(159)), ((System.Byte)(96)), ((System.Byte)(0)));
        this.passwordEdit.Location = new System.Drawing.Point(190, 26);
        this.passwordEdit.MaxLength = 0;
        this.passwordEdit.Name = "passwordEdit";
        this.passwordEdit.PasswordChar = '*';
        this.passwordEdit.Size = new System.Drawing.Size(77, 20);
        this.passwordEdit.TabIndex = 19;
        this.passwordEdit.Text = "";
        // 
        // label12
        // 
        this.label12.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.label12.Location = new System.Drawing.Point(132, 30);
        this.label12.Name = "label12";
        this.label12.Size = new System.Drawing.Size(73, 16);
        this.label12.TabIndex = 18;
        this.label12.Text = "Password:";
        // 
        // pathEdit
        // 
        this.pathEdit.BackColor = System.Drawing.Color.White;
        this.pathEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(159)), ((System.Byte)(96)), ((System.Byte)(0)));
        this.pathEdit.Location = new System.Drawing.Point(163, 4);
        this.pathEdit.MaxLength = 0;
        this.pathEdit.Name = "pathEdit";
        this.pathEdit.Size = new System.Drawing.Size(104, 20);
        this.pathEdit.TabIndex = 17;
        this.pathEdit.Text = "";
        // 
        // label11
        // 
        this.label11.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.label11.Location = new System.Drawing.Point(132, 8);
        this.label11.Name = "label11";
        this.label11.Size = new System.Drawing.Size(49, 16);
        this.label11.TabIndex = 16;
        this.label11.Text = "Path:";
        // 
        // domainEdit
        // 
        this.domainEdit.BackColor = System.Drawing.Color.White;
        this.domainEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(159)), ((System.Byte)(96)), ((System.Byte)(0)));
        this.domainEdit.Location = new System.Drawing.Point(53, 3);
        this.domainEdit.MaxLength = 0;
        this.domainEdit.Name = "domainEdit";
        this.domainEdit.Size = new System.Drawing.Size(76, 20);
        this.domainEdit.TabIndex = 15;
        this.domainEdit.Text = "";
        // 
        // label8
        // 
        this.label8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.label8.Location = new System.Drawing.Point(6, 7);
        this.label8.Name = "label8";
        this.label8.Size = new System.Drawing.Size(49, 16);
        this.label8.TabIndex = 14;
        this.label8.Text = "Domain:";
        // 
        // usernameEdit
        // 
        this.usernameEdit.BackColor = System.Drawing.Color.White;
        this.usernameEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(159)), ((System.Byte)(96)), ((System.Byte)(0)));
        this.usernameEdit.Location = new System.Drawing.Point(66, 26);
        this.usernameEdit.MaxLength = 0;
        this.usernameEdit.Name = "usernameEdit";
        this.usernameEdit.Size = new System.Drawing.Size(62, 20);
        this.usernameEdit.TabIndex = 13;
        this.usernameEdit.Text = "";
        // 
        // label10
        // 
        this.label10.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.label10.Location = new System.Drawing.Point(6, 30);
        this.label10.Name = "label10";
        this.label10.Size = new System.Drawing.Size(73, 16);
        this.label10.TabIndex = 12;
        this.label10.Text = "Username:";
        // 
        // recursiveCheckbox
        // 
        this.recursiveCheckbox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.recursiveCheckbox.CheckAlign = System.Drawing.ContentAlignment.BottomRight;
        this.recursiveCheckbox.Location = new System.Drawing.Point(16, 241);
        this.recursiveCheckbox.Name = "recursiveCheckbox";
        this.recursiveCheckbox.Size = new System.Drawing.Size(77, 16);
        this.recursiveCheckbox.TabIndex = 27;
        this.recursiveCheckbox.Text = "Recursive:";
        // 
        // overwriteCheckbox
        // 
        this.overwriteCheckbox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.overwriteCheckbox.CheckAlign = System.Drawing.ContentAlignment.BottomRight;
        this.overwriteCheckbox.Location = new System.Drawing.Point(16, 224);
        this.overwriteCheckbox.Name = "overwriteCheckbox";
        this.overwriteCheckbox.Size = new System.Drawing.Size(75, 16);
        this.overwriteCheckbox.TabIndex = 26;
        this.overwriteCheckbox.Text = "Overwrite:";
        // 
        // tinyButtonImageList
        // 
        this.tinyButtonImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        this.tinyButtonImageList.ImageSize = new System.Drawing.Size(26, 20);
        this.tinyButtonImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tinyButtonImageList.ImageStream")));
        this.tinyButtonImageList.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // openFolderDialog
        // 
        this.openFolderDialog.Description = "Please select the folder you wish to obtain files from for Backup.";
        // 
        // saveFolderDialog
        // 
        this.saveFolderDialog.Description = "Please select the folder where you wish to put the Backup file.";
        // 
        // toDirButton
        // 
        this.toDirButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("toDirButton.BackgroundImage")));
        this.toDirButton.Location = new System.Drawing.Point(256, 133);
        this.toDirButton.Name = "toDirButton";
        this.toDirButton.Size = new System.Drawing.Size(26, 20);
        this.toDirButton.TabIndex = 30;
        this.toDirButton.TabStop = false;
        this.toDirButton.Click += new System.EventHandler(this.toDirButton_Click);
        this.toDirButton.MouseEnter += new System.EventHandler(this.toDirButton_MouseEnter);
        this.toDirButton.MouseLeave += new System.EventHandler(this.toDirButton_MouseLeave);
        this.toDirButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toDirButton_MouseDown);
        // 
        // Details
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(300, 300);
        this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                      this.toDirButton,
                                                                      this.localPanel,
                                                                      this.ftpPanel,
                                                                      this.nameEdit,
                                                                      this.label1,
                                                                      this.recursiveCheckbox,
                                                                      this.overwriteCheckbox,
                                                                      this.label9,
                                                                      this.dateEdit,
                                                                      this.dateCombo,
                                                                      this.label6,
                                                                      this.lastRunEdit,
                                                                      this.label5,
                                                                      this.createdEdit,
                                                                      this.label4,
                                                                      this.toEdit,
                                                                      this.label3,
                                                                      this.saveButton,
                                                                      this.cancelButton,
                                                                      this.detailsLabel,
                                                                      this.background});
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "Details";
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "Details";
        this.localPanel.ResumeLayout(false);
        this.ftpPanel.ResumeLayout(false);
        this.ResumeLayout(false);

    }
	#endregion

    /*the handle for when the user clicks save button
     **it populates the scheduled
     **tasks list, saves to file and closes the Form*/
    private void saveButton_Click(object sender, System.EventArgs e)
    {
        // The whole schedule file is rewritten. Every record in sched is printed again, in its
        // current order, between makePrinter and close.
        PrintFile.makePrinter(programDirectory + Info.getSchedulerFile());
        // The loop index i is needed so that setElementAt can replace the record in place.
        for (int i = 0; i < sched.size(); i++)
        {   //find all remaining users and print them out to file
            // Each element is one job's field vector, with the name first and the type tag last.
            java.util.Vector userSched = (java.util.Vector)sched.elementAt(i);
            // Every record whose first field equals the old name is replaced with the edited
            // values.
            if (((String)userSched.firstElement()).Equals(oldName))
            {   //make new sched details vector to replace old sched vector
                // This vector is filled in the same order as the printed line, so the file and
                // memory hold the same fields.
                java.util.Vector newSched = new java.util.Vector();
                // Fields are written in the same order the constructor reads them, and each field
                // ends with "|". Created (1) and last run (7) are copied from the stored record,
                // not taken from the boxes.
                PrintFile.print(nameEdit.Text + "|" + 
                        (String)userSched.elementAt(1) + "|");
                newSched.addElement(nameEdit.Text);
                newSched.addElement((String)userSched.elementAt(1));
                // The job type comes from the stored record, not from the panel that is showing,
                // so this dialog cannot change a job between FTP and local.
                if (((String)userSched.lastElement()).Equals("ftp"))
                {
                    PrintFile.print(domainEdit.Text + "|");
                    newSched.addElement(domainEdit.Text);
                }
                else
                {
                    PrintFile.print(fromEdit.Text + "|");
                    newSched.addElement(fromEdit.Text);
                }
                // Booleans are written as lowercase "true" or "false", the same text the
                // constructor hands to stringToBoolean.
                PrintFile.print(toEdit.Text + "|" + overwriteCheckbox.Checked.ToString().ToLower() + "|" + dateEdit.Text + "|" +
                        dateCombo.SelectedItem + "|" + (String)userSched.elementAt(7) + "|" +
                        recursiveCheckbox.Checked.ToString().ToLower() + "|");
                newSched.addElement(toEdit.Text);
                newSched.addElement(overwriteCheckbox.Checked.ToString().ToLower());
                newSched.addElement(dateEdit.Text);
                // Concatenating with "" turns the selected item into a string, and a null
                // selection becomes an empty string instead of failing the cast.
                newSched.addElement("" + dateCombo.SelectedItem);
                newSched.addElement((String)userSched.elementAt(7));
                newSched.addElement(recursiveCheckbox.Checked.ToString().ToLower());
                // An FTP record ends up with 13 fields: the nine common ones, then path, user
                // name, encrypted password and "ftp". A local record has 10, ending in "local".
                if (((String)userSched.lastElement()).Equals("ftp"))
                {   //its an ftp transfer
                    PrintFile.println(pathEdit.Text + "|" + usernameEdit.Text + "|" +
                                Crypt.encrypt(passwordEdit.Text) + "|" + "ftp" + "|");
                    newSched.addElement(pathEdit.Text);
                    newSched.addElement(usernameEdit.Text);
                    newSched.addElement(Crypt.encrypt(passwordEdit.Text));
                    newSched.addElement("ftp");
                }
                else
                {   //its local transfer
                    // The local tag closes the line, so the record ends with "local|" and a
                    // newline.
                    PrintFile.println("local" + "|");
                    newSched.addElement("local");
                }
                // Only the row at SelectedIndex is relabelled, so it must be the row this dialog
                // was opened for.
                schedList.Items[schedList.SelectedIndex] =  nameEdit.Text + "    " + 
                                                            "Created: " + createdEdit.Text + "    " +
                                                            "Run every " + dateEdit.Text + " " +
                                                            dateCombo.SelectedItem + "    " +
                                                            "Last run: " + lastRunEdit.Text;
                // The in-memory vector is replaced as well, so the list and the file stay the same
                // without reloading.
                sched.setElementAt(newSched, i);
            }
            else
            {   //if not, resave it
                // Records that are not being edited are written back field by field, keeping their
                // original order.
                for (int j = 0; j < userSched.size(); j++)
                {
                    // Each field is followed by "|". For example, fields "a" and "b" become
                    // "a|b|", and the println below ends the line.
                    PrintFile.print(((String)userSched.elementAt(j)) + "|");
                }
                PrintFile.println("");
            }
        }
        // The file is closed only after every record has been printed. An exception partway
        // through would skip this and the Close below.
        PrintFile.close();
        // Close is called only after the file is written and both the list and sched are updated.
        Close();
    }

    /*the handle for when user clicks cancel button*/
    private void cancelButton_Click(object sender, System.EventArgs e)
    {
        // Nothing is written here, so the file, sched and the list row all keep their earlier
        // values.
        Close();
    }

    /*suite of handlers to take care of images changing
     **on the cancel button*/
    private void cancelButton_MouseDown(object sender, 
                                        System.Windows.Forms.MouseEventArgs e)
    {
        // smallButtonImageList holds the save images at 0 normal, 1 pressed and 2 hover, and the
        // cancel images at 3 normal, 4 pressed and 5 hover.
        cancelButton.Image = smallButtonImageList.Images[4];
    }

    /// <summary>
    /// Entering shows the hover image. After MouseDown the pressed image stays until MouseLeave,
    /// because no MouseUp handler is attached.
    /// </summary>
    private void cancelButton_MouseEnter(object sender, System.EventArgs e)
    {
        cancelButton.Image = smallButtonImageList.Images[5];
    }

    /// <summary>
    /// Leaving restores the normal cancel image at index 3.
    /// </summary>
    private void cancelButton_MouseLeave(object sender, System.EventArgs e)
    {
        cancelButton.Image = smallButtonImageList.Images[3];
    }

    /*suite of handlers to take care of images changing on
     **the save button*/
    private void saveButton_MouseDown(object sender, 
                                      System.Windows.Forms.MouseEventArgs e)
    {
        // The pressed save image stays until the pointer leaves the button.
        saveButton.Image = smallButtonImageList.Images[1];
    }

    /// <summary>
    /// Entering shows the hover save image.
    /// </summary>
    private void saveButton_MouseEnter(object sender, System.EventArgs e)
    {
        saveButton.Image = smallButtonImageList.Images[2];
    }

    /// <summary>
    /// Leaving restores the normal save image at index 0.
    /// </summary>
    private void saveButton_MouseLeave(object sender, System.EventArgs e)
    {
        saveButton.Image = smallButtonImageList.Images[0];
    }

    /*the handler for when user clicks the button to browse for directory to backup*/
    private void fromDirButton_Click(object sender, System.EventArgs e)
    {
        // Showing the dialog modally blocks this handler until the user confirms or cancels the
        // folder choice.
        DialogResult result = openFolderDialog.ShowDialog();
        // The text box changes only when the user confirms with OK. Cancelling leaves the current
        // path in place.
        if (result.Equals(DialogResult.OK))
        {
            // The chosen path gets a trailing backslash added before getPathOnly reduces it, so
            // that both folder buttons store paths in the same form.
            String returnString = Functions.getPathOnly(Functions.addSlash(openFolderDialog.SelectedPath, @"\"), 
                                                                           @"\");
            // Only fromEdit is updated here. openFolderDialog keeps the chosen path as its
            // SelectedPath for the next time it opens.
            fromEdit.Text = returnString;
        }
    }

    /*handlers for the images on the tiny button next to the textbox for fromDir*/
    private void fromDirButton_MouseDown(object sender, 
                                         System.Windows.Forms.MouseEventArgs e)
    {
        // tinyButtonImageList holds 0 normal, 1 pressed and 2 hover, and both folder buttons share
        // it.
        fromDirButton.Image = tinyButtonImageList.Images[1];
    }

    /// <summary>
    /// Entering shows the hover image on the source folder button.
    /// </summary>
    private void fromDirButton_MouseEnter(object sender, System.EventArgs e)
    {
        fromDirButton.Image = tinyButtonImageList.Images[2];
    }

    /// <summary>
    /// Leaving restores the normal image.
    /// </summary>
    private void fromDirButton_MouseLeave(object sender, System.EventArgs e)
    {
        fromDirButton.Image = tinyButtonImageList.Images[0];
    }

    /*the handler for when user clicks the button to browse for directory to put the backup in*/
    private void toDirButton_Click(object sender, System.EventArgs e)
    {
        // This mirrors fromDirButton_Click for the destination folder.
        DialogResult result = saveFolderDialog.ShowDialog();
        // Cancelling the folder dialog leaves toEdit unchanged.
        if (result.Equals(DialogResult.OK))
        {
            // The path is normalised the same way as the source path, so both boxes store paths in
            // the same form.
            String returnString = Functions.getPathOnly(Functions.addSlash(saveFolderDialog.SelectedPath, @"\"), 
                @"\");
            // Save writes this text as the job's destination.
            toEdit.Text = returnString;
        }
    }

    /*handlers for the images on the tiny button next to the textbox for toDir*/
    private void toDirButton_MouseDown(object sender, 
        System.Windows.Forms.MouseEventArgs e)
    {
        // The pressed image stays until MouseLeave.
        toDirButton.Image = tinyButtonImageList.Images[1];
    }

    private void toDirButton_MouseEnter(object sender, System.EventArgs e)
    {
        // Entering shows the hover image on the destination folder button.
        toDirButton.Image = tinyButtonImageList.Images[2];
    }

    private void toDirButton_MouseLeave(object sender, System.EventArgs e)
    {
        // Leaving restores the normal image.
        toDirButton.Image = tinyButtonImageList.Images[0];
    }
}
