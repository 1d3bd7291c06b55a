/*
 * Dialog that edits the shared Params values used by the revolve: Z facet size, radial facet count
 * and Z alignment. The constructor translates the controls, loads the two sizes from saved
 * settings and shows them. Every text or checkbox change writes straight into Params, so Run uses
 * what is on screen. Closing saves the two sizes again, while alignment stays only in Params. Run
 * hands control to a new P2SMain, which reads Params and the current selection.
 */
using System;
using System.Windows.Forms;
using CamBam.Geom;
using Microsoft.VisualBasic;
using CamBam.Util;

namespace Profile2Surface
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();

            TextTranslation.Translate(this);
            
            PopulateForm();
        }

        // Write any values to the form from memory
        private void PopulateForm()
        {
            // The saved ZResolution falls back to the value already in Params, which Init.setunits
            // sets to 0.1 for inch drawings. The radial count falls back to 100.
            Params.ZResolution = Double.Parse(Interaction.GetSetting("CBPlug_Poly2Surface", "Settings",
                        "ZResolution", Params.ZResolution.ToString()));
            Params.RadialResolution = int.Parse(Interaction.GetSetting("CBPlug_Poly2Surface", "Settings",
                        "RadialResolution", "100"));

            // Setting the boxes raises their TextChanged handlers, which parse the text back into
            // Params.
            ZResolutionBox.Text = Convert.ToString(Params.ZResolution);
            Radialresbox.Text = Convert.ToString(Params.RadialResolution);
            // The alignment lasts for the session; checking its box raises the handler that clears the others.
            new[] { ZUpperCB, ZLowerCB, ZNoneCB }[Params.Z_align - 1].Checked = true;
            
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            Interaction.SaveSetting("CBPlug_Poly2Surface", "Settings", 
                "ZResolution", Params.ZResolution.ToString());
            Interaction.SaveSetting("CBPlug_Poly2Surface", "Settings",
                "RadialResolution", Params.RadialResolution.ToString());
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        private void ZResolutionBox_TextChanged(object sender, EventArgs e)
        {
            Params.ZResolution = Text2Double(ZResolutionBox.Text);
        }

        /// <summary>
        /// The three boxes act as a radio group: checking one unchecks the other two and sets
        /// Z_align to 1, 2 or 3. Unchecking a box changes nothing, so Z_align keeps its last value.
        /// </summary>
        private void ZUpperCB_CheckedChanged(object sender, EventArgs e)
        {
            if (ZUpperCB.Checked)
            {
                ZLowerCB.Checked = false;
                ZNoneCB.Checked = false;
                Params.Z_align = 1;
            }
        }

        private void ZLowerCB_CheckedChanged(object sender, EventArgs e)
        {
            if (ZLowerCB.Checked)
            {
                ZUpperCB.Checked = false;
                ZNoneCB.Checked = false;
                Params.Z_align = 2;
            }
        }

        private void ZNoneCB_CheckedChanged(object sender, EventArgs e)
        {
            if (ZNoneCB.Checked)
            {
                ZUpperCB.Checked = false;
                ZLowerCB.Checked = false;
                Params.Z_align = 3;
            }
        }

        /// <summary>
        /// Each click builds a fresh P2SMain, so nothing carries between runs except Params.
        /// </summary>
        private void RunButton_Click(object sender, EventArgs e)
        {
            P2SMain RunIt = new P2SMain();

            RunIt.Main();
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Empty text quietly yields 0, so clearing the box while editing shows no message. Any
        /// other unparseable or out-of-range text shows a translated message and also yields 0.
        /// Parsing follows the current culture.
        /// </summary>
        private double Text2Double(string value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch (System.FormatException)
            {
                if (value == "")
                    return 0;
                else
                    MessageBox.Show(TextTranslation.Translate("Not a valid number format"));
                return 0;
            }
            catch (System.OverflowException)
            {
                MessageBox.Show(TextTranslation.Translate("Not a valid number format"));
                return 0;
            }
        }

        /// <summary>
        /// Follows the same rules as Text2Double for whole numbers; for example "2.5" fails
        /// Convert.ToInt32 and gives 0 after the message.
        /// </summary>
        private int Text2Int(string value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch (System.FormatException)
            {
                if (value == "")
                    return 0;
                else
                    MessageBox.Show(TextTranslation.Translate("Not a valid number format"));
                return 0;
            }
            catch (System.OverflowException)
            {
                MessageBox.Show(TextTranslation.Translate("Not a valid number format"));
                return 0;
            }
        }

        private void Radialresbox_TextChanged(object sender, EventArgs e)
        {
            Params.RadialResolution = Text2Int(Radialresbox.Text);
        }
    }
}
