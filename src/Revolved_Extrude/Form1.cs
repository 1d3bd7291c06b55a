using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CamBam.Geom;
using CamBam.UI;
using CamBam.Util;
using CamBam.CAD;
using CamBam;

namespace Revolved_Extrude
{
	public class Form1 : Form
	{
		public System.Windows.Forms.Button RunButton;
		public System.Windows.Forms.Button CloseButton;
		private System.Windows.Forms.Label ZRes;
		private System.Windows.Forms.Label RadialRes;
		public System.Windows.Forms.TextBox Radialresbox;
		public System.Windows.Forms.NumericUpDown numericUpDown1;
		public System.Windows.Forms.CheckBox checkBox1;
		private System.ComponentModel.IContainer components = null;

		public Form1()
		{
			this.InitializeComponent();
			TextTranslation.Translate(this);
			PopulateForm();
		}

        private void PopulateForm()
        {

            // The stored tolerance falls back to the current value; a registry read error yields
            // null, which makes Parse throw.
            Params.Tolerance = Double.Parse(GetRegSetting("CBPlug_Poly2Surface", "Settings", "Tolerance", Params.Tolerance.ToString()));
            // RadialResolution defaults to 200 when nothing is stored.
            Params.RadialResolution = Int32.Parse(GetRegSetting("CBPlug_Poly2Surface", "Settings", "RadialResolution", "200"));
            Radialresbox.Text = Convert.ToString(Params.RadialResolution);
            // The tolerance control accepts 0.00001 to 1.0; a stored value outside that range
            // makes setting Value throw.
            numericUpDown1.Value = (decimal) Params.Tolerance;
            checkBox1.Checked = Params.Invert;
        }

        /// <summary>
        /// Settings are written only on closing, so a crash before then loses changes made this
        /// session.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveRegSetting("CBPlug_Poly2Surface", "Settings", "Tolerance", Params.Tolerance.ToString());
            SaveRegSetting("CBPlug_Poly2Surface", "Settings", "RadialResolution", Params.RadialResolution.ToString());
        }

		private void RunButton_Click(object sender, EventArgs e)
		{
			surface program = new surface();
			program.main();
		}

