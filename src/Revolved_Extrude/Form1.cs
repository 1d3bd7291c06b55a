/*
 * Dialog that edits the static Params settings and starts the revolve. The constructor loads
 * tolerance and facet count from the current user's registry, falling back to the values already
 * in Params, and copies them into the controls. Each control's change event then writes straight
 * back into Params. Run creates a surface object whose main reads those shared values. Closing
 * writes tolerance and facet count back to the registry, while Invert lives only in Params.
 */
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
		private System.Windows.Forms.Label ToleranceLabel;
		private System.Windows.Forms.Label RadialRes;
		public System.Windows.Forms.TextBox Radialresbox;
		public System.Windows.Forms.NumericUpDown ToleranceBox;
		public System.Windows.Forms.CheckBox InvertCB;
		private System.ComponentModel.IContainer components = null;

		public Form1()
		{
			this.InitializeComponent();
			TextTranslation.Translate(this);
			PopulateForm();
		}

        private void PopulateForm()
        {

            // The default is the current Params value as text; saving and parsing both use the
            // current culture, so a stored value reads back unchanged on the same machine.
            Params.Tolerance = Double.Parse(GetRegSetting("CBPlug_Poly2Surface", "Settings", "Tolerance", Params.Tolerance.ToString()));
            Params.RadialResolution = Int32.Parse(GetRegSetting("CBPlug_Poly2Surface", "Settings", "RadialResolution", "200"));
            Radialresbox.Text = Convert.ToString(Params.RadialResolution);
            // NumericUpDown throws if the value lies outside its Minimum and Maximum, so a stored
            // tolerance must fall in that range.
            ToleranceBox.Value = (decimal) Params.Tolerance;
            InvertCB.Checked = Params.Invert;
        }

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

		private void Radialresbox_TextChanged(object sender, EventArgs e)
		{
			Params.RadialResolution = Text2Int(Radialresbox.Text);
		}

		private void InvertCB_CheckedChanged(object sender, EventArgs e)
		{
			Params.Invert = InvertCB.Checked;
		}

		private void ToleranceBox_ValueChanged(object sender, EventArgs e)
		{
			Params.Tolerance = (double) ToleranceBox.Value;
		}
		
		/// <summary>
		/// Any failure gives 0. An empty box returns 0 silently, so the box can be cleared while
		/// retyping, while text such as "12a" or a number past int range shows a message first;
		/// main then rejects the 0 with its facet-count check.
		/// </summary>
		private int Text2Int(string value) {
			try {
				return Convert.ToInt32(value);
			} catch (System.FormatException) {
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
            // Reads HKCU\Software\AppName\Section read-only. A missing key or value yields
            // Default, a read exception is logged and gives null, and the finally block closes the
            // key.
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
				// CreateSubKey opens each level or creates it, so the first save builds the whole
				// path; any exception is logged and returns false.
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
		
		/// <summary>
		/// ToleranceBox.Value is set before ValueChanged is hooked up, so building the form leaves
		/// Params.Tolerance alone until PopulateForm runs.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.RunButton = new System.Windows.Forms.Button();
			this.CloseButton = new System.Windows.Forms.Button();
			this.ToleranceLabel = new System.Windows.Forms.Label();
			this.RadialRes = new System.Windows.Forms.Label();
			this.Radialresbox = new System.Windows.Forms.TextBox();
			this.ToleranceBox = new System.Windows.Forms.NumericUpDown();
			this.InvertCB = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.ToleranceBox)).BeginInit();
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
			// ToleranceLabel
			// 
			this.ToleranceLabel.AutoSize = true;
			this.ToleranceLabel.Location = new System.Drawing.Point(139, 18);
			this.ToleranceLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.ToleranceLabel.Name = "ToleranceLabel";
			this.ToleranceLabel.Size = new System.Drawing.Size(69, 16);
			this.ToleranceLabel.TabIndex = 3;
			this.ToleranceLabel.Tag = "t";
			this.ToleranceLabel.Text = "Tolerance";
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
			this.Radialresbox.TextChanged += new System.EventHandler(this.Radialresbox_TextChanged);
			// 
			// ToleranceBox
			// 
			this.ToleranceBox.DecimalPlaces = 5;
			this.ToleranceBox.Increment = new decimal(new int[] {
            1,
            0,
            0,
            327680});
			this.ToleranceBox.InterceptArrowKeys = false;
			this.ToleranceBox.Location = new System.Drawing.Point(31, 10);
			this.ToleranceBox.Margin = new System.Windows.Forms.Padding(4);
			this.ToleranceBox.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
			this.ToleranceBox.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            327680});
			this.ToleranceBox.Name = "ToleranceBox";
			this.ToleranceBox.Size = new System.Drawing.Size(100, 22);
			this.ToleranceBox.TabIndex = 12;
			this.ToleranceBox.Value = new decimal(new int[] {
            1,
            0,
            0,
            196608});
			this.ToleranceBox.ValueChanged += new System.EventHandler(this.ToleranceBox_ValueChanged);
			// 
			// InvertCB
			// 
			this.InvertCB.AutoSize = true;
			this.InvertCB.Location = new System.Drawing.Point(31, 80);
			this.InvertCB.Margin = new System.Windows.Forms.Padding(4);
			this.InvertCB.Name = "InvertCB";
			this.InvertCB.Size = new System.Drawing.Size(102, 20);
			this.InvertCB.TabIndex = 13;
			this.InvertCB.Tag = "t";
			this.InvertCB.Text = "Invert Faces";
			this.InvertCB.UseVisualStyleBackColor = true;
			this.InvertCB.CheckedChanged += new System.EventHandler(this.InvertCB_CheckedChanged);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(341, 174);
			this.Controls.Add(this.InvertCB);
			this.Controls.Add(this.ToleranceBox);
			this.Controls.Add(this.Radialresbox);
			this.Controls.Add(this.RadialRes);
			this.Controls.Add(this.ToleranceLabel);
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
			((System.ComponentModel.ISupportInitialize)(this.ToleranceBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
