/*
 * Resizes a list of image files to one size, encodes them as frames of an animated GIF, and then
 * offers to open the result with the Windows Open With dialog. A caller must pass the size, delay
 * and file list through SetImages before the form loads. On Load, CreateRoot sets strRootDir and
 * creates that folder, then enables tmrdelay. Its first Tick disables the timer and runs
 * GenerateAnimation, so encoding starts only after the form is shown. GenerateAnimation stores the
 * output path in strFilePath, which btnGenerate_Click later hands to Rundll32.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public sealed class ProgressForm : Form
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ProgressBar progress_gen;
    private System.Windows.Forms.Label lblFileGeneration;
    private System.Windows.Forms.Button btnGenerate;
    private System.Windows.Forms.Timer tmrdelay;
    private int intWidth;
    private int intHeight;
    private int intDelay;
    private ArrayList arlImageFiles = new ArrayList();
    string strRootDir = string.Empty;

    string strFilePath = string.Empty;

    public ProgressForm()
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
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm));
        this.progress_gen = new System.Windows.Forms.ProgressBar();
        this.lblFileGeneration = new System.Windows.Forms.Label();
        this.btnGenerate = new System.Windows.Forms.Button();
        this.tmrdelay = new System.Windows.Forms.Timer(this.components);
        this.SuspendLayout();
        this.progress_gen.Location = new System.Drawing.Point(12, 34);
        this.progress_gen.Name = StringLookup.ta(1735214386);
        this.progress_gen.Size = new System.Drawing.Size(327, 23);
        this.progress_gen.TabIndex = 0;
        this.lblFileGeneration.AutoSize = true;
        this.lblFileGeneration.Location = new System.Drawing.Point(13, 16);
        this.lblFileGeneration.Name = StringLookup.ta(1735218365);
        this.lblFileGeneration.Size = new System.Drawing.Size(65, 12);
        this.lblFileGeneration.TabIndex = 1;
        this.lblFileGeneration.Text = StringLookup.ta(1735214337);
        this.btnGenerate.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ta(1735218491))));
        this.btnGenerate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.btnGenerate.Location = new System.Drawing.Point(178, 163);
        this.btnGenerate.Name = StringLookup.ta(1735218447);
        this.btnGenerate.Size = new System.Drawing.Size(161, 23);
        this.btnGenerate.TabIndex = 2;
        this.btnGenerate.Text = StringLookup.ta(1735214358);
        this.btnGenerate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.btnGenerate.UseVisualStyleBackColor = true;
        this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
        this.tmrdelay.Tick += new System.EventHandler(this.Delay);
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(351, 211);
        this.Controls.Add(this.btnGenerate);
        this.Controls.Add(this.lblFileGeneration);
        this.Controls.Add(this.progress_gen);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringLookup.ta(1735219054))));
        this.MaximizeBox = false;
        this.Name = StringLookup.ta(1735214332);
        this.Text = StringLookup.ta(1735219019);
        this.Load += new System.EventHandler(this.ProgressForm_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Must be called before the form loads. arlImageFiles holds file paths, and the first one
    /// names the output.
    /// </summary>
    public void SetImages(int intWidth, int intHeight, int intDelay, ArrayList arlImageFiles)
    {
        this.intWidth = intWidth;
        this.intHeight = intHeight;
        this.intDelay = intDelay;
        this.arlImageFiles = arlImageFiles;
    }

    /// <summary>
    /// Errors are swallowed, so strRootDir can be set while the directory does not exist.
    /// </summary>
    private void CreateRoot(string name)
    {
        try
        {
            strRootDir = StringLookup.ta(1735219488) + Path.DirectorySeparatorChar + name;

            if (!Directory.Exists(strRootDir))
                Directory.CreateDirectory(strRootDir);

            //Make the directory normal and writeable
            if (Directory.Exists(strRootDir))
            {
                DirectoryInfo dirInfo = new DirectoryInfo(strRootDir);
                // Setting Normal clears attributes such as ReadOnly or Hidden on the folder
                // itself.
                dirInfo.Attributes = FileAttributes.Normal;
            }
        }
        catch (Exception ex)
        {
            ex.ToString();
        }//End try-catch
    }//End CreateRoot   

    private void btnGenerate_Click(object sender, EventArgs e)
    {
        ProcessStartInfo oProStartInfo = new ProcessStartInfo();
        oProStartInfo.FileName = "Rundll32.exe";
        // If clicked before the timer's first tick, strFilePath is still empty and no file is
        // passed.
        oProStartInfo.Arguments = "Shell32.dll, OpenAs_RunDLL " + strFilePath ;
        oProStartInfo.WindowStyle = ProcessWindowStyle.Maximized;
        Process.Start(oProStartInfo);
        Close();
    }

    private Image GetImage(string strFile)
    {
        using (Image i = Image.FromFile(strFile))
        {
            // Stretches the whole source onto an intWidth by intHeight bitmap, so frames of any
            // size come out equal; for example, an 800x600 file drawn at 400x300 is halved on both
            // axes. The caller disposes the returned bitmap.
            Bitmap outputImage = new Bitmap(intWidth, intHeight);
            using (Graphics gEdit = Graphics.FromImage(outputImage))
            {
                gEdit.DrawImage(i, new Rectangle(0, 0, outputImage.Width, outputImage.Height), new Rectangle(0, 0, i.Width, i.Height), GraphicsUnit.Pixel);
            }
            return outputImage;
        }
    }

    private void GenerateAnimation()
    {
        // The GIF is named after the first file only, so a first entry of shot.png gives a file
        // named shot plus the looked-up suffix in strRootDir. An empty list throws here.
        strFilePath =
           strRootDir
           + Path.DirectorySeparatorChar
           + Path.GetFileNameWithoutExtension((string)arlImageFiles[0])
           + StringLookup.ta(1735219541);

        GifEncoder oGifEncoder = new GifEncoder();
        oGifEncoder.Start(strFilePath);
        // Delay and repeat are set on the encoder before any frame is added.
        oGifEncoder.SetDelay(intDelay);
        oGifEncoder.SetRepeat(0);
        progress_gen.Maximum = arlImageFiles.Count;
        for (int i = 0; i < arlImageFiles.Count; i++)
        {
            try
            {
                using (Image img = GetImage((string)arlImageFiles[i]))
                {
                    oGifEncoder.AddFrame(img);
                }
                // Value only advances for frames that loaded and encoded; a failing file is
                // skipped without notice, so the bar can stop short of Maximum.
                progress_gen.Value += 1;
                progress_gen.Invalidate();
                System.Threading.Thread.Sleep(50);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }//End try-catch
        }
        oGifEncoder.Finish();
    }

    private void ProgressForm_Load(object sender, EventArgs e)
    {
        CreateRoot("PCHandler Combo");
        tmrdelay.Enabled = true;
    }

    private void Delay(object sender, EventArgs e)
    {
        // Disabled first so generation runs once, not on every tick.
        tmrdelay.Enabled = false;
        GenerateAnimation();
    }
}
