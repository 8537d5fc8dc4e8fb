/*
 * Shows a small borderless notice, centered and kept out of the taskbar, that closes itself when
 * its five-second timer first fires. setRunningLabel replaces the notice's built-in message.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

public class Startup : System.Windows.Forms.Form
{
    private System.ComponentModel.IContainer components;
    public System.Windows.Forms.Label mainLabel;
    public System.Windows.Forms.PictureBox background;
    private System.Windows.Forms.Timer timer;
    public System.Windows.Forms.ImageList smallButtonImageList;
    public System.Windows.Forms.Label runningLabel;


    public Startup()
    {
        this.InitializeComponent();
    }
    //---------------------------------------------------------------------

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    //---------------------------------------------------------------------

    public void setRunningLabel(string text)
    {
        // Scheduler passes its program directory here, so that path replaces the default message.
        this.runningLabel.Text = text;
    }

    //---------------------------------------------------------------------

    #region Windows Form Designer generated code
    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Startup));
        this.mainLabel = new System.Windows.Forms.Label();
        this.background = new System.Windows.Forms.PictureBox();
        this.runningLabel = new System.Windows.Forms.Label();
        this.timer = new System.Windows.Forms.Timer(this.components);
        this.smallButtonImageList = new System.Windows.Forms.ImageList(this.components);
        this.SuspendLayout();
        // 
        // mainLabel
        // 
        this.mainLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.mainLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.mainLabel.ForeColor = System.Drawing.Color.Black;
        this.mainLabel.Location = new System.Drawing.Point(12, 30);
        this.mainLabel.Name = "mainLabel";
        this.mainLabel.Size = new System.Drawing.Size(275, 56);
        this.mainLabel.TabIndex = 1;
        this.mainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // background
        // 
        this.background.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(213)), ((System.Byte)(193)));
        this.background.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("background.BackgroundImage")));
        this.background.Location = new System.Drawing.Point(0, 0);
        this.background.Name = "background";
        this.background.Size = new System.Drawing.Size(300, 100);
        this.background.TabIndex = 0;
        this.background.TabStop = false;
        this.background.Text = "pictureBox1";
        // 
        // runningLabel
        // 
        this.runningLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(214)), ((System.Byte)(184)));
        this.runningLabel.Location = new System.Drawing.Point(27, 37);
        this.runningLabel.Name = "runningLabel";
        this.runningLabel.Size = new System.Drawing.Size(242, 41);
        this.runningLabel.TabIndex = 4;
        this.runningLabel.Text = "Lorveto-File Backup Scheduler is now running.  Your scheduled backups will run in the" +
        " background while you work.";
        this.runningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // timer
        // 
        this.timer.Enabled = true;
        this.timer.Interval = 5000;
        this.timer.Tick += new System.EventHandler(this.timer_Tick);
        // 
        // smallButtonImageList
        // 
        this.smallButtonImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        this.smallButtonImageList.ImageSize = new System.Drawing.Size(73, 21);
        this.smallButtonImageList.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // Startup
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(300, 100);
        this.ControlBox = false;
        this.Controls.Add(this.runningLabel);
        this.Controls.Add(this.mainLabel);
        this.Controls.Add(this.background);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "Startup";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Startup";
        this.ResumeLayout(false);
    }
    #endregion

    private void timer_Tick(object sender, EventArgs e)
    {
        // Closing on the first tick makes this a one-shot notice; the timer belongs to components,
        // so Dispose releases it along with the form.
        this.Close();
    }
}
