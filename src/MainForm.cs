/*
 * Main window with four buttons. The settings dialog keeps two numbers that the other buttons
 * read. Capture hands those numbers, and a viewer for the captured frames, to a region selection.
 * The animation button passes the picked files, the first file's size and a delay to a progress
 * dialog. Register writes the login fields to the registry.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The main window: one button for each screen, handing each result on to the next.
/// </summary>
public sealed class MainForm : Form
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button btnSettings;
    private System.Windows.Forms.Button btnCapture;
    private System.Windows.Forms.Button btnAnimation;
    private System.Windows.Forms.Button btnRegister;
    // Width is the capture's interval in 100 ms units, Height its frame count.
    private SizeDialog sizeDialog = new SizeDialog();

    public MainForm()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.btnSettings = new System.Windows.Forms.Button();
        this.btnCapture = new System.Windows.Forms.Button();
        this.btnAnimation = new System.Windows.Forms.Button();
        this.btnRegister = new System.Windows.Forms.Button();
        this.SuspendLayout();
        this.btnSettings.Location = new System.Drawing.Point(12, 12);
        this.btnSettings.Name = "btnSettings";
        this.btnSettings.Size = new System.Drawing.Size(160, 30);
        this.btnSettings.TabIndex = 0;
        this.btnSettings.Text = "Settings...";
        this.btnSettings.UseVisualStyleBackColor = true;
        this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
        this.btnCapture.Location = new System.Drawing.Point(12, 48);
        this.btnCapture.Name = "btnCapture";
        this.btnCapture.Size = new System.Drawing.Size(160, 30);
        this.btnCapture.TabIndex = 1;
        this.btnCapture.Text = "Capture...";
        this.btnCapture.UseVisualStyleBackColor = true;
        this.btnCapture.Click += new System.EventHandler(this.btnCapture_Click);
        this.btnAnimation.Location = new System.Drawing.Point(12, 84);
        this.btnAnimation.Name = "btnAnimation";
        this.btnAnimation.Size = new System.Drawing.Size(160, 30);
        this.btnAnimation.TabIndex = 2;
        this.btnAnimation.Text = "Animated GIF...";
        this.btnAnimation.UseVisualStyleBackColor = true;
        this.btnAnimation.Click += new System.EventHandler(this.btnAnimation_Click);
        this.btnRegister.Location = new System.Drawing.Point(12, 120);
        this.btnRegister.Name = "btnRegister";
        this.btnRegister.Size = new System.Drawing.Size(160, 30);
        this.btnRegister.TabIndex = 3;
        this.btnRegister.Text = "Register...";
        this.btnRegister.UseVisualStyleBackColor = true;
        this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(184, 162);
        this.Controls.Add(this.btnSettings);
        this.Controls.Add(this.btnCapture);
        this.Controls.Add(this.btnAnimation);
        this.Controls.Add(this.btnRegister);
        this.MaximizeBox = false;
        this.Name = "MainForm";
        this.Text = "ScreenGif";
        this.ResumeLayout(false);
    }

    private void btnSettings_Click(object sender, EventArgs e)
    {
        // The same dialog instance is shown on every click and its result is not checked, so
        // whatever numbers it holds carry over to later capture and animation clicks.
        sizeDialog.ShowDialog();
    }

    private void btnCapture_Click(object sender, EventArgs e)
    {
        SelectionForm selection = new SelectionForm();
        // The capture gets the interval in its 100 ms units unchanged, while the animation button
        // below converts it to milliseconds.
        selection.FrameDelay = sizeDialog.Width;
        selection.FrameCount = sizeDialog.Height;
        selection.SetResultForm(new ImageViewerForm());
        selection.ShowDialog();
    }

    private void btnAnimation_Click(object sender, EventArgs e)
    {
        ImagePickerForm picker = new ImagePickerForm();
        if (picker.ShowDialog() != DialogResult.OK)
        {
            return;
        }
        ArrayList paths = picker.GetItemTags();
        ProgressForm progress = new ProgressForm();
        // Image.FromFile keeps the file open until the image is disposed, so the first file is
        // opened only long enough to read its size. The delay is Width * 100, so the default of 10
        // gives 1000 ms.
        using (Image first = Image.FromFile((string)paths[0]))
        {
            progress.SetImages(first.Width, first.Height, sizeDialog.Width * 100, paths);
        }
        progress.ShowDialog();
    }

    private void btnRegister_Click(object sender, EventArgs e)
    {
        LoginForm login = new LoginForm();
        // Only an OK result writes the two values. Cancelling leaves the stored values as they
        // were.
        if (login.ShowDialog() == DialogResult.OK)
        {
            RegistryHelper.SetRegistryValue("UserName", login.UserName);
            RegistryHelper.SetRegistryValue("Password", login.Password);
        }
    }
}
