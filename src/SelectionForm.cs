/*
 * Lets the user drag a rectangle over a maximized, semi-transparent borderless window, then
 * records a burst of screenshots of that screen area and shows them in the ImageViewerForm
 * supplied through SetResultForm. Mouse down starts the selection and mouse move redraws a dotted
 * outline. Mouse up captures FrameCount frames and then opens the viewer modally. SetResultForm
 * must be called before the mouse is released.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Windows.Forms;


public sealed class SelectionForm : Form
{


    public bool IsSelecting;
    public Point StartPoint;
    public Point LastPoint;
    public Point EndPoint;
    public Point CurrentPoint;
    /// <summary>
    /// FrameDelay is in tenths of a second, because ScreenCapture sleeps FrameDelay*100 ms after
    /// each frame. The defaults give 20 frames 1 s apart, which blocks for about 20 s.
    /// </summary>
    public int FrameDelay = 10;
    public int FrameCount = 20;

    private Pen penBlue1 = new Pen(Color.Blue, 1);
    /// <summary>
    /// This pen has the form's back colour, so redrawing the previous rectangle with it erases the
    /// rectangle before the new one is drawn.
    /// </summary>
    private Pen penYellow2 = new Pen(Color.FromArgb(255, 255, 192), 1);
    string strFileName = string.Empty;
    Graphics g;

    private ArrayList Images = new ArrayList();

    ImageViewerForm _resultForm;

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;


    public SelectionForm()
    {
        InitializeComponent();

        this.MouseDown += new MouseEventHandler(_MouseDownHandler);
        this.MouseUp += new MouseEventHandler(_MouseUpHandler);
        this.MouseMove += new MouseEventHandler(_MouseMoveHandler);

        this.penBlue1.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
        // One Graphics object serves every handler for the form's whole life and is disposed in
        // Dispose.
        this.g = this.CreateGraphics();
    }

    public ImageViewerForm GetResultForm()
    {
        return this._resultForm;
    }

    public void SetResultForm(ImageViewerForm resultForm)
    {
        this._resultForm = resultForm;
    }

    private void Form1_Load(object sender, EventArgs e)
    {
        this.Close();
    }

    private void _MouseDownHandler(object sender, MouseEventArgs e)
    {
        // Clearing to the back colour wipes any outline left from an earlier drag.
        g.Clear(Color.FromArgb(255, 255, 192));

        IsSelecting = true;
        // Screen coordinates, matching Cursor.Position in the move handler and the copy made in
        // ScreenCaptures.
        StartPoint = Control.MousePosition;

    }

    private void _MouseUpHandler(object sender, MouseEventArgs e)
    {

        IsSelecting = false;
        EndPoint = Control.MousePosition;


        ScreenCaptures();



        GetResultForm().LoadImages(Images);
        // Blocks until the viewer closes. GetResultForm returns null if SetResultForm was never
        // called, and then this line throws.
        GetResultForm().ShowDialog();

        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    private void _MouseMoveHandler(object sender, MouseEventArgs e)
    {
        if (IsSelecting == true)
        {


            // Erases the previous outline. On the first move, LastPoint still holds its default
            // (0,0) or the point from the previous drag.
            this.g.DrawRectangle(this.penYellow2, Math.Min(this.StartPoint.X, this.LastPoint.X), Math.Min(this.StartPoint.Y, this.LastPoint.Y), Math.Abs(this.LastPoint.X - this.StartPoint.X), Math.Abs(this.LastPoint.Y - this.StartPoint.Y));

            this.LastPoint = Cursor.Position;

            this.g.DrawRectangle(this.penBlue1, Math.Min(StartPoint.X, Cursor.Position.X), Math.Min(StartPoint.Y, Cursor.Position.Y), Math.Abs(Cursor.Position.X - StartPoint.X), Math.Abs(Cursor.Position.Y - StartPoint.Y));

            this.CurrentPoint = Cursor.Position;
        }
    }

    private void ScreenCaptures()
    {
        // The region spans the press and release points, whichever way the drag went.
        Point srcLoc = new Point(Math.Min(StartPoint.X, EndPoint.X), Math.Min(StartPoint.Y, EndPoint.Y));
        Rectangle s = new Rectangle(srcLoc.X, srcLoc.Y, Math.Abs(EndPoint.X - StartPoint.X), Math.Abs(EndPoint.Y - StartPoint.Y));


        // Nearly invisible, so the overlay does not tint the captured area; it stays so until
        // Close.
        this.Opacity = 0.01;
        this.Cursor = Cursors.WaitCursor;
        
        // Frames from an earlier capture are dropped before the new list replaces them. With a
        // zero width or height, the viewer gets an empty list.
        Images.Clear();

        // A click without a drag selects no area, so no frames are captured.
        if (s.Width > 0 && s.Height > 0)
            Images = ScreenCapture.CaptureScreenSequence(srcLoc, Point.Empty, s, FrameDelay, FrameCount);
        this.Cursor = Cursors.Arrow;
    }

    private void Form1_Load_1(object sender, EventArgs e)
    {

    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        if (disposing)
        {
            g.Dispose();
            penBlue1.Dispose();
            penYellow2.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
        this.SuspendLayout();
        // 
        // scrpic
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
        this.ClientSize = new System.Drawing.Size(518, 384);
        this.ControlBox = false;
        this.Cursor = System.Windows.Forms.Cursors.Cross;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = "scrpic";
        this.Opacity = 0.3;
        this.Text = "scrpic";
        this.TransparencyKey = System.Drawing.Color.White;
        this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
        this.Load += new System.EventHandler(this.Form1_Load_1);
        this.ResumeLayout(false);

    }
}
