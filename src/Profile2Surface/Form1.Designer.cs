namespace Profile2Surface
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.RunButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.ZResolutionBox = new System.Windows.Forms.TextBox();
            this.ZRes = new System.Windows.Forms.Label();
            this.RadialRes = new System.Windows.Forms.Label();
            this.ZAlign = new System.Windows.Forms.Label();
            this.ZUpperCB = new System.Windows.Forms.CheckBox();
            this.ZLowerCB = new System.Windows.Forms.CheckBox();
            this.ZNoneCB = new System.Windows.Forms.CheckBox();
            this.Radialresbox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // RunButton
            // 
            this.RunButton.Location = new System.Drawing.Point(23, 133);
            this.RunButton.Name = "RunButton";
            this.RunButton.Size = new System.Drawing.Size(75, 23);
            this.RunButton.TabIndex = 0;
            this.RunButton.Tag = "t";
            this.RunButton.Text = "Run";
            this.RunButton.UseVisualStyleBackColor = true;
            this.RunButton.Click += new System.EventHandler(this.RunButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(150, 133);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Tag = "t";
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // ZResolutionBox
            // 
            this.ZResolutionBox.Location = new System.Drawing.Point(23, 12);
            this.ZResolutionBox.Name = "ZResolutionBox";
            this.ZResolutionBox.Size = new System.Drawing.Size(75, 20);
            this.ZResolutionBox.TabIndex = 2;
            this.ZResolutionBox.TextChanged += new System.EventHandler(this.ZResolutionBox_TextChanged);
            // 
            // ZRes
            // 
            this.ZRes.AutoSize = true;
            this.ZRes.Location = new System.Drawing.Point(104, 15);
            this.ZRes.Name = "ZRes";
            this.ZRes.Size = new System.Drawing.Size(67, 13);
            this.ZRes.TabIndex = 3;
            this.ZRes.Tag = "t";
            this.ZRes.Text = "Z Facet Size";
            // 
            // RadialRes
            // 
            this.RadialRes.AutoSize = true;
            this.RadialRes.Location = new System.Drawing.Point(104, 41);
            this.RadialRes.Name = "RadialRes";
            this.RadialRes.Size = new System.Drawing.Size(98, 13);
            this.RadialRes.TabIndex = 5;
            this.RadialRes.Tag = "t";
            this.RadialRes.Text = "Radial Facet Count";
            // 
            // ZAlign
            // 
            this.ZAlign.AutoSize = true;
            this.ZAlign.Location = new System.Drawing.Point(20, 74);
            this.ZAlign.Name = "ZAlign";
            this.ZAlign.Size = new System.Drawing.Size(103, 13);
            this.ZAlign.TabIndex = 6;
            this.ZAlign.Tag = "t";
            this.ZAlign.Text = "Surface Z Alignment";
            // 
            // ZUpperCB
            // 
            this.ZUpperCB.AutoSize = true;
            this.ZUpperCB.Checked = true;
            this.ZUpperCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ZUpperCB.Location = new System.Drawing.Point(23, 93);
            this.ZUpperCB.Name = "ZUpperCB";
            this.ZUpperCB.Size = new System.Drawing.Size(55, 17);
            this.ZUpperCB.TabIndex = 7;
            this.ZUpperCB.Tag = "t";
            this.ZUpperCB.Text = "Upper";
            this.ZUpperCB.UseVisualStyleBackColor = true;
            this.ZUpperCB.CheckedChanged += new System.EventHandler(this.ZUpperCB_CheckedChanged);
            // 
            // ZLowerCB
            // 
            this.ZLowerCB.AutoSize = true;
            this.ZLowerCB.Location = new System.Drawing.Point(100, 93);
            this.ZLowerCB.Name = "ZLowerCB";
            this.ZLowerCB.Size = new System.Drawing.Size(55, 17);
            this.ZLowerCB.TabIndex = 8;
            this.ZLowerCB.Tag = "t";
            this.ZLowerCB.Text = "Lower";
            this.ZLowerCB.UseVisualStyleBackColor = true;
            this.ZLowerCB.CheckedChanged += new System.EventHandler(this.ZLowerCB_CheckedChanged);
            // 
            // ZNoneCB
            // 
            this.ZNoneCB.AutoSize = true;
            this.ZNoneCB.Location = new System.Drawing.Point(170, 93);
            this.ZNoneCB.Name = "ZNoneCB";
            this.ZNoneCB.Size = new System.Drawing.Size(52, 17);
            this.ZNoneCB.TabIndex = 9;
            this.ZNoneCB.Tag = "t";
            this.ZNoneCB.Text = "None";
            this.ZNoneCB.UseVisualStyleBackColor = true;
            this.ZNoneCB.CheckedChanged += new System.EventHandler(this.ZNoneCB_CheckedChanged);
            // 
            // Radialresbox
            // 
            this.Radialresbox.Location = new System.Drawing.Point(23, 38);
            this.Radialresbox.Name = "Radialresbox";
            this.Radialresbox.Size = new System.Drawing.Size(75, 20);
            this.Radialresbox.TabIndex = 11;
            this.Radialresbox.TextChanged += new System.EventHandler(this.Radialresbox_TextChanged);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 172);
            this.ControlBox = false;
            this.Controls.Add(this.Radialresbox);
            this.Controls.Add(this.ZNoneCB);
            this.Controls.Add(this.ZLowerCB);
            this.Controls.Add(this.ZUpperCB);
            this.Controls.Add(this.ZAlign);
            this.Controls.Add(this.RadialRes);
            this.Controls.Add(this.ZRes);
            this.Controls.Add(this.ZResolutionBox);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.RunButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "Form1";
            this.Tag = "t";
            this.Text = "  Revolved Extrude";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Button RunButton;
        public System.Windows.Forms.Button CloseButton;
        public System.Windows.Forms.TextBox ZResolutionBox;
        private System.Windows.Forms.Label ZRes;
        private System.Windows.Forms.Label RadialRes;
        private System.Windows.Forms.Label ZAlign;
        public System.Windows.Forms.CheckBox ZUpperCB;
        public System.Windows.Forms.CheckBox ZLowerCB;
        public System.Windows.Forms.CheckBox ZNoneCB;
        public System.Windows.Forms.TextBox Radialresbox;



    }
}