		private void CloseButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{
			// Every keystroke updates the setting; an empty or invalid box gives 0, which main
			// rejects before running.
			Params.RadialResolution = Text2Int(Radialresbox.Text);
		}

		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			Params.Invert = (checkBox1.Checked ? true : false);
		}

		private void numericUpDown1_ValueChanged(object sender, EventArgs e)
		{
			Params.Tolerance = (double) numericUpDown1.Value;
		}
		
		private int Text2Int(string value) {
			try {
				int dubvalue = Convert.ToInt32(value); 
				return dubvalue;
			} catch (System.FormatException) {
				// An empty box is treated as 0 without a message, so clearing the field while
				// typing stays quiet.
				if ( value == "") return 0;
				MessageBox.Show(TextTranslation.Translate("Not a valid number format"));
				return 0;
			} catch (System.OverflowException) {
				MessageBox.Show(TextTranslation.Translate("Not a valid number format"));
				return 0;
			}

		}


        // Parameters:  Plugin Name; Section; Key; Default Setting Value
		private string GetRegSetting(string AppName, string Section, string Key, string Default)
		{
            // The key is opened read-only, and a missing key returns the default rather than null.
            Microsoft.Win32.RegistryKey prgRegKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\" + AppName + @"\" + Section, false);
            if ( prgRegKey == null)
            {
                return Default;  //  Rather than return null cause an error in the calling code
											//   Return the default key which is the current value of the variable
            }
            else
            {
				try
				{
                    object test = prgRegKey.GetValue(Key);
                    if (test == null) return Default;  //  Similarly
				
                    return test.ToString();
				}
				catch (Exception e)
				{
					ThisApplication.AddLogMessage("Registry Read Error " + e);
					return null;
				}
				finally
				{
					prgRegKey.Close();
				}
			}
		}

		  // Parameters:  Plugin Name; Section; Key; Setting Value
		private bool SaveRegSetting(string AppName, string Section, string Key, string Setting)
		{
			try
			{
				// CreateSubKey opens existing keys or creates them, so saving also works the first
				// time.
				Microsoft.Win32.RegistryKey prgRegKeyDB = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software");
				Microsoft.Win32.RegistryKey prgRegKeyApp = prgRegKeyDB.CreateSubKey(AppName);
				Microsoft.Win32.RegistryKey prgRegKey = prgRegKeyApp.CreateSubKey(Section);
				prgRegKey.SetValue(Key, Setting);
				prgRegKey.Close();
				prgRegKeyApp.Close();
				prgRegKeyDB.Close();

				return true;
			}
			catch (Exception e)
			{
				ThisApplication.AddLogMessage("Registry Write Error " + e);
				return false;
			}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.RunButton = new System.Windows.Forms.Button();
			this.CloseButton = new System.Windows.Forms.Button();
			this.ZRes = new System.Windows.Forms.Label();
			this.RadialRes = new System.Windows.Forms.Label();
			this.Radialresbox = new System.Windows.Forms.TextBox();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.SuspendLayout();
			// 
			// RunButton
			// 
			this.RunButton.Location = new System.Drawing.Point(31, 130);
			this.RunButton.Margin = new System.Windows.Forms.Padding(4);
			this.RunButton.Name = "RunButton";
			this.RunButton.Size = new System.Drawing.Size(100, 28);
			this.RunButton.TabIndex = 0;
			this.RunButton.Tag = "t";
			this.RunButton.Text = "Run";
			this.RunButton.UseVisualStyleBackColor = true;
			this.RunButton.Click += new System.EventHandler(this.RunButton_Click);
			// 
			// CloseButton
			// 
			this.CloseButton.Location = new System.Drawing.Point(197, 130);
			this.CloseButton.Margin = new System.Windows.Forms.Padding(4);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(100, 28);
			this.CloseButton.TabIndex = 1;
			this.CloseButton.Tag = "t";
			this.CloseButton.Text = "Close";
			this.CloseButton.UseVisualStyleBackColor = true;
			this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
			// 
			// ZRes
			// 
			this.ZRes.AutoSize = true;
			this.ZRes.Location = new System.Drawing.Point(139, 18);
			this.ZRes.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.ZRes.Name = "ZRes";
			this.ZRes.Size = new System.Drawing.Size(69, 16);
			this.ZRes.TabIndex = 3;
			this.ZRes.Tag = "t";
			this.ZRes.Text = "Tolerance";
			// 
			// RadialRes
			// 
			this.RadialRes.AutoSize = true;
			this.RadialRes.Location = new System.Drawing.Point(139, 50);
			this.RadialRes.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.RadialRes.Name = "RadialRes";
			this.RadialRes.Size = new System.Drawing.Size(121, 16);
			this.RadialRes.TabIndex = 5;
			this.RadialRes.Tag = "t";
			this.RadialRes.Text = "Radial Facet Count";
			// 
			// Radialresbox
			// 
			this.Radialresbox.Location = new System.Drawing.Point(31, 47);
			this.Radialresbox.Margin = new System.Windows.Forms.Padding(4);
			this.Radialresbox.Name = "Radialresbox";
			this.Radialresbox.Size = new System.Drawing.Size(99, 22);
			this.Radialresbox.TabIndex = 11;
			this.Radialresbox.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.DecimalPlaces = 5;
			this.numericUpDown1.Increment = new decimal(new int[] {
            1,
            0,
            0,
            327680});
			this.numericUpDown1.InterceptArrowKeys = false;
			this.numericUpDown1.Location = new System.Drawing.Point(31, 10);
			this.numericUpDown1.Margin = new System.Windows.Forms.Padding(4);
			this.numericUpDown1.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
			this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            327680});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(100, 22);
			this.numericUpDown1.TabIndex = 12;
			this.numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            196608});
			this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(31, 80);
			this.checkBox1.Margin = new System.Windows.Forms.Padding(4);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(102, 20);
			this.checkBox1.TabIndex = 13;
			this.checkBox1.Tag = "t";
			this.checkBox1.Text = "Invert Faces";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(341, 174);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.numericUpDown1);
			this.Controls.Add(this.Radialresbox);
			this.Controls.Add(this.RadialRes);
			this.Controls.Add(this.ZRes);
			this.Controls.Add(this.CloseButton);
			this.Controls.Add(this.RunButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.Tag = "t";
			this.Text = "  Revolved Extrude";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
