/*
 * Collects image files dropped onto a dialog. A drop uses only the first dropped path and keeps it
 * only if it decodes as BMP, JPEG or PNG. A kept file adds its picture to the 48 by 48 image list
 * and a list item tagged with the path, and enables OK. After the dialog closes with OK,
 * GetItemTags returns the tagged paths in list order.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.IO;

public sealed class ImagePickerForm : Form
{
  private System.ComponentModel.IContainer components = null;
  private Label label1;
  private ListView listView1;
  private Button buttonCancel;
  private Button buttonOK;
  private ImageList imageList;

  public ImagePickerForm()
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
    this.components = new System.ComponentModel.Container();
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImagePickerForm));
    this.label1 = new Label();
    this.listView1 = new ListView();
    this.imageList = new ImageList(this.components);
    this.buttonCancel = new Button();
    this.buttonOK = new Button();
    this.SuspendLayout();
    // 
    // label1
    // 
    this.label1.AutoSize = true;
    this.label1.Font = new System.Drawing.Font(StringLookup.ta(1735218573), 9F);
    this.label1.Location = new System.Drawing.Point(4, 3);
    this.label1.Name = StringLookup.ta(1735218365);
    this.label1.Size = new System.Drawing.Size(289, 17);
    this.label1.TabIndex = 0;
    this.label1.Text = StringLookup.ta(1735214150);
    // 
    // listView1
    // 
    this.listView1.Font = new System.Drawing.Font(StringLookup.ta(1735218573), 9F);
    this.listView1.LargeImageList = this.imageList;
    this.listView1.Location = new System.Drawing.Point(6, 38);
    this.listView1.Name = StringLookup.ta(1735214089);
    this.listView1.Size = new System.Drawing.Size(333, 201);
    this.listView1.TabIndex = 1;
    this.listView1.UseCompatibleStateImageBehavior = false;
    this.listView1.SelectedIndexChanged += listView1_SelectedIndexChanged;
    // 
    // imageList
    // 
    this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
    this.imageList.ImageSize = new System.Drawing.Size(48, 48);
    this.imageList.TransparentColor = System.Drawing.Color.Transparent;
    // 
    // buttonCancel
    // 
    this.buttonCancel.Font = new System.Drawing.Font(StringLookup.ta(1735218573), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.buttonCancel.Image = (System.Drawing.Image)(resources.GetObject(StringLookup.ta(1735218452)));
    this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
    this.buttonCancel.Location = new System.Drawing.Point(9, 262);
    this.buttonCancel.Margin = new Padding(3,5,3,5);
    this.buttonCancel.Name = StringLookup.ta(1735218424);
    this.buttonCancel.Size = new System.Drawing.Size(78, 34);
    this.buttonCancel.TabIndex = 14;
    this.buttonCancel.Text = StringLookup.ta(1735220820);
    this.buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
    this.buttonCancel.UseVisualStyleBackColor = true;
    this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
    // 
    // buttonOK
    // 
    this.buttonOK.Enabled = false;
    this.buttonOK.Font = new System.Drawing.Font(StringLookup.ta(1735218573), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.buttonOK.Image = (System.Drawing.Image)(resources.GetObject(StringLookup.ta(1735218491)));
    this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
    this.buttonOK.Location = new System.Drawing.Point(261, 262);
    this.buttonOK.Margin = new Padding(3,5,3,5);
    this.buttonOK.Name = StringLookup.ta(1735218447);
    this.buttonOK.Size = new System.Drawing.Size(78, 34);
    this.buttonOK.TabIndex = 13;
    this.buttonOK.Text = StringLookup.ta(1735218457);
    this.buttonOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
    this.buttonOK.UseVisualStyleBackColor = true;
    this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
    // 
    // FileDropWindow
    // 
    this.AllowDrop = true;
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(351, 310);
    this.Controls.Add(this.buttonCancel);
    this.Controls.Add(this.buttonOK);
    this.Controls.Add(this.listView1);
    this.Controls.Add(this.label1);
    this.Icon = (System.Drawing.Icon)(resources.GetObject(StringLookup.ta(1735219054)));
    this.MaximizeBox = false;
    this.Name = StringLookup.ta(1735214105);
    this.Text = StringLookup.ta(1735219019);
    this.Load += ImagePickerForm_Load;
    this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ImagePickerForm_DragDrop);
    this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ImagePickerForm_DragEnter);
    this.ResumeLayout(false);
    this.PerformLayout();

  }
  private void buttonOK_Click(object sender, EventArgs e)
  {
    this.DialogResult = DialogResult.OK;
    this.Close();
  }

  public ArrayList GetItemTags()
  {
    var tags = new ArrayList();
    foreach (ListViewItem item in this.listView1.Items)
    {
      tags.Add(item.Tag);
    }
    return tags;
  }
  /// <summary>
  /// Image.FromFile throws OutOfMemoryException for data it cannot decode and IOException subtypes
  /// for read failures such as a missing file; both count as unsupported.
  /// </summary>
  private bool IsSupportedImage(string path)
  {
    bool supported = false;
    try
    {
      using (var image = System.Drawing.Image.FromFile(path))
      {
        if (image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp) ||
          image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg) ||
          image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
        {
          supported = true;
        }
      }
    }
    catch (OutOfMemoryException)
    {
    }
    catch (IOException)
    {
    }
    return supported;
  }

  private void ImagePickerForm_DragDrop(object sender, DragEventArgs e)
  {
    string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
    string path = files[0];
    path = path.Trim();
    if (!IsSupportedImage(path))
    {
      return;
    }
    this.buttonOK.Enabled = true;
    var image = System.Drawing.Image.FromFile(path);
    imageList.Images.Add(image);
    ListViewItem item = new ListViewItem();
    // The image was just appended, so Count - 1 links the item to its own thumbnail.
    item.ImageIndex = this.imageList.Images.Count - 1;
    item.Tag = path;
    listView1.Items.Add(item);
    listView1.Invalidate();
  }
  private void ImagePickerForm_DragEnter(object sender, DragEventArgs e)
  {
    if (e.Data.GetDataPresent(DataFormats.FileDrop))
    {
      // DragDrop is raised only when this effect is not None.
      e.Effect = DragDropEffects.Link;        // ファイル→リンク可
    }
    else
    {
      e.Effect = DragDropEffects.None;          // 上記以外→ドロップ不可
    }
  }
  private void listView1_SelectedIndexChanged(object sender, EventArgs e)
  {
  }

  private void ImagePickerForm_Load(object sender, EventArgs e)
  {
    // Clear also removes any columns, so the list starts empty each time the form loads.
    listView1.Clear();
  }
  private void buttonCancel_Click(object sender, EventArgs e)
  {
    DialogResult = DialogResult.Cancel;
    this.Close();
  }
}
