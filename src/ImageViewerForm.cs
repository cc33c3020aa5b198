/*
 * Shows a list of images one at a time in a zoomed picture box. LoadImages replaces the list and
 * sizes the bottom track bar to it, and each change of the track bar's value picks the image to
 * show.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Shows the captured frames one at a time; the track bar steps through them.
/// </summary>
public sealed class ImageViewerForm : Form
{
  private System.ComponentModel.IContainer components = null;
  private PictureBox pictureBox1;
  private TrackBar trackBar1;
  private ArrayList images = new ArrayList();

  public ImageViewerForm()
  {
    InitializeComponent();
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    this.pictureBox1 = new PictureBox();
    this.trackBar1 = new TrackBar();
    ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
    this.SuspendLayout();
    // 
    // pictureBox1
    // 
    this.pictureBox1.Dock = DockStyle.Fill;
    this.pictureBox1.Name = "pictureBox1";
    this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
    this.pictureBox1.TabIndex = 0;
    this.pictureBox1.TabStop = false;
    // 
    // trackBar1
    // 
    this.trackBar1.Dock = DockStyle.Bottom;
    this.trackBar1.Maximum = 0;
    this.trackBar1.Name = "trackBar1";
    this.trackBar1.TabIndex = 1;
    this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
    // 
    // ImageViewerForm
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(480, 360);
    this.Controls.Add(this.pictureBox1);
    this.Controls.Add(this.trackBar1);
    this.Name = "ImageViewerForm";
    this.Text = "Captured frames";
    ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
    this.ResumeLayout(false);
    this.PerformLayout();
  }

  public void LoadImages(ArrayList images)
  {
    this.images = images;
    this.trackBar1.Value = 0;
    // The range is count minus one, floored at 0: three images give Maximum 2, and an empty list
    // gives 0. ShowFrame(0) is called directly because ValueChanged does not fire if Value was
    // already 0, and its bounds check shows no image when the list is empty.
    this.trackBar1.Maximum = Math.Max(0, images.Count - 1);
    ShowFrame(0);
  }

  private void ShowFrame(int index)
  {
    this.pictureBox1.Image = index < images.Count ? (Image)images[index] : null;
  }

  private void trackBar1_ValueChanged(object sender, EventArgs e)
  {
    ShowFrame(this.trackBar1.Value);
  }
}
