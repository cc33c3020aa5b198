/*
 * A dialog that reads two whole numbers. OK copies numericFrameDelay into Width and
 * numericFrameCount into Height and closes with DialogResult.OK, while Cancel leaves them at 10
 * and 20.
 */
using System;
using System.Windows.Forms;

public sealed class SizeDialog : Form
{
  /// <summary>
  /// 必要なデザイナ変数です。
  /// </summary>
  private System.ComponentModel.IContainer components = null;
  private Label label1 = null;
  private NumericUpDown numericFrameDelay = null;
  private Label label2 = null;
  private Label label3 = null;
  private NumericUpDown numericFrameCount = null;
  private Button buttonCancel;
  private Button buttonOK;
  /// <summary>
  /// new hides the Control property, so a caller reading through a Form or Control reference gets
  /// the window size instead.
  /// </summary>
  public new int Width = 10;
  public new int Height = 20;

  public SizeDialog()
  {
    //
    // Windows フォーム デザイナ サポートに必要です。
    //
    this.InitializeComponent();
  }

  /// <summary>
  /// 使用されているリソースに後処理を実行します。
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  #region Windows フォーム デザイナで生成されたコード

  /// <summary>
  /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
  /// コード エディタで変更しないでください。
  /// </summary>
  private void InitializeComponent()
  {
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SizeDialog));
    this.label1 = new Label();
    this.numericFrameDelay = new NumericUpDown();
    this.label2 = new Label();
    this.label3 = new Label();
    this.numericFrameCount = new NumericUpDown();
    this.buttonCancel = new Button();
    this.buttonOK = new Button();
    ((System.ComponentModel.ISupportInitialize)(this.numericFrameDelay)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.numericFrameCount)).BeginInit();
    this.SuspendLayout();
    // 
    // label1
    // 
    this.label1.AutoSize = true;
    this.label1.Font = new System.Drawing.Font(StringLookup.ta(1735218573), 9F);
    this.label1.Location = new System.Drawing.Point(92, 47);
    this.label1.Name = StringLookup.ta(1735218322);
    this.label1.Size = new System.Drawing.Size(126, 17);
    this.label1.TabIndex = 5;
    this.label1.Text = StringLookup.ta(1735220809);
    // 
    // numericFrameDelay
    // 
    this.numericFrameDelay.Font = new System.Drawing.Font(StringLookup.ta(1735218573), 9F);
    this.numericFrameDelay.Location = new System.Drawing.Point(12, 42);
    this.numericFrameDelay.Margin = new Padding(3,4,3,4);
    this.numericFrameDelay.Name = StringLookup.ta(1735220836);
    this.numericFrameDelay.Size = new System.Drawing.Size(72, 23);
    this.numericFrameDelay.TabIndex = 4;
    this.numericFrameDelay.Value = new decimal(new int[] { 3, 0, 0, 0 });
    // 
    // label2
    // 
    this.label2.AutoSize = true;
    this.label2.Font = new System.Drawing.Font(StringLookup.ta(1735218573), 9F);
    this.label2.Location = new System.Drawing.Point(12, 9);
    this.label2.Name = StringLookup.ta(1735218365);
    this.label2.Size = new System.Drawing.Size(185, 17);
    this.label2.TabIndex = 3;
    this.label2.Text = StringLookup.ta(1735220012);
    // 
    // label3
    // 
    this.label3.AutoSize = true;
    this.label3.Font = new System.Drawing.Font(StringLookup.ta(1735218573), 9F);
    this.label3.Location = new System.Drawing.Point(9, 96);
    this.label3.Name = StringLookup.ta(1735220769);
    this.label3.Size = new System.Drawing.Size(169, 17);
    this.label3.TabIndex = 7;
    this.label3.Text = StringLookup.ta(1735219969);
    // 
    // numericFrameCount
    // 
    this.numericFrameCount.Font = new System.Drawing.Font(StringLookup.ta(1735218573), 9F);
    this.numericFrameCount.Location = new System.Drawing.Point(15, 117);
    this.numericFrameCount.Margin = new Padding(3,4,3,4);
    this.numericFrameCount.Name = StringLookup.ta(1735220750);
    this.numericFrameCount.Size = new System.Drawing.Size(72, 23);
    this.numericFrameCount.TabIndex = 8;
    this.numericFrameCount.Value = new decimal(new int[] { 5, 0, 0, 0 });
    // 
    // buttonCancel
    // 
    this.buttonCancel.Font = new System.Drawing.Font(StringLookup.ta(1735218573), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.buttonCancel.Image = (System.Drawing.Image)(resources.GetObject(StringLookup.ta(1735218452)));
    this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
    this.buttonCancel.Location = new System.Drawing.Point(15, 186);
    this.buttonCancel.Margin = new Padding(3,7,3,7);
    this.buttonCancel.Name = StringLookup.ta(1735218424);
    this.buttonCancel.Size = new System.Drawing.Size(91, 33);
    this.buttonCancel.TabIndex = 18;
    this.buttonCancel.Text = StringLookup.ta(1735220820);
    this.buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
    this.buttonCancel.UseVisualStyleBackColor = true;
    buttonCancel.Click += buttonCancel_Click;
    // 
    // buttonOK
    // 
    this.buttonOK.Font = new System.Drawing.Font(StringLookup.ta(1735218573), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.buttonOK.Image = (System.Drawing.Image)(resources.GetObject(StringLookup.ta(1735218491)));
    this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
    this.buttonOK.Location = new System.Drawing.Point(181, 186);
    this.buttonOK.Margin = new Padding(3,7,3,7);
    this.buttonOK.Name = StringLookup.ta(1735218447);
    this.buttonOK.Size = new System.Drawing.Size(91, 33);
    this.buttonOK.TabIndex = 17;
    this.buttonOK.Text = StringLookup.ta(1735219937);
    this.buttonOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
    this.buttonOK.UseVisualStyleBackColor = true;
    buttonOK.Click += buttonOK_Click;
    // 
    // MarginSettings
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(284, 262);
    this.Controls.Add(this.buttonCancel);
    this.Controls.Add(this.buttonOK);
    this.Controls.Add(this.numericFrameCount);
    this.Controls.Add(this.label3);
    this.Controls.Add(this.label1);
    this.Controls.Add(this.numericFrameDelay);
    this.Controls.Add(this.label2);
    this.Icon = (System.Drawing.Icon)(resources.GetObject(StringLookup.ta(1735219054)));
    this.MaximizeBox = false;
    this.Name = StringLookup.ta(1735219964);
    this.Text = StringLookup.ta(1735219019);
    this.Load += SizeDialog_Load;
    ((System.ComponentModel.ISupportInitialize)(this.numericFrameDelay)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.numericFrameCount)).EndInit();
    this.ResumeLayout(false);
    this.PerformLayout();

  }
  #endregion
  private void buttonCancel_Click(object sender, EventArgs e)
  {
    this.DialogResult = DialogResult.Cancel;
    this.Close();
  }

  private void buttonOK_Click(object sender, EventArgs e)
  {
    // Both controls keep NumericUpDown's default range of 0 to 100, so the copied values stay in
    // that range.
    Width = (int)this.numericFrameDelay.Value;
    Height = (int)this.numericFrameCount.Value;
    this.DialogResult = DialogResult.OK;
    this.Close();
  }

  private void SizeDialog_Load(object sender, EventArgs e)
  {
  }

}
