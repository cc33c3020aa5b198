/*
 * Collects two non-blank text entries in a modal dialog and hands them back through the public
 * UserName and Password fields with DialogResult.OK, or returns Cancel. The constructor builds the
 * controls and stores the result of clsTextResources.el() in strLang. The Load handler and the
 * finish check pass strLang with stored resources to CryptoHelper.Decrypt to get their display
 * text. Two controls open a looked-up target through Process.Start.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;

public sealed class LoginForm : Form
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button btnAgreement;
    private System.Windows.Forms.Label lblName;
    private System.Windows.Forms.Label lblOrg;
    private System.Windows.Forms.TextBox txtName;
    private System.Windows.Forms.TextBox txtOrg;
    private System.Windows.Forms.Button btnFinish;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.LinkLabel llblIAgree;
    private System.Windows.Forms.Label lblAgreement;

    TextResources clsTextResources = new TextResources();

    string strLang = string.Empty;
    public string UserName = string.Empty;
    public string Password = string.Empty;

    //Construtor of User Class
    public LoginForm()
    {
        InitializeComponent();
        // Must run after InitializeComponent and before Load, since LoginForm_Load and
        // btnFinish_Click both decrypt with strLang.
        strLang = clsTextResources.el();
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
        this.btnAgreement = new System.Windows.Forms.Button();
        this.lblName = new System.Windows.Forms.Label();
        this.lblOrg = new System.Windows.Forms.Label();
        this.txtName = new System.Windows.Forms.TextBox();
        this.txtOrg = new System.Windows.Forms.TextBox();
        this.btnFinish = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.llblIAgree = new System.Windows.Forms.LinkLabel();
        this.lblAgreement = new System.Windows.Forms.Label();
        this.SuspendLayout();
        this.btnAgreement.Location = new System.Drawing.Point(44, 150);
        this.btnAgreement.Name = StringLookup.ta(1735218447);
        this.btnAgreement.Size = new System.Drawing.Size(75, 23);
        this.btnAgreement.TabIndex = 0;
        this.btnAgreement.Text = StringLookup.ta(1735219737);
        this.btnAgreement.UseVisualStyleBackColor = true;
        this.btnAgreement.Click += new System.EventHandler(this.btnAgreement_Click);
        this.lblName.AutoSize = true;
        this.lblName.Location = new System.Drawing.Point(12, 72);
        this.lblName.Name = StringLookup.ta(1735218365);
        this.lblName.Size = new System.Drawing.Size(59, 12);
        this.lblName.TabIndex = 1;
        this.lblName.Text = StringLookup.ta(1735214571);
        this.lblOrg.AutoSize = true;
        this.lblOrg.Location = new System.Drawing.Point(12, 109);
        this.lblOrg.Name = StringLookup.ta(1735218322);
        this.lblOrg.Size = new System.Drawing.Size(107, 12);
        this.lblOrg.TabIndex = 2;
        this.lblOrg.Text = StringLookup.ta(1735214587);
        this.txtName.Location = new System.Drawing.Point(125, 72);
        this.txtName.Name = StringLookup.ta(1735214531);
        this.txtName.Size = new System.Drawing.Size(242, 21);
        this.txtName.TabIndex = 3;
        this.txtOrg.Location = new System.Drawing.Point(125, 109);
        this.txtOrg.Name = StringLookup.ta(1735214546);
        this.txtOrg.Size = new System.Drawing.Size(242, 21);
        this.txtOrg.TabIndex = 4;
        this.btnFinish.Location = new System.Drawing.Point(143, 150);
        this.btnFinish.Name = StringLookup.ta(1735218424);
        this.btnFinish.Size = new System.Drawing.Size(75, 23);
        this.btnFinish.TabIndex = 5;
        this.btnFinish.Text = StringLookup.ta(1735214509);
        this.btnFinish.UseVisualStyleBackColor = true;
        this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
        this.btnCancel.Location = new System.Drawing.Point(253, 150);
        this.btnCancel.Name = StringLookup.ta(1735219104);
        this.btnCancel.Size = new System.Drawing.Size(75, 23);
        this.btnCancel.TabIndex = 6;
        this.btnCancel.Text = StringLookup.ta(1735220820);
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        this.llblIAgree.AutoSize = true;
        this.llblIAgree.Location = new System.Drawing.Point(14, 32);
        this.llblIAgree.Name = StringLookup.ta(1735218369);
        this.llblIAgree.Size = new System.Drawing.Size(11, 12);
        this.llblIAgree.TabIndex = 7;
        this.llblIAgree.TabStop = true;
        this.llblIAgree.Text = StringLookup.ta(1735219567);
        this.llblIAgree.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblIAgree_LinkClicked);
        this.lblAgreement.AutoSize = true;
        this.lblAgreement.Location = new System.Drawing.Point(16, 13);
        this.lblAgreement.Name = StringLookup.ta(1735220769);
        this.lblAgreement.Size = new System.Drawing.Size(11, 12);
        this.lblAgreement.TabIndex = 8;
        this.lblAgreement.Text = StringLookup.ta(1735219567);
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(379, 200);
        this.Controls.Add(this.lblAgreement);
        this.Controls.Add(this.llblIAgree);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnFinish);
        this.Controls.Add(this.txtOrg);
        this.Controls.Add(this.txtName);
        this.Controls.Add(this.lblOrg);
        this.Controls.Add(this.lblName);
        this.Controls.Add(this.btnAgreement);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringLookup.ta(1735219054))));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringLookup.ta(1735214526);
        this.Text = StringLookup.ta(1735214477);
        this.Load += new System.EventHandler(this.LoginForm_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void LoginForm_Load(object sender, EventArgs e)
    {
        // Replaces the design-time Text set in InitializeComponent, so these labels show the
        // decrypted text once the form loads.
        llblIAgree.Text = CryptoHelper.Decrypt(clsTextResources.dy, strLang);
        lblAgreement.Text = CryptoHelper.Decrypt(clsTextResources.ea, strLang);
    }

    private void btnAgreement_Click(object sender, EventArgs e)
    {
        Process.Start(StringLookup.ta(1735214492));
    }

    private void btnFinish_Click(object sender, EventArgs e)
    {
        // Whitespace-only input counts as blank, but the stored values are the untrimmed text, so
        // leading or trailing spaces reach UserName and Password.
        if (txtName.Text.Trim() == string.Empty || txtOrg.Text.Trim() == string.Empty)
        {
            MessageBox.Show(CryptoHelper.Decrypt(clsTextResources.eb, strLang));
            return;
        }
        UserName = txtName.Text;
        // Password takes the second text box, txtOrg.
        Password = txtOrg.Text;
        // Setting DialogResult lets a caller of ShowDialog read OK; Close then ends the modal
        // loop.
        DialogResult = DialogResult.OK;
        Close();
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    private void llblIAgree_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Process.Start(StringLookup.ta(1735214428));
    }

}
